/*
 * Stands in for a processed mail in the parser tests. One object serves as the message properties,
 * the recipient list, the address fields and the saved-attachment list, and each of those
 * interface properties returns the object itself. The sender and the recipients are built from
 * plain address strings as internal SMTP users. The To field is a separate free string, so it can
 * name addresses that are not recipients. Body and Cc are null, and group addresses are an empty
 * array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Common;
using Common.AD;

namespace RulesProcessorParser.Tests
{
    /// <summary>
    /// A message the tests make: sender, recipients, To field, subject, ID, time and saved attachments.
    /// </summary>
    class CTestMessage : IMessageProperties, IRecipientsCollection, IMessageAddressFields, IProcessedAttachmentsCollection
    {
        /// <summary>
        /// Filled from the constructor's params array in order; Add and Clear change it later, and
        /// the indexer throws on an index at or past Count, as List does.
        /// </summary>
        readonly List<IEmailPerson> m_recipients;
        /// <summary>
        /// Starts empty and gains entries only through Add(IProcessedAttachment); enumeration
        /// yields them in the order they were added.
        /// </summary>
        readonly List<IProcessedAttachment> m_attachments = new List<IProcessedAttachment>();

        public CTestMessage(string strSender, params string[] recipients)
        {
            Sender = new CPerson(strSender);
            m_recipients = recipients.Select(x => (IEmailPerson)new CPerson(x)).ToList();
        }

        public IEmailPerson Sender { get; private set; }
        /// <summary>
        /// Because this returns the object itself, the recipient members below are what a parser
        /// reaches through Recipients.
        /// </summary>
        public IRecipientsCollection Recipients { get { return this; } }
        public IMessageAddressFields AddressFields { get { return this; } }
        public IEnumerable<string> RecipientGroupAddresses { get { return new string[0]; } }
        public string Subject { get; set; }
        public IMessageBody Body { get { return null; } }
        public string MessageID { get; set; }
        public DateTime MessageTime { get; set; }
        public EnumMessageType MessageType { get { return EnumMessageType.MessageTypeMail; } }
        public IProcessedAttachmentsCollection ProcessedAttachments { get { return this; } }

        /// <summary>
        /// From is read from Sender each time rather than stored, so it cannot drift from the
        /// sender given to the constructor.
        /// </summary>
        public string From { get { return Sender.Address.SmtpAddress; } }
        public string To { get; set; }
        public string Cc { get { return null; } }

        public int Count { get { return m_recipients.Count; } }
        public IEmailPerson this[int iIndex] { get { return m_recipients[iIndex]; } }
        public void Add(IEmailPerson item) { m_recipients.Add(item); }
        public void Clear() { m_recipients.Clear(); }
        public void ForEach(Action<IEmailPerson> action) { m_recipients.ForEach(action); }
        /// <summary>
        /// Both recipient enumerators are explicit because the class also enumerates attachments; a
        /// caller picks which list it walks by the interface type it holds.
        /// </summary>
        IEnumerator<IEmailPerson> IEnumerable<IEmailPerson>.GetEnumerator() { return m_recipients.GetEnumerator(); }
        /// <summary>
        /// The non-generic enumerator walks the recipients, not the attachments.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator() { return m_recipients.GetEnumerator(); }

        public void Add(IProcessedAttachment processedAttachment) { m_attachments.Add(processedAttachment); }
        IEnumerator<IProcessedAttachment> IEnumerable<IProcessedAttachment>.GetEnumerator() { return m_attachments.GetEnumerator(); }

        class CPerson : IEmailPerson
        {
            public CPerson(string strAddress)
            {
                // The same string is passed as the address and as the last argument, and the
                // fourth argument is null.
                Address = new UserAddress(strAddress, UserAddress.EnumAddressType.Smtp, UserAddress.EnumUserLocation.Internal, null, strAddress);
            }

            public UserAddress Address { get; private set; }
            public UserAddress[] OtherAddresses { get { return new UserAddress[0]; } }
        }
    }

    /// <summary>
    /// Plain data holder for a saved attachment; Action keeps its default unless a test sets it.
    /// </summary>
    class CTestAttachment : IProcessedAttachment
    {
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public EnumAttachmentAction Action { get; set; }
    }
}
