namespace ER.Engine.Settings
{
	/// <summary>
	/// Notice that transport agent settings changed; the source URL is exposed under the property
	/// name as spelled below.
	/// </summary>
	class CSettingsUpdaterCommandTransportAgentSettingsChanged : ISettingsUpdaterCommand
	{
		public CSettingsUpdaterCommandTransportAgentSettingsChanged(string strSourceServerUrl)
		{
			SoruceServerUrl = strSourceServerUrl;
		}

		#region ISettingsUpdaterCommand Members

		public string SoruceServerUrl { get; private set; }

		#endregion
	}
}
