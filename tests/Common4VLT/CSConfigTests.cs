/*
 * Exercises the config Manager against an in-memory TestVault: saving and reading back a config,
 * reporting a missing one, refusing edits while another login holds the file, switching between
 * single-site and multi-site modes, and copying a remote site's config on the first edit. Each
 * test builds its own vault with CfgVault and creates Manager instances for product "Tool",
 * version "1.0". Edits run EditStart, then EditSave or EditCancel. Results are read either through
 * a second Manager, so the read goes through the vault and not through the instance that saved, or
 * straight from the latest file versions with Latest and Content.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT.CSConfig;
using Xunit;

namespace Tests.Common4VLT
{
    public class CSConfigTests
    {
        /// <summary>A vault whose |CSCFG| category and lifecycle exist, so new config files get them without a question.</summary>
        static TestVault CfgVault()
        {
            var v = new TestVault();
            // SavedSingleSiteConfigIsReadBackByNewManager matches the saved file's category and
            // lifecycle using Single() over these lists, so this must stay the only category and
            // lifecycle in the vault.
            v.Server.AddCategory("Configuration", "FILE", "config files |CSCFG|");
            v.Server.AddLifeCycle("Configuration", "config lifecycle |CSCFG|", "Saved", "saved |CSCFG|");
            return v;
        }

        static Autodesk.Connectivity.WebServices.File Latest(TestVault v, string name)
        {
            // Single throws when no latest version has this name, or when more than one does, so a
            // missing or duplicated config file fails the test here.
            return v.Server.LatestVersions().Select(f => f.File).Single(f => f.Name == name);
        }

        static string Content(TestVault v, string name)
        {
            // Decodes the latest version's bytes as UTF-8; read this way, csc~Tool.cfg holds the
            // mode name as text.
            return Encoding.UTF8.GetString(v.Server.LatestVersions().Single(f => f.File.Name == name).Content);
        }

        /// <summary>
        /// A single-site save lands in csc~Tool~Local.cfg and is checked in afterwards. It carries
        /// the category and lifecycle that CfgVault created, and a second Manager reads it back.
        /// </summary>
        [Fact]
        public void SavedSingleSiteConfigIsReadBackByNewManager()
        {
            var v = CfgVault();
            var mgr = new Manager(v.Cn, "Tool", "1.0");
            // EditStart reports Available on a vault that has no config files yet, so editing can
            // begin before anything was saved.
            Assert.True(mgr.EditStart().Available);
            mgr.EditSave("A=1", Manager.ConfigType.SingleSite);

            var cfg = new Manager(v.Cn, "Tool", "1.0").GetConfig();
            Assert.Equal(Manager.ConfigType.SingleSite, cfg.CfgType);
            Assert.Equal("A=1", cfg.Content);
            Assert.True(cfg.SavedByCurrentProductVersion);
            var file = Latest(v, "csc~Tool~Local.cfg");
            Assert.False(file.CheckedOut);
            Assert.Equal(v.Server.Categories.Single().Id, file.Cat.CatId);
            Assert.Equal(v.Server.LifeCycles.Single().Id, file.FileLfCyc.LfCycDefId);
        }

        [Fact]
        public void MissingConfigIsReportedOrThrown()
        {
            var v = CfgVault();
            var mgr = new Manager(v.Cn, "Tool", "1.0");

            // GetConfig(false) reports the absence through Available, while the parameterless call
            // throws with ConfigNotAvailableErrorMessage; neither call creates a file.
            Assert.False(mgr.GetConfig(false).Available);
            Assert.Equal(mgr.ConfigNotAvailableErrorMessage, Assert.Throws<Exception>(() => mgr.GetConfig()).Message);
            Assert.Empty(v.Server.Files);
        }

        [Fact]
        public void ConfigReservedByAnotherUserCannotBeEditedOrSaved()
        {
            var v = CfgVault();
            var mgr = new Manager(v.Cn, "Tool", "1.0");
            // A cancelled edit leaves no file checked out, so the later refusal comes from jdoe's
            // hold and not from this login.
            mgr.EditStart();
            mgr.EditCancel();
            Assert.DoesNotContain(v.Server.Files, f => f.File.CheckedOut);

            // jdoe's Manager starts an edit and never cancels it, so the config stays checked out
            // to jdoe.
            new Manager(v.LogIn("jdoe"), "Tool", "1.0").EditStart();
            Assert.Contains("checkedout by 'jdoe'", Assert.Throws<Exception>(() => mgr.EditStart()).Message);
            Assert.Throws<Exception>(() => mgr.EditSave("A=1", Manager.ConfigType.SingleSite));
            // The refused SingleSite save leaves the mode file reading MultiSite.
            Assert.Equal(Manager.ConfigType.MultiSite.ToString(), Content(v, "csc~Tool.cfg"));
        }

        [Fact]
        public void SwitchOfModeKeepsEachModesContentAndSaveToAllSitesAddsRemoteSites()
        {
            var v = CfgVault();
            var mgr = new Manager(v.Cn, "Tool", "1.0");
            mgr.EditStart();
            mgr.EditSave("A=1", Manager.ConfigType.SingleSite);
            // A second workgroup, added after the first save, gives the save to all sites a remote
            // site to write to.
            v.Server.Workgroups.Add(new Wkgrp { Id = v.Server.NewId(), Label = "Remote" });

            // Switching to MultiSite shows empty content because nothing was saved in that mode
            // yet, and the switch leaves nothing checked out.
            mgr.SwitchConfigType(Manager.ConfigType.MultiSite);
            var cfg = new Manager(v.Cn, "Tool", "1.0").GetConfig();
            Assert.Equal(Manager.ConfigType.MultiSite, cfg.CfgType);
            Assert.Equal("", cfg.Content);
            Assert.DoesNotContain(v.Server.Files, f => f.File.CheckedOut);

            mgr.EditStart();
            // The third argument also writes the content to csc~Tool~Remote.cfg.
            mgr.EditSave("B=2", Manager.ConfigType.MultiSite, true);
            Assert.Equal("B=2", new Manager(v.Cn, "Tool", "1.0").GetConfig().Content);
            Assert.Equal("B=2", Content(v, "csc~Tool~Remote.cfg"));

            // Switching back brings back A=1 from the first save, so each mode kept its own
            // content.
            mgr.SwitchConfigType(Manager.ConfigType.SingleSite);
            Assert.Equal("A=1", new Manager(v.Cn, "Tool", "1.0").GetConfig().Content);
        }

        [Fact]
        public void BehaviorRightsAreAllowedOnlyWhenAllAreGranted()
        {
            var v = CfgVault();
            // keeper holds six rights and clerk holds two of them, so clerk shows that a partial
            // set gives neither flag.
            v.Server.AddUser("keeper", "AddCategory", "UpdateCategoriesBehaviorAssignmentTypes", "AddLifeCycleDefinition", "AddLifeCycleState", "UpdateFileCategories", "UpdateFileLifeCycleDefinitions");
            v.Server.AddUser("clerk", "AddCategory", "UpdateFileCategories");
            var granted = new FileBehavior(v.LogIn("keeper"), "Tool 1.0");
            var partly = new FileBehavior(v.LogIn("clerk"), "Tool 1.0");

            Assert.True(granted.UserIsAllowedToCreateBehavior);
            Assert.True(granted.UserIsAllowedToSetBehavior);
            Assert.False(partly.UserIsAllowedToCreateBehavior);
            Assert.False(partly.UserIsAllowedToSetBehavior);
        }

        [Fact]
        public void NewSiteConfigCopiesAnotherSitesAndThenKeepsItsOwn()
        {
            var v = CfgVault();
            v.Server.Workgroups.Add(new Wkgrp { Id = v.Server.NewId(), Label = "Remote" });
            // The remote site has set the product up in its own mode.
            v.Server.AddFile("$", "csc~Tool.cfg", Encoding.UTF8.GetBytes("SingleSite")).Comm = "Tool 1.0";
            v.Server.AddFile("$", "csc~Tool~.cfg", new byte[0]).Comm = "Tool 1.0";
            v.Server.AddFile("$", "csc~Tool~Remote.cfg", Encoding.UTF8.GetBytes("R=1")).Comm = "Tool 1.0";
            // No csc~Tool~Local.cfg exists here, and EditStart shows the copy dialog offering the
            // other site's file.
            var mgr = new Manager(v.Cn, "Tool", "1.0");

            // The copy dialog is modal: pick the offered file and press Copy once it shows.
            var timer = new Timer { Interval = 50 };
            // A WinForms Timer ticks on the UI thread's message loop, which the modal dialog keeps
            // running while EditStart blocks, so this handler can reach the dialog. Ticks that
            // come before the dialog opens find nothing and return.
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == "DialogCopyCfgFromSite");
                if (dialog == null)
                    return;
                // Stopping first keeps later ticks from clicking Copy again on a dialog that is
                // closing.
                timer.Stop();
                ((ListBox)dialog.Controls["listBoxSourceFiles"]).SelectedIndex = 0;
                ((Button)dialog.Controls["buttonCopy"]).PerformClick();
            };
            timer.Start();
            ConfigData copied;
            // finally disposes the timer even when EditStart throws, so no handler outlives the
            // test.
            try { copied = mgr.EditStart(); }
            finally { timer.Dispose(); }
            Assert.Equal("R=1", copied.Content);

            // Saving the local content writes the local file and leaves the copied-from remote
            // file at R=1.
            mgr.EditSave("L=1", Manager.ConfigType.SingleSite);
            Assert.Equal("L=1", new Manager(v.Cn, "Tool", "1.0").GetConfig().Content);
            Assert.Equal("R=1", Content(v, "csc~Tool~Remote.cfg"));
        }
    }
}
