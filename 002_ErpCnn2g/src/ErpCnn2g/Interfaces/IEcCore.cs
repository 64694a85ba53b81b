/*
 * Contract for the central service shared with add-ons: a Vault connection and Explorer
 * application, a SQL connection, shared and local configuration, the loaded add-ons, a logger,
 * data tables and a Vault cache. UpdateCfg reloads configuration, with or without a given Vault
 * connection. Reset takes a flag that limits it to configuration.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using ErpCnn2g.LocalConfiguration;

namespace ErpCnn2g.Interfaces
{
	public interface IEcCore
	{
		string AppName { get; }

		Connection VltCn { get; set; }

		IApplication VaultExplorer { get; set; }

		bool IsUserAdmin { get; }

		bool VltCnAvailable { get; }

		SqlConnection DiCn { get; }

		IEcCoreCfg Cfg { get; }

		LocalConfig CfgLocal { get; set; }

		IEnumerable<IEcAddon> Addons { get; }

		ILogger Logger { get; }

		IEnumerable<IEcCoreDataTable> DataTables { get; }

		void UpdateCfg(Connection VaultConnection);

		void UpdateCfg();

		VaultCache VltCache { get; }

		DateTime LocalTimeStamp { get; }

		void Reset(bool cfgOnly);
	}
}
