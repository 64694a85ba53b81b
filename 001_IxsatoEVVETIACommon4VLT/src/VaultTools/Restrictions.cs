/*
 * Gets static restrictions for Vault entities from a rules assembly loaded from a fixed path under
 * the common application-data folder. On every call, GetStaticRestrictions creates the assembly's
 * StaticRestrictions type with the connection and invokes its method by reflection. Failures come
 * back as a result item rather than an exception.
 */
namespace Ixsato.EVVETIA.Common4VLT.VaultTools {
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using System.IO;

	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

	using Ixsato.EVVETIA.Common4VLT.Forms;
  using Ixsato.EVVETIA.Common4VLT.Utilities;


  public class Restrictions {

    internal Connection VltCn { get; private set; }

    internal object VtRules { get; private set; }


    internal static string VtrDllFfn {
      get {
        string tmpSubPathToVtr = @"Autodesk\Vault 2024\Extensions\ASCVaultTools\ASC.Rules.dll";
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), tmpSubPathToVtr);
      }
    }


    #region static methods

    /// <summary>
    /// A null or non-List&lt;ResultItem&gt; result gives an empty list. When an exception is
    /// caught, the list is still the initial empty one, so the caller receives exactly one Error
    /// item. That item reports the inner exception that reflection wraps around errors of the
    /// invoked method.
    /// </summary>
    public static IEnumerable<ResultItem> GetStaticRestrictions(Connection vltCn, IEnumerable<IEntity> entities) {
      string methodStep = "init";
      List<ResultItem> retVal = new List<ResultItem>();

      try {
        methodStep = "GetVaultToolsRulesStaticRestrictionsInstance";
        object vtrInstance = GetVaultToolsRules(vltCn);

        Type tVtr = vtrInstance.GetType();
        methodStep = "GetVtrStaticRestrictions";
        object vtrMethodOutput = tVtr.InvokeMember("GetStaticRestrictions", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.ExactBinding, null, vtrInstance, new object[] { entities });

        if(null != vtrMethodOutput) {
          retVal = vtrMethodOutput as List<ResultItem>;
          if(null==retVal) {
            retVal = new List<ResultItem>();
          }
        } 
      } catch (Exception ex) {
        retVal.Add(
          new ResultItem("VaultTools.Rules.GetStaticRestrictions", AdminMaster.GetExceptionMessage(ex.InnerException == null ? ex : ex.InnerException, methodStep, MethodBase.GetCurrentMethod()), Enums.Result.Error)
        );
      }

      return retVal;
    }

    /// <summary>
    /// Takes the connection as object and passes it to the constructor. A missing or non-public
    /// type yields null, which makes the caller's GetType() throw and end in the Error item.
    /// </summary>
    static object GetVaultToolsRules(object vltCn) {
      object retVal = null;

      if(!File.Exists(VtrDllFfn)) { throw new Exception(VtrDllFfn + " not found"); }
      Assembly tmpAssembly = Assembly.LoadFrom(VtrDllFfn);
      Type tmpType = tmpAssembly.GetType("ASC.Rules.StaticRestrictions", false, true);
      if(null!=tmpType && tmpType.IsPublic) {
        retVal = Activator.CreateInstance(tmpAssembly.GetType(tmpType.ToString()), new object[] { vltCn });
      }

      return retVal;
    }

    #endregion static methods

  }
}
