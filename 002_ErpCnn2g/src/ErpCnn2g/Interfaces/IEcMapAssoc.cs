/*
 * Maps one association type, with separate import and export levels and a list of mapped
 * association properties.
 */
using ErpCnn2g.Enums;
using System.Collections.Generic;

namespace ErpCnn2g.Interfaces
{
    public interface IEcMapAssoc
    {
        AssocTypes AssocType { get; set; }
        AssocLevel ImportAssocLevel { get; set; }
        AssocLevel ExportAssocLevel { get; set; }
        List<EcMapAssocProp> MapAssocProps { get; set; }
    }
}
