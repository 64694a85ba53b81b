/*
 * Loads, upgrades and saves the connector's local settings and the login history, each kept as an
 * XML file in the application's vault configuration folder. Construction runs a fixed sequence:
 * migrate older registry-based settings, pick the config file for the current server and vault,
 * load both files, and upgrade the config when its stored version differs from the assembly's
 * major.minor version. LocalCfgXml is the serialization object, and the typed properties are
 * working copies. SaveLocalConfig rebuilds LocalCfgXml from those properties, so any change made
 * directly on LocalCfgXml must be copied into Commands and ErpDataTabs before saving. Most errors
 * during initialization are swallowed.
 */
using ErpCnn2g.Interfaces;
using ErpCnn2g.Log;
using ErpCnn2g.OmsApi;
using ErpCnn2g.Ox;
using ErpCnn2g.Properties;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace ErpCnn2g.LocalConfiguration
{
    /// <summary>
    /// Each instance reads and writes files and registry values as soon as it is constructed, so
    /// creating one has side effects.
    /// </summary>
    [global::System.ComponentModel.LicenseProviderAttribute(typeof(ErpLicensing.ConfigLicenseProvider))]
    public class LocalConfig
    {
        /// <summary>
        /// Serializer for LocalConfigXml2, reused for every load and save of the config file.
        /// </summary>
        private SerializeLocaaConfig serializeLocalConfig = new SerializeLocaaConfig();
        private SerializeLoginHistory serializeLoginHistory = new SerializeLoginHistory();
        /// <summary>
        /// Version string read from the config file; it stays null when LoadLocalConfig rebuilds a
        /// default config instead of reading one.
        /// </summary>
        private string currentConfigVersion;
        private LocalConfigLoginHistory loginHistory;
        private LocalConfigLoginHistoryXml loginHistoryXml;
        private string localConfigFullFileName;

        /// <summary>
        /// Read by LoadLocalConfig; when a file exists at this path it is applied once and then
        /// deleted, and the normal config load is skipped for that run.
        /// </summary>
        private string jobProcessorCredentialsFixFileName;

        private string loginHistoryFileName;

        private LocalConfigXml2 localCfgXml;

        private bool initByNewLocalConfiguration;

        private List<LocalConfigCommandItem> commands;

        private IEnumerable<IEcEntityType> ecEntTypes;

        private bool diagModeEnable;

        private bool mockModeEnable;

        private bool ignoreAddons;

        private bool autoInitImport;

        private TraceLevel loggingLevel;

        private bool rawMaterialBOMRows;

        private string sendToDiCmdDisplayName;

        private List<LocalConfigErpDataTab> erpDataTabs;

        private bool isLoginInOtherVault;

        private bool cmdUpdateVltPropValsAvailable;



        private string ConfigVersion
        {
            get
            {
                return $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major}." +
                    $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor}";
            }
        }
        internal string CurrentConfigVersion
        {
            get
            {
                return currentConfigVersion;
            }
            set
            {
                currentConfigVersion = value;
            }
        }

        private LocalConfigLoginHistory LoginHistory
        {
            get
            {
                return loginHistory;
            }
            set
            {
                loginHistory = value;
            }
        }

        private LocalConfigLoginHistoryXml LoginHistoryXml
        {
            get
            {
                return loginHistoryXml;
            }
            set
            {
                loginHistoryXml = value;
            }
        }

        private string LocalConfigFullFileName
        {
            get
            {
                return localConfigFullFileName;
            }
            set
            {
                localConfigFullFileName = value;
            }
        }

        private string JobProcessorCredentialsFixFileName
        {
            get
            {
                return jobProcessorCredentialsFixFileName;
            }
            set
            {
                jobProcessorCredentialsFixFileName = value;
            }
        }

        private string LoginHistoryFileName
        {
            get
            {
                return loginHistoryFileName;
            }
            set
            {
                loginHistoryFileName = value;
            }
        }

        private LocalConfigXml2 LocalCfgXml
        {
            get
            {
                return localCfgXml;
            }
            set
            {
                localCfgXml = value;
            }
        }

        private bool InitByNewLocalConfiguration
        {
            get
            {
                return initByNewLocalConfiguration;
            }
            set
            {
                initByNewLocalConfiguration = value;
            }
        }

        internal List<LocalConfigCommandItem> Commands
        {
            get
            {
                return commands;
            }
            set
            {
                commands = value;
            }
        }

        /// <summary>
        /// Only the setter is reachable from outside the class; the value is set by other code and
        /// read only internally.
        /// </summary>
        internal IEnumerable<IEcEntityType> EcEntTypes
        {
            private get
            {
                return ecEntTypes;
            }
            set
            {
                ecEntTypes = value;
            }
        }

        internal bool DiagModeEnable
        {
            get
            {
                return diagModeEnable;
            }
            set
            {
                diagModeEnable = value;
            }
        }

        internal bool MockModeEnable
        {
            get
            {
                return mockModeEnable;
            }
            set
            {
                mockModeEnable = value;
            }
        }

        internal bool IgnoreAddons
        {
            get
            {
                return ignoreAddons;
            }
            set
            {
                ignoreAddons = value;
            }
        }

        internal bool AutoInitImport
        {
            get
            {
                return autoInitImport;
            }
            set
            {
                autoInitImport = value;
            }
        }

        internal TraceLevel LoggingLevel
        {
            get
            {
                return loggingLevel;
            }
            set
            {
                loggingLevel = value;
            }
        }

        internal bool RawMaterialBOMRows
        {
            get
            {
                return rawMaterialBOMRows;
            }
            set
            {
                rawMaterialBOMRows = value;
            }
        }

        internal string SendToDiCmdDisplayName
        {
            get
            {
                return sendToDiCmdDisplayName;
            }
            set
            {
                sendToDiCmdDisplayName = value;
            }
        }
        internal List<LocalConfigErpDataTab> ErpDataTabs
        {
            get
            {
                return erpDataTabs;
            }
            set
            {
                erpDataTabs = value;
            }
        }

        /// <summary>
        /// Only SetLoginInOteherVault sets this to true; SaveLoginHistory checks it to decide
        /// whether the history elements get back-filled.
        /// </summary>
        internal bool IsLoginInOtherVault
        {
            get
            {
                return isLoginInOtherVault;
            }
            private set
            {
                isLoginInOtherVault = value;
            }
        }
        internal bool CmdUpdateVltPropValsAvailable
        {
            get
            {
                return cmdUpdateVltPropValsAvailable;
            }
            set
            {
                cmdUpdateVltPropValsAvailable = value;
            }
        }

        internal string VaultVersion
        {
            get
            {
                return $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Major}." +
                    $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Minor}." +
                    $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build}." +
                    $"{System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision}";
            }
        }

        /// <summary>
        /// The license is checked once per type; if LicenseManager.Validate throws, the type
        /// initializer fails and the class cannot be used at all.
        /// </summary>
        static LocalConfig()
        {
            System.ComponentModel.LicenseManager.Validate(typeof(LocalConfig));
        }

        /// <summary>
        /// Sets both flags before InitializeComponents runs so the loading code sees them already
        /// in place.
        /// </summary>
        public LocalConfig()
        {
            isLoginInOtherVault = false;
            cmdUpdateVltPropValsAvailable = true;

            InitializeComponents();
        }



        /// <summary>
        /// The order matters: migration can copy files into the vault folder that the next step
        /// then picks up, and the file names must be resolved before Load reads them.
        /// </summary>
        private void InitializeComponents()
        {
            // Any exception in this sequence is swallowed, which can leave the instance partly
            // loaded, for example with Commands or LoginHistory still null.
            try
            {
                MigrateToNewLocalConfiguration();

                // LoginHistory is still null at this point, so the path can come only from the
                // current server and vault or fall back to the product-name file.
                LocalConfigFullFileName = GetOldConfigLocalFullFileName();

                LoginHistoryFileName = GetLoginHistoryFileName();


                Load();


                // A freshly rebuilt default config leaves CurrentConfigVersion null. Null never
                // equals ConfigVersion, so UpdateLocalConfig always runs after a rebuild.
                if (CurrentConfigVersion != ConfigVersion)
                {
                    UpdateLocalConfig();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The config is loaded before the login history, so nothing done while loading the config
        /// can rely on LoginHistory.
        /// </summary>
        private void Load()
        {
            LoadLocalConfig();
            LoadLoginHistory();
        }

        private void LoadLoginHistory()
        {
            // When the history file is missing, the history comes from a default
            // LocalConfigLoginHistoryXml and is kept in memory only until SaveLoginHistory writes
            // it.
            if (!IsExistFile(LoginHistoryFileName))
            {
                LoginHistoryXml = new LocalConfigLoginHistoryXml();

                LoginHistory = LoginHistoryXml.ToLoginHistory();
            }
            else
            {
                using (StreamReader textReader = new StreamReader(LoginHistoryFileName))
                {
                    LoginHistoryXml = (LocalConfigLoginHistoryXml)serializeLoginHistory.DeserializeObject(textReader);
                    LoginHistory = LoginHistoryXml.ToLoginHistory();
                }
            }
        }

        /// <summary>
        /// Takes one of three paths: apply a pending job-processor credentials file, rebuild and
        /// save a default config, or read the existing config file into the typed properties.
        /// </summary>
        private void LoadLocalConfig()
        {
            string jpCredFixFfn = JobProcessorCredentialsFixFileName;
            var jpCredFixClsid = EC_PCSX.GetJobProcessorCredentialsClsid();
            if (File.Exists(jpCredFixFfn))
            {
                var text = File.ReadAllText(jpCredFixFfn);
                using (var reader = new StringReader(text))
                {
                    // The credentials are deserialized from the file text, and the class ID and
                    // credentials are assigned to the job processor connection.
                    var jpCred = ClassFactory.CreateCredentialsTypeFromXML(reader, JobProcessorCredentialsFixFileName) as JobProcessorCredentials;
                    ClassFactory.JobProcessorServerConnection2.CredentialsClassID = jpCredFixClsid;
                    ClassFactory.JobProcessorServerConnection2.Credentials = jpCred;
                }
                // Nach erfolgreichem Fix, die Datei löschen, damit dieser Vorgang beim nächsten Start nicht erneut ausgeführt wird.
                File.Delete(jpCredFixFfn);
            }
            else
            {
                // A default config replaces the file when the file is missing or when the job
                // processor credentials class ID differs from the expected constant. In the second
                // case an existing file is overwritten.
                if (!IsExistFile(LocalConfigFullFileName) || EC_PCSX.GetJobProcessorCredentialsClsid() != ConfigConstants.JobProcessorCredentialsClass)
                {
                    // UpdateCommandsValues and UpdateErpDataTabsValues see empty lists on the new
                    // object, so they add the full default commands and tabs.
                    LocalCfgXml = new LocalConfigXml2();

                    UpdateCommandsValues();

                    UpdateErpDataTabsValues();

                    // These must be copied before SaveLocalConfig, because SaveLocalConfig
                    // rebuilds the XML lists from Commands and ErpDataTabs. DiagModeEnable and the
                    // other flags are not set here, so the saved flags come from the current
                    // property values.
                    Commands = LocalCfgXml.CommandItems.ToLocalConfigCommandItems();
                    ErpDataTabs = LocalCfgXml.ErpDataTabs.ToErpDataTabs();

                    SaveLocalConfig();
                }
                else
                {
                    using (StreamReader textReader = new StreamReader(LocalConfigFullFileName))
                    {
                        LocalCfgXml = (LocalConfigXml2)serializeLocalConfig.DeserializeObject(textReader);
                    }

                    Commands = LocalCfgXml.CommandItems.ToLocalConfigCommandItems();

                    ErpDataTabs = LocalCfgXml.ErpDataTabs.ToErpDataTabs();

                    // Only the value 1 counts as true; 0 or any other number reads as false.
                    DiagModeEnable = LocalCfgXml.DiagMode == 1;
                    MockModeEnable = LocalCfgXml.MockMode == 1;
                    SendToDiCmdDisplayName = LocalCfgXml.SendTODiCmdDisplayName;
                    IgnoreAddons = LocalCfgXml.IgnoreAddons == 1;
                    AutoInitImport = LocalCfgXml.AutoInitImport == 1;
                    RawMaterialBOMRows = LocalCfgXml.RawMaterialBOMRows == 1;
                    // The integer is cast straight to TraceLevel, so the file's default of 2
                    // becomes TraceLevel.Warning.
                    LoggingLevel = (TraceLevel)LocalCfgXml.Logging;
                    CurrentConfigVersion = LocalCfgXml.Version;
                }
            }
        }

        /// <summary>
        /// Upgrades an older config in place. Each version case falls through to the next one with
        /// goto, so a file from an older version runs every later step in turn.
        /// </summary>
        private void UpdateLocalConfig()
        {
            switch (CurrentConfigVersion)
            {
                // An empty version and every version from "2.1" to "2.16" start at the command
                // update. For example, "2.16" runs the command update, the tab update, the
                // raw-material reset, the command lookup, the export flags, and then save and
                // reload. "2.18" starts at the raw-material reset.
                case "":
                case "2.1":
                case "2.2":
                case "2.3":
                case "2.4":
                case "2.5":
                case "2.6":
                case "2.7":
                case "2.8":
                case "2.9":
                case "2.10":
                case "2.11":
                case "2.12":
                case "2.13":
                case "2.14":
                case "2.15":
                case "2.16":
                    UpdateCommandsValues();
                    goto case "2.17";
                case "2.17":
                    UpdateErpDataTabsValues();
                    goto case "2.18";
                case "2.18":
                    // Both the XML value and the working property are reset, so the value survives
                    // the SaveLocalConfig that follows.
                    LocalCfgXml.RawMaterialBOMRows = 0;
                    RawMaterialBOMRows = false;
                    goto case "2.19";
                case "2.19":
                    // Keeps references to the items whose display names end in these suffixes.
                    // Find returns null when none match.
                    LocalCfgXml.OmsCommandItem = LocalCfgXml.CommandItems.Find((LocalConfigCommandItemXml it) => it.DisplayName.EndsWith("an MR-Online") || it.DisplayName.EndsWith("An MR-Online"));
                    LocalCfgXml.ErpCommandItem = LocalCfgXml.CommandItems.Find((LocalConfigCommandItemXml it) => it.DisplayName.EndsWith(" an ERP"));
                    goto case "2.20";
                case "2.20":
                    LocalCfgXml.OmsCommandItem = LocalCfgXml.CommandItems.Find((LocalConfigCommandItemXml it) => it.DisplayName.EndsWith("an MR-Online") || it.DisplayName.EndsWith("An MR-Online"));
                    LocalCfgXml.ErpCommandItem = LocalCfgXml.CommandItems.Find((LocalConfigCommandItemXml it) => it.DisplayName.EndsWith(" an ERP"));
                    // The former per-target flags ExportDateReqErp and ExportDateReqOms become the
                    // flags on the matched command items, where 1 means enabled. A missing item is
                    // skipped.
                    if (LocalCfgXml.ErpCommandItem != null)
                    {
                        LocalCfgXml.ErpCommandItem.EnabledForExportOnRequest = LocalCfgXml.ExportDateReqErp == 1;
                    }
                    if (LocalCfgXml.OmsCommandItem != null)
                    {
                        LocalCfgXml.OmsCommandItem.EnabledForExportOnRequest = LocalCfgXml.ExportDateReqOms == 1;
                    }
                    goto default;
                // A version not named in any case, including null after a default rebuild, lands
                // here. The XML lists are copied into the working properties first, because
                // SaveLocalConfig overwrites the XML from those properties.
                default:
                    Commands = LocalCfgXml.CommandItems.ToLocalConfigCommandItems();
                    ErpDataTabs = LocalCfgXml.ErpDataTabs.ToErpDataTabs();
                    SaveLocalConfig();
                    // The reload reads the file just written, so CurrentConfigVersion becomes
                    // ConfigVersion when the normal file-read path is taken.
                    LoadLocalConfig();
                    break;
                // These two versions leave the config untouched, with no save and no reload.
                case "2.a":
                case "2.b":
                    break;
            }
        }

        /// <summary>
        /// The config is always saved; the login history is saved only when both the server and the
        /// vault are non-null.
        /// </summary>
        internal void Save(string serverName, string vault)
        {
            SaveLocalConfig();

            if (serverName != null && vault != null)
            {
                SaveLoginHistory(serverName, vault);
            }
        }
        /// <summary>
        /// Records an explicit target server and vault. The flag set here makes SaveLoginHistory
        /// write these values as they are instead of replacing them with the values passed to Save.
        /// </summary>
        internal void SetLoginInOteherVault(string server, string vault)
        {
            LoginHistory.ServerName = server;
            LoginHistory.LastVault = vault;
            IsLoginInOtherVault = true;
        }
        /// <summary>
        /// Without an explicit other-vault login, elements that have no server or vault are
        /// back-filled and the top-level server and vault are replaced. The whole history is then
        /// rewritten to its file.
        /// </summary>
        private void SaveLoginHistory(string serverName, string vault)
        {
            if (IsLoginInOtherVault == false)
            {
                var curElem = LoginHistory.LoginHistoryElements;
                if (curElem != null)
                {
                    curElem.ForEach(delegate (LocalConfigLoginHistoryElement lhe)
                    {
                        // For example, an element with ServerName "" and LastVault "" that is
                        // saved with server S and vault V becomes (S, V). An element (S, "") also
                        // gets V, but an element for a different server keeps its empty vault.
                        if (lhe.ServerName == "") { lhe.ServerName = serverName; }
                        if (lhe.ServerName == serverName && lhe.LastVault == "")
                        {
                            lhe.LastVault = vault;
                        }
                    });
                }

                LoginHistory.ServerName = serverName;
                LoginHistory.LastVault = vault;
            }

            // The XML object is rebuilt from the working history on each save, so it always
            // reflects the in-memory state.
            LoginHistoryXml = LoginHistory.ToLoginHistoryXml();

            File.WriteAllText(LoginHistoryFileName,
                              serializeLoginHistory.SerializeObject(LoginHistoryXml));
        }

        /// <summary>
        /// An empty command list gets eight default export commands. A non-empty list is
        /// normalized: the ItemMasterV2 and ItemMasterV1 commands are renamed or added, and two
        /// specific named commands are removed.
        /// </summary>
        private void UpdateCommandsValues()
        {
            if (LocalCfgXml.CommandItems.Count == 0)
            {
                // The constructor takes the display name, then the GUID, then the class ID, so the
                // second argument is the command GUID.
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(string.Format(Resources.StrLblExportMatToWJ, 0), DiStarter.SendToDi2GCommand, DiStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportMatToBika, WebStarter.SendToItemMaster2GCommand, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportMatToNavision, WebStarter.SendToItemMasterNavCommand, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnProcureware, WebStarter.SendToItemMasterV2Command, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnSAP, WebStarter.SendToItemMasterV1Command, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnSAPVolumeKg, WebStarter.SendToItemMasterV1VolumeKgCommand, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnATONCE, WebStarter.SendToItemMasterV4Command, WebStarter.CommandId));
                LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnKline, WebStarter.SendToItemMasterV5Command, WebStarter.CommandId));
            }
            else
            {
                try
                {
                    // Matches a display name that contains the export label followed by any word
                    // characters. The resource text is placed inside the regex unchanged.
                    var exportArtikelCmdPattern = $"\\b({Resources.StrLblExportArtikelAn})\\w*\\b";
                    {
                        // Only items whose name matches, whose class ID is the web starter's and
                        // whose GUID is exactly the V2 command are renamed. If none match, a new
                        // V2 item is appended instead.
                        var itemMasterV2Cmds = LocalCfgXml.CommandItems.FindAll((LocalConfigCommandItemXml it) => Regex.Match(it.DisplayName, exportArtikelCmdPattern) is var m && m.Success && it.ClassID == WebStarter.CommandId && it.Guid == WebStarter.SendToItemMasterV2Command);
                        if (itemMasterV2Cmds.Count == 0)
                        {
                            LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnProcureware, WebStarter.SendToItemMasterV2Command, WebStarter.CommandId));
                        }
                        else
                        {
                            itemMasterV2Cmds.ForEach(delegate (LocalConfigCommandItemXml it)
                            {
                                it.DisplayName = Resources.StrLblExportArtikelAnProcureware;
                            });
                        }
                        LocalCfgXml.CommandItems.RemoveAll((LocalConfigCommandItemXml it) => (it.DisplayName == Resources.StrLblExportArtikelAn2GParts && it.ClassID == WebStarter.CommandId) || (it.DisplayName == Resources.StrLblExportArtikelAnAgresso && it.ClassID == WebStarter.CommandId));
                    }
                    // Same rule as for V2, applied to the exact V1 command GUID.
                    var itemMasterV1Cmds = LocalCfgXml.CommandItems.FindAll((LocalConfigCommandItemXml it) => Regex.Match(it.DisplayName, exportArtikelCmdPattern) is var m && m.Success && it.ClassID == WebStarter.CommandId && it.Guid == WebStarter.SendToItemMasterV1Command);
                    if (itemMasterV1Cmds.Count == 0)
                    {
                        LocalCfgXml.CommandItems.Add(new LocalConfigCommandItemXml(Resources.StrLblExportArtikelAnSAP, WebStarter.SendToItemMasterV1Command, WebStarter.CommandId));
                    }
                    else
                    {
                        itemMasterV1Cmds.ForEach(delegate (LocalConfigCommandItemXml it)
                        {
                            it.DisplayName = Resources.StrLblExportArtikelAnSAP;
                        });
                    }
                    var i = 0;
                    // StartsWith also matches the exact V1 GUID, so items renamed just above are
                    // renamed again here if their new name still matches the pattern. Matching
                    // items are numbered in list order from 1; two matches are formatted with 1
                    // and 2. An exception at any step is swallowed and leaves the edits made so
                    // far.
                    LocalCfgXml.CommandItems.FindAll((LocalConfigCommandItemXml it) => Regex.Match(it.DisplayName, exportArtikelCmdPattern) is var m && m.Success && it.ClassID == WebStarter.CommandId && it.Guid.StartsWith(WebStarter.SendToItemMasterV1Command)).ForEach((LocalConfigCommandItemXml it) => it.DisplayName = string.Format(Resources.StrLblExportArtikelAnSAPSpezial, ++i));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// An empty tab list gets three tabs with the values 1, 2 and 3, all with Visible 0.
        /// Otherwise only a missing tab with value 3 is appended; the other tabs are not checked.
        /// </summary>
        private void UpdateErpDataTabsValues()
        {
            if (LocalCfgXml.ErpDataTabs.Count == 0)
            {
                LocalCfgXml.ErpDataTabs.Add(new LocalConfigErpDataTabXml(Resources.StrTitleArbeitsplan1, 1, 0));
                LocalCfgXml.ErpDataTabs.Add(new LocalConfigErpDataTabXml(Resources.StrTitleArbeitsplan2, 2, 0));
                LocalCfgXml.ErpDataTabs.Add(new LocalConfigErpDataTabXml(Resources.StrTitleKalkulation, 3, 0));
            }
            else if (LocalCfgXml.ErpDataTabs.Find((LocalConfigErpDataTabXml it) => it.Value == 3) == null)
            {
                LocalCfgXml.ErpDataTabs.Add(new LocalConfigErpDataTabXml(Resources.StrTitleKalkulation, 3, 0));
            }
        }

        /// <summary>
        /// Copies the working properties into LocalCfgXml and writes the whole file, so Commands,
        /// ErpDataTabs and LocalCfgXml must all be set beforehand.
        /// </summary>
        private void SaveLocalConfig()
        {
            LocalCfgXml.CommandItems = Commands.ToLocalConfigCommandXmlItems();
            LocalCfgXml.ErpDataTabs = ErpDataTabs.ToErpDataXmlTabs();
            LocalCfgXml.DiagMode = (DiagModeEnable ? 1 : 0);
            LocalCfgXml.Logging = (int)LoggingLevel;
            {
                var ecStore = ClassFactory.EvEcCore.ErpCnn2GStore;
                // Mock mode and ignore-addons are written from the properties only when the
                // EC_MOCK feature lock succeeds. Otherwise MockMode is forced to 0 and
                // IgnoreAddons to 1, whatever the properties hold.
                if (ecStore.LockEcFeature(EvEcStoreFeatures.EC_MOCK))
                {
                    LocalCfgXml.MockMode = (MockModeEnable ? 1 : 0);
                    LocalCfgXml.IgnoreAddons = (IgnoreAddons ? 1 : 0);
                }
                else
                {
                    LocalCfgXml.MockMode = 0;
                    LocalCfgXml.IgnoreAddons = 1;
                }
            }
            LocalCfgXml.AutoInitImport = (AutoInitImport ? 1 : 0);
            LocalCfgXml.RawMaterialBOMRows = (RawMaterialBOMRows ? 1 : 0);
            LocalCfgXml.SendTODiCmdDisplayName = SendToDiCmdDisplayName;
            // The file is always stamped with the current major.minor version, which stops the
            // next load from running the upgrade again.
            LocalCfgXml.Version = ConfigVersion;

            File.WriteAllText(LocalConfigFullFileName, serializeLocalConfig.SerializeObject(LocalCfgXml));
        }

        /// <summary>
        /// Builds the per-vault file name from the first history element only. With no elements it
        /// returns an empty string, and File.Exists treats that as missing.
        /// </summary>
        private string GetLocalConfigFileNameByLoginHistory()
        {
            if (LoginHistory.LoginHistoryElements.Count > 0)
            {
                return $"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\\{GetServerName(LoginHistory.LoginHistoryElements[0].ServerName)}-{LoginHistory.LoginHistoryElements[0].LastVault}.xml";
            }
            return string.Empty;
        }

        internal static string GetServerName(string serverName)
        {
            string serverNamePart = serverName;
            try
            {
                serverNamePart = serverName.Replace("http://", "").Replace(".", "@").Replace(":", "@")
                            .Replace("/", "@");

                if (serverNamePart.EndsWith("@" + Resources.StrWsSuffix + "@"))
                {
                    // Removes the suffix text plus the two '@' characters around it.
                    serverNamePart = serverNamePart.Substring(0, serverNamePart.Length - (1 + Resources.StrWsSuffix.Length + 1));
                }
            }
            catch
            {
            }
            return serverNamePart;
        }

        private string GetLoginHistoryFileName()
        {
            return $"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\\LoginHistory.xml";
        }

        /// <summary>
        /// Moves older settings into their newer locations. The user-defaults file is copied to the
        /// path stored in the registry, and the old config file is copied into the vaults folder
        /// under the vault-defaults name; the registry keys are deleted after each move. Every
        /// exception is swallowed, so a failed step leaves the old state in place.
        /// </summary>
        private void MigrateToNewLocalConfiguration()
        {
#pragma warning disable CS0168 // Die Variable ist deklariert, wird aber nie verwendet.
            try
            {
                var appQueryType = Registry.Type.ApplicationUserDefaults;
                var appQueryFullName = $@"{Registry.SubKeys.ApplicationName}\{Registry.SubKeys.AppDefaults.Name}\{Registry.SubKeys.AppDefaults.Action}";
                var appKeyName = Registry.SubKeys.AppDefaults.KeyName;
                // The registry value is used as the target path for the copied user-defaults file.
                var apDefaultSetting = ClassFactory.ApRegistry.ReadValue(appQueryType, appQueryFullName, appKeyName);

                var curUserDefaultsFfn = PathUtil.Instance.GetConfigFfn(FcConfig.UserDefaults);
                if (File.Exists(curUserDefaultsFfn) && ClassFactory.ApRegistry.ValueExist(appQueryType, appQueryFullName, appKeyName))
                {
                    bool delete_UDF = true;
                    // The copy runs only when the target does not exist yet. If the copy fails,
                    // the source file and the registry tree are kept so the move can be tried on
                    // the next start.
                    if (!File.Exists(apDefaultSetting))
                    {
                        if (Ox.EC_PCSX.CopyFile(curUserDefaultsFfn, apDefaultSetting))
                        {
                            File.Delete(curUserDefaultsFfn);
                            ClassFactory.ApRegistry.WriteValue(appQueryType, appQueryFullName, appKeyName, FcConfig.UserDefaults);
                        }
                        else { delete_UDF = false; }
                    }
                    // When the target already existed, the registry tree is deleted even though no
                    // copy ran.
                    if (delete_UDF == true)
                    {
                        ClassFactory.ApRegistry.DeleteSubkeyTree(Registry.Type.ApplicationMachineDefaults, $@"{Registry.SubKeys.ApplicationName}\{Registry.SubKeys.AppDefaults.Name}\{Registry.SubKeys.AppDefaults.Action}");
                    }
                }

                // The first value names the registry key whose existence triggers the vault
                // migration; the second gives the file name for the copied config.
                var vaultMachineDefaults = ClassFactory.ApRegistry.ReadValue(Registry.Type.ApplicationMachineDefaults, $@"{Registry.SubKeys.ApplicationName}\{Registry.SubKeys.VaultDefaults.Name}\{Registry.SubKeys.VaultDefaults.Action.MachineName}", "");
                var vaultDefaults = ClassFactory.ApRegistry.ReadValue(Registry.Type.ApplicationMachineDefaults, $@"{Registry.SubKeys.ApplicationName}\{Registry.SubKeys.VaultDefaults.Name}\{Registry.SubKeys.VaultDefaults.Action.Name}", "");

                if (ClassFactory.ApRegistry.KeyExist(Registry.Type.ApplicationMachineDefaults, vaultMachineDefaults))
                {
                    string vaultConfigFile = $@"{vaultDefaults}.xml";
                    // The registry tree is removed only when an old config file was found. An
                    // existing target file is kept and is not overwritten.
                    if (File.Exists(GetOldConfigLocalFullFileName()))
                    {
                        if (!File.Exists($@"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\{vaultConfigFile}"))
                        {
                            Ox.EC_PCSX.CopyFile(GetOldConfigLocalFullFileName(), $@"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\{vaultConfigFile}");
                        }
                        ClassFactory.ApRegistry.DeleteSubkeyTree(Registry.Type.ApplicationMachineDefaults, $@"{Registry.SubKeys.ApplicationName}\{Registry.SubKeys.VaultDefaults.Name}");
                    }
                }
            }
            catch (Exception)
            {
            }
#pragma warning restore CS0168 // Die Variable ist deklariert, wird aber nie verwendet.
        }

        /// <summary>
        /// Starts from the product-name file and prefers the per-vault file for the current server
        /// and vault when that file exists. The login history is used only when no current server
        /// or vault is known and the history has already been loaded.
        /// </summary>
        private string GetOldConfigLocalFullFileName()
        {
            var configFile = $"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\\{Resources.StrProductName}.xml";

            if (!string.IsNullOrEmpty(EC_PCSX.GetCurrentServerName()) && !string.IsNullOrEmpty(EC_PCSX.GetCurrentVaultName()))
            {
                var configFileViaVault = $"{((EcCore)ClassFactory.EvEcCore).AppConfigVaults}\\{GetServerName(EC_PCSX.GetCurrentServerName())}-{EC_PCSX.GetCurrentVaultName()}.xml";
                if (File.Exists(configFileViaVault))
                {
                    configFile = configFileViaVault;
                }
            }
            else if (LoginHistory != null)
            {
                var configFileViaLoginHistory = GetLocalConfigFileNameByLoginHistory();
                if (File.Exists(configFileViaLoginHistory))
                {
                    configFile = configFileViaLoginHistory;
                }
            }

            return configFile;
        }

        private bool IsExistFile(string file)
        {
            return File.Exists(file);
        }
    }
}
