using System.Collections.Generic;

namespace C2Rsync
{
    /// <summary>
    /// The source chunks found in a target file, each with the place in the target that holds it.
    /// </summary>
    public class CFoundChunks
    {
        public int Count
        {
            get { return m_chunks.Count; }
        }

        public bool HasItem(long nChunkIndex)
        {
            return m_chunks.ContainsKey(nChunkIndex);
        }

        internal void Add(long nChunkIndex, long nTargetOffset, int iLength)
        {
            m_chunks[nChunkIndex] = new KeyValuePair<long, int>(nTargetOffset, iLength);
        }

        internal bool TryGetLocation(long nChunkIndex, out long nTargetOffset, out int iLength)
        {
            KeyValuePair<long, int> location;
            bool bFound = m_chunks.TryGetValue(nChunkIndex, out location);
            nTargetOffset = location.Key;
            iLength = location.Value;
            return bFound;
        }

        private readonly Dictionary<long, KeyValuePair<long, int>> m_chunks = new Dictionary<long, KeyValuePair<long, int>>();
    }
}
