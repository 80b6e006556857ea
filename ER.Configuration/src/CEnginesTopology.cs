/*
 * Finds, publishes and removes directory service connection points for one service description,
 * and turns the points it finds into server URLs. Each method builds a fresh
 * ServiceConnectionPointManager from the stored GUID, common name, domain and credentials, so no
 * directory state is kept between calls.
 */
namespace ER.Configuration
{
	using System;
	using System.Collections.Generic;

	using C2Common.LogFile;

	using C2.Interop;

	public class CEnginesTopology
	{
		private string m_strDomainName;
		private string m_strUserName;
		private string m_strPassword;
		private CServiceDescription m_serviceDescription;
		private IC2LogFile m_logFile;

		/// <summary>
		/// Leaves the domain and credentials null. Only instances built here can log.
		/// </summary>
		public CEnginesTopology(CServiceDescription serviceDescription, IC2LogFile logFile = null)
		{			
			m_serviceDescription = serviceDescription;
			m_logFile = logFile;
		}

		public CEnginesTopology(CServiceDescription serviceDescription, string strDomainName, string strUserName, string strPassword)
		{
			m_serviceDescription = serviceDescription;
			m_strDomainName = strDomainName;
			m_strUserName = strUserName;
			m_strPassword = strPassword;
		}

		public CServiceDescription ServiceDescription
		{
			get { return m_serviceDescription; }
		}

		/// <summary>
		/// Matches the GUID keyword that Create writes onto each published point.
		/// </summary>
		public IEnumerable<string> EnumServers(string strRelativePath)
		{
			return EnumServers(strRelativePath, LdapFilter.GetKeywordFilter(m_serviceDescription.ServiceGuid));
		}

		public IEnumerable<string> EnumServers(string strRelativePath, LdapFilter ldapFilter)
		{
			SaveToLog("EnumServers - begin. RelativePath: '" + strRelativePath + "'");
			List<string> serversUrl = new List<string>();

			var manager = new ServiceConnectionPointManager(m_serviceDescription.ServiceGuid, m_serviceDescription.ServiceCommonName, m_strDomainName, m_strUserName, m_strPassword, m_logFile);
			SaveToLog(string.Format("EnumServers - ServiceConnectionPointManager created - ServiceGuid: {0}; CommonName: {1}; DomainName: {2}; userName: {3}.", m_serviceDescription.ServiceGuid, m_serviceDescription.ServiceCommonName, m_strDomainName, m_strUserName));

			foreach (var cp in manager.GetConnectionPoints(ldapFilter))
			{
				SaveToLog(string.Format("EnumServers - {0}", cp));
				if (cp.ServiceBindingInformation.Count <= 0)
				{
					SaveToLog("EnumServers - No binding info!");
					continue;
				}
				var servicebindingInfo = cp.ServiceBindingInformation[0];
				if (!string.IsNullOrEmpty(servicebindingInfo))
				{
					servicebindingInfo = servicebindingInfo.ConcatenateUrl(strRelativePath);					
					serversUrl.Add(servicebindingInfo);
					SaveToLog("EnumServers - Added url: '" + servicebindingInfo + "'");
					continue;
				}
				SaveToLog("EnumServers - First binding info is null or empty!");
			}
			SaveToLog("EnumServers - end.");
			return serversUrl;
		}

		/// <summary>
		/// Create first removes any point of the same name on the computer object, so publishing
		/// again leaves one point that holds only this URL.
		/// </summary>
		public void PublishServer(ServiceMachineDesc machine, string strServiceUrl)
		{
			var manager = new ServiceConnectionPointManager(m_serviceDescription.ServiceGuid, m_serviceDescription.ServiceCommonName, m_strDomainName, m_strUserName, m_strPassword);
			manager.Create(machine, new List<string> { strServiceUrl });
		}

		public void UnpublishServer(ServiceMachineDesc machine)
		{
			var manager = new ServiceConnectionPointManager(m_serviceDescription.ServiceGuid, m_serviceDescription.ServiceCommonName, m_strDomainName, m_strUserName, m_strPassword);
			manager.Delete(machine);
		}

		/// <summary>
		/// Logging errors are swallowed so they never interrupt the directory work.
		/// </summary>
		private void SaveToLog(string strLog)
		{
			try
			{
				if (m_logFile == null)
					return;
				m_logFile.LogInfoMessage(strLog);
			}
			catch
			{
			}
		}
	}
}
