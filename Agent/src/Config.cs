using System.Runtime.Serialization;

namespace Agent
{
    /// <summary>
    /// The transport agent's own settings, kept as Config/Agent.xml under the settings root. The
    /// installer fills them from the old agent's applicationSettings (Agent.Properties.Settings),
    /// matching each setting to the property of the same name.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Config
    {
        /// <summary>
        /// Call the engine at AddressEngineLocal instead of one found in the directory.
        /// </summary>
        [DataMember]
        public bool UseLocalServices { get; set; }

        [DataMember]
        public string AddressEngineLocal { get; set; }

        [DataMember]
        public string PathMailsProcessingUnit { get; set; }

        [DataMember]
        public string PathFileCompressor { get; set; }

        [DataMember]
        public long ProcessingTimeoutMs { get; set; }

        [DataMember]
        public int MaxLogsCount { get; set; }
    }
}
