/*
 * Holds one named blacklist of addresses as a data contract, tagged with organization and tenant
 * so it can travel through the service. A new instance gets a fresh GUID string as its ID and an
 * empty address list, and CreateDesc copies only ID and Name into the lighter BlacklistDesc.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Blacklists;

namespace ER.CloudStorage.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Blacklist
    {
        public Blacklist()
        {
            // The data contract serializer skips constructors, so these defaults only apply to
            // instances built in code, not to deserialized ones.
            ID = System.Guid.NewGuid().ToString();
            Items = new List<BlacklistedAddress>();
        }

        #region Public properties
        [DataMember]
        public string Name
        {
            get;
            set;
        }
        [DataMember]
        public string OrganizationId
        {
            get;
            set;
        }
        [DataMember]
        public string Tenant
        {
            get;
            set;
        }
        [DataMember]
        public string ID
        {
            get;
            set;
        }
        [DataMember]
        public List<BlacklistedAddress> Items
        {
            get;
            set;
        }
        #endregion

        public BlacklistDesc CreateDesc()
        {
            return new BlacklistDesc()
            {
                ID = this.ID,
                Name = this.Name
            };
        }
    }
}
