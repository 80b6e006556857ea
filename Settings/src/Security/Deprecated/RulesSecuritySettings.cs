/*
 * Serialized security settings made of an on/off flag, a list of allowed users and a timestamp.
 * The KnownType attributes let the serializer handle group, user and external-user entries inside
 * AllowedUsers.
 */
using System.Runtime.Serialization;
using System;

namespace Settings.Security.Deprecated
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(SecurityDescGroup))]
    [KnownType(typeof(SecurityDescUser))]
    [KnownType(typeof(SecurityDescExternalUser))]
    public class RulesSecuritySettings
    {
        [DataMember]
        public Boolean SecurityEnabled { get; set; }

        [DataMember]
        public SecurityDescList AllowedUsers { get; set; }

        /// <summary>
        /// Defaults to DateTime.MinValue. AllowedUsers gets no initializer and is null until it is
        /// assigned.
        /// </summary>
        private DateTime m_timeStamp = new DateTime();

        [DataMember]
        public DateTime TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }
    }
}
