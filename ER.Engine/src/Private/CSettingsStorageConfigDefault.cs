/*
 * Supplies the engine's default settings-storage configuration: fixed XML file names for rules,
 * advanced, security, phrases and transport-agent settings, authentication and engine-state
 * updates always on, and a stand-alone flag read from the network configuration. Each
 * ServersCatalog read builds a new catalog object.
 */
using ER.Engine.Common;
using ER.Configuration;

namespace ER.Engine.Private
{
	class CSettingsStorageConfigDefault : ISettingsStorageConfig
	{
		private NetworkConfig m_networkConfig = new NetworkConfig();
		public CSettingsStorageConfigDefault()
		{
			// Replaces the empty NetworkConfig from the field initializer with the loaded one.
			m_networkConfig = CNetworkConfigLoader.Load();
		}

		#region ISettingsStorageConfig Members
		public ISettingsSynchronizerCatalog ServersCatalog
		{
			get 
			{
				return new CSettingsSynchronizerCatalog();
			}

		}

		public string SettingsFileNameRules
		{
			get 
			{
				return "ExchangeRules.3.xml";
			}
		}

		public bool StandAloneMode
		{
			get { return m_networkConfig.StandAloneMode; }
		}

		public bool EnableAuthentication
		{
			get { return true; }
		}

		public string SettingsFileNameAdvanced
		{
			get { return "AdvancedSettings.xml"; }
		}

		public string SettingsFileNameSecurity
		{
			get { return "RulesSecurity.xml"; }
		}

		public string SettingsFileNamePhrases
		{
			get { return "PhrasesDatabase.xml"; }
		}

		public string SettingsFileNameTransportAgent
		{
			get { return "TransportAgentSettings.xml"; }
		}


		public bool UpdateSettingsInEngineState
		{
			get { return true; } 
		}
		#endregion
	}
}
