/*
 * Logs either a message at a TraceLevel or an exception together with its method, and each call
 * returns a string; ecEntityId defaults to -1.
 */
using System;
using System.Diagnostics;


namespace ErpCnn2g.Interfaces
{
    public interface ILogger
    {
        string LogFfn { get; set; }

        string Log(TraceLevel level, string message, long ecEntityId = -1);

        string Log(System.Reflection.MethodBase currentMethod, Exception ex, string stage = null, long ecEntityId = -1);
    }
}
