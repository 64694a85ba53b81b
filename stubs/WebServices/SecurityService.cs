// Stand-in for the vault server's SecurityService, answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub keeps ACLs in the stub server's in-memory map. GetEntACLsByEntityIds reports a
    /// fixed SysAclBeh.Set, whereas the real service reports each entity's own ACL behaviour.
    /// </summary>
    public class SecurityService : ServiceBase
    {
        internal SecurityService(WebServiceManager manager) : base(manager) { }

        public EntsAndACLs GetEntACLsByEntityIds(long[] entityIds)
        {
            var acls = new List<ACL>();
            var ents = new List<EntACL>();
            foreach (var id in entityIds)
            {
                ACL acl;
                if (!Server.Acls.TryGetValue(id, out acl))
                    continue;
                acls.Add(acl);
                ents.Add(new EntACL { EntId = id, ACLId = acl.Id, SysAclBeh = SysAclBeh.Set });
            }
            return new EntsAndACLs { ACLArray = acls.ToArray(), EntACLArray = ents.ToArray() };
        }

        public ACL UpdateACL(long entityId, ACE[] entries, PrpgType propagation)
        {
            if (!Server.HasPermission(UserId, "UpdateACL"))
                Server.Fail(303, "Permission denied: UpdateACL");
            ACL acl;
            if (!Server.Acls.TryGetValue(entityId, out acl) || propagation == PrpgType.ReplacePermissions)
                Server.Acls[entityId] = acl = new ACL { Id = Server.NewId(), ACEArray = new ACE[0] };
            acl.ACEArray = acl.ACEArray.Where(a => !entries.Any(e => e.UserGrpId == a.UserGrpId)).Concat(entries).ToArray();
            return acl;
        }
    }
}
