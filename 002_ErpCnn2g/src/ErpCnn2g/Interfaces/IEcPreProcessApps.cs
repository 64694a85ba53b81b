/*
 * Has the same members as IEcPostProcessApps but is declared separately, for the pre-processing
 * program.
 */
namespace ErpCnn2g.Interfaces
{
    public interface IEcPreProcessApps
    {
        bool Enable { get; set; }
        bool SetBulkAsPendingBeforeExecuting { get; set; }
        string FullFileName { get; set; }
        int TimeOut { get; set; }
    }
}
