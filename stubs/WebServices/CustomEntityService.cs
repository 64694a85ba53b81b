// Stand-in for the vault server's CustomEntityService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class CustomEntityService : ServiceBase
    {
        internal CustomEntityService(WebServiceManager manager) : base(manager) { }

        public CustEnt[] GetCustomEntitiesByIds(long[] ids) { return Server.CustomEntities.Where(c => ids.Contains(c.Id)).ToArray(); }

        public CustEnt[] FindCustomEntitiesBySearchConditions(SrchCond[] conditions, SrchSort[] sorts, ref string bookmark, out SrchStatus status)
        {
            // The sorts argument is ignored, whereas the server orders its hits by the given
            // sorts.
            var hits = Server.CustomEntities.Where(c => conditions.All(cond => Manager.DocumentService.Matches(c.Id, cond))).ToList();
            return Manager.DocumentService.Page(hits, ref bookmark, out status);
        }
    }
}
