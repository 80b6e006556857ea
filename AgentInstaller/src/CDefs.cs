/*
 * Holds the current transport agent name, read from product configuration, the older agent names
 * that reinstall removes, and the installer window title.
 */
using ER.Configuration;

namespace AgentInstaller
{
	internal static class CDefs
	{
		public static string TransportAgentName => CProductConfig.TransportAgentName;

		public static string TransportAgentOldNameUpTo_X_12 => "CalneLia Exchange Rules";

		public static string TransportAgentOldFamilyNameUpTo_X_5 => "CalneLiaExchangeRules";

		public static string TransportAgentOldERProNameUpTo_2_5 => "CalneLiaExchangeRulesPro";

		public static string InstallerName => "CalneLia Exchange Rules Pro Installer";
	}
}
