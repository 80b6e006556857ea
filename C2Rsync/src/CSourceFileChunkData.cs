using System.Runtime.Serialization;

namespace C2Rsync
{
    /// <summary>
    /// The bytes of one chunk of the source file.
    /// </summary>
    [DataContract]
    public class CSourceFileChunkData
    {
        [DataMember]
        public long ChunkIndex { get; set; }

        [DataMember]
        public byte[] Data { get; set; }
    }
}
