/*
 * Result handed back to the transport agent: a list of mail actions plus an optional processing
 * trace, serialized as a data contract.
 */
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// the response from the mail processor which is parsed by the transport agent
	/// </summary>
	[KnownType(typeof(MailActionSendNotif))]
	[KnownType(typeof(MailActionSetSubject))]
	[KnownType(typeof(MailActionSetBody))]
	[KnownType(typeof(MailActionSetSender))]
	[KnownType(typeof(MailActionFork))]
	[KnownType(typeof(MailActionAddAttachments))]
	[KnownType(typeof(MailActionExpandRecipients))]
	[KnownType(typeof(MailActionAutoRespond))]
	[KnownType(typeof(MailActionBlock))]
	[KnownType(typeof(MailActionChangeBodyFormat))]
	[KnownType(typeof(MailActionForward))]
	[KnownType(typeof(MailActionCompressAttachments))]
	[KnownType(typeof(MailActionSaveRemoveAttachments))]
	[KnownType(typeof(MailActionWrapSecureMessage))]
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailProcessingResponse
	{
		/// <summary>
		/// The list holds IMailAction instances, and the KnownType list above tells the data
		/// contract serializer which concrete action classes may appear in it.
		/// </summary>
		[DataMember]
		public MailActionsList Actions { get; set; }

		[DataMember]
		public global::Common.Trace.CProcessingTrace Trace { get; set; }

		public MailProcessingResponse()
		{
			// Actions starts as an empty list rather than null, while Trace is left null.
			Actions = new MailActionsList();
		}
	}
}
