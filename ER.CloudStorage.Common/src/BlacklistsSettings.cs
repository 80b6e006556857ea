using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace ER.CloudStorage.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BlacklistsSettings
    {
        public BlacklistsSettings()
        {
            this.Blacklists = new List<Blacklist>();
        }

        /// <summary>
        /// The sequence is copied into a new list, so later changes to the source do not reach
        /// Blacklists. A null argument throws.
        /// </summary>
        public BlacklistsSettings(IEnumerable<Blacklist> blacklists)
        {
            this.Blacklists = new List<Blacklist>(blacklists);
        }

        #region Public properties
        [DataMember]
        public List<Blacklist> Blacklists
        {
            get;
            set;
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Retrieves the blacklist with the given identifier that belongs to the given tenant.
        /// </summary>
        /// <param name="strTenant">Tenant for which to search for blacklist.</param>
        /// <param name="strBlacklistId">Identifier of the blacklist.</param>
        /// <returns>The blacklist found or a null reference if there is no such blacklist.</returns>
        public Blacklist GetBlacklist(string strTenant, string strBlacklistId)
        {
            // Tenant and ID must both match exactly, ordinal and case-sensitive. When several
            // entries match, the first in list order is returned.
            return this.Blacklists.Where(bl => bl.Tenant == strTenant && bl.ID == strBlacklistId).FirstOrDefault();
        }
        #endregion
    }
}
