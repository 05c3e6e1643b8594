/*
 * A thin layer over XmlSerializer for files and strings. Writing uses the object's runtime type,
 * while reading uses the type argument T, so the two must match. A null object throws at GetType.
 */
using System.IO;
using System.Xml.Serialization;

namespace Quatania.PaletteNets
{
    /// <summary>
    /// Scrive e legge in XML le impostazioni, i cataloghi e i dati degli elementi di rete.
    /// </summary>
    public static class ObjectSerializer
    {
        public static void WriteXML(object obj, string path)
        {
            // StreamWriter creates or overwrites the file and writes UTF-8.
            using (StreamWriter sw = new StreamWriter(path))
                new XmlSerializer(obj.GetType()).Serialize(sw, obj);
        }

        public static T ReadXML<T>(string path)
        {
            using (StreamReader sr = new StreamReader(path))
                return (T)new XmlSerializer(typeof(T)).Deserialize(sr);
        }

        public static string ToXmlString(object obj)
        {
            // A StringWriter reports UTF-16, so the XML declaration in the returned string names
            // utf-16.
            StringWriter sw = new StringWriter();
            new XmlSerializer(obj.GetType()).Serialize(sw, obj);
            return sw.ToString();
        }

        public static T FromXmlString<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }
    }
}
