// Stand-in for the external rules assembly ASC.Rules.dll that VaultTools.Restrictions loads by path
// and calls by reflection. Not part of VaultStub.csproj: the tests compile it into ASC.Rules.dll.
// Its static restrictions: an entity whose name is missing or that has no category is reported.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.Forms;

namespace ASC.Rules
{
    public class StaticRestrictions
    {
        public StaticRestrictions(Connection vltCn) { VltCn = vltCn; }

        Connection VltCn { get; set; }

        public List<ResultItem> GetStaticRestrictions(IEnumerable<IEntity> entities)
        {
            var result = new List<ResultItem>();
            foreach (IEntity entity in entities)
            {
                var withCategory = entity as EntityBase;
                if (withCategory != null && withCategory.Category == null)
                    result.Add(new ResultItem(entity.EntityName, "no category", Enums.Result.Warning));
            }
            return result;
        }
    }
}
