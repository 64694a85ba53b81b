/*
 * Finds or creates the Vault file category, lifecycle definition and lifecycle state that mark
 * Ixsato configuration files, and assigns them to a given file. The constructor looks them up
 * once. The category is matched by the |CSCFG| flag in its description or by its default name, the
 * lifecycle only by the flag, and the state is the lifecycle's default state or else its first. If
 * any of the three is missing, SetBehavior asks the user whether CreateCfgBehavior should create
 * them, and then updates the file's category and lifecycle where they differ. A refusal is kept in
 * the object, so later calls skip both the dialog and the updates.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    /// <summary>
    /// check and modify if possible file lfcycle, category and state
    /// first look for existing and use appropriate configuration
    /// </summary>
    internal class FileBehavior
    {
        /// <summary>
        /// Marker searched for in category and lifecycle descriptions; every object created below
        /// ends its description with it, so the next lookup finds it again.
        /// </summary>
        internal const string ConfigFlag = "|CSCFG|";
        /// <summary>
        /// Used both to find an existing category by name, ignoring case, and as the display name
        /// of a newly created category.
        /// </summary>
        internal const string DefaultNameCategory = "Ixsato Systems configuration";
        /// <summary>
        /// Given only to a newly created lifecycle; the lookup in InitiateMe relies on the flag
        /// alone, so a lifecycle with this name but without the flag is not found.
        /// </summary>
        internal const string DefaultNameLifecycle = "Ixsato Systems Cfg LfCycle";
        internal const string DefaultNameLifecycleState = "Saved";
        private Connection VltCn { get; set; }
        private EntityCategory CfgCategory { get; set; }
        private LfCycDef CfgLifecycle { get; set; }
        private LfCycState CfgLifecycleState { get; set; }
        private string ProductNameAndVersion { get; set; }

        /// <summary>
        /// True once the constructor lookup or CreateCfgBehavior has filled all three; SetBehavior
        /// uses the same test to decide whether to ask the user.
        /// </summary>
        internal bool IsAvailable
        {
            get 
            {
                return CfgCategory != null && CfgLifecycle != null && CfgLifecycleState != null;
            }
        }
        /// <summary>
        /// user is allowed to create behaviors
        /// </summary>
        internal bool UserIsAllowedToCreateBehavior
        {
            get
            {
                // add category and update categories behavior
                bool result = true;
                // Each service call returns one flag per requested permission, and the result is
                // true only if every flag from both calls is true. An empty array from a call
                // counts as granted, because Any finds no false entry in it.
                System.Collections.Generic.List<string> permissions = new System.Collections.Generic.List<string>();
                permissions.Add("AddCategory");
                permissions.Add("UpdateCategoriesBehaviorAssignmentTypes");
                bool[] rights = VltCn.WebServiceManager.CategoryService.CheckRolePermissions(permissions.ToArray(), "FILE");
                result = result && !System.Linq.Enumerable.Any<bool>(rights, r => r == false);

                // add lfcycle and addstate
                permissions.Clear();
                permissions.Add("AddLifeCycleDefinition");
                permissions.Add("AddLifeCycleState");
                rights = VltCn.WebServiceManager.LifeCycleService.CheckRolePermissions(permissions.ToArray(), "FILE");
                result = result && !System.Linq.Enumerable.Any<bool>(rights, r => r == false);

                return result;
            }
        }
        /// <summary>
        /// user is allowed to asign behaviors
        /// </summary>
        internal bool UserIsAllowedToSetBehavior
        {
            get
            {
                // add category and update categories behavior
                bool result = true;
                // Assigning an existing category and lifecycle to a file needs only these two
                // document-service rights, while creating them is checked separately above.
                System.Collections.Generic.List<string> permissions = new System.Collections.Generic.List<string>();
                permissions.Add("UpdateFileCategories");
                permissions.Add("UpdateFileLifeCycleDefinitions");
                bool[] rights = VltCn.WebServiceManager.DocumentServiceExtensions.CheckRolePermissions(permissions.ToArray());
                result = result && !System.Linq.Enumerable.Any<bool>(rights, r => r == false);

                return result;
            }
        }

        internal FileBehavior(Connection vltCn, string productNameAndVersion)
        {
            VltCn = vltCn;
            ProductNameAndVersion = productNameAndVersion;

            // The lookup runs during construction, so server errors and the invalid-lifecycle
            // exception surface from the constructor.
            InitiateMe();
        }

        private void InitiateMe()
        {
            // The description test uses case-sensitive Contains while the name test ignores case;
            // the first category that passes either test wins.
            CfgCategory = System.Linq.Enumerable.FirstOrDefault<EntityCategory>(VltCn.CategoryManager.GetAvailableCategories("FILE", true),
                c => c.Description.Contains(ConfigFlag) || c.Name.Equals(DefaultNameCategory, StringComparison.CurrentCultureIgnoreCase));

            LfCycDef[] lifecycles = VltCn.WebServiceManager.LifeCycleService.GetAllLifeCycleDefinitions();
            CfgLifecycle = System.Linq.Enumerable.FirstOrDefault<LfCycDef>(lifecycles, c => c.Descr.Contains(ConfigFlag));
            if (CfgLifecycle !=null)
            {
                // A null state array is rejected outright, but an empty array leaves
                // CfgLifecycleState null, so CreateCfgBehavior later adds a state to this same
                // lifecycle.
                if(CfgLifecycle.StateArray == null)
                {
                    throw new Exception("invalid lifecycle definition: "+ CfgLifecycle.DispName);
                }
                // first default lifecycle state or first
                CfgLifecycleState = System.Linq.Enumerable.FirstOrDefault<LfCycState>(CfgLifecycle.StateArray, s => s.IsDflt);
                // With no state marked default, the first state is taken; for states A and B with
                // neither marked default, A is used.
                if(CfgLifecycleState==null)
                {
                    CfgLifecycleState = CfgLifecycle.StateArray.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Set when the user cancels the creation dialog and never cleared, so it holds for the
        /// lifetime of this object.
        /// </summary>
        private bool UserUsesCustomBehavior { get; set; }
        /// <summary>
        /// nisure IxsatoSystems configuration behavior is set correctly; cfgFile comes back as the
        /// version the behavior updates left
        /// </summary>
        internal bool SetBehavior(ref Autodesk.Connectivity.WebServices.File cfgFile, out string msg)
        {
            // The return value follows msg: msg stays empty, giving true, unless the user cancels
            // the dialog.
            msg = string.Empty;
            // Records the last step started, so the wrapped exception names the point of failure.
            string debugMsg = "init";
            try
            {
                if (UserUsesCustomBehavior)
                {
                    debugMsg = string.Format("Behavior not set for '{0}' (user refused standard CS CFG behavior settings)", cfgFile.Name);
                    return true;
                }

                if (CfgCategory == null || CfgLifecycle == null || CfgLifecycleState == null)
                {
                    System.Text.StringBuilder inquiry = new StringBuilder();
                    inquiry.Append("Ixsato Systems product configuration is saved in files. ");
                    inquiry.Append("Appropriate behavior (category, lifecycle and state ) must be assigned to these files to prevent accidental loss of configurations. ");
                    inquiry.AppendFormat("Behavior objects descriptions (category, lifecycle and state) must contain the mandatory keyword:  {0} ", ConfigFlag);
                    inquiry.AppendLine("At least one of these behavior settings could not be found in the Vault configuration. ");
                    inquiry.AppendLine();
                    inquiry.Append("These setting will be created and applied. ");

                    // OK creates the missing objects and goes on to assign them; Cancel leaves the
                    // file unchanged and returns false, with the instructions in msg.
                    DialogResult dlgRes = MessageBox.Show(inquiry.ToString(), "Ixsato Systems CONFIG", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                    if (dlgRes == DialogResult.OK)
                    {
                        debugMsg = "CreateCfgBehavior";
                        CreateCfgBehavior();
                    }
                    else
                    {
                        UserUsesCustomBehavior = true;
                        msg = "TO DO: open the Vault configuration (Behavior tab) and ensure that appropriate category, lifecycle and state contain '|CSCFG|' flag in its description ! Then save this product configuration again.";
                    }
                }

                if(!UserUsesCustomBehavior)
                {
                    // Each update returns the changed file, which replaces cfgFile, so the
                    // lifecycle check below and the caller both see the latest version.
                    if (cfgFile.Cat.CatId != CfgCategory.ID)
                    {
                        debugMsg = string.Format("Set category for '{0}' to '{1}'", cfgFile.Name, CfgCategory.Name);
                        cfgFile = System.Linq.Enumerable.FirstOrDefault<Autodesk.Connectivity.WebServices.File>(VltCn.WebServiceManager.DocumentServiceExtensions.UpdateFileCategories(new long[] { cfgFile.MasterId }, new long[] { CfgCategory.ID }, ProductNameAndVersion));
                    }

                    // The lifecycle is reassigned when the file has none, has a negative state id,
                    // or belongs to another lifecycle; a file already in the config lifecycle but
                    // in a different state is left as it is.
                    if (cfgFile.FileLfCyc == null || cfgFile.FileLfCyc.LfCycStateId < 0 || cfgFile.FileLfCyc.LfCycDefId != CfgLifecycle.Id)
                    {
                        debugMsg = string.Format("Set lfCycle for '{0}' to '{1}'", cfgFile.Name, CfgLifecycle.DispName);
                        cfgFile = System.Linq.Enumerable.FirstOrDefault<Autodesk.Connectivity.WebServices.File>(VltCn.WebServiceManager.DocumentServiceExtensions.
                            UpdateFileLifeCycleDefinitions(new long[] { cfgFile.MasterId },
                            new long[] { CfgLifecycle.Id },
                            new long[] { CfgLifecycleState.Id },
                            ProductNameAndVersion));

                    }
                }
                return string.IsNullOrWhiteSpace(msg);
            }
            catch (Exception ex)
            {
                // Any failure, including one already wrapped by CreateCfgBehavior, is rethrown as
                // a new Exception whose text combines the original, the current step and this
                // method.
                throw new Exception(AdminMaster.GetExceptionMessage(ex, debugMsg, MethodBase.GetCurrentMethod()));
            }
        }

        [Obsolete ("testuj !")]
        private void SelectLfCycDef(long catId)
        {
            // Reads the LifeCycle behavior configuration of FILE categories and walks the behavior
            // entries of the category with id catId, checking each array for null before reading
            // it.
            CatCfg[] catCfgs = VltCn.WebServiceManager.CategoryService.
    GetCategoryConfigurationsByBehaviorNames("FILE", true,
            new string[] { "LifeCycle" });
            // Loop through the category configuration service behavior objects 
            // to determine the assigned categories.
            if (catCfgs != null && System.Linq.Enumerable.Count<CatCfg>(catCfgs, c => c.Cat.Id == catId) > 0)// "What category id for this LifeCycle?" 
            {
                if (System.Linq.Enumerable.FirstOrDefault(catCfgs, c => c.Cat.Id == catId).BhvCfgArray != null)
                {
                    foreach (BhvCfg bhvCfg in System.Linq.Enumerable.FirstOrDefault(catCfgs, c => c.Cat.Id == catId).BhvCfgArray)
                    {
                        if (bhvCfg.BhvArray != null)
                        {
                            bool? yesNo = System.Linq.Enumerable.Any(bhvCfg.BhvArray); // "How many life cycle definition are belongs to this category?"
                        }
                    }

                }
            }
        }

        private void CreateCfgBehavior()
        {
            string debugMsg = "init";
            try
            {
                // Only missing pieces are created. When only the category was missing, the
                // lifecycle block below is skipped and the existing lifecycle is not linked to the
                // new category.
                if (CfgCategory == null)
                {
                    debugMsg = string.Format("Fetch cfg category {0}", DefaultNameCategory);
                    // The name is searched first, so a category with the default name but without
                    // the flag is reused rather than added again; a new category gets a fresh GUID
                    // as its system name.
                    Cat cfgCat = VltCn.WebServiceManager.CategoryService.GetCategoriesByEntityClassId("FILE", false).FirstOrDefault(c => c.Name.Equals(DefaultNameCategory, StringComparison.CurrentCultureIgnoreCase));
                    if (cfgCat == null)
                    {
                        debugMsg = "CreateCategory";
                        cfgCat = VltCn.WebServiceManager.CategoryService.AddCategory("FILE",
                            Guid.NewGuid().ToString(), DefaultNameCategory, -14633495, "Ixsato cfg product configuration " + ConfigFlag, BehaviorAssignmentType.Default);
                    }
                    // The connection caches categories; clearing the cache lets CategoryManager
                    // return the category just added, otherwise CfgCategory could stay null.
                    VltCn.ClearCache(Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.CachedObjects.Categories);
                    CfgCategory = VltCn.CategoryManager.GetAvailableCategories().FirstOrDefault(c => c.ID == cfgCat.Id);
                }

                // A found lifecycle without states is kept and only gets the state.
                if(CfgLifecycle == null || CfgLifecycleState == null)
                {
                    debugMsg = "Create LfCycle";
                    // The ?? keeps a lifecycle found by the constructor; a new one gets a GUID
                    // system name and the flag in its description.
                    CfgLifecycle = CfgLifecycle ?? VltCn.WebServiceManager.LifeCycleService.AddLifeCycleDefinition(Guid.NewGuid().ToString(),
                        DefaultNameLifecycle, "Ixsato cfg lifecycle " + ConfigFlag, SysAclBeh.Set);

                    debugMsg = "Create LfCycle state";
                    // The state is created as the default state of the lifecycle. This matches
                    // the IsDflt preference used when reading it back.
                    CfgLifecycleState = VltCn.WebServiceManager.LifeCycleService.AddLifeCycleState(CfgLifecycle.Id, Guid.NewGuid().ToString(), DefaultNameLifecycleState,
                        "Ixsato cfg lifecycle state " + ConfigFlag, -14633495, true, true, GetACEs(), null, true, false, 0, RestrictPurgeOption.None,
                        ItemToFileSecurityModeEnum.NoAction, null, FolderFileSecurityModeEnum.NoAction, null);

                    debugMsg = "Set LfCycle behavior for category";
                    // This must run after the category block, because it links the lifecycle
                    // to CfgCategory.ID as the default lifecycle for that category.
                    VltCn.WebServiceManager.CategoryService.UpdateCategoriesBehaviorAssignmentTypes("LifeCycle", CfgLifecycle.Id, new long[] { CfgCategory.ID }, new BehaviorAssignmentType[1] {  BehaviorAssignmentType.Default });
                }
            }
            catch (Exception ex)
            {
                throw new Exception(AdminMaster.GetExceptionMessage(ex, debugMsg, MethodBase.GetCurrentMethod()));
            }
        }

        /// <summary>
        /// Builds the access list for the new state. The current user gets Allow in all four
        /// rights, and one group gets Allow in the first and last with the middle two left
        /// NotDefined.
        /// </summary>
        private ACE[] GetACEs()
        {
            Group[] groups = VltCn.WebServiceManager.AdminService.GetAllGroups();
            // The group is matched by the name Everyone, ignoring case; if no group matches, the
            // first group flagged both active and system is used.
            Group group = System.Linq.Enumerable.FirstOrDefault<Group>(groups, g => g.Name.Equals("Everyone", StringComparison.CurrentCultureIgnoreCase) || g.Name.Equals("Everyone", StringComparison.CurrentCultureIgnoreCase));
            if(group == null)
            {
                group = System.Linq.Enumerable.FirstOrDefault<Group>(groups, g => g.IsAct == true && g.IsSys == true);
            }
            return new System.Collections.Generic.List<ACE>() {
                SecurityMaster.CreateACE(VltCn.UserID, SecurityMaster.AccessPermissRights.Allow, SecurityMaster.AccessPermissRights.Allow, SecurityMaster.AccessPermissRights.Allow, SecurityMaster.AccessPermissRights.Allow),
            SecurityMaster.CreateACE(group.Id, SecurityMaster.AccessPermissRights.Allow, SecurityMaster.AccessPermissRights.NotDefined, SecurityMaster.AccessPermissRights.NotDefined, SecurityMaster.AccessPermissRights.Allow)}.ToArray();
        }
    }
}
