/*
 * Supplies what the settings synchronizer reads: the catalog of peer servers, one local file name
 * for each of the five settings kinds, and three flags; StandAloneMode set to true stops the
 * synchronizer from starting.
 */
using ER.Engine.Private;

namespace ER.Engine
{
	public interface ISettingsStorageConfig
	{
		Common.ISettingsSynchronizerCatalog ServersCatalog
		{
			get;
		}

		string SettingsFileNameRules
		{
			get;
		}

		string SettingsFileNameAdvanced
		{
			get;
		}

		string SettingsFileNameSecurity
		{
			get;
		}

		string SettingsFileNamePhrases
		{
			get;
		}

		string SettingsFileNameTransportAgent
		{
			get;
		}

		bool StandAloneMode
		{
			get;
		}

		bool EnableAuthentication
		{
			get;
		}

		bool UpdateSettingsInEngineState
		{
			get;
		}
	}
}
