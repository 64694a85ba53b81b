namespace Ixsato.EVVETIA.Common4VLT.CSConfig
{
    /// <summary>
    /// What reading a product's config gives: whether a config file was found, the mode it was
    /// stored in and its text.
    /// </summary>
    public class ConfigData
    {
        public ConfigData(bool available, Manager.ConfigType cfgType, string content)
        {
            Available = available;
            CfgType = cfgType;
            Content = content;
        }

        public bool Available { get; private set; }

        public Manager.ConfigType CfgType { get; private set; }

        public string Content { get; private set; }

        /// <summary>
        /// True when the last checkin comment names this product version.
        /// </summary>
        public bool SavedByCurrentProductVersion { get; set; }
    }
}
