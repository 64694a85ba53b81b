/*
 * Checks the suite's admin helpers against an in-memory vault: product edition, user names, group
 * membership, permissions, access-control entries, custom objects and exception text. The
 * constructor adds users and nested groups to the server. Each test then calls the helpers through
 * the vault's connection and compares the result with that setup. In some tests the server is
 * changed between calls, so the order of steps matters. The cache test passes only if the
 * membership change comes after a first, cached lookup and before ClearCache.
 */
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class AdminTests
    {
        // Engineering holds alice and the sub-group Designers, which holds bob; jdoe is in no group.
        readonly TestVault v = new TestVault();
        readonly User alice, bob;
        readonly Group engineering;

        /// <summary>
        /// xUnit builds a new instance for each test, so this setup and the TestVault field run
        /// once per test and no test sees another's changes.
        /// </summary>
        public AdminTests()
        {
            alice = v.Server.AddUser("alice");
            bob = v.Server.AddUser("bob", "SetVaultOption");
            var designers = v.Server.AddGroup("Designers", bob.Id);
            engineering = v.Server.AddGroup("Engineering", alice.Id, designers.Id);
            v.Server.AddGroup("Everyone", v.Admin.Id, v.User.Id, alice.Id, bob.Id);
        }

        [Fact]
        public void VaultProductFollowsSupportedProducts()
        {
            // With the products the test vault starts with, Professional is expected. A Workgroup
            // edition entry gives Workgroup, and an empty list falls back to Basic.
            Assert.Equal(Enums.VaultProductTypes.Professional, AdminMaster.GetVaultProduct(v.Cn));
            v.Server.Products = new[] { new Product { ProductName = "Workgroup", IsWorkgroupEdition = true } };
            Assert.Equal(Enums.VaultProductTypes.Workgroup, AdminMaster.GetVaultProduct(v.Cn));
            v.Server.Products = new Product[0];
            Assert.Equal(Enums.VaultProductTypes.Basic, AdminMaster.GetVaultProduct(v.Cn));
        }

        [Fact]
        public void UserNameByIdOrNotAvailable()
        {
            Assert.Equal("alice", AdminMaster.GetUserNameByUserId(v.Cn, alice.Id));
            // An unknown id gives the text N/A rather than an exception.
            Assert.Equal("N/A", AdminMaster.GetUserNameByUserId(v.Cn, 999999));
        }

        [Fact]
        public void MembershipDirectOrThroughSubGroups()
        {
            var am = new AdminMaster(v.Cn);
            // The group name is in lower case here, so lookup by name is expected to ignore case.
            Assert.True(am.UserIsMemberOfGroup("engineering", alice.Id));
            // bob is only in Designers, so this passes only if membership is followed into
            // sub-groups.
            Assert.True(am.UserIsMemberOfGroup(engineering.Id, bob.Id));
            Assert.False(am.UserIsMemberOfGroup("Engineering", v.User.Id));
            Assert.False(am.UserIsMemberOfGroup("Engineering"));
            Assert.False(am.UserIsMemberOfGroup("NoSuchGroup", alice.Id));
        }

        [Fact]
        public void MembershipOfLoggedInUser()
        {
            var bobWs = v.LogIn("bob").WebServiceManager;
            // The static overload checks the user signed in on the given manager: bob counts
            // through Designers, and jdoe is in no group.
            Assert.True(AdminMaster.UserIsMemberOfGroup(bobWs, "Engineering"));
            Assert.False(AdminMaster.UserIsMemberOfGroup(v.LogIn("jdoe").WebServiceManager, "Engineering"));
            Assert.False(AdminMaster.UserIsMemberOfGroup(bobWs, "NoSuchGroup"));
        }

        [Fact]
        public void GroupCacheHoldsUntilCleared()
        {
            var am = new AdminMaster(v.Cn);
            Assert.False(am.UserIsMemberOfGroup("Engineering", v.User.Id));
            // Changes the server's member list directly; the next call still answers from the
            // groups cached by the first call.
            v.Server.GroupMembers[engineering.Id].Add(v.User.Id);
            Assert.False(am.UserIsMemberOfGroup("Engineering", v.User.Id));
            // Only after ClearCache are the groups read again and the change seen.
            am.ClearCache();
            Assert.True(am.UserIsMemberOfGroup("Engineering", v.User.Id));
        }

        [Fact]
        public void ExceptionMessageNamesStageMethodRestrictionsAndInner()
        {
            var file = v.Server.AddFile("$/Designs", "a.ipt", new byte[1]);
            var ds = v.Cn.WebServiceManager.DocumentService;
            ByteArray ticket;
            // The first checkout succeeds. Checking the same file out again must throw, and that
            // exception becomes the inner one.
            ds.CheckoutFile(file.Id, CheckoutFileOptions.Master, "pc", "C:\\", "", out ticket);
            var inner = Assert.ThrowsAny<Exception>(() => ds.CheckoutFile(file.Id, CheckoutFileOptions.Master, "pc", "C:\\", "", out ticket));

            string msg = AdminMaster.GetExceptionMessage(new Exception("Upload failed", inner), "checkout", MethodBase.GetCurrentMethod());
            string at = "Tests.Common4VLT.AdminTests.ExceptionMessageNamesStageMethodRestrictionsAndInner/checkout: ";
            // Expected format: one line for each exception in the chain, each prefixed with the
            // calling method's full name, a slash and the stage. Then comes a Restrictions block
            // with one line per restriction as code/name;user, all joined with \r\n.
            Assert.Equal(at + "Upload failed\r\n" + at + "File is checked out: a.ipt (1004)\r\nRestrictions:\r\n- FileCheckedOut/a.ipt;Administrator", msg);
        }

        [Fact]
        public void PermissionsFollowUserPermissionIds()
        {
            // Without a user id, the connection's own user is checked, and here it is expected to
            // be an administrator.
            Assert.True(PermissionMaster.UserIsAdministrator(v.Cn));
            Assert.False(PermissionMaster.UserIsAdministrator(v.Cn, bob.Id));
            Assert.True(PermissionMaster.UserIsVaultOptionWriter(v.Cn, bob.Id));
            Assert.False(PermissionMaster.UserIsVaultOptionWriter(v.Cn, v.User.Id));
        }

        [Fact]
        public void AceKeepsOrderAndLeavesOutUndefinedRights()
        {
            var ace = SecurityMaster.CreateACE(engineering.Id, SecurityMaster.AccessPermissRights.Allow, SecurityMaster.AccessPermissRights.Deny,
                                               SecurityMaster.AccessPermissRights.NotDefined, SecurityMaster.AccessPermissRights.Allow);
            Assert.Equal(engineering.Id, ace.UserGrpId);
            // Permission ids follow argument positions from 1: Allow, Deny, NotDefined, Allow
            // become 1:True, 2:False, nothing, 4:True.
            Assert.Equal(new[] { "1:True", "2:False", "4:True" }, ace.PermisArray.Select(p => p.Id + ":" + p.Val));
        }

        [Fact]
        public void CustomObjectFoundByNameAndSystemName()
        {
            // Two definitions each hold a custom object named Pump, so only the system name can
            // tell them apart.
            v.Server.CustEntDefSystemNames[1] = "Equipment";
            v.Server.CustEntDefSystemNames[2] = "Project";
            v.Server.CustomEntities.Add(new CustEnt { Id = v.Server.NewId(), Name = "Pump", CustEntDefId = 1 });
            var project = new CustEnt { Id = v.Server.NewId(), Name = "Pump", CustEntDefId = 2 };
            v.Server.CustomEntities.Add(project);

            CustEnt ce;
            Assert.True(CustEntMaster.CustEntExists(v.Cn, "Project", "Pump", out ce));
            Assert.Equal(project.Id, ce.Id);
            // A null system name matches by name alone and is expected to succeed even with two
            // candidates; which one comes back is not checked.
            Assert.True(CustEntMaster.CustEntExists(v.Cn, null, "Pump", out ce));
            // No match gives false and leaves the out value null.
            Assert.False(CustEntMaster.CustEntExists(v.Cn, "Project", "Valve", out ce));
            Assert.Null(ce);
        }
    }
}
