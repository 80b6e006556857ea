using System.Collections.Generic;
using System.Runtime.Serialization;

namespace C2Rsync
{
    /// <summary>
    /// The chunk checksums of a source file, as the server sends them: chunks of ChunkSize bytes
    /// (the last may be shorter), numbered from 0.
    /// </summary>
    [DataContract]
    public class CSourceChecksumDescContainer
    {
        public CSourceChecksumDescContainer()
        {
            Checksums = new List<CSourceChecksumDesc>();
        }

        [DataMember]
        public int ChunkSize { get; set; }

        [DataMember]
        public long NumberOfChunksGenerated { get; set; }

        [DataMember]
        public List<CSourceChecksumDesc> Checksums { get; set; }
    }
}
