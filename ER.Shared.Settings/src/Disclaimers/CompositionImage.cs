/*
 * Serializable image entry pairing a file name with the image's raw bytes. The name starts as an
 * empty string and the payload as null until they are set, and ToString shows the name.
 */
using System.Runtime.Serialization;

namespace ER.Shared.Settings.Disclaimers
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CompositionImage
    {
        public CompositionImage()
        {}

        public CompositionImage(string strFileName, byte[] payload)
        {
            m_strFileName = strFileName;
            m_payload = payload;
        }

        [DataMember]
        public string FileName
        {
            get { return m_strFileName; }
            set { m_strFileName = value; }
        }

        [DataMember]
        public byte[] Payload
        {
            get { return m_payload; }
            set { m_payload = value; }
        }

        public override string ToString()
        {
            return m_strFileName;
        }

        private byte[] m_payload;

        private string m_strFileName = string.Empty;
    }
}
