/*
 * Keeps one product's configuration in a set of Vault files in a config folder: a mode file
 * holding the config type name, one multi-site file, and one file per site named after a workgroup
 * label. RefreshProductCfgFileSet rebuilds the in-memory set keyed by master id, downloads each
 * file's text and reads the mode, and every operation here starts from that set. Reserve refreshes
 * the set, creating missing files, and checks the files out. SaveCfg reserves, fills in each
 * file's updated text, and then checks files back in or releases them. Unreserve releases this
 * user's checkouts, and SwitchConfigType expects Reserve to have run first.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    internal class FileUtilities
    {
        #region CONSTs & readonly

        /// <summary>
        /// Every config file name starts with this prefix, joined to the product name by '~'.
        /// </summary>
        private const string ConfigFileNamePrefix = "csc";

        private const string ConfigFileExtension = ".cfg";

        #endregion CONSTs & readonly

        #region private fields

        /// <summary>
        /// Mode read from the mode file. It is reset to MultiSite on each refresh and becomes
        /// SingleSite only when the mode file's text starts with that name.
        /// </summary>
        private Manager.ConfigType ProductCfgType { get; set; } = Manager.ConfigType.MultiSite;

        /// <summary>
        /// Backing field for CfgFileBeh, created on first use.
        /// </summary>
        private FileBehavior zz_CfgFileBeh;

        /// <summary>
        /// Backing field for RemoteSitesLabels. It stays null until the getter loads the workgroups
        /// or SetRemoteLabels supplies labels.
        /// </summary>
        private IEnumerable<string> zz_RemoteSitesLabels;

        /// <summary>
        /// Files of this product found in the config folder, keyed by Vault master id. A file keeps
        /// its key across versions, while its VaultFile is replaced after each checkout, undo or
        /// check-in.
        /// </summary>
        private Dictionary<long, File> ProductCfgFileSet = new Dictionary<long, File>();

        #endregion private fields

        #region ctor

        internal FileUtilities(
            Connection vltCn,
            Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder cfgFolder,
            string productName,
            string productVersion)
        {
            VltCn = vltCn;
            ConfigFolder = cfgFolder;

            ProductName = productName;
            ProductNameAndVersion = $"{ProductName} {productVersion}";

            // For product "Tool" the base is "csc~Tool". That gives the mode file "csc~Tool.cfg",
            // the multi-site file "csc~Tool~.cfg" and, for local site "North", the per-site file
            // "csc~Tool~North.cfg".
            ConfigFileNameBase = $"{ConfigFileNamePrefix}~{ProductName}";

            // The local workgroup label is fetched once here, so every name built from it stays
            // fixed for the object's life, and creating the object already calls the replication
            // service.
            LocalSiteLabel = VltCn.WebServiceManager.ReplicationService.GetLocalWorkgroup().Label;
        }

        #endregion ctor

        #region private props

        private Connection VltCn { get; set; }

        private Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder ConfigFolder { get; set; }

        /// <summary>
        /// Created on first use from the connection and the product name and version; it is only
        /// used when a new file is added.
        /// </summary>
        private FileBehavior CfgFileBeh
        {
            get
            {
                if (zz_CfgFileBeh == null)
                {
                    zz_CfgFileBeh = new FileBehavior(VltCn, ProductNameAndVersion);
                }
                return zz_CfgFileBeh;
            }
        }

        private string ProductName { get; set; }

        private string ProductNameAndVersion { get; set; }

        private string ConfigFileNameBase { get; set; }

        private string ConfigFileName_CfgType => $"{ConfigFileNameBase}{ConfigFileExtension}";

        /// <summary>
        /// A trailing '~' with no site label marks the multi-site file.
        /// </summary>
        private string ConfigFileName_MultiSite => $"{ConfigFileNameBase}~{ConfigFileExtension}";

        private string ConfigFileName_LocalSite => $"{ConfigFileNameBase}~{LocalSiteLabel}{ConfigFileExtension}";

        private string LocalSiteLabel { get; set; }

        /// <summary>
        /// Prefix shared by all per-site names. The multi-site name also starts with it, which is
        /// why RefreshProductCfgFileSet tests for the multi-site name first.
        /// </summary>
        private string ConfigFileName_SingleSiteNameBase => $"{ConfigFileNameBase}~";

        /// <summary>
        /// Labels of all workgroups except the local one. They are loaded from the replication
        /// service on first read, unless SetRemoteLabels supplied them earlier.
        /// </summary>
        private IEnumerable<string> RemoteSitesLabels
        {
            get
            {
                if (zz_RemoteSitesLabels == null)
                {
                    SetRemoteLabels(
                        (from Wkgrp s in VltCn.WebServiceManager.ReplicationService.GetAllWorkgroups()
                         select s.Label));
                }
                return zz_RemoteSitesLabels;
            }
            set
            {
                // The local label is dropped, compared ignoring case, and the rest are copied into
                // a list, so supplied labels are filtered the same way as the server's.
                zz_RemoteSitesLabels = (from s in value
                                        where !s.Equals(LocalSiteLabel, StringComparison.CurrentCultureIgnoreCase)
                                        select s).ToList();
            }
        }

        #endregion private props

        /// <summary>
        /// Once labels are set here, the getter no longer queries the workgroups; the local label
        /// is still removed by the setter.
        /// </summary>
        internal void SetRemoteLabels(IEnumerable<string> remoteSiteLabels)
        {
            RemoteSitesLabels = remoteSiteLabels;
        }

        /// <summary>
        /// Maps a mode to the kind of file that holds its data; any value other than MultiSite maps
        /// to SingleSiteCfg.
        /// </summary>
        private File.FileType CfgTypeToFileType(Manager.ConfigType cfgType)
        {
            return (cfgType == Manager.ConfigType.MultiSite) ? File.FileType.MultiSiteCfg : File.FileType.SingleSiteCfg;
        }

        /// <summary>
        /// Refreshes the set, creating missing files only when asked, then returns the text of the
        /// file for the current mode. With no files, or no matching file, it returns an unavailable
        /// MultiSite result with empty text.
        /// </summary>
        internal ConfigData GetConfigData(bool createMissingFiles = false)
        {
            RefreshProductCfgFileSet(createMissingFiles);
            ConfigData cfgData = new ConfigData(false, Manager.ConfigType.MultiSite, string.Empty);

            if (ProductCfgFileSet != null && ProductCfgFileSet.Any())
            {
                var cfgFileType = CfgTypeToFileType(ProductCfgType);
                // Picks the file matching the current mode. In SingleSite mode that is the local
                // site's file.
                var foundFile = ProductCfgFileSet.Values.FirstOrDefault(f => f.CfgType == cfgFileType
                    && (cfgFileType != File.FileType.SingleSiteCfg || f.VaultFile.Name.Equals(ConfigFileName_LocalSite, StringComparison.CurrentCultureIgnoreCase)));

                if (foundFile != null)
                {
                    cfgData = new ConfigData(true, ProductCfgType, foundFile.FileContent_Original);
                    // True only when the latest version's comment equals the product name and
                    // version exactly, which is the comment every check-in and add in this class
                    // writes.
                    cfgData.SavedByCurrentProductVersion = foundFile.VaultFile.Comm.Equals(ProductNameAndVersion);
                }
            }
            return cfgData;
        }

        /// <summary>
        /// Reserves every file first, which also refreshes the set and may create missing files,
        /// then sets each file's updated text, then writes the files back. A file not chosen below
        /// keeps the text it was read with. Failures are rethrown wrapped with the step held in
        /// funcNameForErrMsg.
        /// </summary>
        internal void SaveCfg(string cfgData, Manager.ConfigType cfgType, bool saveToAllSites)
        {
            string funcNameForErrMsg = "init";

            try
            {
                funcNameForErrMsg = "RefreshCfgFileSet";

                Reserve();

                funcNameForErrMsg = "IterateCfgFileSet";
                foreach (var fileSetItem in ProductCfgFileSet)
                {
                    funcNameForErrMsg = $"'{fileSetItem.Value.VaultFile.Name}' PrepareUpdatedContent";
                    // The mode file always receives the new mode's name, e.g. "SingleSite",
                    // whatever the data.
                    if (fileSetItem.Value.CfgType == File.FileType.CfgType)
                    {
                        fileSetItem.Value.FileContent_Updated = cfgType.ToString();
                    }
                    else if (fileSetItem.Value.CfgType == File.FileType.MultiSiteCfg
                        && cfgType == Manager.ConfigType.MultiSite)
                    {
                        // The multi-site file is rewritten only when saving in MultiSite mode.
                        fileSetItem.Value.FileContent_Updated = cfgData;
                    }
                    else if (fileSetItem.Value.CfgType == File.FileType.SingleSiteCfg
                        && cfgType == Manager.ConfigType.SingleSite
                        && (fileSetItem.Value.VaultFile.Name.Equals(ConfigFileName_LocalSite, StringComparison.CurrentCultureIgnoreCase)
                            || saveToAllSites))
                    {
                        // Reached for a per-site file only in SingleSite mode, and only for the
                        // local site's file unless saveToAllSites is set.
                        fileSetItem.Value.FileContent_Updated = cfgData;
                    }
                }

                funcNameForErrMsg = "UpdateVaultFileContent";
                foreach (var fileSetItem in ProductCfgFileSet)
                {
                    string cfgFileName = fileSetItem.Value.VaultFile.Name;

                    funcNameForErrMsg = $"'{cfgFileName}' CfgFileContentCompare";

                    ByteArray ba = null;
                    // An unchanged file that is also hidden is released by undoing its checkout,
                    // so it gets no new version. Any other file, changed or not, is uploaded and
                    // checked in with the product name and version as its comment.
                    if (fileSetItem.Value.FileContent_Original.Equals(fileSetItem.Value.FileContent_Updated)
                        && fileSetItem.Value.VaultFile.Hidden)
                    {
                        funcNameForErrMsg = $"'{cfgFileName}' UndoCheckoutFile";

                        // The returned file replaces the stored one, so later steps see its
                        // current state.
                        ProductCfgFileSet[fileSetItem.Key].VaultFile =
                            VltCn.WebServiceManager.DocumentService.UndoCheckoutFile(
                                fileSetItem.Key, out ba);
                    }
                    else
                    {
                        using (Stream stream = new MemoryStream(
                            StringToBytes(fileSetItem.Value.FileContent_Updated)))
                        {
                            funcNameForErrMsg = $"'{cfgFileName}' CreateFileTransferHeader";

                            // The header's extension comes from the file name, and the whole
                            // content is sent in one UploadFilePart call.
                            VltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue = GetFileTransferHeader(cfgFileName);

                            funcNameForErrMsg = $"'{cfgFileName}' UploadFilePart";

                            var bArray = new ByteArray();
                            bArray.Bytes = VltCn.WebServiceManager.FilestoreService.UploadFilePart(stream);

                            funcNameForErrMsg = $"'{cfgFileName}' CheckinUploadedFile";

                            // The checked-in file replaces the stored one; its comment is what
                            // GetConfigData later compares for SavedByCurrentProductVersion.
                            ProductCfgFileSet[fileSetItem.Key].VaultFile =
                                VltCn.WebServiceManager.DocumentService.CheckinUploadedFile(
                                    fileSetItem.Key,
                                    ProductNameAndVersion,
                                    false,
                                    DateTime.Now,
                                    null,
                                    null,
                                    false,
                                    cfgFileName,
                                    FileClassification.None,
                                    true,
                                    bArray);
                        }
                    }
                }

                // Runs after the check-ins. Each remote site that has no file yet gets a new one
                // holding cfgData, which is added to the folder and to the set.
                if (saveToAllSites)
                {
                    funcNameForErrMsg = "SaveToAllSites";

                    foreach (var remoteSiteLabel in RemoteSitesLabels)
                    {
                        // E.g. label "South" gives "csc~Tool~South.cfg"; the lookup below compares
                        // names case-sensitively.
                        string remoteSiteCfgFn = $"{ConfigFileNameBase}~{remoteSiteLabel}{ConfigFileExtension}";
                        bool siteCfgFileExists = ProductCfgFileSet.Values.Any(f =>
                            f.VaultFile.Name.Equals(remoteSiteCfgFn, StringComparison.CurrentCulture));

                        if (!siteCfgFileExists)
                        {
                            funcNameForErrMsg = $"'{remoteSiteCfgFn}' AddCfgFileToVault";

                            var vltFile = AddCfgFileToVault(remoteSiteCfgFn, cfgData);
                            ProductCfgFileSet.Add(vltFile.MasterId, new File(File.FileType.SingleSiteCfg, vltFile, cfgData));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Lists copy-source candidates: every multi-site and per-site file in the set. The mode
        /// file is left out, and so is the local site's file unless includeCurrentSiteConfigFile is
        /// true.
        /// </summary>
        private List<File> GetAvailableSiteConfigFiles(bool includeCurrentSiteConfigFile = false)
        {
            List<File> cfgFileList = new List<File>();

            foreach (var fileSetItem in ProductCfgFileSet)
            {
                if (fileSetItem.Value.CfgType != File.FileType.CfgType)
                {
                    if (!ConfigFileName_LocalSite.Equals(fileSetItem.Value.VaultFile.Name, StringComparison.CurrentCultureIgnoreCase)
                        || includeCurrentSiteConfigFile)
                    {
                        cfgFileList.Add(fileSetItem.Value);
                    }
                }
            }
            return cfgFileList;
        }

        /// <summary>
        /// Refreshes first, without creating files, to read the current checkout state. It then
        /// undoes every checkout held by the connected user, on any machine.
        /// </summary>
        internal void Unreserve()
        {
            RefreshProductCfgFileSet();
            ByteArray ba = null;

            foreach (var fileSetItem in ProductCfgFileSet)
            {
                if (fileSetItem.Value.VaultFile.CheckedOut
                    && fileSetItem.Value.VaultFile.CkOutUserId == VltCn.UserID)
                {
                    var vFile = VltCn.WebServiceManager.DocumentService.UndoCheckoutFile(
                        fileSetItem.Key, out ba);
                    ProductCfgFileSet[fileSetItem.Key].VaultFile = vFile;
                }
            }
        }

        /// <summary>
        /// Refreshes with missing files created and checks out every file that is free. A file
        /// already checked out by this user on this machine is kept as it is. A file held elsewhere
        /// stops the call with an error, and files checked out earlier in the loop stay checked
        /// out.
        /// </summary>
        internal void Reserve()
        {
            string funcNameForErrMsg = "init";

            try
            {
                funcNameForErrMsg = "RefreshAllCfgFiles";
                RefreshProductCfgFileSet(createMissingFiles: true);

                foreach (var fileSetItem in ProductCfgFileSet)
                {
                    funcNameForErrMsg = ("'" + fileSetItem.Value.VaultFile.Name + "' checkout");
                    if (fileSetItem.Value.VaultFile.CheckedOut)
                    {
                        if (!FileCheckedOutByMeOnThisMachine(fileSetItem.Value.VaultFile))
                        {
                            // The file is not held by this user here. If the machine differs, the
                            // machine is reported; otherwise this machine holds it for another
                            // user, whose name is looked up below.
                            if (!fileSetItem.Value.VaultFile.CkOutMach.Equals(Environment.MachineName, StringComparison.CurrentCultureIgnoreCase))
                            {
                                throw new Exception($"'{fileSetItem.Value.VaultFile.Name}' file is checkedout on the different machine ('{fileSetItem.Value.VaultFile.CkOutMach}')");
                            }

                            funcNameForErrMsg = "get CheckoutUserName for '" + fileSetItem.Value.VaultFile.Name + "' file"; // this step is usefull mainly for devs

                            // The "CheckoutUserName" system property is read only to name the
                            // holder in the message.
                            var ckoutUsrNamePropDef = VltCn.PropertyManager.GetPropertyDefinitionBySystemName("CheckoutUserName");

                            var ckUsrName = VltCn.PropertyManager.GetPropertyValue(
                                                new FileIteration(VltCn, fileSetItem.Value.VaultFile),
                                                ckoutUsrNamePropDef,
                                                null);
                            throw new Exception($"'{fileSetItem.Value.VaultFile.Name}' file is checkedout by '{ckUsrName}'");
                        }
                    }
                    else
                    {
                        funcNameForErrMsg = ("'" + fileSetItem.Value.VaultFile.Name + "' ReserveForEdit");
                        ByteArray ba = null;
                        // Checks out by Id, with this machine's name and the product name and
                        // version as comment. The content is then downloaded from the returned
                        // ticket and replaces the stored original text.
                        var vaultFile = VltCn.WebServiceManager.DocumentService.CheckoutFile(
                            fileSetItem.Value.VaultFile.Id,
                            CheckoutFileOptions.None,
                            Environment.MachineName,
                            string.Empty,
                            ProductNameAndVersion,
                            out ba);

                        var fileContent = FileMaster.DownloadFileContents(VltCn, ba, true);
                        ProductCfgFileSet[fileSetItem.Key].FileContent_Original = BytesToString(fileContent);
                        ProductCfgFileSet[fileSetItem.Key].VaultFile = vaultFile;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Rebuilds the set from scratch on every call, so earlier contents and VaultFile states
        /// are discarded. Each file's text is stored as both original and updated, so an untouched
        /// file compares equal in SaveCfg.
        /// </summary>
        private void RefreshProductCfgFileSet(bool createMissingFiles = false)
        {
            string funcNameForErrMsg = "init";

            try
            {
                // Each flag stays true until its file is seen. Only the local site's file clears
                // the per-site flag, so other sites' files don't count.
                bool isMissingCfgTypeFile = true;
                bool isMissingMultiSiteFile = true;
                bool isMissingSingleSiteFile = true;

                funcNameForErrMsg = "ResetExistingData";
                if (ProductCfgFileSet == null)
                {
                    ProductCfgFileSet = new Dictionary<long, File>();
                }
                else
                {
                    ProductCfgFileSet.Clear();
                }

                ProductCfgType = Manager.ConfigType.MultiSite;

                funcNameForErrMsg = "ReadExistingFiles";

                var vaultFiles = VltCn.WebServiceManager.DocumentService.GetLatestFilesByFolderId(
                                ConfigFolder.Id,
                                true);

                if (vaultFiles != null)
                {
                    foreach (Autodesk.Connectivity.WebServices.File vaultFile in vaultFiles)
                    {
                        funcNameForErrMsg = $"ReadCandidateCfgFile: '{vaultFile.Name}'";
                        // The order of the tests matters: the multi-site name, e.g.
                        // "csc~Tool~.cfg", also starts with the per-site prefix and ends with
                        // ".cfg", and only the first match applies.
                        if (vaultFile.Name.Equals(ConfigFileName_CfgType, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ProductCfgFileSet.Add(vaultFile.MasterId, new File(File.FileType.CfgType, vaultFile, string.Empty));
                            isMissingCfgTypeFile = false;
                        }
                        else if (vaultFile.Name.Equals(ConfigFileName_MultiSite, StringComparison.CurrentCultureIgnoreCase))
                        {
                            ProductCfgFileSet.Add(vaultFile.MasterId, new File(File.FileType.MultiSiteCfg, vaultFile, string.Empty));
                            isMissingMultiSiteFile = false;
                        }
                        else if (vaultFile.Name.StartsWith(ConfigFileName_SingleSiteNameBase, StringComparison.CurrentCultureIgnoreCase)
                                 && vaultFile.Name.EndsWith(ConfigFileExtension, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Any file with the per-site prefix and extension joins the set,
                            // whatever its site label.
                            ProductCfgFileSet.Add(vaultFile.MasterId, new File(File.FileType.SingleSiteCfg, vaultFile, string.Empty));
                            if (vaultFile.Name.Equals(ConfigFileName_LocalSite))
                            {
                                isMissingSingleSiteFile = false;
                            }
                        }
                    }
                }

                if (ProductCfgFileSet.Any())
                {
                    funcNameForErrMsg = "GetDownloadTickets";
                    // Ticket i is paired with masterIds[i], so the keys are copied once into an
                    // array to keep the same order for the request and for the loop.
                    var masterIds = ProductCfgFileSet.Keys.ToArray();
                    var ba = VltCn.WebServiceManager.DocumentService.GetDownloadTicketsByMasterIds(masterIds);
                    for (int i = 0; i < ba.Length; i++)
                    {
                        funcNameForErrMsg = $"DownloadFileContent: '{ProductCfgFileSet[masterIds[i]].VaultFile.Name}'";
                        byte[] fileContent = FileMaster.DownloadFileContents(VltCn, ba[i], true);
                        var sFileContent = BytesToString(fileContent);
                        ProductCfgFileSet[masterIds[i]].FileContent_Original = sFileContent;
                        ProductCfgFileSet[masterIds[i]].FileContent_Updated = sFileContent;
                    }

                    funcNameForErrMsg = "GetCfgType";
                    var cfgTypeFile = ProductCfgFileSet.Values.FirstOrDefault(f => f.CfgType == File.FileType.CfgType);
                    // Any mode text starting with "SingleSite", ignoring case, selects SingleSite;
                    // a missing mode file or any other text leaves MultiSite.
                    if (cfgTypeFile != null && cfgTypeFile.FileContent_Original.StartsWith(Manager.ConfigType.SingleSite.ToString(), StringComparison.CurrentCultureIgnoreCase))
                    {
                        ProductCfgType = Manager.ConfigType.SingleSite;
                    }
                }

                // Files are created after the existing contents are read, so those can be offered
                // as copy sources, and in order: mode file first, then the MultiSite file, then the
                // local site file. Each file created joins the set and can be offered as a copy
                // source for the ones after it.
                if (createMissingFiles)
                {
                    if (isMissingCfgTypeFile)
                    {
                        funcNameForErrMsg = $"AddMissingCfgFile: '{ConfigFileName_CfgType}'";
                        CreateCfgFile(File.FileType.CfgType);
                    }
                    if (isMissingMultiSiteFile)
                    {
                        funcNameForErrMsg = $"AddMissingCfgFile: '{ConfigFileName_MultiSite}'";
                        CreateCfgFile(File.FileType.MultiSiteCfg);
                    }
                    if (isMissingSingleSiteFile)
                    {
                        funcNameForErrMsg = $"AddMissingCfgFile: '{ConfigFileName_LocalSite}'";
                        CreateCfgFile(File.FileType.SingleSiteCfg);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Adds one missing file. The mode file starts as "MultiSite". A multi-site or per-site
        /// file starts empty unless the user picks a source in a dialog, which is shown only when
        /// some listed file already has non-blank text. SingleSiteCfg here always means the local
        /// site's file.
        /// </summary>
        private void CreateCfgFile(File.FileType fileType)
        {
            string funcNameForErrMsg = "init";

            try
            {
                string cfgFileContent = string.Empty;
                string cfgFileName = string.Empty;
                if (fileType == File.FileType.CfgType)
                {
                    cfgFileName = ConfigFileName_CfgType;
                    cfgFileContent = Manager.ConfigType.MultiSite.ToString();
                }
                else
                {
                    cfgFileName = fileType == File.FileType.MultiSiteCfg ? ConfigFileName_MultiSite : ConfigFileName_LocalSite;

                    var siteCfgFiles = GetAvailableSiteConfigFiles();
                    if (siteCfgFiles.Any(f => !string.IsNullOrWhiteSpace(f.FileContent_Original)))
                    {
                        using (var dialogCopyCfgFromSite = new DialogCopyCfgFromSite(cfgFileName, siteCfgFiles))
                        {
                            // Cancelling, or pressing OK with nothing selected, keeps the empty
                            // content.
                            if (dialogCopyCfgFromSite.ShowDialog() == DialogResult.OK
                                && dialogCopyCfgFromSite._SelectedSourceConfigFile != null)
                            {
                                cfgFileContent = dialogCopyCfgFromSite._SelectedSourceConfigFile.FileContent_Original;
                            }
                        }
                    }
                }

                funcNameForErrMsg = $"'{cfgFileName}' AddCfgFile";
                var vltFile = AddCfgFileToVault(cfgFileName, cfgFileContent);
                ProductCfgFileSet.Add(vltFile.MasterId, new File(fileType, vltFile, cfgFileContent));
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Header for uploading the named file in a single part to the connected vault; only the
        /// extension is taken from the name.
        /// </summary>
        private FileTransferHeader GetFileTransferHeader(string fileName)
        {
            return new FileTransferHeader()
            {
                Identity = new Guid(),
                Extension = Path.GetExtension(fileName),
                Vault = VltCn.Vault,
                IsComplete = true
            };
        }

        /// <summary>
        /// Uploads the content as a new file in the config folder, with the product version as the
        /// comment. A failure to set the behavior only shows a warning. The file is returned as the
        /// behavior updates left it, since each update adds a version.
        /// </summary>
        private Autodesk.Connectivity.WebServices.File AddCfgFileToVault(string fileName, string fileContent)
        {
            string funcNameForErrMsg = "init";

            Autodesk.Connectivity.WebServices.File vaultFile = null;

            try
            {
                using (var fileStream = new MemoryStream(StringToBytes(fileContent)))
                {
                    funcNameForErrMsg = $"'{fileName}' CreateFileTransferHeader";
                    VltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue = GetFileTransferHeader(fileName);

                    funcNameForErrMsg = $"'{fileName}' UploadFilePart";
                    ByteArray bArray = new ByteArray();
                    bArray.Bytes = new byte[fileStream.Length];
                    bArray.Bytes = VltCn.WebServiceManager.FilestoreService.UploadFilePart(fileStream);

                    funcNameForErrMsg = $"'{fileName}' AddUploadedFile";
                    vaultFile = VltCn.WebServiceManager.DocumentService.AddUploadedFile(
                        ConfigFolder.Id,
                        fileName,
                        ProductNameAndVersion,
                        System.DateTime.Now,
                        null,
                        null,
                        FileClassification.None,
                        true,
                        bArray);

                    funcNameForErrMsg = $"'{fileName}' SetFileBehavior";
                    string errMsg = null;
                    if (!CfgFileBeh.SetBehavior(ref vaultFile, out errMsg))
                    {
                        MessageBox.Show(
                           errMsg,
                           "Ixsato CONFIG",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }

            return vaultFile;
        }

        /// <summary>
        /// Null or empty input gives an empty string; otherwise the bytes are read as UTF-8.
        /// </summary>
        private static string BytesToString(byte[] content)
        {
            string retVal = string.Empty;

            if (content != null && content.Any())
            {
                retVal = System.Text.Encoding.UTF8.GetString(content);
            }
            return retVal;
        }

        /// <summary>
        /// Null gives an empty array, which uploads as an empty file.
        /// </summary>
        private static byte[] StringToBytes(string content)
        {
            byte[] retVal = new byte[0];

            if (content != null)
            {
                retVal = System.Text.Encoding.UTF8.GetBytes(content);
            }
            return retVal;
        }

        /// <summary>
        /// Relies on Reserve having run, as Manager.SwitchConfigType does, so the files are checked
        /// out and ProductCfgType holds the stored mode. When the mode changes, only the mode file
        /// gets a new version with the new mode's name, and every other file this user holds on
        /// this machine is released unchanged. When the mode already matches, all of this user's
        /// checkouts are released.
        /// </summary>
        internal void SwitchConfigType(Manager.ConfigType requiredCfgType)
        {
            string funcNameForErrMsg = "init";
            try
            {
                if (ProductCfgType != requiredCfgType)
                {
                    foreach (var fileSetItem in ProductCfgFileSet)
                    {
                        string vaultFileName = fileSetItem.Value.VaultFile.Name;
                        ByteArray ba = null;

                        if (fileSetItem.Value.VaultFile.Name.Equals(ConfigFileName_CfgType))
                        {
                            funcNameForErrMsg = $"'{vaultFileName}' UpdateFileContents";

                            using (Stream stream = new MemoryStream(
                                            StringToBytes(requiredCfgType.ToString())))
                            {
                                funcNameForErrMsg = $"'{vaultFileName}' CreateFileTransferHeader";
                                VltCn.WebServiceManager.FilestoreService.FileTransferHeaderValue =
                                    GetFileTransferHeader(vaultFileName);

                                funcNameForErrMsg = $"'{vaultFileName}' UploadFilePart";
                                var bArray = new ByteArray();
                                bArray.Bytes = VltCn.WebServiceManager.FilestoreService.UploadFilePart(stream);

                                funcNameForErrMsg = $"'{vaultFileName}' CheckinUploadedFile";
                                ProductCfgFileSet[fileSetItem.Key].VaultFile =
                                    VltCn.WebServiceManager.DocumentService.CheckinUploadedFile(
                                        fileSetItem.Key,
                                        ProductNameAndVersion,
                                        false,
                                        DateTime.Now,
                                        null,
                                        null,
                                        false,
                                        vaultFileName,
                                        FileClassification.None,
                                        true,
                                        bArray);
                            }
                        }
                        else
                        {
                            funcNameForErrMsg = $"'{vaultFileName}' UndoCheckeoutFile";

                            if (FileCheckedOutByMeOnThisMachine(fileSetItem.Value.VaultFile))
                            {
                                // The returned file is not stored, so the set keeps its earlier
                                // state until the next refresh.
                                VltCn.WebServiceManager.DocumentService.UndoCheckoutFile(
                                    fileSetItem.Key, out ba);
                            }
                        }
                    }
                }
                else
                {
                    funcNameForErrMsg = "CancelCheckout";
                    Unreserve();
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, funcNameForErrMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// True only when the file is checked out, by the connected user, on this machine; the
        /// machine name is compared ignoring case.
        /// </summary>
        private bool FileCheckedOutByMeOnThisMachine(Autodesk.Connectivity.WebServices.File file)
        {
            return
                file.CheckedOut
                && file.CkOutUserId == VltCn.UserID
                && Environment.MachineName.Equals(file.CkOutMach, StringComparison.CurrentCultureIgnoreCase);
        }
    } // eo class
} // eon
