using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// indicates that the message body should be changed
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailActionSetBody : IMailAction
	{

		[DataMember]
		public EmailBody Body { get; set; }

		/// <summary>
		/// The parameterless constructor creates an empty body, so Body is never null after default
		/// construction.
		/// </summary>
		public MailActionSetBody()
		{
			Body = new EmailBody();
		}

		public MailActionSetBody(EmailBody body)
		{
			Body = body;
		}
	}
}
