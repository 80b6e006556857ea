/*
 * Data-contract wrapper holding one serialized TenantsCollection; the parameterless constructor
 * leaves Tenants null.
 */
using System.Runtime.Serialization;

namespace Settings.Advanced
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class TenantSettings
    {
        [DataMember]
        public TenantsCollection Tenants {get;set;}

        public TenantSettings() { }
    }
}
