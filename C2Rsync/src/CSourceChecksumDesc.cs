using System.Runtime.Serialization;

namespace C2Rsync
{
    /// <summary>
    /// Checksums of one chunk of the source file.
    /// </summary>
    [DataContract]
    public class CSourceChecksumDesc
    {
        [DataMember]
        public long ChunkIndex { get; set; }

        [DataMember]
        public int Length { get; set; }

        [DataMember]
        public uint WeakHash { get; set; }

        [DataMember]
        public byte[] StrongHash { get; set; }
    }
}
