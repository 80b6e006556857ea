using System;
using System.Collections.Generic;
using System.Linq;

namespace ER.Shared.RulesProcessor.Cache
{
    /// <summary>
    /// A directory user's properties by LDAP name, each a list of values.
    /// </summary>
    public class ADPropertiesCollection : Dictionary<string, object[]>
    {
        public ADPropertiesCollection(IDictionary<string, object[]> properties)
            : base(properties, StringComparer.OrdinalIgnoreCase)
        {
        }

        /// <summary>
        /// The property's first value as text, or null when the user has none.
        /// </summary>
        public string GetValue(string strLdapName)
        {
            object[] values;
            return TryGetValue(strLdapName, out values) && values.Length > 0 ? Convert.ToString(values[0]) : null;
        }
    }

    /// <summary>
    /// The LDAP properties read for each user: the standard ones plus the schema extension's.
    /// </summary>
    public class ADPropertyNamesCollection
    {
        private static readonly string[] s_standard = { "cn", "displayName", "givenName", "sn", "mail", "title", "department", "company", "telephoneNumber", "mobile", "facsimileTelephoneNumber", "homePhone", "ipPhone", "wWWHomePage", "streetAddress", "l", "st", "postalCode", "co", "manager", "sAMAccountName", "userPrincipalName", "distinguishedName", "memberOf", "thumbnailPhoto", "userAccountControl", "proxyAddresses" };
        private List<string> m_extended = new List<string>();

        public IEnumerable<string> Names
        {
            get { return s_standard.Concat(m_extended).Distinct(StringComparer.OrdinalIgnoreCase); }
        }

        public void LoadExtendedPropertyNames(IEnumerable<string> names)
        {
            m_extended = names.Where(name => !string.IsNullOrEmpty(name)).ToList();
        }
    }
}
