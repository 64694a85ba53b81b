using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	/// <summary>
	/// Klasse Funktionssammlung im Umgang mit Dateien
	/// </summary>
	public static class Filer
	{
		/// <summary> Guid des Downloads-Verzeichnisses des anmeldendenn Benutzers </summary>
		private static Guid FolderDownloads = new Guid("374DE290-123F-4565-9164-39C4925E467B");

		/// <summary> Ermittelt den Pfad zum aktuellen Benutzer-Download-Verzeichnis  (Common Vista und Higher)</summary>
		[DllImport("shell32.dll", CharSet = CharSet.Auto)]
		static extern int SHGetKnownFolderPath(ref Guid id, int flags, IntPtr token, out IntPtr path);

		/// <summary>Ermittelt den Pfad zum anmeldenden Benutzer-Download-Verzeichnis</summary>
		public static string GetDownloadsPath()
		{
			// Known folders exist only from Windows Vista (version 6) onward.
			if (Environment.OSVersion.Version.Major < 6) throw new NotSupportedException();
			IntPtr pathPtr = IntPtr.Zero;
			try
			{
				// The shell allocates the path string with the COM allocator, so it must be freed
				// with FreeCoTaskMem, which the finally block always does. The HRESULT is not
				// checked.
				SHGetKnownFolderPath(ref FolderDownloads, 0, IntPtr.Zero, out pathPtr);
				return Marshal.PtrToStringUni(pathPtr);
			}
			finally
			{
				Marshal.FreeCoTaskMem(pathPtr);
			}
		}
		/// <summary> Methode löscht eine Datei</summary>
		/// <param name="sFullFileName">Dateiname inkl. Pfad</param>
		/// <param name="sErr">Angegebene ReferenzVariable wird mit Fehlertext beschrieben</param>
		public static bool DeleteFile(string sFullFileName, ref string sErr)
		{
			bool bRet;
			// prüfen ob Datei überhaupt vorhanden ist
			if (File.Exists(sFullFileName))
			{
				try
				{
					// Ev. Read-only Attribut abfragen und ggf. normal setzen
					if ((File.GetAttributes(sFullFileName) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
					{
						File.SetAttributes(sFullFileName, FileAttributes.Normal);
					}
					// Datei löschen
					File.Delete(sFullFileName);
					sErr = "";
					bRet = true;

				}
				catch (Exception ex)
				{
					// ggf. beim Löschen aufgetretenen Fehler speichern
					sErr = ex.Message;
					bRet = false;
				}
			}
			else
			{
				// Datei ist bereits nicht vorhanden, Dateilöschen war somit erfolgreich
				bRet = true;
				// A missing file counts as success, and sErr is left unchanged in that case.
				return bRet;
			}
			return bRet;
		}
		/// <summary>Setzt ungültige Zeichen in Dateinamen auf definiertes Zeichen</summary>
		/// <param name="fileName">Ausgangswert</param>
		/// <param name="charToReplaceInvalidChar">alle im FileName enthaltenen ungültigen Zeichen werden hierdurch ersetzt</param>
		public static string GetFileNameWithoutInvalidPathChars(string fileName, char charToReplaceInvalidChar)
		{
			char[] invalidChars = Path.GetInvalidFileNameChars();
			string sReturn = fileName;
			foreach (var invalidChar in invalidChars)
			{
				sReturn = sReturn.Replace(invalidChar, charToReplaceInvalidChar);
			}
			return sReturn;
		}

		/// <summary>Prüft, ob der Pfad der angegebenen Datei ggf. angelegt werden muss</summary>
		/// <param name="fullFileName">Name der zu überprüfenden Datei (inkl. Pfad)</param>
		/// <param name="errMsg">Ausgabe einer Fehlermeldung</param>
		/// <returns>Gibt False im Fehlerfall zurück und schreibt einen möglichen Fehlertext in errMsg</returns>
		public static bool FileFolderAvailable(string fullFileName, out string errMsg)
		{
			bool bRet = true;
			errMsg = "";
			try
			{
				// The trailing separator makes the value a directory path. CreateDirectory also
				// creates any missing parent folders.
				string sPath = Path.GetDirectoryName(fullFileName) + Path.DirectorySeparatorChar;
				if (!Directory.Exists(sPath))
					Directory.CreateDirectory(sPath);
			}
			catch (Exception ex)
			{
				bRet = false;
				errMsg = ex.Message;
			}
			return bRet;
		}
	}
}
