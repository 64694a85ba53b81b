/*
 * Contract for a plug-in to the core. Initialize receives an IEcCore and Deactivate ends the
 * add-on. Availability checks report a message through an out parameter. Vault entities and
 * transition commands are turned into string dictionaries. Export post-processing and import
 * pre-processing are keyed by a bulk id, and pre-processing can set a flag about the core import.
 * The add-on also adds Vault Explorer command sites, entity handlers, detail tabs and hidden
 * commands, and gets startup, log-on, log-off and shutdown callbacks.
 */
using System.Collections.Generic;
using System.Drawing;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace ErpCnn2g.Interfaces
{
	public interface IEcAddon
	{
		void Initialize(IEcCore EcCore);

		void Deactivate();

		IEcCore Ec { get; }

		string DisplayName { get; }

		string SystemName { get; }

		string Description { get; }

		string Author { get; }

		IEcAddonCfg AddonConfig { get; set; }

		ISettingAddon Setting { get; set; }

		bool DiAvailable(out string msg);

		bool ErpInterfaceAvailable(out string msg);

		Dictionary<string, string> EntityTransitionComply(WebServiceCommandEventArgs e);

		Dictionary<string, string> EntityComply(IEntity vaultEntity);

		bool ExportPostProcess(long bulk_id, out string msg);

		void OnImportInitiate();

		void ImportPreProcess(long bulk_id, out bool ommitEcCoreImport, out string msg);

		void VeExtAddCommandSites(ref List<CommandSite> commandSites);

		void VeExtAddCustomEntityHandlers(ref List<CustomEntityHandler> customEntityHandlers);

		IEnumerable<DetailPaneTab> VeExtGetDetailTabs();

		IEnumerable<string> VeExtGetHiddenCommands();

		void VeExtOnStartup(IApplication application);

		void VeExtOnLogOn(IApplication application);

		void VeExtOnLogOff(IApplication application);

		void VeExtOnShutdown(IApplication application);

		Icon AddonIcon { get; }
	}
}
