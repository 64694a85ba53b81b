using System.ComponentModel;
using System.Linq;

using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT;

namespace ErpCnn2g.Jobs {
  /// <summary>
  /// LicenseManager.Validate in the static constructor asks this provider whether the type may be
  /// used.
  /// </summary>
  [LicenseProvider(typeof(ErpLicensing.ConfigLicenseProvider))]
  class Common {
    /// <summary>
    /// Runs once, before the first call into the class. If validation throws, the type stays
    /// unusable for the rest of the process and every later call fails with
    /// TypeInitializationException.
    /// </summary>
    static Common() {
      LicenseManager.Validate(typeof(Common));
    }

    // Use a specific EC-Service for that job.
    static internal void SetEcServicesByEcCfg(EcCore ec) {
    }

    // Get the EcEntityChange job from the Vault
    static internal SchedJob GetServiceSchedJob(EcCore ec) {
      return null;
    }

    // When a service is running, use a AdminRequest Jobs to pause the job processor.
    static public void CreateAdminRequestJob(EcCore ec, string actionDescription) {
    }

    // AdminRequest Job Description
    static private string GetAdminRequestJobDescription(string actionDescription) {
      return null;
    }

    // Run a service
    static internal void ExecuteEcService(EcCore ec) {
    }

    // Deletes all AdminRequest Job that belongs to the current user.
    static private void DeleteAdminRequestJobs(EcCore ec, string actionDescription) {
    }

    // Creates a job that starts the import.
    // Also used to retry after a exception, by creating a new specific job.
    static public SchedJob SetImportInitiateSchedJob(EcCore ec, bool removeObsoleteSchedJobs=false) {
      SchedJob sJob = new SchedJob();
      sJob.Typ = JobMaster.GetJobTypeStringByJobTypeEnum(JobMaster.JobTypes.ImportInitiate);
      sJob.Descr = string.Format("{0}: {1}", sJob.Typ, ec.Connection.Vault);
      sJob.ParamArray = new JobParam[0];
      sJob.Priority = 10;
      return JobMaster.SetSchedJob(ec.Connection, sJob, removeObsoleteSchedJobs);
    }
  }
}
