/*
 * Data contract carrying one serialized string, LdapName, for a schema extension entry.
 */
using System.Runtime.Serialization;

namespace Settings.Advanced
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SchemaExtensionProperty
    {
        [DataMember]
        public string LdapName { get; set; }
    }
}
