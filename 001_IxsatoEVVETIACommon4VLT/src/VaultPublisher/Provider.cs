/*
 * Loads a publisher configuration assembly from a fixed path under the machine's common
 * application-data folder. It creates that assembly's Provider type with the current Vault
 * connection and forwards calls to it by reflection. The instance is created on first use and
 * cached, but a null result is not cached, so the next access loads again.
 */
namespace Ixsato.EVVETIA.Common4VLT.VaultPublisher {
  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using System.IO;

	using Autodesk.Connectivity.WebServices;
  using Autodesk.Connectivity.JobProcessor.Extensibility;
	using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
  using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

  using Ixsato.EVVETIA.Common4VLT.Utilities;


	public class Provider {

    object zz_VaultPublisherConfigInstance = null;
    #region VaultPublisherConfigInstance
    object VaultPublisherConfigInstance {
      get {
        if(null==zz_VaultPublisherConfigInstance) {
          zz_VaultPublisherConfigInstance = GetVaultPublisherConfigInstance();
        }
        return zz_VaultPublisherConfigInstance;
      }
    }
    #endregion VaultPublisherConfigInstance

    Connection VltCn { get; set; }


    /// <summary>
    /// GetVaultPublisherConfigInstance throws when no file exists at this path.
    /// </summary>
    public static string VpcDllFfn {
      get {
        string tmpSubPathToVpc = @"Autodesk\Vault 2024\Extensions\Publisher4VLT\ASC.VaultPublisherConfiguration.dll";
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), tmpSubPathToVpc);
      }
    }


    #region C'tor
    public Provider(Connection vltCn) {
      VltCn = vltCn;
    }
    #endregion


    /// <summary>
    /// Asks the loaded configuration for publisher jobs matching the entity and configuration
    /// names. A null or non-List&lt;IJob&gt; result gives an empty list. Reflection wraps errors
    /// raised inside the invoked method, so the inner exception is reported when one exists.
    /// </summary>
    public List<IJob> GetPublisherJobsByEntityAndConfigNames(IEntity sourceEntity, List<string> configNames) {
      List<IJob> retVal = new List<IJob>();
			string methodStep = "init";

			try {
        methodStep = "GetVaultPublisherConfigInstance";
        Type tVpc = this.VaultPublisherConfigInstance.GetType();

        methodStep = "GetPublisherJobs";
        object result = tVpc.InvokeMember("GetPublisherJobs", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.ExactBinding, null, this.VaultPublisherConfigInstance, new object[] { sourceEntity, configNames });

        if(null != result) {
          retVal = result as List<IJob>;
          if(null==retVal) {
            retVal = new List<IJob>();
          }
        }
			}
			catch (Exception ex) {
        throw new Exception(AdminMaster.GetExceptionMessage((null == ex.InnerException ? ex : ex.InnerException), methodStep));
			}

      return retVal;
		}

    #region ShowConfigDialog
    /// <summary>
    /// Passes the entity class id, empty by default, to the loaded configuration's
    /// ShowConfigurationDialog.
    /// </summary>
    public void ShowConfigDialog(string vaultEntityClassID = "") {
      string methodStep = "init";

      try {
        methodStep = "GetVaultPublisherInstance";
        Type tVp = VaultPublisherConfigInstance.GetType();

        methodStep= "ShowConfigDialog";
        tVp.InvokeMember("ShowConfigurationDialog", BindingFlags.Instance | BindingFlags.Public | BindingFlags.InvokeMethod | BindingFlags.ExactBinding, null, VaultPublisherConfigInstance, new object[] { vaultEntityClassID });
      }
      catch(Exception ex) {
        throw new Exception(AdminMaster.GetExceptionMessage(ex, methodStep, MethodInfo.GetCurrentMethod()));
      }
    }
    #endregion ShowConfigDialog

    /// <summary>
    /// The type-name lookup ignores case and does not throw. A missing or non-public type makes
    /// this method return null, and the callers' GetType() call then throws under their current
    /// step.
    /// </summary>
    object GetVaultPublisherConfigInstance() {
      object retVal = null;

      if(!System.IO.File.Exists(VpcDllFfn)) { throw new Exception(string.Format("{0} not found - check if VaultPublisher2G is installed on '{1}' machine", VpcDllFfn, Environment.MachineName)); }
      Assembly tmpAssembly = Assembly.LoadFrom(VpcDllFfn);
      Type tmpType = tmpAssembly.GetType("ASC.VaultPublisherConfiguration.Provider", false, true);
      if(null != tmpType && tmpType.IsPublic) {
        retVal = Activator.CreateInstance(tmpAssembly.GetType(tmpType.ToString()), new object[] { VltCn });
      }

      return retVal;
    }
	}
}
