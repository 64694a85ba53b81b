// Stand-in for the vault server's NumberingService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub filters the stub server's in-memory numbering schemes instead of querying a vault
    /// server.
    /// </summary>
    public class NumberingService : ServiceBase
    {
        internal NumberingService(WebServiceManager manager) : base(manager) { }

        public NumSchm[] GetNumberingSchemes(string entityClassId, NumSchmType type)
        {
            return Server.NumberingSchemes.Where(s => s.EntClassIdArray.Contains(entityClassId)
                && (type == NumSchmType.All || (type == NumSchmType.Activated && s.IsAct) || ((type == NumSchmType.ApplicationDefault || type == NumSchmType.SystemDefault) && s.IsDflt))).ToArray();
        }
    }
}
