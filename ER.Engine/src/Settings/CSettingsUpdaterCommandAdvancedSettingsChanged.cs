/*
 * Command object for an advanced-settings change, carrying one read-only value: the source server
 * URL given to its constructor.
 */
namespace ER.Engine.Settings
{
	class CSettingsUpdaterCommandAdvancedSettingsChanged : ISettingsUpdaterCommand
	{
		private string m_strSourceServerUrl;
		public CSettingsUpdaterCommandAdvancedSettingsChanged(string strSourceServerUrl)
		{
			m_strSourceServerUrl = strSourceServerUrl;
		}
		
		#region Command Members

		public string SourceServerUrl
		{
			get { return m_strSourceServerUrl; }
		}
		#endregion
	}
}
