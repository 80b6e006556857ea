// Stands in for Exchange's MIME types (Microsoft.Exchange.Data.Mime), which can't be had outside
// Exchange: a message's MIME document and one MIME part, over MimeKit.
using System.IO;
using MimeKit;

namespace Microsoft.Exchange.Data.Mime
{
    /// <summary>
    /// The MIME document of a message as it stands now.
    /// </summary>
    public class MimeDocument
    {
        private readonly MimeMessage m_message;

        internal MimeDocument(MimeMessage message)
        {
            m_message = message;
        }

        /// <summary>
        /// Writes the message with CRLF line ends, as SMTP carries it.
        /// </summary>
        public void WriteTo(Stream stream)
        {
            var options = FormatOptions.Default.Clone();
            options.NewLineFormat = NewLineFormat.Dos;
            m_message.WriteTo(options, stream);
        }
    }

    /// <summary>
    /// One leaf part of a MIME document.
    /// </summary>
    public class MimePart
    {
        private readonly MimeKit.MimePart m_part;

        internal MimePart(MimeKit.MimePart part)
        {
            m_part = part;
        }

        /// <summary>
        /// The part's content with its transfer encoding undone.
        /// </summary>
        public Stream GetContentReadStream()
        {
            var stream = new MemoryStream();
            m_part.Content.DecodeTo(stream);
            stream.Position = 0;
            return stream;
        }
    }
}
