/*
 * Command object for a rules change, carrying a tenant name and a source server URL, both fixed at
 * construction and read-only, the URL exposed through the command interface.
 */
namespace ER.Engine.Settings
{
	class CSettingsUpdaterCommandRulesChanged : ISettingsUpdaterCommand
	{
		private string m_strTenantName;
		private string m_strSourceServerUrl;
		public CSettingsUpdaterCommandRulesChanged(string strTenantName, string strSourceServerUrl)
		{
			m_strTenantName = strTenantName;
			m_strSourceServerUrl = strSourceServerUrl;
		}

		public string TenantName
		{
			get { return m_strTenantName; }
		}

		#region ISettingsUpdaterCommand Members

		public string SourceServerUrl
		{
			get { return m_strSourceServerUrl; }
		}

		#endregion
	}
}
