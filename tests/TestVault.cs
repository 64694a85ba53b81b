/*
 * Builds the server, its two users and an administrator connection that every test starts from.
 * LogIn opens further connections to the same server.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using VaultStub;

namespace Tests
{
    /// <summary>A fresh in-memory vault with an administrator and a plain user, logged in as the administrator.</summary>
    public class TestVault
    {
        public TestVault()
        {
            Server = new VaultServer();
            // The administrator is created with the extra names after the user name; the plain
            // user gets none.
            Admin = Server.AddUser("Administrator", "ManageSite", "UpdateACL", "SetVaultOption", "AddCategory", "AddLifeCycleDefinition", "AddLifeCycleState", "UpdateFileCategories", "UpdateFileLifeCycleDefinitions");
            User = Server.AddUser("jdoe");
            Cn = Host.LogIn(Server, "Administrator");
        }

        public VaultServer Server { get; private set; }
        public Autodesk.Connectivity.WebServices.User Admin { get; private set; }
        public Autodesk.Connectivity.WebServices.User User { get; private set; }
        public Connection Cn { get; private set; }

        /// <summary>
        /// Opens another connection on the same server, for example as "jdoe", while Cn stays
        /// logged in as the administrator.
        /// </summary>
        public Connection LogIn(string userName) { return Host.LogIn(Server, userName); }
    }
}
