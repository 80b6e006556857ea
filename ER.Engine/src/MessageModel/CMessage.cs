/*
 * Wraps an incoming Email in the message model that the rules engine reads and changes. The
 * constructor copies the sender, subject, body, type, ID and creation time, and drops recipients
 * that repeat an SMTP address. It also works out which To and Cc entries match no recipient.
 * Nested helpers hold the copied address fields, a growing list of processed attachments and the
 * recipient list. The body and subject can be replaced after construction.
 */
using System;
using System.Collections.Generic;
using Common;
using ER.Engine.Common;
using ER.Engine.Processor;
using System.Linq;

namespace ER.Engine.MessageModel
{
    internal class CMessage : IMessageProperties
    {
        string m_strSubject = String.Empty;
        string m_strMessageID = String.Empty;
        EnumMessageType m_messageType = EnumMessageType.Unknown;
        DateTime m_timeCreated = DateTime.Now;

        CEmailPerson m_sender;
        CRecipientsCollection m_recipients;
        CMessageAddressFields m_addressFields;
        List<string> m_recipientGroupAddresses;
        EmailAttachment[] m_attachments;
        CBody m_body;
        CProcessedAttachmentsCollection m_processedAttachments = new CProcessedAttachmentsCollection();
        List<IRecipientDesc> m_listExpandedRecipients = new List<IRecipientDesc>();

        public CMessage(Email email)
        {
            m_sender = new CEmailPerson( email.Sender );

            // Recipients are grouped by SMTP address ignoring case, and the first of each group is
            // kept, so two entries whose addresses differ only in case leave one recipient, the
            // earlier one.
            var recipients = email.Recipients
                .GroupBy(x => x.SmtpAddress, StringComparer.OrdinalIgnoreCase)
                .Select(group => group.First())
                .ToArray();

            m_recipients = new CRecipientsCollection(recipients);

            m_strSubject = email.Subject;
            m_body = new CBody(email.Body);
            m_messageType = email.MessageType;
            m_strMessageID = email.MessageID;
            m_timeCreated = email.MessageCreationTime;

            m_addressFields = new CMessageAddressFields(email.AddressFields);

            // This step uses the raw recipient list, not the deduplicated one; removing the same
            // address twice from the set has no further effect.
            m_recipientGroupAddresses = ResolveRecipientGroupsAddresses(email);

            m_attachments = email.Attachments;
            // A null attachment array becomes an empty one, so Attachments never returns null.
            if (m_attachments == null)
                m_attachments = new EmailAttachment[0];
        }

        /// <summary>
        /// BodyEx and Body share one field, so a body set here is what Body returns afterwards.
        /// </summary>
        internal CBody BodyEx
        {
            get { return m_body; }
            set { m_body = value; }
        }

        public EmailAttachment[] Attachments
        {
            get { return m_attachments; }
        }

        public IMessageAddressFields AddressFields
        {
            get { return m_addressFields; }
        }

        public IMessageBody Body
        {
            get { return m_body; }
        }

        public string MessageID
        {
            get { return m_strMessageID; }
        }

        public DateTime MessageTime
        {
            get { return m_timeCreated; }
        }

        public IProcessedAttachmentsCollection ProcessedAttachments
        {
            get { return m_processedAttachments; }
        }

        public IRecipientsCollection Recipients
        {
            get { return m_recipients; }
        }

        public IEmailPerson Sender
        {
            get { return m_sender; }
        }


        public string Subject
        {
            get { return m_strSubject; }
            set { m_strSubject = value; }
        }

        public IEnumerable<string> RecipientGroupAddresses
        {
            get { return m_recipientGroupAddresses; }
        }

        public EnumMessageType MessageType
        {
            get { return m_messageType; }
        }

        // Sets a valid message component based on provided Body value.
        internal void MakeSureBodyContentExists()
        {
            // If body has no content - create a content field with an empty HTML body.

            if (Body.Format == EnumMailFormat.TextAndHtml)
            {
                // A TextAndHtml body that has any payload bytes is kept; only a null or empty
                // payload is replaced.
                if (Body.Payload != null && Body.Payload.Length > 0) return;

                // The replacement switches the format to HighlyFormatted with an empty UTF-8
                // payload; bodies in any format other than TextAndHtml are left as they are.
                m_body = new CBody("", EnumMailFormat.HighlyFormatted, System.Text.Encoding.UTF8);

            }
        }

