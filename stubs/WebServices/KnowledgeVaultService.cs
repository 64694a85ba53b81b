// Stand-in for the vault server's KnowledgeVaultService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class KnowledgeVaultService : ServiceBase
    {
        internal KnowledgeVaultService(WebServiceManager manager) : base(manager) { }

        public string GetVaultOption(string name) { string val; return Server.VaultOptions.TryGetValue(name, out val) ? val : null; }

        /// <summary>A null value removes the option.</summary>
        public void SetVaultOption(string name, string value)
        {
            if (value == null) Server.VaultOptions.Remove(name); else Server.VaultOptions[name] = value;
        }

        public string GetSystemOption(string name) { string val; return Server.SystemOptions.TryGetValue(name, out val) ? val : null; }

        public void SetSystemOption(string name, string value) { Server.SystemOptions[name] = value; }
    }
}
