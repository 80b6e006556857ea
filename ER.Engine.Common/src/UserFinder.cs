/*
 * Looks up a person in Active Directory by e-mail address or by user principal name. It keeps the
 * logon, distinguished name, display name and e-mail it finds in fields that the properties read.
 * Each lookup clears those fields, searches with an escaped LDAP filter and fills them from the
 * first match. The default-domain entry is created lazily when first needed, reused across lookups
 * and released by Dispose.
 */
using System;
using System.DirectoryServices;
using System.Text;
using C2Common.AD;

namespace ER.Engine.Common
{
	/// <summary>
	/// "helper" for finding out if the user with the given e-mail address (from received mail)
	/// exists in AD
	/// </summary>
	public class UserFinder : IDisposable
	{
		/// <summary>
		/// Entry for the default naming context; it stays null until InitializeDirectoryEntry runs,
		/// and this object owns and disposes it.
		/// </summary>
		DirectoryEntry m_domainEntryLocal = null;

		//Active Directory query constants
		const int m_iPageSize = 100;

		/// <summary>
		/// empty string initially because we want to check whether this object already has some data in it
		/// </summary>
		protected String m_strUserLogon = "";
		String m_strUserDn = "";
		String m_strUserDisplayName = "";
		String m_strUserEmail = "";

		/// <summary>
		/// AD userPrincipalName attribute
		/// </summary>
		public String UserLogon
		{
			get { return m_strUserLogon; }
		}

		public String Email
		{
			get { return m_strUserEmail; }
		}

		public String UserDn
		{
			get { return m_strUserDn; }
			protected set { m_strUserDn = value; }
		}

		public String UserDisplayName
		{
			get { return m_strUserDisplayName; }
			protected set { m_strUserDisplayName = value; }
		}

		/// <summary>
		/// Cleans up UserID information that exists in this object
		/// </summary>
		public void Clear()
		{
			m_strUserDn = "";
			m_strUserDisplayName = "";
			m_strUserLogon = "";
			m_strUserEmail = "";
		}

		/// <summary>
		/// Retrieves the UserID and UserDN from AD based on the e-mail address
		/// </summary>
		/// <returns>true, if the UserID is retrieved. false otherwise.</returns>
		public bool CreateFromEmailAddress(string strEmailAddress)
		{
			// Clearing first means a failed lookup keeps only the requested e-mail, with no values
			// left from an earlier match.
			Clear();
			m_strUserEmail = strEmailAddress;
			if (m_domainEntryLocal == null)
				InitializeDirectoryEntry();

			using (DirectorySearcher searcher = new DirectorySearcher(m_domainEntryLocal))
			{
				searcher.SearchScope = SearchScope.Subtree;
				searcher.CacheResults = false;
				searcher.PropertiesToLoad.Add("userPrincipalName");
				searcher.PropertiesToLoad.Add("distinguishedName");
				searcher.PropertiesToLoad.Add("displayName");
				// A nonzero page size makes the search paged, with 100 entries per page.
				searcher.PageSize = m_iPageSize;

				// The address is escaped before it goes into the filter, so parentheses, asterisks
				// or backslashes match literally instead of changing the query.
				string strEscapedAddress = EscapeLdapFilterValue(strEmailAddress);
				string strSMTPAddress = "(proxyAddresses=SMTP:" + strEscapedAddress + ")";
				string strSimpleMailAddress = "(mail=" + strEscapedAddress + ")";

				string strSearchFilter1 = "(objectCategory=person)";
				string strSearchFilter2 = "(|" + strSMTPAddress + strSimpleMailAddress + ")";

				string strSearchFilter = "(&" + strSearchFilter1 + strSearchFilter2 + ")";

				searcher.Filter = strSearchFilter;
				// If several people carry the address, only the one FindOne returns is used.
				SearchResult sr = searcher.FindOne();

				if (sr == null)
					return false;
				if (String.IsNullOrEmpty(sr.Path))
					return false;

				ResultPropertyValueCollection rpvc = sr.Properties["userPrincipalName"];
				// A missing userPrincipalName leaves the logon empty, but the method still returns
				// true.
				if (rpvc.Count > 0)
					m_strUserLogon = rpvc[0] as String;
				SetAdditionalProps(sr);

				return true;
			}
		}

