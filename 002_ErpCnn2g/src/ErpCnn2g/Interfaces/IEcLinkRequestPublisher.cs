/*
 * Pairs a target file name and a link type with a job-processor IJob and a WriteIntoDI flag.
 */
using Autodesk.Connectivity.JobProcessor.Extensibility;
using ErpCnn2g.Enums;

namespace ErpCnn2g.Interfaces
{
    public interface IEcLinkRequestPublisher
    {
        string TargetFullFileName { get; }
        bool WriteIntoDI { get; }
        LinkTypes LinkType { get; }
        IJob VaultJob { get; }

    }
}
