/*
 * Serializable mail action that carries the recipients, sender, subject and body of a notification
 * message.
 */
using System.Runtime.Serialization;
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
namespace ER.Engine.Common
{

	/// <summary>
	/// total body of email, can get more complicated like subject and attachments
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailActionSendNotif : IMailAction
	{

		[DataMember]
		public string[] Recipients { get; set; }

		[DataMember]
		public string SenderAddress { get; set; }

		[DataMember]
		public string Subject { get; set; }

		[DataMember]
		public EmailBody Body { get; set; }

		public MailActionSendNotif()
		{
		}

		/// <summary>
		/// Body is not set here and stays null until it is assigned separately; the parameterless
		/// constructor leaves every member null.
		/// </summary>
		public MailActionSendNotif(string[] recipients, string strSubject, string strSenderAddress)
		{
			Recipients = recipients;
			Subject = strSubject;
			SenderAddress = strSenderAddress;
		}
	}
}
