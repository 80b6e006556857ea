/*
 * Wraps one blacklisted address string as a data contract so it can sit in a blacklist's Items and
 * be passed to address operations.
 */
using System.Runtime.Serialization;

namespace ER.CloudStorage.Common
{
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BlacklistedAddress
    {
        #region Public properties
        [DataMember]
        public string Address
        {
            get;
            set;
        }
        #endregion
    }
}
