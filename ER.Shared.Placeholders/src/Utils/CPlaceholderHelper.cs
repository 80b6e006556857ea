using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;
using Common;

namespace ER.Shared.Placeholders.Utils
{
    /// <summary>
    /// A placeholder to and from its blob, the one string form in which templates carry placeholders
    /// (the HTML field's alt attribute, the text field's name, "{C2Field/blob}" in parser-ready text):
    /// the placeholder's data contract XML, with its type, in UTF-8, Base64-encoded. Base64 holds no
    /// quote, brace or angle bracket, so the blob sits in HTML and in those tags unescaped.
    /// </summary>
    public static class CPlaceholderHelper
    {
        private static readonly DataContractSerializer s_serializer = new DataContractSerializer(typeof(PlaceholderBase),
            typeof(PlaceholderBase).Assembly.GetTypes().Where(t => !t.IsAbstract && typeof(IPlaceholderDesc).IsAssignableFrom(t)));

        public static string PlaceholderToBlob(IPlaceholderDesc placeholder)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true }))
                {
                    s_serializer.WriteObject(writer, placeholder);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        /// <summary>
        /// A blob that is not Base64 throws FormatException; one that holds no placeholder throws
        /// SerializationException.
        /// </summary>
        public static IPlaceholderDesc PlaceholderFromBlob(string strBlob)
        {
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(strBlob)))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                return (IPlaceholderDesc)s_serializer.ReadObject(reader);
            }
        }
    }
}
