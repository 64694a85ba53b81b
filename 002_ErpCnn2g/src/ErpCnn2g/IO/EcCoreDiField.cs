/*
 * Describes one column of a data table: its name, SQL type, nullability, length, decimal places,
 * default value and whether it can be mapped or imported, all exposed through IEcCoreDataField as
 * plain get/set properties.
 */
using System.ComponentModel;
using System.Data;

using Autodesk.Connectivity.WebServices;

using ErpCnn2g.Interfaces;
using log4net;

namespace ErpCnn2g.IO {
  [LicenseProvider(typeof(ErpLicensing.ConfigLicenseProvider))]
  public class EcCoreDiField : IEcCoreDataField {

    /// <summary>
    /// Runs once, before the type is first used; if the license check fails,
    /// LicenseManager.Validate throws, so no instance can be created.
    /// </summary>
    static EcCoreDiField() {
      LicenseManager.Validate(typeof(EcCoreDiField));
    }

    private string _name;
    public string Name {
      get { return _name;}
      set { _name = value; }
    }

    private SqlDbType _fieldType;
    public SqlDbType FieldType {
      get { return _fieldType; }
      set { _fieldType = value; }
    }

    private bool _canbeNull;
    public bool CanBeNull {
      get { return _canbeNull; }
      set { _canbeNull = value; }
    }

    private int _lenght;
    public int Lenght {
      get { return _lenght; }
      set { _lenght = value; }
    }

    private int _decimals;
    public int Decimals {
      get { return _decimals; }
      set { _decimals = value; }
    }
    private object _defaultValue;
    public object DefaultValue {
      get { return _defaultValue; }
      set { _defaultValue = value; }
    }

    private bool _mappable;
    public bool Mappable {
      get { return _mappable; }
      set { _mappable = value; }
    }

    /// <summary>
    /// Starts as true under both constructors; neither constructor sets it.
    /// </summary>
    private bool _importEnabled = true;
    public bool ImportEnabled {
      get { return _importEnabled; }
      set { _importEnabled = value; }
    }

    /// <summary>
    /// Leaves the other fields at their type defaults, so CanBeNull is false and Lenght and
    /// Decimals are 0, unlike the parameterized constructor's true and -1.
    /// </summary>
    public EcCoreDiField() {
    }

    /// <summary>
    /// For example, ("id", SqlDbType.Int, true) yields CanBeNull true, Lenght -1, Decimals -1 and
    /// DefaultValue null.
    /// </summary>
    public EcCoreDiField(string fieldName, SqlDbType fieldType, bool mappable, bool canBeNull = true, int lenght = -1, int decimals = -1, object defaultValue = null) {
      _name = fieldName;
      _fieldType = fieldType;
      _mappable = mappable;
      _canbeNull = canBeNull;
      _lenght = lenght;
      _decimals = decimals;
      _defaultValue = defaultValue;
    }

    public string SqlAddColumnSyntax {
      get { return null; }
    }
  }
}
