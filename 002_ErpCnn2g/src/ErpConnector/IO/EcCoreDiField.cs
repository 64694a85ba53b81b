using System.ComponentModel;
using System.Data;

using Autodesk.Connectivity.WebServices;

using ErpConnector.Interfaces;
using log4net;

namespace ErpConnector.IO {
  /// <summary>
  /// Describes one column of a staging table: SQL Server type, nullability, size, default value and
  /// whether it can be mapped.
  /// </summary>
  [LicenseProvider(typeof(ErpLicensing.ConfigLicenseProvider))]
  public class EcCoreDiField : IEcCoreDataField {

    static EcCoreDiField() {
      LicenseManager.Validate(typeof(EcCoreDiField));
    }

    private string _name;
    public string Name {
      get { return null;}
      set { }
    }

    private SqlDbType _fieldType;
    public SqlDbType FieldType {
      get { return default(SqlDbType); }
      set { }
    }

    private bool _canbeNull;
    public bool CanBeNull {
      get { return true; }
      set { }
    }

    private int _lenght;
    public int Lenght {
      get { return 0; }
      set { }
    }

    private int _decimals;
    public int Decimals {
      get { return 0; }
      set { }
    }
    private object _defaultValue;
    public object DefaultValue {
      get { return null; }
      set { }
    }

    private bool _mappable;
    public bool Mappable {
      get { return true; }
      set { }
    }

    private bool _importEnabled;
    public bool ImportEnabled {
      get { return true; }
      set { }
    }

    /// <summary>
    /// Lets a field be built up through the property setters.
    /// </summary>
    public EcCoreDiField() {
    }

    /// <summary>
    /// Only name, type and mappable are required. Omitted arguments give a nullable column with
    /// lenght and decimals of -1 and no default value.
    /// </summary>
    public EcCoreDiField(string fieldName, SqlDbType fieldType, bool mappable, bool canBeNull = true, int lenght = -1, int decimals = -1, object defaultValue = null) {
    }

    public string SqlAddColumnSyntax {
      get { return null; }
    }
  }
}
