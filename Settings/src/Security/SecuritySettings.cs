/*
 * Data-contract root of the security settings: an enabled flag, a role list and a timestamp. The
 * KnownType attributes let the serializer accept the listed derived and member types wherever
 * their base types are declared.
 */
using System;
using System.Runtime.Serialization;


namespace Settings.Security
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(SecurityExternalUser))]
    [KnownType(typeof(SecurityUser))]
    [KnownType(typeof(SecurityGroup))]
    [KnownType(typeof(SecuritySettingsEx))]
    public class SecuritySettings
    {
        [DataMember]
        public bool SecurityEnabled {get;set;}
        [DataMember]
        public SecurityRoleList Roles {get;set;}

        DateTime m_timeStamp = new DateTime();
        [DataMember]
        public DateTime TimeStamp 
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        /// <summary>
        /// Roles starts as an empty list rather than null; TimeStamp starts at DateTime's default
        /// value.
        /// </summary>
        public SecuritySettings()
        {
            Roles = new SecurityRoleList();
        }
    }
}
