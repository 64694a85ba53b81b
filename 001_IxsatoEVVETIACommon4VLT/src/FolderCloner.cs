using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Ixsato.EVVETIA.Common4VLT
{
    public class FolderCloner
    {
        Connection VltCn;

        PropDef[] _vaultAllPropDefsFLDR = null;
        bool _inclACL;
        /// <summary>
        /// Default depth of 99 means the full subtree in practice.
        /// </summary>
        int _cloneToDepth = 99;
        /// <summary>
        /// Set to -1 so the first CopyFolder call raises it to 0 for the top folder.
        /// </summary>
        int _currentDepth = -1;

        public FolderCloner(Connection vltCn, bool inclACL, int cloneToDepth)
        {
            VltCn = vltCn;
            _inclACL = inclACL;
            // Zero or a negative depth falls back to 99 rather than copying nothing.
            _cloneToDepth = cloneToDepth > 0 ? cloneToDepth : 99;
            _currentDepth = -1;
        }

        /// <summary>
        /// Cloner handles the folder hierarchy.
        /// Important note: The clone action done by this class is not atomic by itself ! Any error or warning logging should be done by called method, not by
        /// this.
        /// </summary>
        /// <param name="vltCn">vault connection</param>
        /// <param name="inclACL">copy ACL of the source folders?</param>
        /// <param name="inclSubfolders">clone subfolders as well?</param>
        public FolderCloner(Connection vltCn, bool inclACL, bool inclSubfolders)
        {
            VltCn = vltCn;
            _inclACL = inclACL;
            // A depth of 0 stops at the top folder: it reaches depth 0 and copies no children.
            _cloneToDepth = inclSubfolders ? 99 : 0;
            _currentDepth = -1;
        }

        private PropDef[] VaultAllFolderPropDefs
        {
            get
            {
                // An empty array is treated like null, so the definitions are fetched again until
                // the vault returns some.
                if (_vaultAllPropDefsFLDR == null || _vaultAllPropDefsFLDR.Count() == 0)
                {
                    _vaultAllPropDefsFLDR = VltCn.WebServiceManager.PropertyService.GetPropertyDefinitionsByEntityClassId(Enums.ClassIds.FLDR.ToString());
                }
                return _vaultAllPropDefsFLDR;
            }
        }

        /// <summary>
        /// Copies the complete folder with Properties
        /// </summary>
        /// <param name="sourceFolder">Folder that hold all properties that needs to be set to the new folder</param>
        /// <param name="parentFolder">Destination location</param>
        /// <param name="newFolderName">Name of the folder</param>
        /// <param name="errMsg"></param>
        /// <returns></returns>
        public bool CopyFolder(Folder sourceFolder, Folder parentFolder, string newFolderName, out string errMsg)
        {
            return CopyFolder(sourceFolder, parentFolder, newFolderName, true, out errMsg);
        }


        /// <summary>
        /// Copies the complete folder
        /// </summary>
        /// <param name="sourceFolder">Folder that gives ACL and properties that needs to be set to the new folder</param>
        /// <param name="parentFolder">parent of the folder to be cloned</param>
        /// <param name="newFolderName">Name of the folder</param>
        /// <param name="includeProperties">include user properties from original folder?</param>
        /// <param name="errMsg">error message - if cloning fails</param>
        /// <returns></returns>
        public bool CopyFolder(Folder sourceFolder, Folder parentFolder, string newFolderName, bool includeProperties, out string errMsg)
        {
            bool success = false;
            errMsg = "";

            // The depth counter belongs to the instance, so one cloner must not run two copies at
            // the same time.
            _currentDepth++;

            try
            {
                Folder newFolder = null;

                // An existing target folder is reused, so ACL, properties and subfolders are
                // applied to it rather than failing on a duplicate name.
                if (!FolderMaster.FolderExists(VltCn.WebServiceManager.DocumentService, string.Format("{0}/{1}", parentFolder.FullName, newFolderName), out newFolder))
                {
                    // The new folder takes its category from the source folder and its library
                    // flag from the parent.
                    newFolder = VltCn.WebServiceManager.DocumentServiceExtensions.AddFolderWithCategory(newFolderName, parentFolder.Id, parentFolder.IsLib, sourceFolder.Cat.CatId);
                }

                // ACLs are copied only when the current role has UpdateACL; otherwise this step is
                // skipped silently and the copy still succeeds.
                if (_inclACL
                && (VltCn.WebServiceManager.SecurityService.CheckRolePermissions(new String[] { "UpdateACL" })).FirstOrDefault())
                {
                    EntsAndACLs entACLs = VltCn.WebServiceManager.SecurityService.GetEntACLsByEntityIds(new long[] { sourceFolder.Id });

                    if (entACLs != null && entACLs.ACLArray != null)
                    {
                        List<ACE> lstNewACLs = new List<ACE>();
                        foreach (ACL originalAcl in entACLs.ACLArray)
                        {
                            // ACEs from all ACLs returned for the source are put into one list and
                            // replace the new folder's permissions.
                            lstNewACLs.AddRange(originalAcl.ACEArray);
                        }
                        VltCn.WebServiceManager.SecurityService.UpdateACL(newFolder.Id, lstNewACLs.ToArray(), PrpgType.ReplacePermissions);
                    }
                }

                if (includeProperties)
                {
                    // folder properties of the source folder
                    List<PropInstParam> lstPropInstParam = new List<PropInstParam>();
                    PropInst[] propInstArr = VltCn.WebServiceManager.PropertyService.GetPropertiesByEntityIds(Enums.ClassIds.FLDR.ToString(), new long[] { sourceFolder.Id });
                    foreach (PropInst propInst in propInstArr)
                    {
                        PropDef eachPropDef = VaultAllFolderPropDefs.FirstOrDefault(pd => pd.Id == propInst.PropDefId);
                        // System properties are skipped because only user properties can be
                        // written to the new folder.
                        if (!eachPropDef.IsSys)
                        {
                            PropInstParam pParam = new PropInstParam();
                            pParam.PropDefId = propInst.PropDefId;
                            pParam.Val = propInst.Val;
                            lstPropInstParam.Add(pParam);
                        }
                    }

                    if (lstPropInstParam.Count > 0)
                    {
                        PropInstParamArray pParamArr = new PropInstParamArray();
                        pParamArr.Items = lstPropInstParam.ToArray();

                        VltCn.WebServiceManager.DocumentServiceExtensions.UpdateFolderProperties(new long[] { newFolder.Id }, new PropInstParamArray[] { pParamArr });
                    }
                }

                // Set before subfolders run; a failed subfolder sets it back, so this folder is
                // reported as failed while errMsg holds that subfolder's error.
                success = true;

                // cloning subfolders?
                // does subfolders allowed?
                if (_cloneToDepth > _currentDepth)
                {
                    // The subfolders of the source are read once, before any new folder is made
                    // under the target.
                    Folder[] subFolders = VltCn.WebServiceManager.DocumentService.GetFoldersByParentId(sourceFolder.Id, false);

                    foreach (var subFolder in subFolders)
                    {
                        if (!CopyFolder(subFolder, newFolder, subFolder.Name, includeProperties, out errMsg))
                        {
                            // if a subfolder fails, stop cloning the remaining subfolders
                            success = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                errMsg = ex.Message;
            }

            // Decremented on both the success and exception paths so the depth stays right after
            // recursion.
            _currentDepth--;
            return success;
        }


        /// <summary>
        /// Copies the complete folder
        /// </summary>
        /// <param name="sourceFolder">Folder that gives ACL that needs to be set to the new folder</param>
        /// <param name="parentFolder">parent of the folder to be cloned</param>
        /// <param name="newFolderName">Name of the folder</param>
        /// <param name="propDefId_propVal">List of changes to be made with folder properties.</param>
        /// <param name="errMsg">error message - if cloning fails</param>
        /// <returns></returns>
        public bool CopyFolder(Folder sourceFolder, Folder parentFolder, string newFolderName, Dictionary<long, object> propDefId_propVal, out string errMsg)
        {
            bool success = false;
            errMsg = "";

            _currentDepth++;

            try
            {
                Folder newFolder = null;

                if (!FolderMaster.FolderExists(VltCn.WebServiceManager.DocumentService, string.Format("{0}/{1}", parentFolder.FullName, newFolderName), out newFolder))
                {
                    // Same rule as the other overload: an existing target folder is reused and its
                    // category comes from the source.
                    newFolder = VltCn.WebServiceManager.DocumentServiceExtensions.AddFolderWithCategory(newFolderName, parentFolder.Id, parentFolder.IsLib, sourceFolder.Cat.CatId);
                }

                if (_inclACL
                && (VltCn.WebServiceManager.SecurityService.CheckRolePermissions(new String[] { "UpdateACL" })).FirstOrDefault())
                {
                    EntsAndACLs entACLs = VltCn.WebServiceManager.SecurityService.GetEntACLsByEntityIds(new long[] { sourceFolder.Id });

                    if (entACLs != null && entACLs.ACLArray != null)
                    {
                        List<ACE> lstNewACLs = new List<ACE>();
                        foreach (ACL originalAcl in entACLs.ACLArray)
                        {
                            lstNewACLs.AddRange(originalAcl.ACEArray);
                        }
                        VltCn.WebServiceManager.SecurityService.UpdateACL(newFolder.Id, lstNewACLs.ToArray(), PrpgType.ReplacePermissions);
                    }
                }

                // The given values are written only to the top folder; subfolders get null, so
                // they receive no property changes.
                if (propDefId_propVal != null && propDefId_propVal.Count > 0)
                {
                    // requested folder property values
                    List<PropInstParam> lstPropInstParam = new List<PropInstParam>();
                    foreach (var change in propDefId_propVal)
                    {
                        PropInstParam pParam = new PropInstParam();
                        pParam.PropDefId = change.Key;
                        pParam.Val = change.Value;
                        lstPropInstParam.Add(pParam);
                    }

                    PropInstParamArray pParamArr = new PropInstParamArray();
                    pParamArr.Items = lstPropInstParam.ToArray();

                    VltCn.WebServiceManager.DocumentServiceExtensions.UpdateFolderProperties(new long[] { newFolder.Id }, new PropInstParamArray[] { pParamArr });
                }

                success = true;

                // cloning subfolders?
                // does subfolders allowed?
                if (_cloneToDepth > _currentDepth)
                {
                    Folder[] subFolders = VltCn.WebServiceManager.DocumentService.GetFoldersByParentId(sourceFolder.Id, false);

                    foreach (var subFolder in subFolders)
                    {
                        // Passing null means subfolders keep only their ACL copy, not the property
                        // values.
                        if (!CopyFolder(subFolder, newFolder, subFolder.Name, null, out errMsg))
                        {
                            // if a subfolder fails, stop cloning the remaining subfolders
                            success = false;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;
                errMsg = ex.Message;
            }

            _currentDepth--;
            return success;
        }
    }
}
