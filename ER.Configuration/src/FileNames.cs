/*
 * Holds constant file names for the rules settings, security, phrase database, advanced settings,
 * sent-items updater and changeset XML files.
 */
namespace ER.Configuration
{
	public static class FileNames
	{
		public const string RulesSettingsFileName = "ExchangeRules.7.xml";
		public const string RulesSecurityFileName = "RulesSecurity.2.xml";
		public const string PhrasesSettingsFileName = "PhrasesDatabase.xml";
		public const string AdvancedSettingsFileName = "AdvancedSettings.xml";
		public const string SentItemsUpdaterSettingsFileName = "ExchangeRulesSentItemsUpdate.4.xml";
		public const string ChangesetsFileName = "ConversionChangesets.xml";
	}
}
