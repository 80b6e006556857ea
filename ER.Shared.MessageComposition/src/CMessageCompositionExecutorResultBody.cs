using System.Text;
using Common;

namespace ER.Shared.MessageComposition.Processor
{
    /// <summary>
    /// A composed body: its text, the bytes of that text in EncodingFormat, and its mail format.
    /// </summary>
    public class CMessageCompositionExecutorResultBody
    {
        public CMessageCompositionExecutorResultBody(string strText, Encoding encoding, EnumMailFormat format)
        {
            m_strText = strText;
            m_format = format;
            ChangeEncoding(encoding);
        }

        public string Text
        {
            get { return m_strText; }
        }

        public byte[] Payload
        {
            get { return m_payload; }
        }

        public Encoding EncodingFormat
        {
            get { return m_encoding; }
        }

        public EnumMailFormat Format
        {
            get { return m_format; }
        }

        /// <summary>
        /// Re-encodes the text, so Payload holds it in the given encoding (without a preamble).
        /// </summary>
        public void ChangeEncoding(Encoding encoding)
        {
            m_encoding = encoding;
            m_payload = encoding.GetBytes(m_strText);
        }

        private readonly string m_strText;
        private readonly EnumMailFormat m_format;
        private Encoding m_encoding;
        private byte[] m_payload;
    }
}
