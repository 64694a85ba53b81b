/*
 * Writes timestamped, level-filtered lines to Log.txt in the application's AppData folder, and
 * formats exceptions into log messages. Each entry is written as time, bracketed level and
 * message, the layout that FileParser reads back. Filtering uses the LoggingLevel of the current
 * local config, so the threshold is read at each call.
 */
using ErpCnn2g.Interfaces;
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ErpCnn2g.Log
{
    /// <summary>File-Logger für Fehlermeldungen: schreibt in Datei Log.txt im AppData-Verzeichnis </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    public class FileLogger : ILogger
    {
        private EcCore ec;

        private string logFfn;

        /// <summary>
        /// FileParser expects this exact format when it reads the first part of a log line.
        /// </summary>
        public const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss,fff";

        private EcCore Ec
        {
            get
            {
                return ec;
            }
            set
            {
                ec = value;
            }
        }

        public string LogFfn
        {
            get
            {
                return logFfn;
            }
            set
            {
                logFfn = value;
            }
        }

        static FileLogger()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(FileLogger));
        }

        public FileLogger(EcCore ec)
        {
            Ec = ec;
            LogFfn = Path.Combine(Ec.AppData, "Log.txt");
        }
        /// <summary>
        /// When an entity ID is given, every brace-enclosed span is replaced non-greedily: "Item
        /// {abc} failed" with ID 42 becomes "Item #42 failed". An entry is written only if its
        /// level is at or below the configured level, where Off=0, Error=1, Warning=2, Info=3 and
        /// Verbose=4. With Warning set, Error and Warning are written and Info is not; for a
        /// skipped entry the method returns null.
        /// </summary>
        public string Log(TraceLevel level, string message, long ecEntityId = -1L)
        {
            //redact
            if(ecEntityId != -1)
            {
                message = Regex.Replace(message, "\\{.*?\\}", $"#{ecEntityId}");
            }

            if (level <= Ec.LocalCfg.LoggingLevel)
            {
                string logString = $"{DateTime.Now.ToString(LogTimeFormat)} [{level}] {message}";
                File.AppendAllText(LogFfn, logString + Environment.NewLine);
                return logString;
            }
            return null;
        }

        /// <summary>
        /// Logs at Error level, with the method name on the first line, followed by the stage (when
        /// given) and then the formatted exception details.
        /// </summary>
        public string Log(MethodBase currentMethod, Exception ex, string stage = null, long ecEntityId = -1L)
        {
            string exceptionInfo = ParseException(ex);
            if (stage != null)
            {
                exceptionInfo = stage + "\n" + exceptionInfo;
            }
            return Log(TraceLevel.Error, currentMethod.Name + "\n" + exceptionInfo, ecEntityId);
        }


        /// <summary>
        /// Returns the type and message, the target method, the stack trace, and the inner
        /// exception's message, one per line. When the stack trace is empty, the full ToString text
        /// takes its place.
        /// </summary>
        public static string ParseException(Exception ex)
        {
            string eType = ex.GetType().Name;
            string eMsg = ex.Message;
            string eTgt = ex.TargetSite?.Name;
            string eStack = ex.StackTrace;
            if (string.IsNullOrEmpty(eStack))
            {
                eStack = ex.ToString();
            }
            string eXc = ex.InnerException?.Message;

            return $"{eType} {eMsg}\n{eTgt}\n{eStack}\n{eXc}";   
        }

    }
}
