using System.Security.Cryptography;

namespace C2Rsync
{
    /// <summary>
    /// The two checksums of a chunk: a weak one that rolls over a window one byte at a time
    /// (rsync's Adler-style sum) and a strong one (MD5) that confirms a weak match.
    /// </summary>
    public class CHashCalculator
    {
        public uint CalculateWeak(byte[] aBuffer, int iOffset, int iCount)
        {
            uint a = 0;
            uint b = 0;
            for (int i = 0; i < iCount; ++i)
            {
                a += aBuffer[iOffset + i];
                b += (uint)(iCount - i) * aBuffer[iOffset + i];
            }
            return (a & 0xFFFF) | ((b & 0xFFFF) << 16);
        }

        /// <summary>
        /// The weak checksum of the window of iCount bytes moved one byte on: byteOut leaves it,
        /// byteIn enters it.
        /// </summary>
        public uint RollWeak(uint uWeak, byte byteOut, byte byteIn, int iCount)
        {
            uint a = uWeak & 0xFFFF;
            uint b = uWeak >> 16;
            a = (a - byteOut + byteIn) & 0xFFFF;
            b = (b - (uint)iCount * byteOut + a) & 0xFFFF;
            return a | (b << 16);
        }

        public byte[] CalculateStrong(byte[] aBuffer, int iOffset, int iCount)
        {
            using (MD5 md5 = MD5.Create())
            {
                return md5.ComputeHash(aBuffer, iOffset, iCount);
            }
        }
    }
}
