/*
 * SecurityUser variant for groups. The base constructor supplies the SID and the entry wrapper,
 * and the group then replaces DisplayName with the name attribute, falling back to cn, and
 * Description with the canonical form of the distinguishedName.
 */
using System;
using System.DirectoryServices;
using System.Security.Principal;
using C2Common.AD;
using System.Runtime.Serialization;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityGroup : SecurityUser
    {
        public SecurityGroup()
        {
        }

        public SecurityGroup(DirectoryEntry entry)
            : base(entry)
        {
            if (m_entryWrapper == null)
            {
                return;
            }

            // This overwrites the displayName-based value SecurityUser chose. The base SID
            // requirement still applies, so an entry without objectSid throws before this line
            // runs.
            DisplayName = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.name);
            if (String.IsNullOrEmpty(DisplayName))
            {
                DisplayName = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.cn);
            }
            CDistinguishedName dn = new CDistinguishedName(m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.distinguishedName));
            Description = dn.ToCanonicalName();
        }

        public SecurityGroup(String strSid, String strDisplayName)
            : base(strSid, strDisplayName)
        {
        }
    }
}
