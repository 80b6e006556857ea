/*
 * Deserializes the reply-separator configuration from Data/rsf.xml with DataContractSerializer and
 * builds one finder per test with a log that discards everything. It then checks the separator
 * position the finder returns for plain text, HTML and RTF, where -1 means none was found.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using C2Common;
using C2Common.LogFile;
using Common;
using ER.Shared.Text.Rsf;
using Xunit;

namespace TextLibraries.Tests
{
    /// <summary>
    /// Discards every message. LogErrorMessage reports true, and there is no log file manager.
    /// </summary>
    class NullLog : IC2LogFile2
    {
        public IC2LogFileManager LogFileManager { get { return null; } }
        public EnumC2LogFileLevel LogLevel { get { return EnumC2LogFileLevel.Min; } }
        public bool LogErrorMessage(string strMessage) { return true; }
        public void LogException(Exception ex) { }
        public void LogException(Exception ex, string strAdditionalInfo) { }
        public void LogInfoMessage(string strMessage) { }
        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level) { }
        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level = EnumC2LogFileLevel.Min) { }
    }

    public class ReplySeparatorFinderTests
    {
        readonly ReplySeparatorFinder m_finder;

        public ReplySeparatorFinderTests()
        {
            // Read as the engine's CServiceReplySeparatorFinder reads it: Data/rsf.xml beside the assemblies.
            string path = Path.Combine(Path.GetDirectoryName(typeof(ReplySeparatorFinderTests).Assembly.Location), "Data", "rsf.xml");
            using (XmlReader reader = XmlReader.Create(path))
            {
                // ReadObject throws if the file doesn't match the ReplySeparatorFinderConfig data
                // contract.
                var config = (ReplySeparatorFinderConfig)new DataContractSerializer(typeof(ReplySeparatorFinderConfig)).ReadObject(reader);
                m_finder = new ReplySeparatorFinder(config, new NullLog());
            }
        }

        [Theory]
        [InlineData("Thanks\r\n\r\n-----Original Message-----\r\nFrom: A\r\nSent: Monday", 10)]
        [InlineData("Fine.\r\n\r\nOn Mon, Jan 1, 2024 at 10:00 John <j@x.com> wrote:\r\n> hi", 9)]
        [InlineData("Ok\r\nFrom: A <a@x.com>\r\nSent: Monday\r\nTo: B", 4)]
        [InlineData("From the desk of A: nothing quoted here", -1)]
        public void FindsTheSeparatorInPlainText(string text, int position)
        {
            Assert.Equal(position, m_finder.Proceed(text, EnumMailFormat.PlainText).Position);
        }

        [Fact]
        public void HtmlPositionIsBeforeTheElementsOpeningTheSeparator()
        {
            string html = "<html><body><p>Thanks</p>\r\n<div style=\"border-top:solid\"><p><b>From:</b> A<br><b>Sent:</b> Monday</p></div></body></html>";

            // The position is the div that draws the border, not the "From:" label inside it.
            Assert.Equal(html.IndexOf("<div"), m_finder.Proceed(html, EnumMailFormat.HighlyFormatted).Position);
        }

        [Fact]
        public void RtfPositionIsInTheRtfSource()
        {
            string rtf = @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Thanks\par -----Original Message-----\par From: A\par}";

            // The position is counted in the RTF source, at its first dash, not in the extracted
            // text.
            Assert.Equal(rtf.IndexOf("-----"), m_finder.Proceed(rtf, EnumMailFormat.RichText).Position);
        }
    }
}
