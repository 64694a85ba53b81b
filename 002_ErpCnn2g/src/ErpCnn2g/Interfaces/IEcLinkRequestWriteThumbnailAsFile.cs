/*
 * Requests a Vault entity's thumbnail as a file at a target path, optionally writing an icon when
 * no thumbnail exists.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;


namespace ErpCnn2g.Interfaces
{
    public interface IEcLinkRequestWriteThumbnailAsFile
    {
        bool Enabled { get; }
        bool WriteIconWhenThumbnailNotAvailable { get; }
        IEntity SourceVaultEntity { get; }
        string TargetFullFileName { get; }
    }
}
