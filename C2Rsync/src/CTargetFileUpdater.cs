using System;
using System.IO;
using System.Linq;

namespace C2Rsync
{
    /// <summary>
    /// Rebuilds the target file as the source: chunk by chunk from the places the analyzer found
    /// in the target, or from the downloaded chunks. The result is written to a temporary file
    /// beside the target (its name ends in the given extension) that then replaces the target;
    /// when a chunk is neither found nor downloaded, the target is left as it was.
    /// </summary>
    public class CTargetFileUpdater
    {
        public CTargetFileUpdater(string strPath, string strTempExtension, long nNumberOfChunks, CFoundChunks foundChunks, CSourceFileChunkDataContainer chunkData)
        {
            m_strPath = strPath;
            m_strTempPath = strPath + "." + strTempExtension;
            m_nNumberOfChunks = nNumberOfChunks;
            m_foundChunks = foundChunks;
            m_chunkData = chunkData;
        }

        public void Proceed()
        {
            byte[] aTarget = File.Exists(m_strPath) ? File.ReadAllBytes(m_strPath) : new byte[0];
            var downloaded = (m_chunkData == null || m_chunkData.Chunks == null)
                ? new System.Collections.Generic.Dictionary<long, byte[]>()
                : m_chunkData.Chunks.GroupBy(c => c.ChunkIndex).ToDictionary(g => g.Key, g => g.First().Data);

            try
            {
                using (FileStream output = new FileStream(m_strTempPath, FileMode.Create, FileAccess.Write))
                {
                    for (long i = 0; i < m_nNumberOfChunks; ++i)
                    {
                        long nOffset;
                        int iLength;
                        byte[] aChunk;
                        if (m_foundChunks != null && m_foundChunks.TryGetLocation(i, out nOffset, out iLength))
                        {
                            output.Write(aTarget, (int)nOffset, iLength);
                        }
                        else if (downloaded.TryGetValue(i, out aChunk) && aChunk != null)
                        {
                            output.Write(aChunk, 0, aChunk.Length);
                        }
                        else
                        {
                            throw new InvalidOperationException(string.Format("Chunk {0} is neither in the target nor among the downloaded chunks.", i));
                        }
                    }
                }

                File.Copy(m_strTempPath, m_strPath, true);
            }
            finally
            {
                File.Delete(m_strTempPath);
            }
        }

        private readonly string m_strPath;
        private readonly string m_strTempPath;
        private readonly long m_nNumberOfChunks;
        private readonly CFoundChunks m_foundChunks;
        private readonly CSourceFileChunkDataContainer m_chunkData;
    }
}
