/*
 * Defines the XML shapes for the config file: the root configuration, its command entries and its
 * ERP tab entries. The property initializers give the values used for a fresh config and for
 * elements missing from a file during XML deserialization. Flags are stored as integers, and
 * LocalConfig treats only 1 as true.
 */
using ErpCnn2g.Properties;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ErpCnn2g.LocalConfiguration
{
    [XmlType(TypeName = "Configuration")]
    public class LocalConfigXml2
    {

        [XmlArrayItem(typeof(LocalConfigCommandItemXml))]
        public List<LocalConfigCommandItemXml> CommandItems  { get; set; } = new List<LocalConfigCommandItemXml>();

        public LocalConfigCommandItemXml OmsCommandItem { set; get; }

        public LocalConfigCommandItemXml ErpCommandItem { set; get; }

        [XmlArrayItem(typeof(LocalConfigErpDataTabXml))]
        public List<LocalConfigErpDataTabXml> ErpDataTabs
        {
            get;
            set;
        } = new List<LocalConfigErpDataTabXml>();

        /// <summary>
        /// Diagnostic mode is on by default; LocalConfig reads 1 as enabled.
        /// </summary>
        public int DiagMode { set; get; } = 1;

        public string SendTODiCmdDisplayName { set; get; }

        public int MockMode { set; get; } = 0;

        public int IgnoreAddons { set; get; } = 0;

        public int AutoInitImport { set; get; } = 0;

        public int RawMaterialBOMRows { set; get; } = 0;

        /// <summary>
        /// Cast to TraceLevel when loaded, so 2 means Warning.
        /// </summary>
        public int Logging { set; get; } = 2;

        public string Version { set; get; }
    }

    [XmlType(TypeName = "LocalConfigCommandItem")]
    public class LocalConfigCommandItemXml
    {
        /// <summary>
        /// Public fields, not properties; they are serialized directly and default to empty
        /// strings.
        /// </summary>
        public string DisplayName = "";

        public string ClassID = "";

        public string Guid = "";

        /// <summary>
        /// New command entries are enabled for export on request unless the flag is set otherwise.
        /// </summary>
        public bool EnabledForExportOnRequest = true;

        public LocalConfigCommandItemXml()
        {
        }

        /// <summary>
        /// The GUID comes before the class ID in the parameter list; callers must keep this order.
        /// </summary>
        public LocalConfigCommandItemXml(string displayName, string guid, string classID)
        {
            DisplayName = displayName;
            ClassID = classID;
            Guid = guid;
        }
    }

    [XmlType(TypeName = "LocalConfigErpDataTabXml")]
    public class LocalConfigErpDataTabXml
    {
        public string DisplayName { set; get; } = "";
        public string PlDisplayName { set; get; } = "";

        public int Value { set; get; } = 1;

        public int Visible { set; get; } = 1;

        public LocalConfigErpDataTabXml() { }

        public LocalConfigErpDataTabXml(string displayName, int value, int visible)
        {
            DisplayName = displayName;
            // The PL name is derived by formatting the PLExport resource with the display name.
            PlDisplayName = string.Format(Resources.PLExport, DisplayName);
            Value = value;
            Visible = visible;
        }

        public LocalConfigErpDataTabXml(string displayName, string plName, int value, int visible)
        {
            DisplayName = displayName;
            PlDisplayName = plName;
            Value = value;
            Visible = visible;
        }
    }
}
