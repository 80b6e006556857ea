using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// contains information about the mail processing service
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class MailProcessingStats
	{
		//number of emails processed so far
		[DataMember]
		public int NumOfProcessedMails { get; set; }

		//average time of email processing
		[DataMember]
		public double AverageProcessingTime { get; set; }

		//the amount of time processing of the last mail took
		[DataMember]
		public double LastProcessingTime { get; set; }
	}
}
