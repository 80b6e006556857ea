using System.Collections.Generic;
using System.Runtime.Serialization;

namespace C2Rsync
{
    /// <summary>
    /// The source chunks a target lacks, as the server sends them.
    /// </summary>
    [DataContract]
    public class CSourceFileChunkDataContainer
    {
        public CSourceFileChunkDataContainer()
        {
            Chunks = new List<CSourceFileChunkData>();
        }

        [DataMember]
        public List<CSourceFileChunkData> Chunks { get; set; }
    }
}
