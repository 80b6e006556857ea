using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace C2Common
{
    /// <summary>
    /// Reads a data-contract object from XML text. The reader refuses DTDs and external entities,
    /// so untrusted text cannot expand or fetch anything.
    /// </summary>
    public static class CSerializerString<T>
    {
        public static T DeserializeSafeWcf(string strXml)
        {
            XmlReaderSettings settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(new StringReader(strXml), settings))
            {
                return (T)new DataContractSerializer(typeof(T)).ReadObject(reader);
            }
        }

        public static string SerializeWcf(T obj)
        {
            using (StringWriter text = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(text))
                {
                    new DataContractSerializer(typeof(T)).WriteObject(writer, obj);
                }
                return text.ToString();
            }
        }
    }
}
