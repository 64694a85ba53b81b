/*
 * Maps a login history entry to XML for XmlSerializer, as an ErpCnn2gLoginHystory root element
 * with Server and Vault child elements.
 */
using System.Xml.Serialization;

namespace ErpCnn2g.LocalConfiguration
{
    [XmlRoot("ErpCnn2gLoginHystory")]
    public class LocalConfigLoginHistoryXml
    {
        private string _server;
        private string _vault;

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object while
        /// reading XML.
        /// </summary>
        public LocalConfigLoginHistoryXml() { }

        [XmlElement("Server")]
        public string Server { get => _server; set => _server = value; }

        [XmlElement("Vault")]
        public string Vault { get => _vault; set => _vault = value; }
    }
}
