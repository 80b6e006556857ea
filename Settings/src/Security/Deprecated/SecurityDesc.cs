using System.Runtime.Serialization;

namespace Settings.Security.Deprecated
{
    /// <summary>
    /// A directory user allowed in the older rights model, identified by its SID.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityDescUser : ISecurityDesc
    {
        [DataMember]
        public string Sid { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public UserAccessRights Rights { get; set; }
    }

    /// <summary>
    /// A directory group allowed in the older rights model, identified by its SID.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityDescGroup : ISecurityDesc
    {
        [DataMember]
        public string Sid { get; set; }

        [DataMember]
        public string DisplayName { get; set; }

        [DataMember]
        public UserAccessRights Rights { get; set; }
    }

    /// <summary>
    /// An account outside the directory allowed in the older rights model.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SecurityDescExternalUser : ISecurityDesc
    {
        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string UserPassword { get; set; }

        [DataMember]
        public UserAccessRights Rights { get; set; }
    }
}
