using ER.Shared.Settings.Filters;
using Common.Blacklists;

namespace Settings.Filters
{
    /// <summary>
    /// User filter that holds when the person's address is on the given blacklist.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace = "http://www.calnelia.com")]
    public class FilterUserBelongsToBlacklist : FilterUser
    {
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BlacklistDesc Blacklist { get; set; }

        public override bool IsValid()
        {
            return Blacklist != null;
        }
    }
}
