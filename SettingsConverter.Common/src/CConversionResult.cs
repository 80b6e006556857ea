/*
 * Gathers what a settings converter's Proceed returns into one data contract, so the converted
 * engine, advanced, security and sent-items settings and the phrases serialize together.
 */
using System.Runtime.Serialization;

namespace SettingsConverter.Common
{
	[DataContract]
	public class CConversionResult
	{
		[DataMember]
		public CSettings						EngineSettings { get; set; }

		[DataMember]
		public Legacy.Version29.SentItemsUpdate.SentItemsUpdaterSettings				SentItemsUpdaterSettings { get; set; }

		[DataMember]
		public Settings.Advanced.AdvancedSettings AdvancedSettings { get; set; }

		[DataMember]
		public Legacy.Version26.Security.RulesSecuritySettings SecuritySettings { get; set; }

		[DataMember]
		public Settings.Phrases.PhrasesDatabase Phrases { get; set; }
	}
}
