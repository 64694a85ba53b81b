namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    /// <summary>
    /// One config file of a product's set: its role, its vault record (replaced after each
    /// checkout and checkin) and its text as read and as it is to be saved.
    /// </summary>
    internal class File
    {
        internal enum FileType
        {
            CfgType,
            MultiSiteCfg,
            SingleSiteCfg
        }

        internal File(FileType cfgType, Autodesk.Connectivity.WebServices.File vaultFile, string content)
        {
            CfgType = cfgType;
            VaultFile = vaultFile;
            FileContent_Original = content;
            FileContent_Updated = content;
        }

        internal FileType CfgType { get; private set; }

        internal Autodesk.Connectivity.WebServices.File VaultFile { get; set; }

        internal string FileContent_Original { get; set; }

        internal string FileContent_Updated { get; set; }
    }
}
