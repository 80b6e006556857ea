/*
 * Serializable holder for a list of schema extension properties; the constructor starts it with an
 * empty array instead of null.
 */
using System.Runtime.Serialization;

namespace Settings.Advanced
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SchemaExtension
    {
        [DataMember]
        public SchemaExtensionProperty[] Properties { get; set; }

        public SchemaExtension()
        {
            Properties = new SchemaExtensionProperty[0];
        }
    }
}
