/*
 * Tests the log writers and their file manager in a fresh temporary folder per test instance,
 * removed in Dispose. The tests check date-and-suffix file names, per-message level filtering,
 * rotation by size with a cap on kept files, a new writer continuing today's last file, and
 * parsing of generated names. LogFiles and AllText read back only *.log files in ordinal name
 * order, so other files in the folder are ignored by the checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using C2Common.LogFile;
using Common;
using Xunit;

namespace C2Common.Tests
{
    public class LogFileTests : IDisposable
    {
        /// <summary>
        /// Only the path is set here; the writers or the test create the folder.
        /// </summary>
        readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "C2Common.Tests." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // A test can end before anything creates the folder, so Dispose checks for it first.
            if (Directory.Exists(m_strFolder))
            {
                Directory.Delete(m_strFolder, true);
            }
        }

        string[] LogFiles()
        {
            // Ordinal order matches write order while suffixes have the same digit count; for
            // example, _000 sorts before _001.
            return Directory.GetFiles(m_strFolder, "*.log").OrderBy(x => x, StringComparer.Ordinal).ToArray();
        }

        string AllText()
        {
            return string.Concat(LogFiles().Select(File.ReadAllText));
        }

        [Fact]
        public void Log_WritesTimestampedLinesToADatedFileInItsFolder()
        {
            IAgentLogFile log = new CAgentLogFile(m_strFolder, EnumC2LogFileLevel.Normal);

            log.LogInfoMessage("hello");
            log.LogInfoMulitiline("first\r\nsecond");

            string[] files = LogFiles();
            Assert.Single(files);
            // The name is today's date plus a three-digit suffix, and the first file of the day
            // ends _000.log.
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd") + "_000.log", Path.GetFileName(files[0]));
            string[] lines = File.ReadAllLines(files[0]);
            // Three lines, because the multiline call writes each of its lines as a separate
            // timestamped line.
            Assert.Equal(3, lines.Length);
            // Every line starts with a date, a time to the millisecond, and a space.
            Assert.All(lines, x => Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3} ", x));
            Assert.EndsWith("hello", lines[0]);
            Assert.EndsWith("first", lines[1]);
            Assert.EndsWith("second", lines[2]);
        }

        [Fact]
        public void Log_WritesInfoUpToItsLevel_AndErrorsAlways()
        {
            // The writer's level is Min. A message given no level is dropped here, while one
            // marked Min is kept, so info is written only when its level does not exceed the
            // writer's.
            IAgentLogFile log = new CAgentLogFile(m_strFolder, EnumC2LogFileLevel.Min);

            log.LogInfoMessage("normal-info");
            log.LogInfoMessage("min-info", EnumC2LogFileLevel.Min);
            log.LogInfoMulitiline("detailed-multi", EnumC2LogFileLevel.Detailed);
            // Errors and exceptions are written at any level; LogErrorMessage reports true for the
            // write.
            Assert.True(log.LogErrorMessage("error-msg"));
            log.LogException(new InvalidOperationException("boom"), "while testing");

            string strText = AllText();
            Assert.DoesNotContain("normal-info", strText);
            Assert.DoesNotContain("detailed-multi", strText);
            Assert.Contains("min-info", strText);
            Assert.Contains("error-msg", strText);
            Assert.Contains("while testing", strText);
            Assert.Contains("boom", strText);

            // A second writer in a subfolder checks the boundary one step up: at Detailed, a
            // Detailed message is kept and a Verbose one is not.
            var detailed = new CLogFile(Path.Combine(m_strFolder, "detailed"), EnumC2LogFileLevel.Detailed);
            detailed.LogInfoMessage("detailed-info", EnumC2LogFileLevel.Detailed);
            detailed.LogInfoMessage("verbose-info", EnumC2LogFileLevel.Verbose);
            string strDetailed = File.ReadAllText(Directory.GetFiles(Path.Combine(m_strFolder, "detailed")).Single());
            Assert.Contains("detailed-info", strDetailed);
            Assert.DoesNotContain("verbose-info", strDetailed);
        }

        [Fact]
        public void Log_RotatesBySize_AndKeepsOnlyTheNewestMaxLogsCountFiles()
        {
            // Allows 300 bytes per file and 3 files. Each line is roughly 100 bytes with timestamp
            // and padding, so a file holds about three messages, and 30 messages produce many
            // files of which only the newest 3 remain.
            var log = new CLogFile(m_strFolder, EnumC2LogFileLevel.Normal, 300, 3);
            string strPadding = new string('x', 60);

            for (int i = 0; i < 30; ++i)
            {
                log.LogInfoMessage(string.Format("message-{0:00} {1}", i, strPadding));
            }

            string[] files = LogFiles();
            Assert.Equal(3, files.Length);
            // The bound allows up to one line past the 300-byte limit rather than requiring files
            // to stay under it.
            Assert.All(files, x => Assert.True(new FileInfo(x).Length < 300 + 150));
            string strPrefix = DateTime.Now.ToString("yyyy-MM-dd") + "_";
            int[] suffixes = files.Select(x => int.Parse(Path.GetFileNameWithoutExtension(x).Substring(strPrefix.Length))).ToArray();
            // The kept files have consecutive suffixes and the first is above zero, which shows
            // that older files were made and then deleted.
            Assert.Equal(new[] { suffixes[0], suffixes[0] + 1, suffixes[0] + 2 }, suffixes);
            Assert.True(suffixes[0] > 0);
            Assert.Contains("message-29", File.ReadAllText(files[2]));
            Assert.DoesNotContain("message-00", AllText());

            // Lowering MaxLogsCount and calling DeleteOldFiles directly prunes the folder down to
            // the newest file.
            log.LogFileManager.MaxLogsCount = 1;
            log.LogFileManager.DeleteOldFiles();
            Assert.Equal(new[] { files[2] }, LogFiles());
        }

        [Fact]
        public void Log_ContinuesTodaysLastFile_AndLeavesOtherFilesAlone()
        {
            Directory.CreateDirectory(m_strFolder);
            string strOther = Path.Combine(m_strFolder, "notes.txt");
            File.WriteAllText(strOther, "keep");
            // The first writer writes "one" and is discarded. The second writer, with the same
            // folder and limits, must append to that file rather than start a new suffix.
            new CLogFile(m_strFolder, EnumC2LogFileLevel.Normal, 1000, 1).LogInfoMessage("one");

            var log = new CLogFile(m_strFolder, EnumC2LogFileLevel.Normal, 1000, 1);
            log.LogInfoMessage("two");
            Assert.True(log.ResetIfNecessary());

            string[] files = LogFiles();
            Assert.Single(files);
            // [^$]* in Singleline mode matches any run of characters other than a dollar sign,
            // line breaks included, so "one" must come before "two" in the same file.
            Assert.Matches(new Regex("one[^$]*two", RegexOptions.Singleline), File.ReadAllText(files[0]));
            // notes.txt has neither a .log extension nor a generated name, so rotation must not
            // touch it.
            Assert.True(File.Exists(strOther));
        }

        [Fact]
        public void LogFileManager_ParsesTheNamesItGenerates_AndNothingElse()
        {
            IC2LogFileManager manager = new CLogFileManager(m_strFolder, 100, 5);
            int nYear = 0, nMonth = 0, nDay = 0, nSuffix = 0;

            // A leap day checks that the date survives the round trip, and suffix 12 checks a
            // value of more than one digit.
            string strName = manager.GenerateFileName(new DateTime(2024, 2, 29), 12);

            Assert.True(manager.ParseFileName(Path.Combine(m_strFolder, strName), ref nYear, ref nMonth, ref nDay, ref nSuffix));
            Assert.Equal(new[] { 2024, 2, 29, 12 }, new[] { nYear, nMonth, nDay, nSuffix });
            // A name in another format is rejected; the ref values are not checked after a failed
            // parse.
            Assert.False(manager.ParseFileName("notes.txt", ref nYear, ref nMonth, ref nDay, ref nSuffix));
        }
    }
}
