using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace ErpCnn2g.Utilities
{
    public static class Common
    {
        /// <summary>
        /// The object as indented XML without declaration (the file is written as UTF-8), serialized
        /// as its declared type T; key-value pairs keep their keys and values.
        /// </summary>
        public static string ObjSer<T>(T obj)
        {
            var xml = new StringBuilder();
            using (var writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
                new DataContractSerializer(typeof(T)).WriteObject(writer, obj);
            return xml.ToString();
        }

        /// <summary>
        /// Writes the data to the file, creating its folder; returns the full file name.
        /// </summary>
        public static string EnsureDataIsWrittenToDisk(string ffn, string data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ffn));
            File.WriteAllText(ffn, data);
            return ffn;
        }

        /// <summary>
        /// ToString that gives an empty string for null.
        /// </summary>
        public static string tos(this object obj)
        {
            return System.Convert.ToString(obj);
        }
    }
}
