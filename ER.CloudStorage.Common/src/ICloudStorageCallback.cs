using Common.Blacklists;
using System.ServiceModel;

namespace ER.CloudStorage.Common
{
    public interface ICloudStorageCallback
    {
        /// <summary>
        /// Sends to alive packet to the client.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void Heartbeat();

        /// <summary>
        /// One-way calls: the sender gets no reply and no fault from the client.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void BlacklistChanged(BlacklistDesc blacklistDesc);
    }
}