        internal bool IsSecureMessageEnvelope { get; set; }

        /// <summary>
        /// Returns the To and Cc entries that are neither a recipient's SMTP address nor the last
        /// segment of a recipient's original address. For To 'a;g' and Cc 'b' with recipients a and
        /// b, the joined text 'a;g;b' splits into {a, g, b}, and the result is [g].
        /// </summary>
        private List<string> ResolveRecipientGroupsAddresses(Email email)
        {
            if (email.AddressFields == null)
                return new List<string>();

            string to = email.AddressFields.To;
            if (to == null)
                to = string.Empty;

            string cc = email.AddressFields.Cc;
            if (cc == null)
                cc = string.Empty;

            // Joining keeps the separator even when one side is empty, and RemoveEmptyEntries
            // drops the blank pieces. Entries are not trimmed, so ' g' and 'g' stay distinct.
            string addressFieldsValue = string.Join(";", to, cc);
            HashSet<string> result = new HashSet<string>(addressFieldsValue.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.OrdinalIgnoreCase);

            foreach (EmailAddress recipient in email.Recipients)
            {
                result.Remove(recipient.SmtpAddress);
                if (!string.IsNullOrEmpty(recipient.OrginalAddress))
                {
                    // An original address may hold several ';'-separated values; only the last one
                    // is compared.
                    string lastAddress = recipient.OrginalAddress.Split(';').LastOrDefault();

                    result.Remove(lastAddress);
                }
            }

            // The list follows HashSet enumeration order, not the order of the header.
            return result.ToList();
        }
    }

    class CMessageAddressFields : IMessageAddressFields
    {
        public CMessageAddressFields(IMessageAddressFields addressFields)
        {
            // A non-null source is copied as given, including any null parts; only a missing
            // object yields three empty strings.
            if (addressFields != null)
            {
                this.From = addressFields.From;
                this.To = addressFields.To;
                this.Cc = addressFields.Cc;
            }
            else
            {
                this.From = string.Empty;
                this.To = string.Empty;
                this.Cc = string.Empty;
            }
        }

        public string Cc { get; private set; }

        public string From { get; private set; }

        public string To { get; private set; }
    }

    class CProcessedAttachment : IProcessedAttachment
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public EnumAttachmentAction Action { get; set; }

        /// <summary>
        /// FilePath stays null when only a name and an action are given.
        /// </summary>
        public CProcessedAttachment(string strFileName, EnumAttachmentAction action)
            : this(strFileName, action, null)
        { }

        public CProcessedAttachment(string strFileName, EnumAttachmentAction action, string strFilePath)
        {
            Action = action;
            FileName = strFileName;
            FilePath = strFilePath;
        }
    }

    class CProcessedAttachmentsCollection : IProcessedAttachmentsCollection
    {
        List<IProcessedAttachment> m_data = new List<IProcessedAttachment>();

        public IEnumerator<IProcessedAttachment> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        public void Add(IProcessedAttachment processedAttachment)
        {
            m_data.Add(processedAttachment);
        }
    }

    /// <summary>
    /// Each EmailAddress is wrapped in a CEmailRecipient. Later Add calls may insert any
    /// IEmailPerson, and the indexer throws for an index outside 0..Count-1, as List does.
    /// </summary>
    internal class CRecipientsCollection : IRecipientsCollection
    {
        private List<IEmailPerson> m_items = new List<IEmailPerson>();

        public CRecipientsCollection(EmailAddress[] recipients)
        {
            foreach (var item in recipients)
            {
                var recipientWrapper = new CEmailRecipient(item);

                m_items.Add(recipientWrapper);
            }
        }

        public void Add(IEmailPerson item)
        {
            m_items.Add(item);
        }

        public void Clear()
        {
            m_items.Clear();
        }


        public int Count
        {
            get
            {
                return m_items.Count;
            }
        }
        
        public void ForEach(Action<IEmailPerson> action)
        {
            m_items.ForEach(action);
        }

        public IEmailPerson this[int iIndex]
        {
            get { return m_items[iIndex]; }
        }

        public System.Collections.Generic.IEnumerator<IEmailPerson> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }
}
