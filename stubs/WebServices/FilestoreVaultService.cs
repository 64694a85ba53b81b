// Stand-in for the vault server's FilestoreVaultService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class FilestoreVaultService : ServiceBase
    {
        internal FilestoreVaultService(WebServiceManager manager) : base(manager) { }

        public KnowledgeVault[] GetAllKnowledgeVaults() { return new[] { new KnowledgeVault { Id = Server.VaultId, Name = Server.VaultName } }; }
    }
}
