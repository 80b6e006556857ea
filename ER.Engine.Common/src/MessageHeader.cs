using System.Runtime.Serialization;

namespace ER.Engine.Common
{
    /// <summary>
    /// One header field of a message.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class MessageHeader
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Value { get; set; }
    }
}
