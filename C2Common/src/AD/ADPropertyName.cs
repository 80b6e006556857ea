using System.Runtime.Serialization;

namespace C2Common.AD
{
    /// <summary>
    /// A directory property: its LDAP attribute name and the name shown to the user.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ADPropertyName
    {
        public ADPropertyName()
        {
        }

        public ADPropertyName(string strLdapName, string strDisplayName)
        {
            LdapName = strLdapName;
            DisplayName = strDisplayName;
        }

        [DataMember]
        public string LdapName { get; set; }

        [DataMember]
        public string DisplayName { get; set; }
    }
}
