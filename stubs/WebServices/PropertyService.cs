// Stand-in for the vault server's PropertyService, answering from the in-memory vault of stubs/Server.
using System;
using System.Collections.Generic;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    /// <summary>
    /// This stub reads definitions and values from the stub server's in-memory vault. GetProperties
    /// does not use entityClassId and picks definitions only by propDefIds, while the real service
    /// reads properties of the named entity class.
    /// </summary>
    public class PropertyService : ServiceBase
    {
        internal PropertyService(WebServiceManager manager) : base(manager) { }

        public PropDef[] GetPropertyDefinitionsByEntityClassId(string entityClassId)
        {
            return Server.PropDefs.Where(p => p.Def.EntClassIdArray.Contains(entityClassId)).Select(p => p.Def).ToArray();
        }

        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propDefIds)
        {
            return Server.PropDefs.Where(p => p.Def.EntClassIdArray.Contains(entityClassId) && (propDefIds == null || propDefIds.Contains(p.Def.Id)))
                .Select(p => new PropDefInfo { PropDef = p.Def, EntClassCtntSrcPropCfgArray = p.Mappings.Where(m => m.EntClassId == entityClassId).ToArray() }).ToArray();
        }

        /// <summary>The values that are set, one entry per entity and definition.</summary>
        public PropInst[] GetProperties(string entityClassId, long[] entityIds, long[] propDefIds)
        {
            var result = new List<PropInst>();
            foreach (var id in entityIds)
                foreach (var rec in Server.PropDefs.Where(p => propDefIds.Contains(p.Def.Id)))
                {
                    var val = Server.GetValue(id, rec.Def);
                    if (val != null)
                        result.Add(new PropInst { EntityId = id, PropDefId = rec.Def.Id, Val = val, ValTyp = rec.Def.Typ });
                }
            return result.ToArray();
        }

        public PropInst[] GetPropertiesByEntityIds(string entityClassId, long[] entityIds)
        {
            return GetProperties(entityClassId, entityIds, GetPropertyDefinitionsByEntityClassId(entityClassId).Select(d => d.Id).ToArray());
        }
    }
}