		public bool CreateFromPricipalName(string strPrincipalName)
		{
			if (strPrincipalName == null)
				throw new ArgumentNullException("strPrincipalName");

			Clear();

			DirectoryEntry domainEntry = null;
			m_strUserLogon = strPrincipalName;
			int iAtCharIndex = strPrincipalName.IndexOf('@');
			if (iAtCharIndex > 0)
			{
				String strDomainName = strPrincipalName.Substring(iAtCharIndex + 1);
				domainEntry = new DirectoryEntry("LDAP://" + strDomainName);
			}
			if (domainEntry != null)
			{
				// An exception from the domain search is swallowed and the default domain is
				// searched instead. A plain false from the domain search is returned with no
				// fallback.
				try
				{
					return FindUserInternal(domainEntry, strPrincipalName);
				}
				catch { }
			}
			if (m_domainEntryLocal == null)
				InitializeDirectoryEntry();
			return FindUserInternal(m_domainEntryLocal, strPrincipalName);
		}

		private bool FindUserInternal(DirectoryEntry domainEntry, string strPrincipalName)
		{
			using (DirectorySearcher searcher = new DirectorySearcher(domainEntry))
			{
				searcher.SearchScope = SearchScope.Subtree;
				searcher.CacheResults = false;
				searcher.PropertiesToLoad.Add("mail");
				searcher.PropertiesToLoad.Add("distinguishedName");
				searcher.PropertiesToLoad.Add("displayName");
				searcher.PageSize = m_iPageSize;

				string strSearchFilter1 = "(objectCategory=person)";
				string strSearchFilter2 = "(userPrincipalname=" + EscapeLdapFilterValue(strPrincipalName) + ")";

				string strSearchFilter = "(&" + strSearchFilter1 + strSearchFilter2 + ")";

				searcher.Filter = strSearchFilter;
				// FindAll returns every match, but only the first result is read.
				using (SearchResultCollection src = searcher.FindAll())
				{
					if (src.Count > 0)
					{
						SearchResult sr = src[0];
						if (String.IsNullOrEmpty(sr.Path))
							return false;

						ResultPropertyValueCollection rpvc = sr.Properties["mail"];
						if (rpvc.Count > 0)
							m_strUserEmail = rpvc[0] as String;
						SetAdditionalProps(sr);

						return true;
					}
				}
			}
			return false;
		}

		private static string EscapeLdapFilterValue(string strValue)
		{
			if (strValue == null)
				return strValue;

			StringBuilder sb = new StringBuilder(strValue.Length);
			foreach (char c in strValue)
			{
				switch (c)
				{
					// Each special character becomes a backslash plus its two-digit hex code, so
					// a*(b) becomes a\2a\28b\29.
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}

		private void InitializeDirectoryEntry()
		{
			// RootDSE supplies defaultNamingContext, the base DN used to bind the default domain
			// entry. The root entry is disposed here, while the domain entry is kept.
			using (DirectoryEntry rootEntry = new DirectoryEntry(CAdsPath.Resolve("LDAP://RootDSE")))
			{
				string strBaseDn = rootEntry.Properties["defaultNamingContext"].Value as String;
				m_domainEntryLocal = new DirectoryEntry(CAdsPath.Resolve("LDAP://" + strBaseDn));
			}
		}

		private void SetAdditionalProps(SearchResult searchResult)
		{
			// An attribute missing from the result leaves its field as the empty string set by
			// Clear.
			ResultPropertyValueCollection rpvc = searchResult.Properties["distinguishedName"];
			if (rpvc.Count > 0)
				m_strUserDn = rpvc[0] as String;

			rpvc = searchResult.Properties["displayName"];
			if (rpvc.Count > 0)
				m_strUserDisplayName = rpvc[0] as String;
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the object
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Disposes the object if it is disposing
		/// </summary>
		/// <param name="disposing">a flag indicating whether the object should be disposed or not</param>
		protected virtual void Dispose(bool disposing)
		{
			// Only the cached directory entry is released, and only on the Dispose(true) path.
			if (disposing)
			{
				if (m_domainEntryLocal != null)
					m_domainEntryLocal.Dispose();
			}
		}
		#endregion
	}
}
