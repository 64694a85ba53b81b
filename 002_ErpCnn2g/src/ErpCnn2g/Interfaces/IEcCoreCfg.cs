/*
 * Declares the contract for the central configuration object. It exposes logging settings, the
 * Vault connection and cache, entity types, core data tables, add-ons and a local configuration,
 * together with paired Load and Update methods for the main, core and add-on configuration. The
 * Load and Update methods return nothing, so callers see their effect only through the properties
 * they read afterwards. ShowDialog takes a parent Form and returns a DialogResult, which ties this
 * configuration to a Windows Forms editor.
 */
using ADC.Common4VLT;
using Ixsato.EVVETIA.Common4VLT;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using ErpCnn2g.Enums;
using ErpCnn2g.IO;
using ErpCnn2g.LocalConfiguration;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;

namespace ErpCnn2g.Interfaces
{
    public interface IEcCoreCfg
    {
        TraceLevel LoggingLevel { get; }
        bool LogBackToJobQueue { get; }

        DialogResult ShowDialog(Form parentForm);

        IEnumerable<IEcCoreDataTable> DataTables { get; set; }
        IEnumerable<IEcEntityType> EcEntTypes { get; }

        bool DiConnectionValidated { get; set; }
        /// <summary>
        /// This overload accepts an optional connection string that defaults to null, while the
        /// next one returns an info string through an out parameter; both take the same
        /// createIfNotExist flag and return a bool.
        /// </summary>
        bool DiAvailable(bool createIfNotExist, string newCnnStrToValidate = null);
        bool DiAvailable(bool createIfNotExist, out string info);

        VaultCache VltCache { get; set; }
        Connection VltCn { get; set; }

        bool IsUserAdmin { get; }

        bool ImportEnabled { get; set; }

        LocalConfig CfgLocal { get; set; }
        IEnumerable<IEcAddon> Addons { get; set; }

        bool UomUseAbbreviation { get; }

        string RawMatItemNum_PropName { get; }
        string RawMatItemQty_PropName { get; }

        void LoadEcMainConfig();
        void LoadEcConfig();
        void LoadAddonsConfig();
        void UpdateEcMainConfig();
        /// <summary>
        /// Takes a mainOnly flag, unlike the parameterless UpdateEcMainConfig beside it.
        /// </summary>
        void UpdateEcConfig(bool mainOnly);
        void UpdateAddons();

        void UpgradeConfiguration();

        void UpdateLocalConfig();

        void ResetConfig();

        /// <summary>
        /// Settable, so a different ILogger can be assigned after the object is built.
        /// </summary>
        ILogger Logger { get; set; }


        // ----------------------------------------------------------------------
        // Configuration
        string ConfigVersion { get; }
        string CurrentConfigVersion { get; }
        VaultProduct VaultProductApp { get; }

        // ----------------------------------------------------------------------
        // For App1
        // Values list updating settings 
        IEcPropDefValsUpdateSettings PropDefValsUpdateSettings { get; set; }

        bool PendingPublication { get; }
        bool UseStateBasedPublication { get; }

        // ----------------------------------------------------------------------
        // For App5
        DataTable SqlVievNames { get; set; }

        // ----------------------------------------------------------------------
        // For App11
        // Pre processing apps
        IEcPreProcessApps PreProcessApps { get; set; }


        // ----------------------------------------------------------------------
        // For App12
        // Periodical values update
        bool ForceCfgUpdateForEachJob { get; set; }


        // ----------------------------------------------------------------------
        // For App12
        // Periodical values update
        bool ForceRefreshOnCustomCommand { get; set; }
    }
}
