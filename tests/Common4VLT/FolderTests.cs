/*
 * Tests folder creation and cloning: FolderAvailable building missing path segments, FolderCloner
 * copying a template tree with its category, property values and ACL, and FolderCloneForm driving
 * a clone through its controls and the registry. Template seeds the shared source layout. The form
 * tests show the form, pump messages with Application.DoEvents, and use a WinForms Timer to answer
 * modal dialogs that would otherwise block a button click. The form reads its defaults from
 * current-user registry settings and rewrites them after a clone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.Forms;
using Xunit;

namespace Tests.Common4VLT
{
    public class FolderTests
    {
        /// <summary>Template $/T/P with subfolders A/A1/A11 and B, and $/Projects; P has a category, the user property Customer = ACME and an ACL entry of jdoe.</summary>
        static Folder Template(TestVault v, out PropDef customer)
        {
            v.Server.AddFolder("$/T/P/A/A1/A11");
            v.Server.AddFolder("$/T/P/B");
            v.Server.AddFolder("$/Projects");
            var p = v.Server.FolderByPath("$/T/P");
            var cat = v.Server.AddCategory("Project", "FLDR");
            p.Cat = new CatInfo { CatId = cat.Id, CatName = cat.Name };
            customer = v.Server.AddPropDef("Customer", DataType.String, "FLDR");
            v.Server.Values(p.Id)[customer.Id] = "ACME";
            // The ACL on P is replaced with a single entry for v.User with no permissions; the
            // clone tests look for that entry on the copy.
            v.Cn.WebServiceManager.SecurityService.UpdateACL(p.Id, new[] { new ACE { UserGrpId = v.User.Id, PermisArray = new AccessPermis[0] } }, PrpgType.ReplacePermissions);
            return p;
        }

        static bool Exists(TestVault v, string path) { return v.Server.FolderByPath(path) != null; }

        static Microsoft.Win32.RegistryKey Settings()
        {
            // CreateSubKey opens the key or creates it, so the tests can write settings without
            // prior setup.
            return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(@"Software\IxsatoSystems\Ixsato.EVVETIA.Common4VLT\Settings");
        }

        [Fact]
        public void FolderAvailableCreatesMissingSegmentsWithLibraryFlagOnlyUnderRoot()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/A");

            // $/A/B/C is built under an existing $/A and stays non-library. $/Lib/X creates $/Lib
            // directly under the root, which gets the library flag, and X also reports IsLib.
            Folder c = FolderMaster.FolderAvailable(v.Cn, "$/A/B/C", true);
            Folder x = FolderMaster.FolderAvailable(v.Cn, "$/Lib/X", true);

            Assert.Equal("$/A/B/C", c.FullName);
            Assert.False(c.IsLib);
            Assert.True(v.Server.FolderByPath("$/Lib").IsLib);
            Assert.True(x.IsLib);
        }

        [Fact]
        public void ObsoleteFolderAvailableReturnsIdOfLastSegment()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/A");

            // This overload, which takes a document service, returns only the id of the deepest
            // folder.
            long id = FolderMaster.FolderAvailable(v.Cn.WebServiceManager.DocumentService, "$/A/B/C");

            Assert.Equal(v.Server.FolderByPath("$/A/B/C").Id, id);
        }

        [Fact]
        public void FolderAvailableRefusesInvalidNameAndKeepsEarlierSegments()
        {
            var v = new TestVault();
            var ds = v.Cn.WebServiceManager.DocumentService;
            Folder f;

            // An invalid character stops creation at that segment and throws naming it, while $/A,
            // created before it, remains.
            var ex = Assert.Throws<Exception>(() => FolderMaster.FolderAvailable(v.Cn, "$/A/Bad*Name/C"));

            Assert.Contains("Bad*Name", ex.Message);
            Assert.True(FolderMaster.FolderExists(ds, "$/A", out f));
            Assert.False(FolderMaster.FolderExists(ds, "$/A/Bad*Name", out f));
        }

        [Fact]
        public void CopyFolderClonesTreeWithCategoryPropertiesAndAcl()
        {
            var v = new TestVault();
            PropDef customer;
            var src = Template(v, out customer);
            string err;

            // With ACL copying and subfolders on, the whole tree is recreated under $/Projects/N,
            // carrying the category, Customer value and ACL entry.
            Assert.True(new FolderCloner(v.Cn, true, true).CopyFolder(src, v.Server.FolderByPath("$/Projects"), "N", out err), err);

            var n = v.Server.FolderByPath("$/Projects/N");
            Assert.True(Exists(v, "$/Projects/N/A/A1/A11") && Exists(v, "$/Projects/N/B"));
            Assert.Equal(src.Cat.CatId, n.Cat.CatId);
            Assert.Equal("ACME", v.Server.Values(n.Id)[customer.Id]);
            Assert.Equal(v.User.Id, v.Server.Acls[n.Id].ACEArray.Single().UserGrpId);
        }

        [Fact]
        public void CopyFolderWithValuesWritesThemToTopOnlyAndReusesExistingTarget()
        {
            var v = new TestVault();
            PropDef customer;
            var src = Template(v, out customer);
            var existing = v.Server.AddFolder("$/Projects/N/Old");
            string err;

            var values = new Dictionary<long, object> { { customer.Id, "Globex" } };
            // The explicit values replace Customer on the new top folder only. $/Projects/N
            // already exists (it holds Old) and is reused rather than refused.
            Assert.True(new FolderCloner(v.Cn, true, 99).CopyFolder(src, v.Server.FolderByPath("$/Projects"), "N", values, out err), err);

            var n = v.Server.FolderByPath("$/Projects/N");
            Assert.Equal(existing.ParId, n.Id);
            Assert.Equal("Globex", v.Server.Values(n.Id)[customer.Id]);
            Assert.False(v.Server.Values(v.Server.FolderByPath("$/Projects/N/A").Id).ContainsKey(customer.Id));
            Assert.True(Exists(v, "$/Projects/N/A/A1/A11") && Exists(v, "$/Projects/N/Old"));
        }

        [Fact]
        public void CopyFolderStopsAtDepthLimit()
        {
            var v = new TestVault();
            PropDef customer;
            var src = Template(v, out customer);
            string err;

            // Depth 2 copies two levels below N: A and A1 exist, but A11 at the third level does
            // not.
            Assert.True(new FolderCloner(v.Cn, false, 2).CopyFolder(src, v.Server.FolderByPath("$/Projects"), "N", out err), err);

            Assert.True(Exists(v, "$/Projects/N/A/A1"));
            Assert.False(Exists(v, "$/Projects/N/A/A1/A11"));
        }

        [Fact]
        public void CopyFolderWithoutSubfoldersClonesTopFolderOnly()
        {
            var v = new TestVault();
            PropDef customer;
            var src = Template(v, out customer);
            string err;

            // false in place of a depth copies the top folder alone.
            Assert.True(new FolderCloner(v.Cn, false, false).CopyFolder(src, v.Server.FolderByPath("$/Projects"), "N", out err), err);

            Assert.True(Exists(v, "$/Projects/N"));
            Assert.False(Exists(v, "$/Projects/N/A") || Exists(v, "$/Projects/N/B"));
        }

        [Fact]
        public void AclIsCopiedOnlyWhenAskedAndRoleMayUpdateAcl()
        {
            var v = new TestVault();
            PropDef customer;
            var src = Template(v, out customer);
            var projects = v.Server.FolderByPath("$/Projects");
            string err;

            // The first clone does not ask for ACLs. The second asks as a non-admin whose role
            // cannot update ACLs. Neither new folder receives an ACL entry.
            Assert.True(new FolderCloner(v.Cn, false, 99).CopyFolder(src, projects, "Off", out err), err);
            Assert.True(new FolderCloner(v.LogIn("jdoe"), true, 99).CopyFolder(src, projects, "NoRight", out err), err);

            Assert.False(v.Server.Acls.ContainsKey(v.Server.FolderByPath("$/Projects/Off").Id));
            Assert.False(v.Server.Acls.ContainsKey(v.Server.FolderByPath("$/Projects/NoRight").Id));
        }

        [Fact]
        public void FolderCloneFormClonesUnderBrowsedTargetToAllLevels()
        {
            var v = new TestVault();
            // A ten-level chain under $/T/P checks that depth 99 reaches every level.
            v.Server.AddFolder("$/T/P/1/2/3/4/5/6/7/8/9/10");
            v.Server.AddFolder("$/Projects/2024");

            using (var form = new FolderCloneForm("Clone", v.Cn, "$/T/P", "$/Projects", null, false, 99, true, true, true))
            {
                form.Show();
                Application.DoEvents();
                // The browse dialog opens on $/Projects; its subfolder 2024 is picked in the tree.
                var timer = new Timer { Interval = 50 };
                // The browse click opens a modal dialog, so this handler runs inside its message
                // loop. It waits for the dialog, selects the first child of the preselected node,
                // and accepts.
                timer.Tick += (s, e) =>
                {
                    var dialog = Application.OpenForms.OfType<VaultFolderSelectDialog>().FirstOrDefault();
                    if (dialog == null) return;
                    timer.Stop();
                    var tree = dialog.Controls.OfType<TreeView>().Single();
                    tree.SelectedNode.Expand();
                    tree.SelectedNode = tree.SelectedNode.Nodes[0];
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                timer.Start();
                ((Button)form.Controls["buttonBrowseForTargetFldr"]).PerformClick();
                // Number and title combine into the folder name "P1 - Hall", as the final
                // assertion shows.
                form.Controls["textBoxNewFolderNumber"].Text = "P1";
                form.Controls["textBoxNewFolderTitle"].Text = "Hall";
                ((Button)form.Controls["buttonOk"]).PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Expected path: the picked target 2024, then the composed name, then the whole copied
            // chain.
            Assert.True(Exists(v, "$/Projects/2024/P1 - Hall/1/2/3/4/5/6/7/8/9/10"));
        }

        [Fact]
        public void FolderCloneFormKeepsAclDisabledForNonAdminsAfterFailedClone()
        {
            var v = new TestVault();
            v.Server.AddFolder("$/Projects");

            // A non-admin login with a missing source, so the clone fails.
            using (var form = new FolderCloneForm("Clone", v.LogIn("jdoe"), "$/T/Missing", "$/Projects", "N", true, 99, true, true, true))
            {
                form.Show();
                Application.DoEvents();
                // The clone fails on the missing source; its error box is closed.
                var timer = new Timer { Interval = 50 };
                // The failure shows a modal box titled Error; closing it lets PerformClick return.
                timer.Tick += (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error");
                    if (box == null) return;
                    timer.Stop();
                    box.Close();
                };
                timer.Start();
                ((Button)form.Controls["buttonOk"]).PerformClick();

                var acl = (CheckBox)form.Controls["chkCloneInclACL"];
                // After the failure the form stays open and usable, and the ACL option stays
                // unchecked and disabled for the non-admin.
                Assert.True(form.Visible && form.Controls["buttonOk"].Enabled);
                Assert.False(acl.Checked || acl.Enabled);
            }
        }

        [Fact]
        public void FolderCloneFormTakesValuesFromRegistryAndAclOnlyForAdmins()
        {
            var v = new TestVault();
            PropDef customer;
            Template(v, out customer);
            var settings = Settings();
            // Registry defaults: source, target, cloneIncludingTarget True, and depth 2.
            settings.SetValue("fldrCloneSource", "$/T/P");
            settings.SetValue("fldrCloneTarget", "$/Projects");
            settings.SetValue("cloneIncludingTarget", "True");
            settings.SetValue("cloneToDepth", "2");

            using (var form = new FolderCloneForm("Clone", v.LogIn("jdoe")))
            {
                form.Show();
                Application.DoEvents();
                var acl = (CheckBox)form.Controls["chkCloneInclACL"];
                // For a non-admin, the ACL box is unchecked and disabled whatever the stored
                // settings say.
                Assert.False(acl.Checked || acl.Enabled);

                // An empty name clones nothing and leaves the form open.
                ((Button)form.Controls["buttonOk"]).PerformClick();
                Assert.True(form.Visible);

                // With only a title, the new folder is named N.
                form.Controls["textBoxNewFolderTitle"].Text = "N";
                ((Button)form.Controls["buttonOk"]).PerformClick();
            }
            // Depth 2 from the registry stops the copy at A1, and the new folder gets no ACL.
            Assert.True(Exists(v, "$/Projects/N/A/A1"));
            Assert.False(Exists(v, "$/Projects/N/A/A1/A11"));
            Assert.False(v.Server.Acls.ContainsKey(v.Server.FolderByPath("$/Projects/N").Id));
            // Afterwards the registry holds cloneIncludingTarget as False and keeps depth 2.
            Assert.Equal("False", Settings().GetValue("cloneIncludingTarget"));
            Assert.Equal("2", Settings().GetValue("cloneToDepth"));
        }
    }
}
