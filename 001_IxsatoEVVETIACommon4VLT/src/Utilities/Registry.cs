using System.Reflection;

/* Nutzt Registy-Funktionen um Einstellungswerte des Programms in HKCU\Software\IxsatoSystems zu hinterlegen. Programme der damaligen RaldeRio liegen noch unter Ralderio, so dass hier ein Fallback verwandt wird. Neue Programme werden an dieser Stelle zentral und einmal für alle geschrieben.  */

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	/// <summary>
	/// All settings sit under HKCU in a section named after the calling assembly, so each extension
	/// keeps its own values.
	/// </summary>
	public class Registry
	{
		/// <summary>ASystems Einstellungsroot</summary>
		public const string RegistryRootPath = @"Software\IxsatoSystems\";

		/// <summary>schreibt einen Wert in HKCU\Software\IxsatoSystems\[CallingingAssemblyName]\sOptionalSectionName</summary>
		/// <param name="sOptionalSectionName">optionale RegistryVerzeichnisname (Default:Settings)</param>
		/// <param name="sKeyName">hierunter wird der Wert im Registryverzeichnis gesichert</param>
		/// <param name="sValue">zu speichernder Wert</param>
		public static void SetUserSetting(string sOptionalSectionName, string sKeyName, string sValue)
		{
			if (string.IsNullOrEmpty(sOptionalSectionName))
				sOptionalSectionName = "Settings";
			// GetCallingAssembly resolves to whichever assembly calls this method. Calls made
			// through Forms therefore store under this library's name, not the application's.
			string sPath = RegistryRootPath + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
			using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(sPath))
				rk.SetValue(sKeyName, sValue);
		}

		/// <summary>löscht einen Wert in HKCU\Software\IxsatoSystems\[CallingingAssemblyName]\sOptionalSectionName</summary>
		/// <param name="sOptionalSectionName">optionale RegistryVerzeichnisname (Default:Settings)</param>
		/// <param name="sKeyName">Key der gelöscht werden soll</param>
		public static void DeleteUserSetting(string sOptionalSectionName, string sKeyName)
		{
			if (string.IsNullOrEmpty(sOptionalSectionName))
				sOptionalSectionName = "Settings";
			string sPath = RegistryRootPath + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
			// The key is only opened, so a missing section is neither created nor an error. A
			// missing value is ignored by the empty catch.
			using (Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sPath, true))
			{
				try
				{
					rk?.DeleteValue(sKeyName);
				}
				catch
				{
				}
			}
		}

		/// <summary>Löscht einen KeyStrom (Optional sOptionalSectionName)</summary>
		/// <param name="sOptionalSectionName">optionale RegistryVerzeichnisname (Default:Settings)</param>
		public static void DeleteTree(string sOptionalSectionName)
		{
			if (string.IsNullOrEmpty(sOptionalSectionName))
				sOptionalSectionName = "Settings";
			string sPath = RegistryRootPath + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
			try
			{
				Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(sPath);
			}
			catch
			{
			}
		}

		/// <summary>holt einen Wert aus HKCU\Software\IxsatoSystems\[CallingingAssemblyName]\sOptionalSectionName</summary>
		/// <param name="sOptionalSectionName">optionale RegistryVerzeichnisname (Default:Settings)</param>
		/// <param name="sKeyName">hierunter wird der Wert im Registryverzeichnis gelesen</param>
		/// <param name="sDefaultValue">Rückgabewert falls der Wert nicht gelesen werden kann</param>
		public static string GetUserSetting(string sOptionalSectionName, string sKeyName, string sDefaultValue)
		{
			if (string.IsNullOrEmpty(sOptionalSectionName))
				sOptionalSectionName = "Settings";
			string sPath = RegistryRootPath + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
			Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sPath);
			if (rk == null)
			{
				// Reads fall back to older root folders in order; writes always go to the current
				// root.
				sPath = @"Software\Ixsato-Systems\" + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
				rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sPath);
			}
			if (rk == null)
			{
				sPath = @"Software\RaldeRio\" + System.Reflection.Assembly.GetCallingAssembly().GetName().Name + "\\" + sOptionalSectionName;
				rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(sPath);
			}
			if (rk == null)
				return sDefaultValue;
			else
				using (rk)
					return rk.GetValue(sKeyName, sDefaultValue)?.ToString();
		}
	}
}
