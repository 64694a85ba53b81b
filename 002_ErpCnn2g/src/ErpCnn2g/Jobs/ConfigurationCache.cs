using ErpCnn2g.Interfaces;
using log4net;
using System.Collections.Generic;
using System.ComponentModel;

using VDF = Autodesk.DataManagement.Client.Framework;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.Connectivity.JobProcessor.Extensibility;

namespace ErpCnn2g.Jobs {
  /// <summary>
  /// Licensed the same way as Common. A failed check makes the whole cache unusable, not just one
  /// call.
  /// </summary>
  [LicenseProvider(typeof(ErpLicensing.ConfigLicenseProvider))]
  class ConfigurationCache {
    // When there were updates in Connection Management the services must re-init information like connections again.
    // Therefore the configuration is reloaded after job execution when a long time passed.
    // A own EC-Service instance is used for each configuration.
    private System.Collections.Generic.Dictionary<string, EcCore> vlt_configuredEcCore; // List of the cash in memory
    private string recentVltSrvName; // Use the same EcCore instance as long as possible.
    private EcCore ecCoreWithoutConnection; // EcCore not connected to a vault.

    static ConfigurationCache() {
      LicenseManager.Validate(typeof(ConfigurationCache));
    }

    /// <summary>
    /// Picks the EcCore for the running job from the job processor context. Callers must handle a
    /// null result.
    /// </summary>
    internal EcCore GetEcByJobCtx(IJobProcessorServices context) {
         return null;
      }

    // Remove all stored configuration.
    internal void Reset() {
    }
  }
}
