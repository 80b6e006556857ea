/*
 * Carries a text message as the typed fault declared on every ICloudStorage operation; the
 * constructor sets Message, the only serialized member.
 */
using System.Runtime.Serialization;

namespace ER.CloudStorage.Common
{
    [DataContract]
    public class UnsupportedClientFault
    {
        public UnsupportedClientFault(string strMessage)
        {
            this.Message = strMessage;
        }
        #region Public properties
        [DataMember]
        public string Message
        {
            get;
            set;
        }
        #endregion
    }
}
