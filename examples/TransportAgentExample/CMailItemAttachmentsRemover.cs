/*
 * Connects the library's attachment saver and remover to the attachments of one transport
 * MailItem. The base class gets the attachment count, and it resolves descriptors to attachments
 * by their Index in Message.Attachments. It can then copy an attachment's content to a file or
 * remove it from the message. RemoveAttachmentFromMessage first resolves the descriptor and then
 * calls RemoveAttachment on the result.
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
    /// ER.Agent.Lib's attachment saver and remover for one transport MailItem.
    /// </summary>
    public class CMailItemAttachmentsRemover : CAttachmentsRemoverBase<Attachment>
    {
        private readonly MailItem m_mailItem;

        public CMailItemAttachmentsRemover(IAgentLogFile log, MailItem mailItem)
            : base(log)
        {
            m_mailItem = mailItem;
        }

        protected override int AttachmentsCount
        {
            get { return m_mailItem.Message.Attachments.Count; }
        }

        protected override void SaveAttachment(EmailAttachment attachmentDesc, string strFilePath)
        {
            // Copies the attachment's read stream into a new or truncated file. Both streams are
            // disposed when the copy ends.
            using (Stream content = GetAttachment(attachmentDesc).GetContentReadStream())
            using (Stream file = File.Create(strFilePath))
            {
                content.CopyTo(file);
            }
        }

        protected override void RemoveAttachmentFromMessage(EmailAttachment attachmentDesc)
        {
            RemoveAttachment(GetAttachment(attachmentDesc));
        }

        protected override Attachment GetAttachment(EmailAttachment attachmentDesc)
        {
            return m_mailItem.Message.Attachments[attachmentDesc.Index];
        }

        protected override void RemoveAttachment(Attachment attachment)
        {
            m_mailItem.Message.Attachments.Remove(attachment);
        }

        protected override string GetAttachmentFileName(Attachment attachment)
        {
            return attachment.FileName;
        }
    }
}
