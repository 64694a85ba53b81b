using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using System.Text;

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	/// <summary>
    /// This class extends standard output by a log file.
    /// </summary>
	public class Logger
	{
		/// <summary>TimeStamp for logging to file</summary>
		private const string LogTimeFormat = "yyyy-MM-dd HH:mm:ss,fff";
        /// <summary>Assembly-Objekt von Klasse, die Logging ausgibt (dies muss mit Projekt verknüpft sein!)</summary>
        private Assembly LoggingAssembly;
		/// <summary>Name eines Unterordners unter [CommonDocuments\IxsatoSystems], in den geloggt wird</summary>
		private string SubfolderName;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="assy">Aktuelles Assembly-Objekt _Assy = System.Reflection.Assembly.GetExecutingAssembly();</param>
        /// <param name="logingLevel">Auszugebender Loggin-Level: Error, Warning, Info, Verbose</param>
        /// <param name="writeStartInfo">Gibt an, ob beim Anlegen Version, Rechner und Betriebssystem protokolliert werden</param>
        /// <param name="subfolderName">Name eines Unterordners unter [CommonDocuments\IxsatoSystems], in den geloggt wird</param>
        public Logger(Assembly assy, TraceLevel logingLevel = TraceLevel.Warning, bool writeStartInfo = true, string subfolderName = null)
        {
			// A null assembly falls back to this library, so the log is then named after the
			// library and not the caller.
			LoggingAssembly = (null == assy) ? Assembly.GetExecutingAssembly() : assy;
            LoggingLevel = logingLevel;
			SubfolderName = subfolderName;
			SetFullFileName();
			string sError;
            // eventuell noch nicht vorhandener Logfilepfad/-order wird jetzt angelegt
            if (!Filer.FileFolderAvailable(FullFileName, out sError))
                throw new Exception(sError);

            if (writeStartInfo)
                WriteStartInfo(LoggingAssembly);
		}

        private void WriteStartInfo(Assembly callAssy)
        {
            // Version, Instanz, Task und Zeitpunkt für die folgenden Logeinträge wird hier protokolliert
            this.Log(
              string.Format("{0} version {1} started on {2}; {3}"
                , callAssy.GetName().Name
                , callAssy.GetName().Version
                , Environment.MachineName
                , Environment.OSVersion.VersionString)
              , TraceLevel.Info);
        }

        /// <summary>Gets or Sets the Log level</summary>
        public TraceLevel LoggingLevel { get; set; }

        /// <summary>
        /// Holt den auszugebenden fertigen Daten- und Logdateinamen
        /// </summary>
        public string FullFileName { get; private set; }

        private void SetFullFileName()
        {
            // Generate logfile name "Companyname\Applicationname\2024\Date_Applicationname.log"
            string sLogName = Path.GetFileNameWithoutExtension(LoggingAssembly.Location).Replace(".", "_");
			if (!string.IsNullOrWhiteSpace(SubfolderName))
				sLogName = SubfolderName;
			// The host process name decides the suffix, so job processor and Vault client runs
			// write separate files on the same day.
			string sHost = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location).Replace(".", "_");
            string jobProcessorIndicator = string.Empty;
            string vaultExtensionIndicator = string.Empty;

            // Write different logs if called from jobProcessor
            if (sHost.ToLower().Contains("jobprocessor"))
                jobProcessorIndicator = "_JP";
            else if (sHost.ToLower().Contains("connectivity_vault"))
                vaultExtensionIndicator = "_VE";
            else if (!sLogName.Equals(sHost))
                vaultExtensionIndicator = "_" + Path.GetFileNameWithoutExtension(sHost);

            List<string> fileAndPath = new List<string>();
			fileAndPath.Add(Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments));
			fileAndPath.Add("IxsatoSystems");
			fileAndPath.Add(sLogName);
			// The year folder is the current year.
			fileAndPath.Add(DateTime.Now.Year.ToString());
			// The date is fixed when the object is created, so a long-running process keeps
			// writing to the file of its start day.
			fileAndPath.Add(DateTime.Now.ToString("yyyy-MM-dd") + "_" + sLogName + jobProcessorIndicator + vaultExtensionIndicator + ".log");
			this.FullFileName = Path.Combine(fileAndPath.ToArray());
        }

        /// <summary>
        /// Creates and writes a log entry.
        /// If level is set to 'Off', no log entry will be written.
        /// </summary>
        /// <param name="msg">Information</param>
        /// <param name="logingLevel">The TraceLevel which is required to be active, so Message is written. This TraceLevel will also be mentioned in Log. </param>
        /// <returns>returns msg</returns>
        public string Log(string msg, TraceLevel logingLevel = TraceLevel.Error)
        {
            // TraceLevel values rise with verbosity, so a message is written only when its level
            // is at or below the configured level.
            if (LoggingLevel == TraceLevel.Off || logingLevel > LoggingLevel)
                return msg;

            try
            {
                StringBuilder sb = new StringBuilder("\r\n");
                sb.Append(DateTime.Now.ToString(LogTimeFormat));
                sb.Append($"\t{logingLevel}\t{msg}");
                File.AppendAllText(FullFileName, sb.ToString());
            }
            catch (Exception ex)
            {
                // A failure while writing is retried to the same file; if that fails too, the
                // entry is lost rather than thrown out of Log.
                try
                {
                    File.AppendAllText(FullFileName, $"\r\n{DateTime.Now.ToString(LogTimeFormat)}\t{TraceLevel.Error}\tLogging error: {ex.Message}");
                }
                catch
                {
                }
            }
            return msg;
        }

        /// <summary>Erzeugt einen standardisierten Logtext aus der angegebenen Exception: CalledNameSpace.Classname.MethodeName/stage: Message</summary>
        /// <param name="ex">Existierne Exception-Objekt</param>
        /// <param name="currentMethod">Stack- aktuellem Methodeninformation</param>
        /// <param name="stage">optionale information im Protokoll, was gerade abgearbeitet worden ist</param>
        public string Log(System.Reflection.MethodBase currentMethod, Exception ex, string stage = null)
        {
            StringBuilder sb = new StringBuilder(currentMethod.DeclaringType.FullName);
            sb.Append("." + currentMethod.Name);
            if (!string.IsNullOrWhiteSpace(stage))
                sb.Append("/" + stage);
            sb.Append(": ");
            sb.Append(ex.Message);

            return Log(sb.ToString(), TraceLevel.Error);
        }
    }
}
