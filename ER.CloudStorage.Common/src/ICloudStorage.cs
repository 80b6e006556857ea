/*
 * Defines the duplex service contract clients call to read and edit blacklists, subscribe for
 * notifications and download checksums and chunks, with ICloudStorageCallback as the channel back
 * to the client. Every operation may fault with UnsupportedClientFault. Operations that act on an
 * existing blacklist or its addresses may also return BlacklistNotFoundFault. A blacklist is
 * addressed by organization, tenant and a BlacklistDesc, not by sending a whole Blacklist.
 */
using C2Rsync;
using Common.Blacklists;
using System.Collections.Generic;
using System.ServiceModel;

namespace ER.CloudStorage.Common
{
    [ServiceContract(CallbackContract = typeof(ICloudStorageCallback))]
    public interface ICloudStorage
    {
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        string Echo(string strData);

        #region Downloading settings

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        BlacklistsSettings DownloadBlacklistsSettings(string strOrganizationId);

        /// <summary>
        /// Takes a tenant as well as the organization, whereas DownloadBlacklistsSettings takes
        /// only the organization.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        BlacklistsSettings DownloadTenantBlacklists(string strOgranizationId, string strTenant);
        #endregion

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void AddAddress(string strOrganizationId, string strTenant, BlacklistDesc desc, BlacklistedAddress address);

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void AddRangeAddresses(string strOrganizationId, string strTenant, BlacklistDesc desc, IEnumerable<BlacklistedAddress> addresses);

        /// <summary>
        /// Takes both a BlacklistedAddress and a separate old address string, so the entry to
        /// change is named by its previous value.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void ChangeAddress(string strOrganizationId, string strTenant, BlacklistDesc desc, BlacklistedAddress address, string strOldAddress);

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void DeleteAddress(string strOrganizationId, string strTenant, BlacklistDesc desc, BlacklistedAddress address);

        /// <summary>
        /// The only blacklist-editing operation that declares no BlacklistNotFoundFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        void AddBlacklist(string strOrganizationId, string strTenant, BlacklistDesc desc);

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void ChangeBlacklist(string strOrganizationId, string strTenant, BlacklistDesc desc);

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        [FaultContract(typeof(BlacklistNotFoundFault))]
        void DeleteBlacklist(string strOrganizationId, string strTenant, BlacklistDesc desc);

        /// <summary>
        /// Subscribe takes a ClientInfo and returns a SubscriptionInfo, while Unsubscribe takes no
        /// argument at all.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        SubscriptionInfo Subscribe(ClientInfo clientInfo);

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        void Unsubscribe();

        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        CSourceChecksumDescContainer DownloadChecksums(string strOrganizationId);

        /// <summary>
        /// Chunk numbers are passed as a long array, so they are not limited to the int range.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(UnsupportedClientFault))]
        CSourceFileChunkDataContainer DownloadChunks(string strOrganizationId, long[] missingChunks);
    }
}
