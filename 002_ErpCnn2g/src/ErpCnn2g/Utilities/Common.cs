using System.IO;
using System.Xml.Serialization;

namespace ErpCnn2g.Utilities
{
    public static class Common
    {
        /// <summary>
        /// The object as XML, serialized as its declared type T.
        /// </summary>
        public static string ObjSer<T>(T obj)
        {
            using (var writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
                return writer.ToString();
            }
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
