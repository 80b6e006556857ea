namespace ER.Engine.Settings
{
	/// <summary>
	/// Notice that transport agent settings changed, with the URL of the server the change came from.
	/// </summary>
	class CSettingsUpdaterCommandTransportAgentSettingsChanged : ISettingsUpdaterCommand
	{
		public CSettingsUpdaterCommandTransportAgentSettingsChanged(string strSourceServerUrl)
		{
			SourceServerUrl = strSourceServerUrl;
		}

		#region ISettingsUpdaterCommand Members

		public string SourceServerUrl { get; private set; }

		#endregion
	}
}
