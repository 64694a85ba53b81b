/*
 * Exercises vault options, the central license option, workgroup names and the connection checks
 * of ConnMaster and VaultConnection against a test vault whose server can be switched offline.
 * Site options are stored under a host prefix. Long options are split across numbered options and
 * joined again. The connection tests depend on wall-clock limits, so each takes from one to
 * several seconds.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.Utilities;
using Xunit;

namespace Tests.Common4VLT
{
    public class OptionsTests
    {
        /// <summary>The explorer application as the host hands it to an add-in.</summary>
        class ExplorerApp : IApplication
        {
            public Connection Connection { get; set; }
        }

        /// <summary>A logger that writes nothing, so the tests leave no log files behind.</summary>
        static Logger Quiet() { return new Logger(typeof(VaultConnection).Assembly, TraceLevel.Off, false, null); }

        [Fact]
        public void SiteOptionIsPrefixedByHostAndReadBackAsList()
        {
            var v = new TestVault();
            // The site prefix is the host part only: with "vaultsrv:8080" the option is stored as
            // "vaultsrv.Extensions".
            v.Server.ServerName = "vaultsrv:8080";
            var cn = v.LogIn("Administrator");

            VaultOption.WriteVaultOptionWithSite(cn, "Extensions", ".ipt| .iam||.dwg ");
            Assert.Equal(".ipt| .iam||.dwg ", v.Server.VaultOptions["vaultsrv.Extensions"]);
            Assert.Equal(".ipt| .iam||.dwg ", VaultOption.ReadVaultOptionWithSite(cn, "Extensions", "none"));
            Assert.Equal("none", VaultOption.ReadVaultOptionWithSite(cn, "Other", "none"));
            // Splitting on "|" drops the empty piece and trims spaces, so ".ipt| .iam||.dwg "
            // yields three extensions.
            Assert.Equal(new[] { ".ipt", ".iam", ".dwg" }, VaultOption.GetVaultOptionToListString(cn, "vaultsrv.Extensions", null));
            // A 60-character name plus the "vaultsrv." prefix is cut to 50 characters.
            Assert.Equal(50, VaultOption.GetVaultOptionNameWithSite(cn, new string('x', 60)).Length);
        }

        [Theory]
        [InlineData(3990, new[] { 3990 })]
        [InlineData(3991, new[] { 3990, 1 })]
        [InlineData(7980, new[] { 3990, 3990 })]
        [InlineData(0, new int[0])]
        public void LongOptionIsSavedInChunksAndJoinedAgain(int length, int[] chunks)
        {
            var v = new TestVault();
            // A 9000-character value first fills Cfg0 to Cfg2 with 3990, 3990 and 1020 characters,
            // so a shorter save afterwards must remove the stale tail.
            VaultOption.SaveVaultOption(v.Cn, "Cfg", new string('z', 9000));
            // Letters cycle from a to z, so a join of the chunks in the wrong order would fail the
            // equality check.
            string value = string.Concat(Enumerable.Range(0, length).Select(i => (char)('a' + i % 26)));

            VaultOption.SaveVaultOption(v.Cn, "Cfg", value);

            // Worked lengths: 3991 characters give chunks of 3990 and 1, and an empty value writes
            // no chunk at all.
            Assert.Equal(chunks, Enumerable.Range(0, chunks.Length).Select(i => v.Server.VaultOptions["Cfg" + i].Length));
            // the chunk after the last one is cleared, so the tail of the longer old value is not read
            Assert.False(v.Server.VaultOptions.ContainsKey("Cfg" + chunks.Length));
            Assert.Equal(value, VaultOption.LoadVaultOption(v.Cn, "Cfg"));
        }

        [Fact]
        public void CentralLicIsSystemOptionOfAssemblyAndMajorVersion()
        {
            var v = new TestVault();
            var asm = typeof(VaultOption).Assembly;
            int major = FileVersionInfo.GetVersionInfo(asm.Location).FileMajorPart;

            License.SetCentralLic(v.Cn, asm, "LIC-STRING");

            // The key joins "ASC.CL.", the assembly name and its file major version, so each major
            // version keeps its own license.
            Assert.Equal("LIC-STRING", v.Server.SystemOptions["ASC.CL.Ixsato.EVVETIA.Common4VLT" + major]);
            Assert.Equal("LIC-STRING", License.GetCentralLic(v.Cn, asm));
            // No license is stored for the test assembly, so the lookup gives null.
            Assert.Null(License.GetCentralLic(v.Cn, typeof(OptionsTests).Assembly));
        }

        [Fact]
        public void WorkgroupNameAndDbServerNameComeFromLocalWorkgroup()
        {
            var v = new TestVault();
            var wg = v.Server.Workgroups.Single(w => w.Id == v.Server.LocalWorkgroupId);

            // The expected name is the database server name followed by text that includes the
            // local workgroup's Id.
            Assert.Equal("localhost\\AUTODESKVAULTlocal workgroup" + wg.Id + "Local", License.GetWkgrpName(v.Cn));
            Assert.Equal("localhost", ConnMaster.GetDbServerName(v.Cn));
        }

        [Fact]
        public void TrafficLightsTurnsGreenWhenWorkgroupAnswers()
        {
            var v = new TestVault();
            string wkgrpName;

            // The last argument is a limit in seconds. The workgroup answers at once, so the call
            // returns true and gives back the workgroup name.
            Assert.True(ConnMaster.TrafficLights(new ExplorerApp { Connection = v.Cn }, "Options test", out wkgrpName, 2));
            Assert.Equal(License.GetWkgrpName(v.Cn), wkgrpName);
        }

        [Fact]
        public void TrafficLightsThrowsWhenConnectionDoesNotAnswer()
        {
            var v = new TestVault();
            v.Server.Online = false;
            string wkgrpName;

            var watch = Stopwatch.StartNew();
            Assert.ThrowsAny<Exception>(() => ConnMaster.TrafficLights(new ExplorerApp { Connection = v.Cn }, "Options test", out wkgrpName, 1));
            // With the server offline, the call keeps trying for at least 900 ms of its one-second
            // limit before throwing.
            Assert.True(watch.ElapsedMilliseconds >= 900);
        }

        [Fact]
        public void VaultConnectionIsRebuiltReadOnlyWhenServerAnswersAgain()
        {
            var v = new TestVault();
            var vc = new VaultConnection(v.Cn, Quiet(), 5);
            // While the server answers, Get returns the connection it was given.
            Assert.Same(v.Cn, vc.Get());

            v.Server.Online = false;
            // Brings the server back after 700 ms, well inside the five-second limit, so Get must
            // wait and retry rather than fail.
            var back = new Thread(() => { Thread.Sleep(700); v.Server.Online = true; });
            back.Start();
            var cn = vc.Get();
            back.Join();

            // Recovery builds a new connection with its own web service manager, logged in
            // read-only as the same user.
            Assert.NotSame(v.Cn, cn);
            Assert.NotSame(v.Cn.WebServiceManager, cn.WebServiceManager);
            Assert.True(cn.IsConnected);
            Assert.Equal(AuthenticationFlags.ReadOnly, cn.AuthenticationFlags);
            Assert.Equal(v.Admin.Id, cn.UserID);
        }

        [Fact]
        public void VaultConnectionGivesUpAfterTimeLimit()
        {
            var v = new TestVault();
            var vc = new VaultConnection(v.Cn, Quiet(), 1);
            v.Server.Online = false;

            var watch = Stopwatch.StartNew();
            Assert.ThrowsAny<Exception>(() => vc.Get());
            // With a one-second limit and a server that never comes back, Get throws no earlier
            // than one second.
            Assert.True(watch.ElapsedMilliseconds >= 1000);
        }
    }
}
