using System.Reflection;
using System.Diagnostics;

namespace Ixsato.EVVETIA.Common4VLT.Utilities
{
	/// <summary>
	/// Reads and writes license strings stored as system options on the Vault server.
	/// </summary>
	public class License
	{
        /// <summary>Liefert die Lizensierungsinformation im Zentrallager für das angegebene Assembly</summary>
        /// <param name="vltCn">VaultConnection</param>
        /// <param name="productAssembly">Assembly für welches die Lizenzinformation geprüft werden soll</param>
        public static string GetCentralLic(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vltCn
          , Assembly productAssembly)
        {
            return vltCn.WebServiceManager.KnowledgeVaultService.GetSystemOption(GetSystemOptionName(productAssembly));
        }
        /// <summary>Liefert einen generierten SubOptionName im KnowledgeVault für das angegebene Assembly</summary>
        /// <param name="productAssembly">Assembly für welches der OptionName geliefert werden soll</param>
        private static string GetSystemOptionName(Assembly productAssembly)
        {
            FileVersionInfo fvi = FileVersionInfo.GetVersionInfo(productAssembly.Location);
            // The option name holds the assembly name and its file major version, so each major
            // version has its own license entry. For example, "Tool" at 3.x gives "ASC.CL.Tool3".
            return string.Format("ASC.CL.{0}{1}", productAssembly.GetName().Name, fvi.FileMajorPart);
        }
        /// <summary>Liefert den Name der lokalen Workgroup des Vaultbenutzers</summary>
        /// <param name="vltCn">VaultConnection</param>
        public static string GetWkgrpName(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vltCn)
        {
            Autodesk.Connectivity.WebServices.Wkgrp wkGrp = vltCn.WebServiceManager.ReplicationService.GetLocalWorkgroup();

            // The parts are joined without separators, and the Id is included, so the name differs
            // for each workgroup even when the labels match.
            string wkGrpName = wkGrp.DbServer + wkGrp.Descr + wkGrp.Id + wkGrp.Label;

            return wkGrpName;
        }
        /// <summary>
        /// Sets license information in central vault for the assembly
        /// </summary>
        /// <param name="vltCn">Vault connection</param>
        /// <param name="productAssembly">assembly for which license information shall be writen</param>
        /// <param name="licInfo">license info written into central vault</param>
        public static void SetCentralLic(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection vltCn
          , Assembly productAssembly, string licInfo)
        {
            vltCn.WebServiceManager.KnowledgeVaultService.SetSystemOption(GetSystemOptionName(productAssembly), licInfo);
        }
    }
}
