/*
 * Rebuilds a target file as its source with the delta sync, for four cases: an insertion, a
 * deletion, an in-place change, or no target at all. The source analyzer makes chunk checksums.
 * The target analyzer marks which chunks the target already holds. The source then reads only the
 * missing chunks, and the updater rebuilds the target from both. Checksums and chunks are
 * round-tripped through DataContractSerializer between the steps. Each test instance works in a
 * temp folder of its own, created in the constructor and deleted with its contents in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using C2Rsync;
using Xunit;

namespace CloudStorage.Tests
{
    /// <summary>
    /// The blacklists updater's delta sync: the target is rebuilt as the source from the chunks it
    /// already holds plus the ones it lacks, with the containers passed through the WCF serializer.
    /// </summary>
    public class RsyncTests : IDisposable
    {
        /// <summary>
        /// A GUID in "N" format is 32 hex digits with no hyphens, so each instance gets a folder of
        /// its own.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "RsyncTests." + Guid.NewGuid().ToString("N"));

        public RsyncTests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            Directory.Delete(m_strDir, true);
        }

        [Theory]
        [InlineData("insert")]
        [InlineData("delete")]
        [InlineData("modify")]
        [InlineData("no target")]
        public void TargetUpdatedFromChangedSourceEqualsSource(string strChange)
        {
            var builder = new StringBuilder("<BlacklistsSettings>");
            // Addresses 0–9 take 36 characters, 10–99 take 37 and 100–199 take 38. With both tags
            // the text is 7531 ASCII characters, so 256-byte chunks give 30 chunks.
            for (int i = 0; i < 200; ++i)
            {
                builder.AppendFormat("<Address>user{0}@example.com</Address>", i);
            }
            string strOld = builder.Append("</BlacklistsSettings>").ToString();
            // The insertion at 3001 falls in chunk 11. The deletion takes out characters
            // 2000–2699. "user150@" starts at 5619 and its replacement has the same length, so
            // only chunk 21 (5376–5631) changes. The "no target" case also takes the Replace
            // branch, but writes strOld instead.
            string strNew = strChange == "insert" ? strOld.Insert(3001, "<Address>new@example.org</Address>")
                : strChange == "delete" ? strOld.Remove(2000, 700)
                : strOld.Replace("user150@", "USER150@");

            string strSource = Path.Combine(m_strDir, "source.xml");
            string strTarget = Path.Combine(m_strDir, "target.xml");
            // With no target, the source is the unchanged text and target.xml is never created.
            File.WriteAllText(strSource, strChange == "no target" ? strOld : strNew);
            if (strChange != "no target")
            {
                File.WriteAllText(strTarget, strOld);
            }

            var calc = new CHashCalculator();
            var source = new CSourceFileAnalyzer(calc, 256);
            CSourceChecksumDescContainer checksums = ThroughWire(source.Proceed(strSource));

            var analyzer = new CTargetFileAnalyzer(calc, checksums);
            analyzer.Proceed(strTarget);
            // Each chunk index from 0 to NumberOfChunksGenerated − 1 that the analyzer did not
            // find is one the source must send.
            long[] missing = Enumerable.Range(0, (int)checksums.NumberOfChunksGenerated)
                .Where(i => !analyzer.FoundChunks.HasItem(i)).Select(i => (long)i).ToArray();
            CSourceFileChunkDataContainer chunks = ThroughWire(source.ReadChunks(strSource, missing));

            new CTargetFileUpdater(strTarget, "RSyncTMP", checksums.NumberOfChunksGenerated, analyzer.FoundChunks, chunks).Proceed();

            Assert.Equal(File.ReadAllBytes(strSource), File.ReadAllBytes(strTarget));
            if (strChange == "no target")
            {
                // With no target, the analyzer finds nothing, so every chunk travels.
                Assert.Equal(checksums.NumberOfChunksGenerated, missing.Length);
            }
            else
            {
                // Only the chunks around the change travel.
                Assert.InRange(missing.Length, 1, 2);
            }
            Assert.False(File.Exists(strTarget + ".RSyncTMP"));
        }

        private static T ThroughWire<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // WriteObject leaves the stream at its end, so without rewinding ReadObject would
                // have nothing to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }
    }
}
