// Stand-in for the vault server's JobService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// Jobs go only into the stub server's in-memory lists. Nothing processes them, so a queued job
    /// keeps StatusCode "Ready", while the real queue's jobs are run and change status.
    /// </summary>
    public class JobService : ServiceBase
    {
        internal JobService(WebServiceManager manager) : base(manager) { }

        /// <summary>Queues a job; the same type with the same parameters queued twice is refused (237), and a disabled queue refuses all (240).</summary>
        public Job AddJob(string jobType, string description, JobParam[] parameters, int priority)
        {
            if (!Server.JobQueueEnabled)
                Server.Fail(240, "The job queue is disabled");
            parameters = parameters ?? new JobParam[0];
            if (Server.Jobs.Any(j => j.Typ == jobType && j.ParamArray.Length == parameters.Length && j.ParamArray.All(p => parameters.Any(q => q.Name == p.Name && q.Val == p.Val))))
                Server.Fail(237, "The job queue contains this job already: " + jobType);
            var job = new Job { Id = Server.NewId(), Typ = jobType, Descr = description, ParamArray = parameters, Priority = priority, StatusCode = "Ready" };
            Server.Jobs.Add(job);
            return job;
        }

        public SchedJob[] GetScheduledJobs() { return Server.ScheduledJobs.ToArray(); }

        public SchedJob AddScheduledJob(string jobType, string description, JobParam[] parameters, int priority, DateTime execDate, int execFrequency)
        {
            var job = new SchedJob { Id = Server.NewId(), Typ = jobType, Descr = description, ParamArray = parameters, Priority = priority, ExecDate = execDate, ExecFreq = execFrequency, IsOnSite = true, VaultId = Server.VaultId };
            Server.ScheduledJobs.Add(job);
            return job;
        }

        public void DeleteScheduledJob(long id)
        {
            if (Server.ScheduledJobs.RemoveAll(j => j.Id == id) == 0)
                Server.Fail(1400, "Scheduled job not found: " + id);
        }
    }
}
