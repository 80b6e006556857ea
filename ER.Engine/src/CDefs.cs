/*
 * Holds the engine's fixed names: the tenant used when none is given, and the file and folder
 * names that settings loaders combine with the settings root.
 */
namespace ER.Engine
{
    public class CDefs
    {
        /// <summary>
        /// CSettingsLoaderT falls back to this folder name when its two-argument constructor
        /// receives a null or empty tenant.
        /// </summary>
        internal const string DefaultTenantName = "default";

        internal const string RulesSettingsFileName = "ExchangeRules.3.xml";

        internal const string RulesSecurityFileName = "RulesSecurity.xml";

        internal const string PhrasesSettingsFileName = "PhrasesDatabase.xml";

        internal const string ReminderSettingsFileName = "DemoReminder.xml";
        
        internal const string AdvancedSettingsFileName = "AdvancedSettings.xml";

        internal const string TransportAgentSettingsFileName = "TransportAgentSettings.xml";
        
        internal const string StatsFileName = "Stats.xml";

        internal const string BlacklistCacheFileName = "BlacklistsCache.xml";

        internal const string BlacklistRsyncFileName = "BlacklistsRsync.xml";

        internal const string RulesTesterSettingFolderName = "Rules Tester";
    }
}
