/*
 * Serializable settings for the Vault client UI: whether add-ons load, two command labels, a
 * setting source and a restart-request flag. GetSetting yields an instance, SaveSettings writes to
 * a given source and reports errors through an out message, and SettingsComply compares local
 * settings with server settings. As shown, GetSetting and GetSettingFfn return null, SaveSettings
 * sets errMsg to null and returns true, and SettingsComply returns true for any pair.
 */
using System;
using System.Xml.Serialization;

namespace ErpCnn2g.Settings
{
    [Serializable]
    public class VaultClientUI
    {
        private bool _loadAddons;
        private string _commandLabel_SendToDataInterface;
        private string _commandLabel_RawMaterial;
        private string _settingSourceAdmsAndVault;
        private bool _vaultExplorerUIUpdateRestartRequest;

        public bool LoadAddons { get => _loadAddons; set => _loadAddons = value; }
        public string CommandLabel_SendToDataInterface { get => _commandLabel_SendToDataInterface; set => _commandLabel_SendToDataInterface = value; }
        public string CommandLabel_RawMaterial { get => _commandLabel_RawMaterial; set => _commandLabel_RawMaterial = value; }
        public string SettingSourceAdmsAndVault { get => _settingSourceAdmsAndVault; set => _settingSourceAdmsAndVault = value; }
        public bool VaultExplorerUIUpdateRestartRequest { get => _vaultExplorerUIUpdateRestartRequest; set => _vaultExplorerUIUpdateRestartRequest = value; }

        public static VaultClientUI GetSetting()
        {
            return null;
        }

        /// <summary>
        /// errMsg is an out parameter, so it must be assigned before returning; a null message goes
        /// with the true result.
        /// </summary>
        public bool SaveSettings(string settingSource, out string errMsg)
        {
            errMsg = null;
            return true;
        }

        public static bool SettingsComply(VaultClientUI localSettings, VaultClientUI serverSettings)
        {
            return true;
        }

        private static string GetSettingFfn()
        {
            return null;
        }
    }
}
