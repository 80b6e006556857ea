using System.Runtime.Serialization;

namespace ER.CloudStorage.Common
{
    /// <summary>
    /// Represents information about the client
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ClientInfo
    {
        #region Public properties
        /// <summary>
        /// Gets or sets Organization identificator
        /// </summary>
        [DataMember]
        public string OrganizationId
        {
            get;
            set;
        }
        #endregion
    }
}
