using System.Runtime.Serialization;

namespace Common.Blacklists
{
    /// <summary>
    /// Names a blacklist by its ID; the list's addresses are kept by the cloud storage.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class BlacklistDesc
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
