/*
 * Wraps an LDAP search filter string; static helpers build equality filters matching a GUID in
 * keywords or a common name.
 */
using System;

namespace ER.Configuration
{
	public class LdapFilter
	{
		public string Filter { get; }
		public LdapFilter(string strFilter)
		{
			Filter = strFilter;
		}

		public static LdapFilter GetKeywordFilter(Guid guid)
		{
			// Guid formats in its default hyphenated form, with no braces, inside the parentheses.
			return new LdapFilter(String.Format("(keywords={0})", guid));
		}

		public static LdapFilter GetCommonNameFilter(string strCommonName)
		{
			return new LdapFilter("(CN=" + strCommonName + ")");
		}
	}
}
