using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace C2Rsync
{
    /// <summary>
    /// The target side: finds which source chunks the target file already holds, at any offset,
    /// by rolling the weak checksum over the file and confirming each weak match with the strong
    /// one. A missing target file holds none.
    /// </summary>
    public class CTargetFileAnalyzer
    {
        public CTargetFileAnalyzer(CHashCalculator calc, CSourceChecksumDescContainer source)
        {
            m_calc = calc;
            m_source = source;
            FoundChunks = new CFoundChunks();
        }

        public CFoundChunks FoundChunks { get; private set; }

        public void Proceed(string strPath)
        {
            FoundChunks = new CFoundChunks();
            byte[] aData = File.Exists(strPath) ? File.ReadAllBytes(strPath) : new byte[0];

            // Only the last chunk may be shorter, so there are at most two window lengths.
            foreach (var group in m_source.Checksums.Where(c => c.Length > 0).GroupBy(c => c.Length))
            {
                var byWeak = group.GroupBy(c => c.WeakHash).ToDictionary(g => g.Key, g => g.ToList());
                Scan(aData, group.Key, byWeak);
            }
        }

        private void Scan(byte[] aData, int iLength, Dictionary<uint, List<CSourceChecksumDesc>> byWeak)
        {
            int iPos = 0;
            bool bFresh = true;
            uint uWeak = 0;
            while (iPos + iLength <= aData.Length && FoundChunks.Count < m_source.NumberOfChunksGenerated)
            {
                if (bFresh)
                {
                    uWeak = m_calc.CalculateWeak(aData, iPos, iLength);
                    bFresh = false;
                }

                List<CSourceChecksumDesc> candidates;
                if (byWeak.TryGetValue(uWeak, out candidates) && MarkMatches(aData, iPos, iLength, candidates))
                {
                    // A matched block is not searched again; the window restarts after it.
                    iPos += iLength;
                    bFresh = true;
                    continue;
                }

                if (iPos + iLength < aData.Length)
                {
                    uWeak = m_calc.RollWeak(uWeak, aData[iPos], aData[iPos + iLength], iLength);
                }
                ++iPos;
            }
        }

        private bool MarkMatches(byte[] aData, int iPos, int iLength, List<CSourceChecksumDesc> candidates)
        {
            byte[] aStrong = m_calc.CalculateStrong(aData, iPos, iLength);
            bool bMatched = false;
            foreach (CSourceChecksumDesc desc in candidates)
            {
                if (desc.StrongHash != null && desc.StrongHash.SequenceEqual(aStrong))
                {
                    bMatched = true;
                    if (!FoundChunks.HasItem(desc.ChunkIndex))
                    {
                        FoundChunks.Add(desc.ChunkIndex, iPos, iLength);
                    }
                }
            }
            return bMatched;
        }

        private readonly CHashCalculator m_calc;
        private readonly CSourceChecksumDescContainer m_source;
    }
}
