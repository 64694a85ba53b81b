/*
 * Settings for a post-processing program: an enable flag, a full file name, an integer time-out
 * and a pending flag.
 */
namespace ErpCnn2g.Interfaces
{
    public interface IEcPostProcessApps
    {
        bool Enable { get; set; }
        bool SetBulkAsPendingBeforeExecuting { get; set; }
        string FullFileName { get; set; }
        int TimeOut { get; set; }
    }
}
