using Common;
using Common.AD;
using ER.Shared.RulesProcessor.Cache;

namespace ER.Shared.RulesProcessor.Filters
{
    /// <summary>
    /// Tells an address inside the organization from an outside one: by the location the message
    /// carries, else, when a deep directory search is on, by whether the directory knows the address.
    /// </summary>
    public class CUserAddressClassifier
    {
        public bool IsAddressInternal(UserAddress address, CUserFilterOptions options, IAgentLogFile log, IAdUsersCache usersCache)
        {
            if (address.UserLocation != UserAddress.EnumUserLocation.Unknown)
            {
                return address.UserLocation == UserAddress.EnumUserLocation.Internal;
            }
            bool bInDirectory = (options.DeepSenderAdSearch || options.DeepRecipientAdSearch) && usersCache.FindUser(address) != null;
            log.LogInfoMessage(string.Format("Address {0} is {1} the directory.", address.SmtpAddress, bInDirectory ? "in" : "not in"));
            return bInDirectory;
        }
    }
}
