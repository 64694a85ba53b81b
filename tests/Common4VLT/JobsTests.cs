/*
 * Tests the JobMaster helpers against the TestVault job queue. It covers queuing with duplicate
 * detection and a disabled queue, resolving the entity a job refers to from its parameters, and
 * keeping or replacing scheduled jobs. It also covers reading job types from a handler's
 * .vcet.config, the JobParams rules, and error collection in JobProcessorServices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class JobsTests
    {
        [Fact]
        public void QueuedJobReachesTheQueueOnceAndDisabledQueueRefuses()
        {
            var v = new TestVault();
            var job = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Export", new JobParams("ItemId", "42"), "export 42", 0);
            JobMaster.CreateJob(v.Cn.WebServiceManager.JobService, job);
            var queued = v.Server.Jobs.Single();
            Assert.Equal(new[] { "ItemId=42" }, queued.ParamArray.Select(p => p.Name + "=" + p.Val));
            // A job created with priority 0 arrives in the queue with priority 1.
            Assert.Equal(1, queued.Priority);

            string msg;
            // The same type and parameters still return true, but the message says the job is
            // already queued and the queue keeps one job; priority 5 does not make it distinct.
            Assert.True(JobMaster.CreateJob(v.Cn.WebServiceManager.JobService, job.JobType, job.ParamsAsArray, 5, job.Description, out msg));
            Assert.Contains(Ixsato.EVVETIA.Common4VLT.Properties.Resources.TheJobIsAlreadyInTheQueue, msg);
            Assert.Single(v.Server.Jobs);

            v.Server.JobQueueEnabled = false;
            // With the queue disabled the call returns false, and the message equals the
            // JobQueueDisabled resource.
            Assert.False(JobMaster.CreateJobSendMail(v.Cn.WebServiceManager.JobService, 1, "mail", v.User.Id, "s", "b", out msg));
            Assert.Equal(Ixsato.EVVETIA.Common4VLT.Properties.Resources.JobQueueDisabled, msg);
        }

        [Fact]
        public void JobEntityIsResolvedFromItsParameters()
        {
            var v = new TestVault();
            var file = v.Server.AddFile("$/A", "a.ipt", new byte[1]);
            var item = new Item { Id = 77, MasterId = 70, ItemNum = "100-001" };
            v.Server.Items.Add(item);

            var fileJob = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Export", new JobParams(new FileIteration(v.Cn, file)), "file");
            // A job built from a FileIteration resolves back to that file version's id.
            Assert.Equal(file.Id, JobMaster.GetEntityByJob(v.Cn, fileJob).EntityIterationId);

            var itemJob = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Export");
            itemJob.AddParam("ItemId", "77");
            itemJob.AddParam("EntityId", file.Id.ToString());
            // With both ItemId and EntityId set, an item revision comes back, even though EntityId
            // is a file id.
            Assert.IsType<ItemRevision>(JobMaster.GetEntityByJob(v.Cn, itemJob));

            var linkJob = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Export");
            linkJob.AddParam("EntityClassId", "LINK");
            linkJob.AddParam("EntityId", "1");
            // An unsupported class id throws with the class named, and parameters without a class
            // id throw as well.
            Assert.Contains("not implemented: LINK", Assert.Throws<Exception>(() => JobMaster.GetEntityByJob(v.Cn, linkJob)).Message);
            Assert.Throws<Exception>(() => JobMaster.GetEntClassByJobParms(new Dictionary<string, string> { { "EntityId", "1" } }, out long id));
        }

        [Fact]
        public void ScheduledJobIsKeptWhenEqualAndReplacedWhenChanged()
        {
            var v = new TestVault();
            var sJob = new SchedJob { Typ = "Ixsato.Import", ParamArray = JobParams.CreateJobParams(new Dictionary<string, string> { { "A", "1" } }), ExecFreq = 60 };
            var first = JobMaster.SetSchedJob(v.Cn, sJob);
            // The first scheduling sets an execution date more than 60 seconds ahead.
            Assert.True(first.ExecDate > DateTime.Now.AddSeconds(60));
            // The same type with equal parameters returns the stored object itself.
            Assert.Same(first, JobMaster.SetSchedJob(v.Cn, new SchedJob { Typ = "Ixsato.Import", ParamArray = new[] { JobParams.CreateJobParam("A", "1") }, ExecFreq = 60 }));

            // A changed value with the replace flag true leaves only the new scheduled job.
            var changed = JobMaster.SetSchedJob(v.Cn, new SchedJob { Typ = "Ixsato.Import", ParamArray = new[] { JobParams.CreateJobParam("A", "2") }, ExecFreq = 60 }, true);
            Assert.Equal(new[] { changed.Id }, v.Server.ScheduledJobs.Select(j => j.Id));

            var import = new Ixsato.EVVETIA.Common4VLT.Job("Ixsato.Import");
            import.AddParam("ScheduledJobId", first.Id.ToString());
            // A job carrying the id of the replaced scheduled job counts as created by a missing
            // one, both for the library Job and for a web service Job.
            Assert.True(JobMaster.IsCreatedByNotExistingSchedJob(v.Cn, import));
            Assert.True(JobMaster.IsCreatedByNotExistingSchedJob(v.Cn, new Autodesk.Connectivity.WebServices.Job { Typ = "Ixsato.Import", ParamArray = import.ParamsAsArray }));
            import.AddParam("ScheduledJobId", changed.Id.ToString());
            // Once ScheduledJobId carries the kept scheduled job's id, the check returns false.
            Assert.False(JobMaster.IsCreatedByNotExistingSchedJob(v.Cn, import));

            // Deletion matches the job type case-insensitively and returns how many were removed.
            Assert.Equal(1, JobMaster.DeleteSchedJobs(v.Cn, "ixsato.import"));
            Assert.Empty(v.Server.ScheduledJobs);
        }

        [Fact]
        public void RegisteredJobTypesAreReadFromTheVcetConfig()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string dll = Path.Combine(dir, "Handler.dll");
            // Handler.dll is compiled next to the config written below, so the lookup finds
            // Handler.vcet.config beside the loaded assembly.
            ExternalAssembly.Install("ASC.Rules.cs", dll);
            System.IO.File.WriteAllText(Path.Combine(dir, "Handler.vcet.config"),
                "<configuration><connectivity.ExtensionSettings3><extension interface=\"Autodesk.Connectivity.JobProcessor.Extensibility.IJobHandler, x\">" +
                "<setting key=\"JobType1\" value=\"Ixsato.Export\"/><setting key=\"Other\" value=\"x\"/><setting key=\"JobType2\" value=\"Ixsato.Import\"/>" +
                "</extension></connectivity.ExtensionSettings3></configuration>");
            var types = JobMaster.GetAllRegisteredJobTypes(System.Reflection.Assembly.LoadFrom(dll));
            // Only the JobType settings come back, in order; the Other key is ignored.
            Assert.Equal(new[] { "Ixsato.Export", "Ixsato.Import" }, types.Values);
            // A null argument fails with a not-found message for the config file.
            Assert.Contains("JobProcessor config file not found", Assert.Throws<Exception>(() => JobMaster.GetJobProcessorPeriodInMinutes(null)).Message);
        }

        [Fact]
        public void JobParamsRules()
        {
            var jp = new JobParams();
            // Names and values pair by position, and a null value is accepted.
            jp.AddRange(new[] { "EntityId", "x" }, new[] { "5", null });
            // Names compare case-insensitively: entityid duplicates EntityId and throws, and Parse
            // finds ENTITYID.
            Assert.Throws<Exception>(() => jp.Add(JobParams.CreateJobParam("entityid", "6")));
            Assert.Equal("5", jp.Parse("ENTITYID"));
            // TryParse fails for x, whose value is null.
            Assert.False(jp.TryParse("x", out string val));
            // Name and value arrays of different lengths throw.
            Assert.Throws<Exception>(() => jp.AddRange(new[] { "a" }, new string[0]));
            // Equality ignores order; {b,a} equals {a,b}.
            Assert.True(JobParams.JobsParamsEqual(new[] { JobParams.CreateJobParam("a", "1"), JobParams.CreateJobParam("b", "2") },
                                                  new[] { JobParams.CreateJobParam("b", "2"), JobParams.CreateJobParam("a", "1") }));
            // Duplicates are not collapsed: {a=1, a=1} differs from {a=1, b=1}.
            Assert.False(JobParams.JobsParamsEqual(new[] { JobParams.CreateJobParam("a", "1"), JobParams.CreateJobParam("a", "1") },
                                                   new[] { JobParams.CreateJobParam("a", "1"), JobParams.CreateJobParam("b", "1") }));
            // null and an empty array count as equal.
            Assert.True(JobParams.JobsParamsEqual(null, new JobParam[0]));
        }

        [Fact]
        public void JobProcessorServicesCollectErrors()
        {
            var jps = new JobProcessorServices(null);
            jps.Log("info", Autodesk.Connectivity.JobProcessor.Extensibility.MessageType.Information);
            jps.Log("bad", Autodesk.Connectivity.JobProcessor.Extensibility.MessageType.Error);
            jps.Log(new Exception("boom"), "step");
            // Only error messages and exceptions are collected; an exception is stored as the
            // context text, a space, and its message.
            Assert.Equal(new[] { "bad", "step boom" }, jps.Errors);
        }
    }
}
