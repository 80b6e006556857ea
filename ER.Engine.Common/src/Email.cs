/*
 * Data contract carrying one email message's envelope, content and metadata between engine
 * components. It is built either empty for the serializer or fully filled by the second
 * constructor. That constructor copies every argument as given, without checks, and stores arrays
 * by reference, so later changes to the caller's arrays show through.
 */
using System;
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	using global::Common;

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class Email
	{
		[DataMember]
		public EmailAddress Sender { get; set; }

		[DataMember]
		public EmailAddress[] Recipients { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public EmailBody Body { get; set; }

		[DataMember]
		public EnumMessageType MessageType { get; set; }

		[DataMember]
		public DateTime MessageCreationTime { get; set; }

		[DataMember]
		public string MessageID { get; set; }

		[DataMember]
		public EmailAttachment[] Attachments { get; set; }

		[DataMember]
		public EmailAdressFields AddressFields { get; set; }

		[DataMember]
		public MessageHeader[] Headers { get; set; }

		public Email()
		{
		}

		public Email(EmailAddress sender, EmailAddress[] recipients, EmailAdressFields addressFields, string strSubject, EmailBody body, EnumMessageType messageType, DateTime timeCreation, string strMessageID, EmailAttachment[] attachments, MessageHeader[] headers)
		{
			Sender = sender;
			Recipients = recipients;
			AddressFields = addressFields;
			Subject = strSubject;
			Body = body;
			MessageType = messageType;
			MessageCreationTime = timeCreation;
			MessageID = strMessageID;
			Attachments = attachments;
			Headers = headers;
		}
	}
}
