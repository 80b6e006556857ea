// Stands in for Exchange's Attachment and AttachmentCollection (Microsoft.Exchange.Data.Transport.Email),
// which can't be had outside Exchange: the attachment parts of a MimeKit message.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MimeKit;

namespace Microsoft.Exchange.Data.Transport.Email
{
    /// <summary>
    /// The attachments of a message in document order (the TNEF part is not one of them); adding
    /// puts a part at the end of the message's multipart/mixed, wrapping the body in one if needed.
    /// </summary>
    public class AttachmentCollection
    {
        private readonly MimeMessage m_message;

        internal AttachmentCollection(MimeMessage message)
        {
            m_message = message;
        }

        private List<MimePart> Parts
        {
            get { return m_message.BodyParts.OfType<MimePart>().Where(x => x.IsAttachment && !(x is MimeKit.Tnef.TnefPart)).ToList(); }
        }

        public int Count
        {
            get { return Parts.Count; }
        }

        public Attachment this[int nIndex]
        {
            get { return new Attachment(Parts[nIndex]); }
        }

        public Attachment Add(string strFileName)
        {
            var part = new MimePart(MimeTypes.GetMimeType(strFileName))
            {
                FileName = strFileName,
                ContentDisposition = new ContentDisposition(ContentDisposition.Attachment) { FileName = strFileName },
                ContentTransferEncoding = ContentEncoding.Base64,
                Content = new MimeContent(new MemoryStream()),
            };

            var mixed = m_message.Body as Multipart;
            if (mixed == null || mixed.ContentType.MediaSubtype.ToLowerInvariant() != "mixed")
            {
                mixed = new Multipart("mixed") { m_message.Body };
                m_message.Body = mixed;
            }
            mixed.Add(part);
            return new Attachment(part);
        }

        public bool Remove(Attachment attachment)
        {
            return Remove(m_message.Body as Multipart, attachment.Part);
        }

        private static bool Remove(Multipart multipart, MimeEntity part)
        {
            if (multipart == null)
            {
                return false;
            }
            return multipart.Remove(part) || multipart.OfType<Multipart>().Any(x => Remove(x, part));
        }
    }

    /// <summary>
    /// One attachment: its file name and decoded content; what is written to the write stream
    /// becomes the content when the stream is closed.
    /// </summary>
    public class Attachment
    {
        internal readonly MimePart Part;

        internal Attachment(MimePart part)
        {
            Part = part;
        }

        public string FileName
        {
            get { return Part.FileName; }
        }

        public Stream GetContentReadStream()
        {
            return new Mime.MimePart(Part).GetContentReadStream();
        }

        public Stream GetContentWriteStream()
        {
            return new CContentWriteStream(Part);
        }

        /// <summary>
        /// Buffers what is written and sets it as the part's content on close.
        /// </summary>
        private class CContentWriteStream : MemoryStream
        {
            private readonly MimePart m_part;

            public CContentWriteStream(MimePart part)
            {
                m_part = part;
            }

            protected override void Dispose(bool disposing)
            {
                if (disposing && CanRead)
                {
                    m_part.Content = new MimeContent(new MemoryStream(ToArray()));
                }
                base.Dispose(disposing);
            }
        }
    }
}
