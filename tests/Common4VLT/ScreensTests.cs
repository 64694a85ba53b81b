/*
 * Drives the About box and the Internals window on screen and reads back the text of their named
 * controls. Minimal implementations of the host's selection, application and context interfaces
 * feed the Internals window. That window looks up the selected entities in the test vault and
 * prints them as tab-separated tables. Each form is shown and its pending messages processed
 * before its controls are read. The assembly attributes supply the values the About box must
 * display for the test assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT.Forms;
using VaultStub;
using Xunit;

// What the about box shows of its caller's assembly (the test assembly plays the caller).
[assembly: AssemblyProduct("Screens test product")]
[assembly: AssemblyDescription("Screens test description")]
[assembly: AssemblyCopyright("Copyright (c) Screens test")]
[assembly: AssemblyInformationalVersion("7.8.9-screens")]

namespace Tests.Common4VLT
{
    /// <summary>Mono's Windows Forms is not safe for forms of several threads at once: screens and the settings
    /// they share run alone, after the other test classes.</summary>
    [CollectionDefinition("Screens", DisableParallelization = true)]
    public class ScreensCollection { }

    [Collection("Screens")]
    public class ScreensTests
    {
        /// <summary>
        /// A selection whose Id, label and kind can all be set, so a test can build any mix of
        /// selected entities.
        /// </summary>
        class Sel : ISelection { public long Id { get; set; } public string Label { get; set; } public SelectionTypeId TypeId { get; set; } }
        class App : IApplication { public Connection Connection { get; set; } }
        class Ctx : IApplicationContext { public IEnumerable<ISelection> CurrentSelectionSet { get; set; } public IApplication Application { get; set; } }

        /// <summary>
        /// Builds a selection in one call.
        /// </summary>
        static Sel S(long id, string label, SelectionTypeId type) { return new Sel { Id = id, Label = label, TypeId = type }; }

        /// <summary>Shows the Internals window for a selection and returns the text it displays.</summary>
        static string Shown(TestVault v, params ISelection[] selection)
        {
            // The context carries the selection set and an application whose connection points at
            // the test vault.
            using (var frm = new Internals(new CommandItemEventArgs(new Ctx { CurrentSelectionSet = selection, Application = new App { Connection = v.Cn } })))
            {
                frm.Show();
                // Lets the shown form handle its pending messages before txtData is read.
                Application.DoEvents();
                return frm.Controls.Find("txtData", true).Single().Text;
            }
        }

        static string Cell(Form frm, int col, int row)
        {
            // Column 0 holds the row captions and column 1 the values of the product-info table.
            return ((TableLayoutPanel)frm.Controls.Find("tlpProductInfo", true).Single()).GetControlFromPosition(col, row).Text;
        }

        [Fact]
        public void AboutBoxShowsCallerAssemblyAndHelpButton()
        {
            using (var box = new AboutBox(typeof(ScreensTests).Assembly, "https://help.example/screens"))
            {
                box.Show();
                Application.DoEvents();
                Assert.Equal("About", box.Text);
                // Rows 0 to 5 carry these captions in this order.
                Assert.Equal(new[] { "Product", "Description", "Version", "Library", "Copyright", "Web" }, Enumerable.Range(0, 6).Select(r => Cell(box, 0, r)));
                // Library shows the test assembly's file name. The Web row shows a fixed address
                // that does not come from the assembly attributes.
                Assert.Equal(new[] { "Screens test product", "Screens test description", "7.8.9-screens", "Tests.dll", "Copyright (c) Screens test", "www.vendor.example" },
                    Enumerable.Range(0, 6).Select(r => Cell(box, 1, r)));
                Assert.NotNull(((PictureBox)box.Controls.Find("pbLogo", true).Single()).Image);
                var help = (Button)box.Controls.Find("btnHelp", true).Single();
                Assert.True(help.Visible);
                Assert.Equal("Help", help.Text);
                // The help link is kept as given, and the help button is shown.
                Assert.Equal("https://help.example/screens", box.HelpLink);
            }
        }

        [Fact]
        public void AboutBoxWithoutAssemblyOrLinkShowsEmptyValuesAndNoHelp()
        {
            // No assembly and a link made only of spaces.
            using (var box = new AboutBox(null, "  "))
            {
                // A title set before showing replaces the default "About".
                box.TitleText = "About it";
                box.Show();
                Application.DoEvents();
                Assert.Equal("About it", box.Text);
                // Only the first five value rows are checked, leaving out the Web row.
                Assert.All(Enumerable.Range(0, 5), r => Assert.Equal("", Cell(box, 1, r)));
                // A blank link hides the help button.
                Assert.False(box.Controls.Find("btnHelp", true).Single().Visible);
            }
        }

        [Fact]
        public void InternalsListsLatestVersionOfSelectedFiles()
        {
            var v = new TestVault();
            var a = v.Server.AddFile("$/Designs", "a.ipt", new byte[] { 1 });
            var b = v.Server.AddFile("$/Designs", "b.iam", new byte[] { 2 });
            // File a now has two versions, and the listing must pick the newer one.
            var a2 = AddVersion(v, a);

            // Files are selected by master Id.
            string text = Shown(v, S(a.MasterId, "a.ipt", SelectionTypeId.File), S(b.MasterId, "b.iam", SelectionTypeId.File));

            // One row per file gives the master Id, the Id of the latest version and the name,
            // under a header and a line of equals signs. Rows are joined by CRLF with no trailing
            // one.
            Assert.Equal(string.Format("MId\tId\tFile.Name\r\n=================================\r\n{0}\t{1}\ta.ipt\r\n{2}\t{3}\tb.iam",
                a.MasterId, a2.Id, b.MasterId, b.Id), text);
        }

        [Fact]
        public void InternalsListsVersionsNewestFirst()
        {
            var v = new TestVault();
            var a = v.Server.AddFile("$/Designs", "a.ipt", new byte[] { 1 });
            var a2 = AddVersion(v, a);

            // Versions are selected by their own Id, oldest first.
            string text = Shown(v, S(a.Id, "a.ipt (1)", SelectionTypeId.FileVersion), S(a2.Id, "a.ipt (2)", SelectionTypeId.FileVersion));

            // The header names the file and its master Id, and the versions follow newest first,
            // version 2 above version 1.
            Assert.Equal(string.Format("File.Name = a.ipt\r\nFile.MasterId = {0}\r\n\r\nId\tVerNum\tVerName\r\n=================================\r\n{1}\t2\t2\r\n{2}\t1\t1",
                a.MasterId, a2.Id, a.Id), text);
        }

        [Fact]
        public void InternalsReadsItemsChangeOrdersAndFoldersFromTheirServices()
        {
            var v = new TestVault();
            var item = new Item { Id = v.Server.NewId(), MasterId = v.Server.NewId(), LfCycStateId = 7, ItemNum = "100001" };
            v.Server.Items.Add(item);
            var co = new ChangeOrder { Id = v.Server.NewId(), Num = "CO-0001", StateId = 3 };
            v.Server.ChangeOrders.Add(co);
            var parent = v.Server.AddFolder("$/Designs");
            var sub = v.Server.AddFolder("$/Designs/Sub");

            // Item rows hold master Id, Id, lifecycle state Id and number. Only the end of the
            // text is compared.
            Assert.EndsWith(string.Format("\r\n{0}\t{1}\t7\t100001", item.MasterId, item.Id), Shown(v, S(item.Id, "100001", SelectionTypeId.Item)));
            // Change order rows hold Id, number and state Id.
            Assert.EndsWith(string.Format("\r\n{0}\tCO-0001\t3", co.Id), Shown(v, S(co.Id, "CO-0001", SelectionTypeId.ChangeOrder)));
            // A folder selection shows its parent's Id above a row with the selected folder's name
            // and Id.
            Assert.Equal(string.Format("Parent folder Id={0}\r\n\r\nName\tId\r\n=================================\r\nSub\t{1}", parent.Id, sub.Id),
                Shown(v, S(sub.Id, "Sub", SelectionTypeId.Folder)));
        }

        [Fact]
        public void InternalsEchoesLabelsWhenFirstSelectedKindIsUnknown()
        {
            var v = new TestVault();
            var a = v.Server.AddFile("$/Designs", "a.ipt", new byte[] { 1 });

            // The first selection is of a kind the window does not handle, so the whole set is
            // echoed with label, Id and type name, the file included.
            string text = Shown(v, S(42, "Widget 42", SelectionTypeId.CustomEntity), S(a.MasterId, "a.ipt", SelectionTypeId.File));

            Assert.Equal(string.Format("Not implemented\r\n\r\nLabel\tId\tTypeId\r\n=================================\r\nWidget 42\t42\tCustomEntity\r\na.ipt\t{0}\tFile", a.MasterId), text);
        }

        /// <summary>
        /// Adds a newer version of f as a separate file record. It shares f's master Id, takes the
        /// next version number as its name and has no checkout user.
        /// </summary>
        static File AddVersion(TestVault v, File f)
        {
            var file = new File { Id = v.Server.NewId(), MasterId = f.MasterId, Name = f.Name, FolderId = f.FolderId, VerNum = f.VerNum + 1, VerName = (f.VerNum + 1).ToString(), CkOutUserId = -1 };
            v.Server.Files.Add(new FileVersion { File = file });
            return file;
        }
    }
}
