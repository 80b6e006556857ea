/*
 * Connects the library's attachment compressor to the attachments of one transport MailItem. The
 * base class is given the log, and each override carries out one of its operations on
 * Message.Attachments. These operations find an attachment by its descriptor's index, read its
 * name or bytes, save it to a file, remove it, and add a file as a new attachment.
 * FileCompressorUrl passes on the URL given to the constructor.
 */
using System.IO;
using Common;
using ER.Agent.Lib;
using ER.Engine.Common;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Email;

namespace TransportAgentExample
{
    /// <summary>
    /// ER.Agent.Lib's compressor for the attachments of one transport MailItem.
    /// </summary>
    public class CMailItemAttachmentsCompressor : CAttachmentsCompressorBase<Attachment>
    {
        private readonly MailItem m_mailItem;
        private readonly string m_strFileCompressorUrl;

        public CMailItemAttachmentsCompressor(IAgentLogFile log, MailItem mailItem, string strFileCompressorUrl)
            : base(log)
        {
            m_mailItem = mailItem;
            m_strFileCompressorUrl = strFileCompressorUrl;
        }

        protected override string FileCompressorUrl
        {
            get { return m_strFileCompressorUrl; }
        }

        protected override Attachment GetAttachment(EmailAttachment attachmentDesc)
        {
            // The descriptor's Index is a position in the collection, as Describe in Program sets
            // it. It is only valid while no attachment before it has been removed or added.
            return m_mailItem.Message.Attachments[attachmentDesc.Index];
        }

        protected override string GetAttachmentFileName(Attachment attachment)
        {
            return attachment.FileName;
        }

        protected override void SaveAttachment(Attachment attachment, string strFilePath)
        {
            // Both streams are disposed at the end of the using block, after the whole content has
            // been copied into the newly created or truncated file.
            using (Stream content = attachment.GetContentReadStream())
            using (Stream file = File.Create(strFilePath))
            {
                content.CopyTo(file);
            }
        }

        protected override void RemoveAttachment(Attachment attachment)
        {
            m_mailItem.Message.Attachments.Remove(attachment);
        }

        protected override void AddAttachment(string strFilePath)
        {
            // Only the file-name part of the path becomes the new attachment's name. The file's
            // bytes are written through the attachment's write stream.
            using (Stream content = m_mailItem.Message.Attachments.Add(Path.GetFileName(strFilePath)).GetContentWriteStream())
            using (Stream file = File.OpenRead(strFilePath))
            {
                file.CopyTo(content);
            }
        }

        /// <summary>
        /// Loads the attachment's entire content into memory and returns a copy of it as an array.
        /// </summary>
        protected override byte[] GetBytes(Attachment attachment)
        {
            using (var content = new MemoryStream())
            {
                attachment.GetContentReadStream().CopyTo(content);
                return content.ToArray();
            }
        }
    }
}
