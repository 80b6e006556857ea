using System;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// A message as the rules see it: sender, recipients, header fields, subject, body, type, time
    /// and what has been done to its attachments.
    /// </summary>
    public interface IMessageProperties
    {
        IEmailPerson Sender { get; }

        IRecipientsCollection Recipients { get; }

        IMessageAddressFields AddressFields { get; }

        IEnumerable<string> RecipientGroupAddresses { get; }

        string Subject { get; }

        IMessageBody Body { get; }

        string MessageID { get; }

        DateTime MessageTime { get; }

        EnumMessageType MessageType { get; }

        IProcessedAttachmentsCollection ProcessedAttachments { get; }
    }

    /// <summary>
    /// The recipients of a message; processing may narrow it to part of them for a while.
    /// </summary>
    public interface IRecipientsCollection : IEnumerable<IEmailPerson>
    {
        int Count { get; }

        IEmailPerson this[int iIndex] { get; }

        void Add(IEmailPerson item);

        void Clear();

        void ForEach(Action<IEmailPerson> action);
    }

    /// <summary>
    /// What an action did to the message's attachments.
    /// </summary>
    public enum EnumAttachmentAction
    {
        Compress,
        Remove
    }

    /// <summary>
    /// An attachment an action compressed or removed, and where it was saved.
    /// </summary>
    public interface IProcessedAttachment
    {
        string FileName { get; }

        string FilePath { get; }

        EnumAttachmentAction Action { get; }
    }

    public interface IProcessedAttachmentsCollection : IEnumerable<IProcessedAttachment>
    {
        void Add(IProcessedAttachment processedAttachment);
    }
}
