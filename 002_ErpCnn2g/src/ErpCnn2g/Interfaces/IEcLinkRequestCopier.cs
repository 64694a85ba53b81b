/*
 * Pairs a Vault web-service File with a target file name and a link type.
 */
using Autodesk.Connectivity.WebServices;
using ErpCnn2g.Enums;

namespace ErpCnn2g.Interfaces
{
    public interface IEcLinkRequestCopier
    {
        LinkTypes LinkType { get; }
        File SourceVaultFile { get; }
        string TargetFullFileName { get; }
    }
}
