/*
 * Returns an integer Timeout to the client that calls Subscribe on the cloud storage service.
 */
using System.Runtime.Serialization;

namespace ER.CloudStorage.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class SubscriptionInfo
    {
        [DataMember]
        public int Timeout
        {
            get;
            set;
        }
    }
}
