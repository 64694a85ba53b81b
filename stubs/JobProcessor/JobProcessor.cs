// Stand-in for the job processor host's extensibility types
// (Autodesk.Connectivity.JobProcessor.Extensibility) that the suite's code implements or reads.
using System;
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.JobProcessor.Extensibility
{
    public enum MessageType { Information, Warning, Error }
    public enum JobOutcome { Success, Failure }

    public interface IJob
    {
        long Id { get; }
        string JobType { get; }
        string Description { get; }
        int Priority { get; }
        string VaultName { get; }
        Dictionary<string, string> Params { get; }
    }

    public interface IJobProcessorServices
    {
        Connection Connection { get; }
        void Log(Exception ex, string message);
        void Log(string message, MessageType type);
        void ReportProgress(int percentComplete);
    }
}
