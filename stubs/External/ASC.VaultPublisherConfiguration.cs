// Stand-in for the external publisher configuration assembly ASC.VaultPublisherConfiguration.dll
// that VaultPublisher.Provider loads by path and calls by reflection. Not part of VaultStub.csproj:
// the tests compile it. Each configuration name gives one publish job for the entity.
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Connectivity.JobProcessor.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.VaultPublisher;

namespace ASC.VaultPublisherConfiguration
{
    public class Provider
    {
        public Provider(Connection vltCn) { VltCn = vltCn; }

        Connection VltCn { get; set; }

        public List<IJob> GetPublisherJobs(IEntity sourceEntity, List<string> configNames)
        {
            var jobs = new List<IJob>();
            foreach (string configName in configNames)
            {
                var job = new Job(JobMaster.GetJobTypeStringByJobTypeEnum(JobMaster.JobTypes.Publish), new JobParams(sourceEntity), configName);
                job.AddParam(PublishersKeyWords.ConfigNames, configName);
                jobs.Add(job);
            }
            return jobs;
        }

        public void ShowConfigurationDialog(string vaultEntityClassID)
        {
            using (var form = new Form { Text = "Publisher configuration " + vaultEntityClassID })
            {
                form.ShowDialog();
            }
        }
    }
}
