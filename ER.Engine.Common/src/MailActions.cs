/*
 * Data contracts for the actions the engine can apply to a message. Each is marked by IMailAction
 * and carries only the data its action needs. Some are filled only through properties. Others have
 * constructors that convert engine-side types such as IRecipientDesc or IEmailPerson into
 * serializable EmailRecipient and EmailAddress values. MailActionFork also renders itself as text
 * through ToString.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	using global::Common;

	[DataContract(Namespace="http://www.calnelia.com")]
	public class MailActionAutoRespond : IMailAction
	{
		[DataMember] public EmailSender Sender{get;set;}
		[DataMember] public EmailRecipient[] Recipients{get;set;}
		[DataMember] public EmailAttachmentAdded[] Attachments{get;set;}
		[DataMember] public EmailBody Body{get;set;}
		[DataMember] public string Subject{get;set;}
		[DataMember] public bool InsertOriginalMessageAsAttachment{get;set;}
	}

	/// <summary>
	/// Has no members; the action's type alone carries its meaning.
	/// </summary>
	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionBlock : IMailAction
	{
	}

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionChangeBodyFormat : IMailAction
	{
		[DataMember] public EmailBody Body {get;set;}

		public MailActionChangeBodyFormat()
		{}

		public MailActionChangeBodyFormat(EmailBody body)
		{
			Body = body;
		}
	}

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionCompressAttachments : IMailAction
	{
		[DataMember] public EmailAttachment[] AttachmentsToCompress{get;set;}

		public MailActionCompressAttachments()
		{}

		public MailActionCompressAttachments(IEnumerable<EmailAttachment> attachmentsToCompress)
		{
			AttachmentsToCompress = attachmentsToCompress.ToArray();
		}
	}

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionExpandRecipients : IMailAction
	{
		[DataMember] public EmailRecipient[] Recipients {get;set;}

		public MailActionExpandRecipients()
		{}

		/// <summary>
		/// A null sequence leaves Recipients null instead of throwing.
		/// </summary>
		public MailActionExpandRecipients(IEnumerable<IRecipientDesc> recipients)
		{
			if(recipients != null)
			{
			 Recipients = recipients.Select(x => new EmailRecipient(x)).ToArray();
			} 
		}
	}

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionFork : IMailAction
	{
		[DataMember]
		public EmailAddress[] Recipients{get;set;}

		[DataMember]
		public int RulesSetID{get; set;}

		public MailActionFork()
		{}

		/// <summary>
		/// Copies five address fields from each person's Address, and display-name handling keeps
		/// the EmailAddress defaults. Unlike MailActionExpandRecipients, a null recipients sequence
		/// throws.
		/// </summary>
		public MailActionFork(IEnumerable<global::Common.IEmailPerson> recipients, int iRulesSetID)
		{
			Recipients = recipients.Select(x => new EmailAddress(x.Address.SmtpAddress, x.Address.DistinguishedName, x.Address.AddressType, x.Address.UserLocation, x.Address.IsExternalEmailAddress)).ToArray();
			RulesSetID = iRulesSetID;
		}

		/// <summary>
		/// For rules set 7 with SMTP addresses A and B, this gives "RulesSetID: 7 Recipients:
		/// A;B;", ending with a semicolon. Recipients must be set first, since the parameterless
		/// constructor leaves it null.
		/// </summary>
		public override string ToString()
		{
			StringBuilder strbuilder = new StringBuilder();

			strbuilder.AppendFormat("RulesSetID: {0}", RulesSetID);
			strbuilder.Append(" ");

			strbuilder.Append("Recipients: ");
			foreach(EmailAddress address in Recipients)
			{
				strbuilder.Append(address.SmtpAddress);
				strbuilder.Append(";");
			}

			return strbuilder.ToString();
		}
	}

	[DataContract(Namespace = "http://www.calnelia.com")]
	public class MailActionForward : IMailAction
	{
		[DataMember]
		public EmailRecipient[] Recipients { get; set; }

		[DataMember]
		public string Subject {get;set;}
	}

	[DataContract (Namespace = "http://www.calnelia.com")]
	public class MailActionWrapSecureMessage : IMailAction
	{
		[DataMember]
		public int RulesSetId {get; set;}

		[DataMember]
		public string Subject {get; set;}

		[DataMember]
		public EmailBody Body {get; set;}

		[DataMember]
		public EmailAttachmentAdded[] Attachments {get; set;}
	}

	/// <summary>
	/// The processing type and the handling of existing files use the enums nested in the
	/// remove-attachments action settings. The attachments to act on are listed separately.
	/// </summary>
	[DataContract(Namespace = "http://www.calnelia.com")]
	public class MailActionSaveRemoveAttachments : IMailAction
	{
		[DataMember]
		public Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumProcessingType ProcessingType { get; set; }

		[DataMember]
		public Settings.Actions.RemoveAttachments.ActionRemoveAttachments.EnumIfFileExists IfFileExists { get; set; }

		[DataMember]
		public EmailAttachmentProcessed[] AttachmentsToProcess { get; set; }
	}
}
