/*
 * Pairs an attachment with the action to take on it. Both constructors mark it for removal. Only
 * the two-argument constructor also marks it for saving to the given path.
 */
using System.Runtime.Serialization;

namespace ER.Engine.Common
{

	/// <summary>
	/// stores the attachment and information about how it should be processed (removed, saved...)
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class EmailAttachmentProcessed
	{
		[DataMember]
		public EmailAttachment Attachment { get; set; }

		[DataMember]
		public bool Save { get; set; }

		[DataMember]
		public bool Remove { get; set; }

		[DataMember]
		public string TargetFilePath { get; set; }

		public EmailAttachmentProcessed(EmailAttachment attachment)
		{
			Attachment = attachment;
			// With no dump path the attachment is removed but not saved, so TargetFilePath stays
			// null.
			Remove = true;
			Save = false;
			TargetFilePath = null;
		}

		public EmailAttachmentProcessed(EmailAttachment attachment, string strDumpFilePath)
		{
			Attachment = attachment;
			Remove = true;
			Save = true;
			TargetFilePath = strDumpFilePath;
		}
	}
}
