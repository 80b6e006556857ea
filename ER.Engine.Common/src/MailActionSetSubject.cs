using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// indicates that the subject should be changed
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailActionSetSubject : IMailAction
	{
		[DataMember]
		public string Subject { get; set; }

		public MailActionSetSubject()
		{
		}

		/// <summary>
		/// Subject is stored as given; null is not rejected here.
		/// </summary>
		public MailActionSetSubject(string strSubject)
		{
			Subject = strSubject;
		}
	}
}
