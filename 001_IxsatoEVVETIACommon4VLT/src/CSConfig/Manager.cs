/*
 * Public entry point for a product's Vault configuration. It works out the product name and
 * version, uses the vault's root folder as the config folder, and hands all file work to a single
 * FileUtilities created on first use. Reading goes through GetConfig. Editing is EditStart
 * followed by EditSave or EditCancel, and SwitchConfigType reserves the files before changing the
 * mode. One FileUtilities object, with its file set, serves every call on a Manager.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;
using System.Reflection;

namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    public class Manager
    {
        #region readonly and const

        /// <summary>
        /// The mode file stores the name, e.g. "MultiSite", not the number.
        /// </summary>
        public enum ConfigType
        {
            SingleSite = 0,
            MultiSite = 1
        }

        #endregion readonly and const

        #region private props

        private FileUtilities zz_CfgFileUtils;

        private Folder ConfigFolder { get; set; }

        private Connection VltCn { get; set; }

        #endregion private props

        #region public props

        public string ProductVersion { get; private set; }

        public string ConfigNotAvailableErrorMessage { get; set; }

        public string ProductName { get; private set; } = string.Empty;

        #endregion public props

        #region private props

        /// <summary>
        /// Built on first use, because its constructor queries the local workgroup; the name and
        /// version are fixed by then.
        /// </summary>
        private FileUtilities CfgFileUtils
        {
            get
            {
                if (zz_CfgFileUtils == null)
                {
                    zz_CfgFileUtils = new FileUtilities(
                        VltCn,
                        ConfigFolder,
                        ProductName,
                        ProductVersion);
                }
                return zz_CfgFileUtils;
            }
        }

        #endregion private props

        #region public functions

        public Manager(Connection vltCn, Assembly productAssy = null)
        {
            VltCn = vltCn;

            if (null == productAssy)
            {
                // With no assembly given, the assembly that called this constructor names the
                // product.
                productAssy = Assembly.GetCallingAssembly();
            }

            ProductName = System.IO.Path.GetFileNameWithoutExtension(productAssy.Location);
            ProductVersion = productAssy.GetName().Version.ToString();

            InitiateMe();
        }

        public Manager(Connection vltCn, string productName, string productVersion)
        {
            VltCn = vltCn;

            if (string.IsNullOrWhiteSpace(productName))
            {
                throw new Exception("Invalid configName parameter passed");
            }

            ProductName = productName;
            // A null version becomes empty, which gives a product-and-version text such as "Tool "
            // with a trailing space.
            ProductVersion = productVersion == null ? string.Empty : productVersion;

            InitiateMe();
        }

        #endregion public functions

        private void InitiateMe()
        {
            // The config files are kept directly in the vault's root folder.
            ConfigFolder = VltCn.FolderManager.RootFolder;

            ConfigNotAvailableErrorMessage = string.Format(
                Properties.Resources.ConfigurationIsNotAvailableAskYourAdministratorToSetUpTheProductFirst, ProductName);
        }

        internal void SetRemoteSiteLabels(System.Collections.Generic.IEnumerable<string> remoteSiteLabels)
        {
            CfgFileUtils.SetRemoteLabels(remoteSiteLabels);
        }

        /// <summary>
        /// Reads without reserving or creating files. When nothing is stored, it throws
        /// ConfigNotAvailableErrorMessage unless the flag is false, in which case the unavailable
        /// result is returned.
        /// </summary>
        public ConfigData GetConfig(bool throwExceptionOnCfgNotAvailable = true)
        {
            var vltCfgData = CfgFileUtils.GetConfigData();
            if (!vltCfgData.Available
                & throwExceptionOnCfgNotAvailable)
            {
                throw new Exception(ConfigNotAvailableErrorMessage);
            }

            return vltCfgData;
        }

        /// <summary>
        /// Reserves the files, creating any that are missing, before reading them. The caller is
        /// expected to finish with EditSave or EditCancel.
        /// </summary>
        public ConfigData EditStart()
        {
            ConfigData vltCfgData = new ConfigData(false, ConfigType.MultiSite, string.Empty);
            string funcNameForErrMsg = "init";

            try
            {
                funcNameForErrMsg = "GetProductCfgFileSet";
                CfgFileUtils.Reserve();

                funcNameForErrMsg = "FetchCfgContent";
                vltCfgData = CfgFileUtils.GetConfigData();
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }

            return vltCfgData;
        }

        /// <summary>
        /// SaveCfg reserves the files itself, so this also runs without a prior EditStart.
        /// </summary>
        public void EditSave(string cfgData, ConfigType cfgType, bool saveToAllSites = false)
        {
            CfgFileUtils.SaveCfg(cfgData, cfgType, saveToAllSites);
        }

        public void EditCancel()
        {
            CfgFileUtils.Unreserve();
        }

        public void SwitchConfigType(ConfigType requiredCfgType)
        {
            string funcNameForErrMsg = "init";

            try
            {
                funcNameForErrMsg = "Reserve";
                CfgFileUtils.Reserve();

                funcNameForErrMsg = "SwitchConfigType";
                CfgFileUtils.SwitchConfigType(requiredCfgType);
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }
    } // end class
} // eon
