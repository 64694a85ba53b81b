/*
 * Rollback settings: whether to create a job, the target lifecycle state ids, and the job itself.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
    public interface IEcRollback
    {
        bool CreateJobOnRollback { get; set; }
        List<long> TargetLfCycStateIds { get; set; }
        IJob RollbackJob { get; set; }
    }
}
