// Stands in for Exchange's EmailMessage (Microsoft.Exchange.Data.Transport.Email), which can't be had
// outside Exchange: the message of a MailItem over a MimeKit message.
using System.Linq;
using MimeKit;
using MimeKit.Tnef;

namespace Microsoft.Exchange.Data.Transport.Email
{
    /// <summary>
    /// The message of a mail: sender, subject, body charset, attachments, TNEF part and MIME document.
    /// </summary>
    public class EmailMessage
    {
        private readonly MimeMessage m_message;

        internal EmailMessage(MimeMessage message)
        {
            m_message = message;
        }

        public string Subject
        {
            get { return m_message.Subject; }
        }

        /// <summary>
        /// The first From address; null when the message has none.
        /// </summary>
        public EmailRecipient From
        {
            get
            {
                MailboxAddress from = m_message.From.Mailboxes.FirstOrDefault();
                return from == null ? null : new EmailRecipient(from.Address);
            }
        }

        /// <summary>
        /// The first text part that is not an attachment.
        /// </summary>
        public Body Body
        {
            get { return new Body(m_message.BodyParts.OfType<TextPart>().FirstOrDefault(x => !x.IsAttachment)); }
        }

        public AttachmentCollection Attachments
        {
            get { return new AttachmentCollection(m_message); }
        }

        /// <summary>
        /// The application/ms-tnef part (winmail.dat) Outlook adds; null when there is none.
        /// </summary>
        public Mime.MimePart TnefPart
        {
            get
            {
                TnefPart part = m_message.BodyParts.OfType<TnefPart>().FirstOrDefault();
                return part == null ? null : new Mime.MimePart(part);
            }
        }

        public Mime.MimeDocument MimeDocument
        {
            get { return new Mime.MimeDocument(m_message); }
        }
    }

    /// <summary>
    /// A sender or recipient of the message.
    /// </summary>
    public class EmailRecipient
    {
        internal EmailRecipient(string strSmtpAddress)
        {
            SmtpAddress = strSmtpAddress;
        }

        public string SmtpAddress { get; private set; }
    }

    /// <summary>
    /// The message body; CharsetName is null when the message has no text body.
    /// </summary>
    public class Body
    {
        private readonly TextPart m_part;

        internal Body(TextPart part)
        {
            m_part = part;
        }

        public string CharsetName
        {
            get { return m_part == null ? null : m_part.ContentType.Charset; }
        }
    }
}
