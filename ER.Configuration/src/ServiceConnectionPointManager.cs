/*
 * Creates, updates, deletes and finds serviceConnectionPoint objects for one service, identified
 * by a common name and a GUID keyword. Create, UpdateBindingOptions and Delete work under the
 * computer object named by a machine's distinguished name, opened with the stored credentials when
 * a user name is set. GetConnectionPoints searches the global catalog under a domain path with an
 * LDAP filter and opens each hit by its distinguished name. The common name is turned into an RDN
 * at construction, so every child lookup uses the same form.
 */
namespace ER.Configuration
{
	using System;
	using System.Collections.Generic;
	using System.Security.AccessControl;

	using System.DirectoryServices;
	using System.Security.Principal;

	using C2Common.AD;
	using C2Common.LogFile;

	internal class ServiceConnectionPointManager
    {
		private Guid m_serviceGuid;
		private string m_serviceCommonName;
		private string m_strDomainName ;
		protected string m_strUserName = null;
		protected string m_strUserPassword = null;
		private IC2LogFile m_logFile;

		public ServiceConnectionPointManager(Guid serviceGuid, string serviceCommonName, IC2LogFile logFile = null)
			: this(serviceGuid, serviceCommonName, null, null, null, logFile)
		{
		}

		public ServiceConnectionPointManager(Guid serviceGuid, string serviceCommonName, string strDomainName, IC2LogFile logFile = null)
			: this(serviceGuid, serviceCommonName, strDomainName, null, null, logFile)
		{
		}

		public ServiceConnectionPointManager(Guid serviceGuid, string serviceCommonName, string strDomainName, string strUserName, string strPassword, IC2LogFile logFile = null)
		{
			m_serviceGuid = serviceGuid;
			m_serviceCommonName = serviceCommonName;
			m_strDomainName = strDomainName;
			m_strUserName = strUserName;
			m_strUserPassword = strPassword;
			m_logFile = logFile;
			// Prefixes 'CN=' unless the name already contains it anywhere. For example, 'My
			// Service' becomes 'CN=My Service', and a name with 'CN=' inside it is left alone.
			if (!m_serviceCommonName.Contains("CN="))
			{
				m_serviceCommonName = "CN=" + m_serviceCommonName;
			}
		}

		public ServiceConnectionPoint Create(ServiceMachineDesc machine, List<string> bindingOptions)
		{
			DirectoryEntry computerEntry = GetComputerObject(machine);

			// Find throws when the child does not exist. That error and any removal error are
			// ignored, so creation goes ahead.
			try
			{
				DirectoryEntry temp = computerEntry.Children.Find(m_serviceCommonName);
				if (temp != null)
				{
					computerEntry.Children.Remove(temp);
				}
			}
			catch
			{
			}

			DirectoryEntry entry = computerEntry.Children.Add(m_serviceCommonName, "serviceConnectionPoint");
			// Mono's provider drops the class that Add was given.
			entry.Properties["objectClass"].Value = "serviceConnectionPoint";
			// The entry must exist in the directory before ServiceConnectionPoint reads it and its
			// properties are written.
			entry.CommitChanges();

			ServiceConnectionPoint result = new ServiceConnectionPoint(entry);
			// Stores the service GUID as a keyword, the value CEnginesTopology passes to
			// LdapFilter.GetKeywordFilter when it searches.
			result.Keywords.Add(m_serviceGuid.ToString());
			result.ServiceDNSName = machine.DnsName;
			if (bindingOptions != null)
			{
				result.ServiceBindingInformation.AddRange(bindingOptions);
			}
			result.CommitChanges();

			// Read access for the World SID lets clients under any account find and read the
			// point. It is applied after the properties and committed separately.
			// Mono's provider has no security descriptors; there the directory's own access rules apply.
			try
			{
				ActiveDirectoryAccessRule accessRule = new ActiveDirectoryAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), ActiveDirectoryRights.GenericRead, AccessControlType.Allow);
				if (entry.ObjectSecurity == null)
				{
					entry.ObjectSecurity = new ActiveDirectorySecurity();
				}
				entry.ObjectSecurity.AddAccessRule(accessRule);
				entry.CommitChanges();
			}
			catch (NotImplementedException)
			{
			}

