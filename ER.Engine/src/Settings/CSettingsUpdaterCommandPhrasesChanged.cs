/*
 * Command object for a phrases change, carrying one read-only value: the source server URL given
 * to its constructor.
 */
namespace ER.Engine.Settings
{
	class CSettingsUpdaterCommandPhrasesChanged : ISettingsUpdaterCommand
	{
		private string m_strSourceServerUrl;
		public CSettingsUpdaterCommandPhrasesChanged(string strSourceServerUrl)
		{
			m_strSourceServerUrl = strSourceServerUrl;
		}
		
		#region ISettingsUpdaterCommand Members

		public string SourceServerUrl
		{
			get { return m_strSourceServerUrl; }
		}

		#endregion
	}
}
