using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// indicates that the sender should be changed
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailActionSetSender : IMailAction
	{
		/// <summary>
		/// Stays null unless set, since the constructor does nothing.
		/// </summary>
		[DataMember]
		public EmailAddress Sender { get; set; }

		public MailActionSetSender()
		{
		}
	}
}