			return result;
		}

		/// <summary>
		/// Returns false when no point exists or when the callback returns false. The entry is
		/// committed only when the callback returns true, after the callback has changed the
		/// binding list in place.
		/// </summary>
		public bool UpdateBindingOptions(ServiceMachineDesc machine, Func<List<string>, bool> actionModify)
		{
			DirectoryEntry computerEntry = GetComputerObject(machine);

			DirectoryEntry temp = null;
			try
			{
				temp = computerEntry.Children.Find(m_serviceCommonName);				
			}
			catch
			{
			}

			if (temp == null)
			{
				return false;
			}

			var result = new ServiceConnectionPoint(temp);
			if (!actionModify(result.ServiceBindingInformation))
				return false;
			result.CommitChanges();
			return true;
		}

		public bool Delete(ServiceMachineDesc machine)
		{
			DirectoryEntry computerEntry = GetComputerObject(machine);

			// Unlike in Create and UpdateBindingOptions, Find is not wrapped here, so an error
			// from Find reaches the caller.
			DirectoryEntry temp = computerEntry.Children.Find(m_serviceCommonName);
			if (temp == null)
			{
				return false;
			}

			computerEntry.Children.Remove(temp);

			return true;
		}

		public List<ServiceConnectionPoint> GetConnectionPoints(LdapFilter ldapFilter)
		{
			SaveToLog("GetConnectionPoints - begin");
			List<ServiceConnectionPoint> result = new List<ServiceConnectionPoint>();

			string strFilter = ldapFilter.Filter;

			SaveToLog("GetConnectionPoints - ldapFilter: '" + strFilter + "'; DomainName: '" + m_strDomainName + "'");

			string strDomainPath = null;

			// An explicit domain name is used as the search base. Otherwise RootDSE supplies the
			// default naming context.
			if (!string.IsNullOrEmpty(m_strDomainName))
			{
				strDomainPath = m_strDomainName;
			}
			else
			{
				using (DirectoryEntry rootPath = new DirectoryEntry(CAdsPath.Resolve("LDAP://RootDSE")))
				{
					strDomainPath = rootPath.Properties["defaultNamingContext"].Value as string;
				}
			}

			SaveToLog("GetConnectionPoints - DomainPath: '" + strDomainPath + "'");

			// The search loads only distinguishedName. Each object is then opened over LDAP so
			// that ServiceConnectionPoint can read all its attributes.
			using (DirectorySearcher ds = new DirectorySearcher(new DirectoryEntry(CAdsPath.Resolve("GC://" + strDomainPath)), strFilter))
			{
				ds.PropertiesToLoad.Add("distinguishedName");

				SaveToLog("GetConnectionPoints - Finding...");
				SearchResultCollection results = ds.FindAll();
				if (results == null)
				{
					SaveToLog("GetConnectionPoints - end. No connection points found!!");
					return result;
				}

				foreach (SearchResult searchResult in results)
				{
					// A failure on one result is logged and skipped, so the returned list holds
					// only the points that opened.
					try
					{
						SaveToLog("GetConnectionPoints - Analyzing search result");

						ResultPropertyValueCollection paths = searchResult.Properties["distinguishedName"];

						// Results without a distinguished name are skipped without logging.
						if (paths.Count > 0)
						{
							var dn = paths[0].ToString();
							SaveToLog("GetConnectionPoints -  DN: " + dn);
							ServiceConnectionPoint scp = new ServiceConnectionPoint(new DirectoryEntry(CAdsPath.Resolve("LDAP://" + dn)));

							result.Add(scp);
						}
					}
					catch (Exception ex)
					{
						SaveToLog("GetConnectionPoints - exception: " + ex.ToString());
					}
				}
				SaveToLog(string.Format("GetConnectionPoints - end. Connection points count: {0}", result.Count));
				return result;
			}
		}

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

		private DirectoryEntry GetComputerObject(ServiceMachineDesc machine)
		{
			// Credentials are set only when a user name is given. A password on its own is
			// ignored.
			DirectoryEntry computerEntry = new DirectoryEntry(CAdsPath.Resolve("LDAP://" + machine.Dn));
			if (computerEntry == null)
			{
				throw new Exception(string.Format("Computer {0} not found in Active Directory.", machine.DnsName));
			}

			// add credential
			if (!String.IsNullOrEmpty(m_strUserName))
			{
				computerEntry.Username = m_strUserName;
				computerEntry.Password = m_strUserPassword;
			}

			return computerEntry;
		}
    }
}
