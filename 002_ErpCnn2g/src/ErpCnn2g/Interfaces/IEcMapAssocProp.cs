/*
 * Links one association property definition id to a table field, held both as an EcCoreDiField and
 * as a name.
 */
using ErpCnn2g.Enums;
using ErpCnn2g.IO;

namespace ErpCnn2g.Interfaces
{
    public interface IEcMapAssocProp
    {
        MapDir MapDirection { get; set; }

        long AssocPropDefId { get; set; }
        EcCoreDiField AssocTableField { get; set; }
        string AssocTableFieldName { get; set; }
    }
}
