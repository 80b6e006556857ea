/*
 * Holds a message body as raw bytes together with the encoding and mail format needed to read
 * them; the text is decoded on each request and never stored. A body can be built from an
 * EmailBody, a string, a byte array or a whole stream, and the body converters build new instances
 * from streams. No member changes the fields after construction.
 */
using System.IO;
using System.Text;
using Common;
using ER.Engine.Common;

namespace ER.Engine.MessageModel
{
	internal class CBody : IMessageBody
	{
		private Encoding m_encoding;
		private EnumMailFormat m_format;
		private byte[] m_payload;

		internal CBody(EmailBody body)
		{
			if (body == null)
			{
				m_encoding = Encoding.UTF8; //default ok.
				m_format = EnumMailFormat.HighlyFormatted;
				m_payload = new byte[0];
				return;
			}
			// GetEncoding throws for a code page that the platform does not know, so an EmailBody
			// with an unsupported CodePage fails here.
			m_encoding = Encoding.GetEncoding(body.CodePage);
			m_format = body.Format;
			m_payload = body.Payload;

			// A body without payload bytes is empty (its text, decoded from the payload, has none).
			if (m_payload == null)
				m_payload = new byte[0];

		}

        public CBody(string strText, EnumMailFormat format, Encoding encoding)
        {
            m_encoding = encoding;
            m_format = format;
            // strText must not be null, because GetBytes throws on null.
            m_payload = encoding.GetBytes(strText);
        }

        public CBody(byte[] payload, EnumMailFormat format, Encoding encoding)
        {
            m_encoding = encoding;
            m_format = format;
            // The array is stored by reference, so later changes the caller makes to it show
            // through Payload and Text.
            m_payload = payload;
        }

        internal CBody(Stream stream, Encoding encoding,  EnumMailFormat format)
		{
            m_encoding = encoding;
            m_format = format;

			// Rewinds first, so the whole stream is taken regardless of its current position; the
			// stream must be seekable and its length must fit in an int.
			stream.Seek(0, SeekOrigin.Begin);
			long lStreamLength = stream.Length;
			m_payload = new byte[lStreamLength];

			stream.Read(m_payload, 0, (int)lStreamLength);
		}
        public override string ToString()
		{
			// Returns empty text for a null or zero-length payload without using the encoding.
			if (m_payload == null || m_payload.Length < 1)
				return "";

			return m_encoding.GetString(m_payload);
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

        public string Text
        {
            // Like ToString, this returns empty text when the payload is null, which can happen
            // through the byte-array constructor.
            get { return m_payload == null ? "" : m_encoding.GetString(m_payload); }
        }

        internal Stream GetContentReadStream()
        {
            // Each call returns a new, non-resizable stream over the same array, and the caller
            // owns and disposes it.
            return new MemoryStream(m_payload);
        }
	}
}
