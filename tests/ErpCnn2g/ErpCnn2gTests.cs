/*
 * Tests for the vault explorer extension and its EcCore object, each run against a fresh in-memory
 * vault from TestVault. They check which commands are enabled around logon and logoff, and that
 * the DI browser and the import are refused a licence. They also cover reversing a table type's
 * columns, writing and reading options, the Escape cancel check, and saving and restoring console
 * colours.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.Explorer.Extensibility;
using ErpCnn2g;
using ErpCnn2g.Interfaces;
using ErpCnn2g.IO;
using ErpCnn2g.Utilities;
using VaultStub;
using Xunit;

namespace Tests.ErpCnn2gTests
{
    public class ErpCnn2gTests
    {
        [Fact]
        public void Extension_OffersItsCommandsAfterLogOn()
        {
            var app = new ExplorerApplication(new TestVault().Cn);
            var ext = new VePlugin();
            var cmds = ext.CommandSites().SelectMany(s => s.Commands).ToList();
            Assert.Equal(new[] { "DI-Browser", "About", "Internals" }, cmds.Select(c => c.Label));
            // Before logon only About is enabled.
            Assert.Equal(new[] { false, true, false }, cmds.Select(c => c.Enabled));

            ext.OnLogOn(app);
            Assert.All(cmds, c => Assert.True(c.Enabled));
            // Logging off returns the commands to their state before logon.
            ext.OnLogOff(app);
            Assert.Equal(new[] { false, true, false }, cmds.Select(c => c.Enabled));
        }

        [Fact]
        public void DiBrowserAndImport_AreRefusedTheirLicence()
        {
            var app = new ExplorerApplication(new TestVault().Cn);
            var ext = new VePlugin();
            ext.OnLogOn(app);
            var diBrowser = ext.CommandSites().SelectMany(s => s.Commands).First(c => c.Label == "DI-Browser");

            // The LicenseException comes wrapped in a TypeInitializationException, which means a
            // static initializer fails. The command stays enabled after the refusal.
            var ex = Assert.Throws<TypeInitializationException>(() => diBrowser.Run(app));
            Assert.IsType<LicenseException>(ex.InnerException);
            Assert.True(diBrowser.Enabled);

            ex = Assert.Throws<TypeInitializationException>(() => EcCore.Instance.ImportDI());
            Assert.IsType<LicenseException>(ex.InnerException);
            // The refused import leaves no scheduled job behind.
            Assert.Empty(app.Connection.WebServiceManager.JobService.GetScheduledJobs());

            Assert.False(System.ComponentModel.LicenseManager.IsValid(typeof(ErpCnn2g.DataInterfaceBrowser.DiBrowserCfg)));
        }

        /// <summary>
        /// A property-only IEcCoreDataField that lets the test build a DataFields list. Only Name
        /// is set.
        /// </summary>
        class Field : IEcCoreDataField
        {
            public string Name { get; set; }
            public System.Data.SqlDbType FieldType { get; set; }
            public bool CanBeNull { get; set; }
            public int Lenght { get; set; }
            public int Decimals { get; set; }
            public object DefaultValue { get; set; }
            public bool Mappable { get; set; }
        }

        [Fact]
        public void TableTypes_ReverseTheirColumns()
        {
            var ec = new EcCore(new TestVault().Cn);
            Assert.Equal(new[] { "EcENTITY", "EcASSOC", "EcLINK", "EcLOG" },
                new[] { ec.ENTITY_TableType, ec.ASSOC_TableType, ec.LINK_TableType, ec.LOG_TableType }.Select(t => t.TableType.ToString()));

            ec.LINK_TableType.DataFields = new List<IEcCoreDataField> { new Field { Name = "id" }, new Field { Name = "ent_id" }, new Field { Name = "vault" } };
            ec.LINK_TableType.ReverseColumns();
            // ReverseColumns reverses DataFields in place, and a second call restores the original
            // order.
            Assert.Equal(new[] { "vault", "ent_id", "id" }, ec.LINK_TableType.DataFields.Select(f => f.Name));
            ec.LINK_TableType.ReverseColumns();
            Assert.Equal(new[] { "id", "ent_id", "vault" }, ec.LINK_TableType.DataFields.Select(f => f.Name));
        }

        public class BrowserOptionsCfg
        {
            /// <summary>
            /// The defaults differ from the values the test writes, so reading back 25 and false
            /// proves they came from storage.
            /// </summary>
            public bool UseReverseOrder { get; set; } = true;
            public int LimitToMaxRecords { get; set; } = 1000;
        }

        [Fact]
        public void Options_AreSavedAndReadBack()
        {
            var ec = new EcCore(new TestVault().Cn);
            // The options are written through the EcCore instance, then read into a new object
            // that starts with the defaults.
            BaseConfigMap.WriteBase(new BrowserOptionsCfg { UseReverseOrder = false, LimitToMaxRecords = 25 }, ec);

            var read = new BrowserOptionsCfg();
            BaseConfigMap.ReadBase(read, ec);
            Assert.False(read.UseReverseOrder);
            Assert.Equal(25, read.LimitToMaxRecords);
        }

        [Fact]
        public void EscapeCancels_OtherKeysDoNot()
        {
            var ec = new EcCore(new TestVault().Cn);
            ec.CheckForCancelKey(Keys.Enter);
            // Keys other than Escape leave StatusMessage untouched, so it stays null.
            Assert.Null(ec.StatusMessage);
            ec.CheckForCancelKey(Keys.Escape);
            Assert.Equal("Cancelled", ec.StatusMessage);
        }

        [Fact]
        public void BackgroundColour_IsSavedAndRestored()
        {
            var ec = new EcCore(new TestVault().Cn);
            var before = ((int)Console.BackgroundColor, (int)Console.ForegroundColor);
            var saved = ec.SetBgndColor(ConsoleColor.Magenta);
            // SetBgndColor returns the previous background and foreground colours as ints, ready
            // to pass to RestoreBgndColor.
            Assert.Equal(before, saved);
            ec.RestoreBgndColor(saved);
            Assert.Equal(before, ((int)Console.BackgroundColor, (int)Console.ForegroundColor));
        }
    }
}
