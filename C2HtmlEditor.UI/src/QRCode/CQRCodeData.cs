using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace C2HtmlEditor.UI.QRCode
{
    /// <summary>
    /// What the QR code dialog builds: the text to encode as RTF with its fields (markup) and as
    /// parser-ready text (template), the QR version, the pixels per module and the image's size in
    /// pixels. Its blob is its data contract XML in UTF-8, Base64-encoded.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CQRCodeData
    {
        private static readonly DataContractSerializer s_serializer = new DataContractSerializer(typeof(CQRCodeData));

        public CQRCodeData()
        {
            QRCodeMarkup = string.Empty;
            QRCodeTemplate = string.Empty;
            Version = 2;
            Scale = 2;
            Size = 50;
        }

        [DataMember]
        public string QRCodeMarkup { get; set; }

        [DataMember]
        public string QRCodeTemplate { get; set; }

        [DataMember]
        public int Version { get; set; }

        [DataMember]
        public int Scale { get; set; }

        [DataMember]
        public int Size { get; set; }

        public static string CQRCodeDataToBlob(CQRCodeData data)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false), OmitXmlDeclaration = true }))
                {
                    s_serializer.WriteObject(writer, data);
                }
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static CQRCodeData CQRCodeDataFromBlob(string strBlob)
        {
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(strBlob)))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                return (CQRCodeData)s_serializer.ReadObject(reader);
            }
        }
    }
}
