using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	public class ProtocolWriter
	{
		public ProtocolWriter(Assembly callingAssembly = null)
		{
			this.ProtocolOn = true;
			// By default the file is named after the class, i.e. "ProtocolWriter".
			this.FileName = this.GetType().Name;
			if (null == callingAssembly)
				callingAssembly = System.Reflection.Assembly.GetCallingAssembly();
			this.LoggingAssembly = callingAssembly;
		}
		/// <summary>Protokollierung in Datei ein- oder ausschalten</summary>
		public bool ProtocolOn { get; set; }
		/// <summary>Assembly-Objekt von Klasse, die Logging ausgibt (dies muss mit Projekt verknüpft sein!)</summary>
		internal Assembly LoggingAssembly { get; private set; }
		/// <summary>Dateinamenteil zum Unterordner, der als Unterordner im allgemeinen Dokumentenpfad verwendet wird</summary>
		public string SubFolder { get; set; }
		/// <summary>protokolliert einen Dateinamen ohne Pfad/Extension</summary>
		public string FileName { get; set; }
		private string _fileExtension = "log";
		/// <summary>dateiextension des ProtokollFiles. Einstellung Default: log</summary>
		public string FileExtension
		{
			get { return _fileExtension; }
			set { _fileExtension = value; }
		}
		private bool _useDateForFullFileName = true;
		/// <summary>geg=HansMax => HansMax_2015-01-01.log; ungeg=HansMax => HansMax.log</summary>
		public bool UseDateForFullFileName
		{
			get { return _useDateForFullFileName; }
			set { _useDateForFullFileName = value; }
		}
		/// <summary>holt den auszugebenden fertigen Datei-Pfadnamen</summary>
		public string FullFileName
		{
			// Recomputed on every access, so the date in the name follows the current day and the
			// folder is checked on each write.
			get
			{
				// Generate logfile name "Companyname\Applicationname\[SubFolder]\FileName_Date.Extension"
				string sLogName = Path.GetFileNameWithoutExtension(this.LoggingAssembly.Location);

				List<string> fileAndPath = new List<string>();
				fileAndPath.Add(Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments));
				fileAndPath.Add("IxsatoSystems");
				fileAndPath.Add(sLogName.Replace(".", "_"));
				if (!string.IsNullOrEmpty(this.SubFolder))
					fileAndPath.Add(this.SubFolder);
				fileAndPath.Add(
					this.UseDateForFullFileName
					? string.Format("{0}_{1:yyyy-MM-dd}.{2}", this.FileName, System.DateTime.Now, this.FileExtension)
					: string.Format("{0}.{1}", this.FileName, this.FileExtension)
					);
				string sRet = Path.Combine(fileAndPath.ToArray());

				// eventuell noch nicht vorhandener Logfilepfad/-order wird jetzt angelegt
				string sError;
				if (!Filer.FileFolderAvailable(sRet, out sError))
					throw new Exception(sError);

				return sRet;
			}
		}
		/// <summary>Schreibt den String in die Datei (Logging), sofern ProtocolOn gesetzt ist</summary>
		public void Msg(String message)
		{
			if (this.ProtocolOn)
			{
				string sOut = message + "\r\n";
				System.IO.File.AppendAllText(this.FullFileName, sOut);
			}
		}
		/// <summary>Schreibt die Strings tabulatorgetrennt in die Datei (Logging), sofern ProtocolOn gesetzt ist</summary>
		public void Msg(IEnumerable<string> messages)
		{
			if (ProtocolOn == false)
				return;

			// Checked before joining so no string is built while protocolling is off.
			var sOut = string.Join("\t", messages);
			Msg(sOut);
		}
	}
}
