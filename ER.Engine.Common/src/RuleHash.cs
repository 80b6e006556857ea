using System;
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// contains information about the hash of the rule content
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class RuleHash
	{
		[DataMember]
		public string RuleID { get; set; }//ID of the rule

		/// <summary>
		/// Compared to spot rule changes, so it has to cover the tables the rule depends on and not
		/// only the rule text.
		/// </summary>
		[DataMember]
		public string ContentHash { get; set; }//Hash which reflects it's contents (and all tables it depends on)

		[DataMember]
		public DateTime TimeStamp { get; set; }//time of the most recent content change

		public RuleHash()
		{
		}

		/// <summary>
		/// Stores the values as given, with no check that the timestamp matches the hash.
		/// </summary>
		public RuleHash(string strRuleID, string strContentHash, DateTime timeStamp)
		{
			RuleID = strRuleID;
			ContentHash = strContentHash;
			TimeStamp = timeStamp;
		}
	}
}
