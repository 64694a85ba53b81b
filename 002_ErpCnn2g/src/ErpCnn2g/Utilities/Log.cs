using System;
using System.IO;

namespace ErpCnn2g.Utilities
{
    /// <summary>
    /// Program log of the connector: an entry whose level is at most DebugLevel is appended to the
    /// log file, and also written to the console when asked.
    /// </summary>
    public class Log
    {
        private static Log mInstance;

        public Log(string logFfn)
        {
            LogFfn = logFfn;
        }

        /// <summary>
        /// The log of the process, in the connector's folder.
        /// </summary>
        public static Log GetInstance()
        {
            return mInstance ?? (mInstance = new Log(EcCore.ProgLogFfn));
        }

        public string LogFfn { get; private set; }

        /// <summary>
        /// 0 (off) to 6 (all); program traces need EcConfig.LOG_LVL_7_PROGRAM.
        /// </summary>
        public int DebugLevel { get; set; } = 5;

        public void WriteProgLog(string msg)
        {
            WriteProgLog(msg, false, 0, EcConfig.LOG_LVL_7_PROGRAM);
        }

        public void WriteProgLog(string msg, bool toConsole, int indent, int level)
        {
            if (level > DebugLevel)
                return;
            string entry = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [{level}] {new string(' ', 2 * indent)}{msg}";
            if (toConsole)
                Console.WriteLine(entry);
            Directory.CreateDirectory(Path.GetDirectoryName(LogFfn));
            File.AppendAllText(LogFfn, entry + Environment.NewLine);
        }
    }
}
