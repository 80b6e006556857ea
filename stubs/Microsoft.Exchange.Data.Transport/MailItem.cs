// Stands in for Exchange's transport MailItem (Microsoft.Exchange.Data.Transport), which can't be had
// outside Exchange: a mail read from a MIME stream, its envelope recipients taken from To, Cc and Bcc.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Exchange.Data.Transport.Email;
using MimeKit;

namespace Microsoft.Exchange.Data.Transport
{
    /// <summary>
    /// A mail in transport: its message and its envelope recipients.
    /// </summary>
    public class MailItem
    {
        private readonly EmailMessage m_message;
        private readonly EnvelopeRecipientCollection m_recipients;

        /// <summary>
        /// Reads the MIME mail; each address of To, Cc and Bcc becomes one envelope recipient.
        /// </summary>
        public MailItem(Stream mimeStream)
        {
            MimeMessage message = MimeMessage.Load(mimeStream);
            m_message = new EmailMessage(message);
            m_recipients = new EnvelopeRecipientCollection(message.To.Mailboxes.Concat(message.Cc.Mailboxes).Concat(message.Bcc.Mailboxes)
                .Select(x => new EnvelopeRecipient(x.Address)));
        }

        public EmailMessage Message
        {
            get { return m_message; }
        }

        public EnvelopeRecipientCollection Recipients
        {
            get { return m_recipients; }
        }
    }

    /// <summary>
    /// One recipient the mail is delivered to.
    /// </summary>
    public class EnvelopeRecipient
    {
        private readonly string m_strAddress;

        internal EnvelopeRecipient(string strAddress)
        {
            m_strAddress = strAddress;
        }

        public override string ToString()
        {
            return m_strAddress;
        }
    }

    /// <summary>
    /// The envelope recipients of a mail; removing one stops delivery to it.
    /// </summary>
    public class EnvelopeRecipientCollection : IEnumerable<EnvelopeRecipient>
    {
        private readonly List<EnvelopeRecipient> m_recipients;

        internal EnvelopeRecipientCollection(IEnumerable<EnvelopeRecipient> recipients)
        {
            m_recipients = recipients.ToList();
        }

        public int Count
        {
            get { return m_recipients.Count; }
        }

        public EnvelopeRecipient this[int nIndex]
        {
            get { return m_recipients[nIndex]; }
        }

        public bool Remove(EnvelopeRecipient recipient)
        {
            return m_recipients.Remove(recipient);
        }

        public IEnumerator<EnvelopeRecipient> GetEnumerator()
        {
            return m_recipients.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
