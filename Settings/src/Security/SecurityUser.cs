/*
 * Role member identified by a Windows SID string, with a display name and description, built
 * either from an Active Directory entry or from given values. The DirectoryEntry constructor reads
 * objectSid, converts it to string form and fills the names from LDAP attributes with fallbacks.
 * SecurityGroup derives from this class and reuses the wrapper kept in m_entryWrapper, and only
 * Sid, DisplayName and Description are serialized.
 */
using System;
using System.Linq;
using System.DirectoryServices;
using System.Security.Principal;
using C2Common.AD;
using System.Runtime.Serialization;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityUser : ISecurityRoleMember
    {
        public SecurityUser()
        {
        }

        public SecurityUser(DirectoryEntry entry)
        {
            m_entryWrapper = new CDirectoryEntry(entry);

            // An entry without objectSid throws InvalidOperationException, so it cannot become a
            // member.
            ADValueBinary sidProperty = m_entryWrapper.GetPropertyValueEx<ADValueBinary>(EnumLdapPropertyNames.objectSid);
            if (sidProperty == null)
            {
                throw new InvalidOperationException("Failed to get sid property from ActiveDirectory object.");
            }
            // SecurityIdentifier parses the binary SID, starting at offset 0, into its "S-1-..."
            // text form.
            SecurityIdentifier objSid = new SecurityIdentifier(sidProperty.Data, 0);
            m_strSid = objSid.Value;

            // The display name comes from displayName, with cn as the fallback when it is empty.
            m_strDisplayName = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.displayName);
            if (String.IsNullOrEmpty(m_strDisplayName))
            {
                m_strDisplayName = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.cn);
            }
            // The description falls back from description to cn to displayName. Example: an entry
            // with no description and a cn of "Sales" gets "Sales"; if cn is empty too,
            // displayName is used.
            m_strDescription = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.description);
            if (String.IsNullOrEmpty(m_strDescription))
            {
                m_strDescription = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.cn);
            }
            if (String.IsNullOrEmpty(m_strDescription))
            {
                m_strDescription = m_entryWrapper.GetPropertyValueSimple<String>(EnumLdapPropertyNames.displayName);
            }
        }

        /// <summary>
        /// This path reads no directory data, so Description stays an empty string and
        /// m_entryWrapper stays null.
        /// </summary>
        public SecurityUser(String strSid, String strDisplayName)
        {
            m_strSid = strSid;
            m_strDisplayName = strDisplayName;
        }

        #region Public Properties

        [DataMember]
        public String Sid
        {
            get { return m_strSid; }
            set { m_strSid = value; }
        }

        [DataMember]
        public String DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }

        [DataMember]
        public String Description
        {
            get { return m_strDescription; }
            set { m_strDescription = value; }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The wrapper is protected so SecurityGroup can read more attributes after the base
        /// constructor. It is not a data member, so it is null on deserialized instances and on
        /// those built from a SID string.
        /// </summary>
        protected CDirectoryEntry m_entryWrapper;

        private String m_strSid = String.Empty;
        private String m_strDisplayName = String.Empty;
        private String m_strDescription = String.Empty;

        #endregion
    }
}
