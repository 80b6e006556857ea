using System;
using System.Collections.Generic;
using System.IO;

namespace C2Rsync
{
    /// <summary>
    /// The source side: cuts a file into chunks of a fixed size, gives their checksums and the
    /// bytes of the chunks a target asks for.
    /// </summary>
    public class CSourceFileAnalyzer
    {
        public CSourceFileAnalyzer(CHashCalculator calc, int iChunkSize)
        {
            if (iChunkSize <= 0)
            {
                throw new ArgumentOutOfRangeException("iChunkSize");
            }
            m_calc = calc;
            m_iChunkSize = iChunkSize;
        }

        public CSourceChecksumDescContainer Proceed(string strPath)
        {
            byte[] aData = File.ReadAllBytes(strPath);
            var result = new CSourceChecksumDescContainer();
            result.ChunkSize = m_iChunkSize;
            result.NumberOfChunksGenerated = (aData.LongLength + m_iChunkSize - 1) / m_iChunkSize;
            for (long i = 0; i < result.NumberOfChunksGenerated; ++i)
            {
                int iOffset = (int)(i * m_iChunkSize);
                int iLength = Math.Min(m_iChunkSize, aData.Length - iOffset);
                result.Checksums.Add(new CSourceChecksumDesc()
                {
                    ChunkIndex = i,
                    Length = iLength,
                    WeakHash = m_calc.CalculateWeak(aData, iOffset, iLength),
                    StrongHash = m_calc.CalculateStrong(aData, iOffset, iLength)
                });
            }
            return result;
        }

        /// <summary>
        /// The bytes of the chunks with the given indices; an index past the end is an error.
        /// </summary>
        public CSourceFileChunkDataContainer ReadChunks(string strPath, IEnumerable<long> chunkIndices)
        {
            byte[] aData = File.ReadAllBytes(strPath);
            var result = new CSourceFileChunkDataContainer();
            foreach (long i in chunkIndices)
            {
                long nOffset = i * m_iChunkSize;
                if (i < 0 || nOffset >= aData.LongLength)
                {
                    throw new ArgumentOutOfRangeException("chunkIndices", string.Format("Chunk {0} is not in the file.", i));
                }
                byte[] aChunk = new byte[Math.Min(m_iChunkSize, aData.LongLength - nOffset)];
                Array.Copy(aData, nOffset, aChunk, 0, aChunk.Length);
                result.Chunks.Add(new CSourceFileChunkData() { ChunkIndex = i, Data = aChunk });
            }
            return result;
        }

        private readonly CHashCalculator m_calc;
        private readonly int m_iChunkSize;
    }
}
