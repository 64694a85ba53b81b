// Stand-in for the vault server's ItemService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class ItemService : ServiceBase
    {
        internal ItemService(WebServiceManager manager) : base(manager) { }

        public Item[] GetItemsByIds(long[] ids) { return Server.Items.Where(i => ids.Contains(i.Id)).ToArray(); }
    }
}
