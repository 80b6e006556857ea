/*
 * Role member for an account outside the directory, holding a user name and a password that are
 * both serialized. DisplayName and Description are read-only and both return the user name, so
 * they change whenever UserName changes.
 */
using System;
using System.Runtime.Serialization;

namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityExternalUser : ISecurityRoleMember
    {
        /// <summary>
        /// Both fields start as empty strings. The two-argument constructor stores its arguments as
        /// given, null included.
        /// </summary>
        private String m_strUserName = "";
        private String m_strUserPassword = "";

        public SecurityExternalUser()
        {
        }

        public SecurityExternalUser(String strUserName, String strPassword)
        {
            m_strUserName = strUserName;
            m_strUserPassword = strPassword;
        }

        [DataMember]
        public String UserName
        {
            get { return m_strUserName; }
            set { m_strUserName = value; }
        }

        [DataMember]
        public String UserPassword
        {
            get { return m_strUserPassword; }
            set { m_strUserPassword = value; }
        }

        #region ISecurityRoleMember Members

        /// <summary>
        /// This property is not a data member; it is derived from the user name each time it is
        /// read.
        /// </summary>
        public String DisplayName
        {
            get { return m_strUserName; }
        }

        public String Description
        {
            get { return m_strUserName; }
        }

        #endregion
    }
}
