/*
 * Runs the transport-agent libraries on the example's sample.eml in a temp folder unique to each
 * test instance. It covers the attachment compressor against an in-process FileCompressor service,
 * and the attachment remover's saving and conflict rules. It also covers types made by
 * TypeActivator from the test bin folder, and CMailData's fields and TNEF search key. Dispose
 * deletes the folder, including the agent log written under it.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Principal;
using System.ServiceModel;
using System.Text;
using System.Threading;
using C2Common.LogFile;
using Common;
using ER.Engine.Common;
using ER.Shared.ExchangeServerProvider;
using ER.Shared.ExchangeServerProvider.Interfaces;
using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Routing;
using SentItemsUpdater.Interface;
using Settings.Actions.RemoveAttachments;
using TransportAgentExample;
using Xunit;

namespace TransportAgent.Tests
{
    /// <summary>
    /// The transport-agent libraries (ER.Agent.Lib, ER.Shared.ExchangeServerProvider with ER.Shared.TypeLib, SentItemsUpdater.Interface's CMailData) on the example's mail,
    /// sample.eml: report.txt and data.csv, and a TNEF part with a search key.
    /// </summary>
    public class TransportAgentTests : IDisposable
    {
        static readonly string s_strBin = Path.GetDirectoryName(typeof(TransportAgentTests).Assembly.Location);
        /// <summary>
        /// A GUID keeps parallel or earlier runs apart. The log folder is created inside it, so
        /// Dispose removes it as well.
        /// </summary>
        readonly string m_strFolder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "TransportAgent.Tests." + Guid.NewGuid().ToString("N"))).FullName;
        readonly IAgentLogFile m_log;
        /// <summary>
        /// The sample is read from the examples folder one level above the test bin folder.
        /// </summary>
        readonly MailItem m_mailItem = Mail(File.ReadAllText(Path.Combine(s_strBin, "..", "examples", "TransportAgentExample", "sample.eml")));

        public TransportAgentTests()
        {
            m_log = new CAgentLogFile(Path.Combine(m_strFolder, "Logs"), EnumC2LogFileLevel.eDebug);
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        static MailItem Mail(string strMime)
        {
            // Encoding.ASCII turns any non-ASCII character into '?', so the MIME text must be
            // plain ASCII.
            return new MailItem(new MemoryStream(Encoding.ASCII.GetBytes(strMime)));
        }

        string[] AttachmentNames()
        {
            var attachments = m_mailItem.Message.Attachments;
            return Enumerable.Range(0, attachments.Count).Select(i => attachments[i].FileName).ToArray();
        }

        EmailAttachmentProcessed[] SaveAll(bool bRemove)
        {
            // Indices 0 and 1 address the sample's two attachments in order. Each target path is
            // the temp folder plus the attachment's name, and both get the same Remove flag.
            return new[] { new EmailAttachment("report.txt", 860, 0), new EmailAttachment("data.csv", 30, 1) }
                .Select(x => new EmailAttachmentProcessed(x, Path.Combine(m_strFolder, x.FileName)) { Remove = bRemove }).ToArray();
        }

        [Theory]
        [InlineData("localhost")] // the engine reads the saved file by path
        [InlineData("127.0.0.1")] // the attachment travels as bytes
        public void Compressor_PutsTheEnginesZipsInPlaceOfTheAttachments_WhoseNamesMayDifferOnlyByExtension(string strHost)
        {
            // Renaming data.csv to report.csv gives both attachments the base name "report", so
            // both zips come back as report.zip.
            var mail = Mail(File.ReadAllText(Path.Combine(s_strBin, "..", "examples", "TransportAgentExample", "sample.eml")).Replace("data.csv", "report.csv"));
            // Binding to port 0 lets the system pick a free port. The listener is stopped so the
            // service host can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var host = new ServiceHost(typeof(ER.Engine.FileCompressor));
            host.AddServiceEndpoint(typeof(IFileCompressor), new BasicHttpBinding(BasicHttpSecurityMode.None), string.Format("http://127.0.0.1:{0}/FileCompressor/", nPort));
            host.Open();
            try
            {
                new CMailItemAttachmentsCompressor(m_log, mail, string.Format("http://{0}:{1}/FileCompressor/", strHost, nPort))
                    .Proceed(new[] { new EmailAttachment("report.txt", 860, 0), new EmailAttachment("report.csv", 30, 1) });
            }
            finally
            {
                host.Close();
            }

            var attachments = mail.Message.Attachments;
            var contents = Enumerable.Range(0, attachments.Count).Select(i =>
            {
                // Each replaced attachment must be a zip with exactly one entry. Single throws
                // otherwise.
                using (var zip = new ZipArchive(attachments[i].GetContentReadStream()))
                using (var reader = new StreamReader(zip.Entries.Single().Open()))
                    return attachments[i].FileName + ":" + reader.ReadToEnd();
            }).ToArray();
            Assert.Equal(2, contents.Length);
            Assert.StartsWith("report.zip:Quarterly report", contents[0]);
            Assert.Equal("report.zip:name,amount\r\nalpha,1\r\nbeta,2\r\n", contents[1]);
        }

        [Fact]
        public void Remover_SavesUnderAUniqueNameBesideATakenOne_AndRemovesTheAttachments()
        {
            // A file already holds report.txt, so AddUniqueNumber must save under another name and
            // leave this one untouched.
            File.WriteAllText(Path.Combine(m_strFolder, "report.txt"), "taken");

            new CMailItemAttachmentsRemover(m_log, m_mailItem).Proceed(SaveAll(true), ActionRemoveAttachments.EnumIfFileExists.AddUniqueNumber);

            Assert.Empty(AttachmentNames());
            Assert.Equal("taken", File.ReadAllText(Path.Combine(m_strFolder, "report.txt")));
            // Exactly one "report-*.txt" file must exist and hold the attachment's text.
            Assert.StartsWith("Quarterly report", File.ReadAllText(Directory.GetFiles(m_strFolder, "report-*.txt").Single()));
            Assert.Equal("name,amount\r\nalpha,1\r\nbeta,2\r\n", File.ReadAllText(Path.Combine(m_strFolder, "data.csv")));
        }

        [Fact]
        public void Remover_KeepsAnAttachmentThatCouldNotBeSaved()
        {
            // "reports" is a file, so a path beneath it cannot be created, and saving report.txt
            // fails.
            File.WriteAllText(Path.Combine(m_strFolder, "reports"), "a file, not a folder");
            EmailAttachmentProcessed[] entries = SaveAll(true);
            entries[0].TargetFilePath = Path.Combine(m_strFolder, "reports", "report.txt");

            new CMailItemAttachmentsRemover(m_log, m_mailItem).Proceed(entries, ActionRemoveAttachments.EnumIfFileExists.AddUniqueNumber);

            // Only the attachment that failed to save stays. data.csv was saved and removed.
            Assert.Equal(new[] { "report.txt" }, AttachmentNames());
        }

        [Fact]
        public void Remover_LeavesATakenName_WhenTheActionSaysDoNothing()
        {
            File.WriteAllText(Path.Combine(m_strFolder, "report.txt"), "taken");

            // Remove is false, so both attachments stay. DoNothing leaves the existing report.txt
            // as it was, while data.csv is saved.
            new CMailItemAttachmentsRemover(m_log, m_mailItem).Proceed(SaveAll(false), ActionRemoveAttachments.EnumIfFileExists.DoNothing);

            Assert.Equal(new[] { "report.txt", "data.csv" }, AttachmentNames());
            Assert.Equal("taken", File.ReadAllText(Path.Combine(m_strFolder, "report.txt")));
            // GetFiles lists files only, so the Logs folder is not counted.
            Assert.Equal(new[] { "data.csv", "report.txt" }, Directory.GetFiles(m_strFolder).Select(Path.GetFileName).OrderBy(x => x));
        }

        [Fact]
        public void TypeActivator_MakesTheTypeLibrarysMessageBlocker_WhichRemovesEveryRecipient()
        {
            IMessageBlocker blocker = new TypeActivator(s_strBin).Activate<IMessageBlocker>(new QueuedMessageEventSource(), m_mailItem);

            // The sample has three recipients. Block must remove them all.
            Assert.Equal(3, m_mailItem.Recipients.Count);
            blocker.Block();
            Assert.Equal(0, m_mailItem.Recipients.Count);
        }

        [Fact]
        public void TypeActivator_MakesTheTypeLibrarysContextWrapper_WhichResumesAndCompletesTheStep()
        {
            IPrincipal agent = new GenericPrincipal(new GenericIdentity("agent"), new string[0]);
            IPrincipal previous = Thread.CurrentPrincipal;
            // The agent principal is current only while the context is constructed and is restored
            // right after.
            Thread.CurrentPrincipal = agent;
            var context = new AgentAsyncContext();
            Thread.CurrentPrincipal = previous;
            IAgentAsyncContextWrapper wrapper = new TypeActivator(s_strBin).Activate<IAgentAsyncContextWrapper>(context);
            IPrincipal resumed = null;

            new Thread(() =>
            {
                // The worker thread starts with a different principal. Resume must make the
                // context's principal current again, which the assertion checks, and Complete ends
                // the wait.
                Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("other"), new string[0]);
                wrapper.Resume();
                resumed = Thread.CurrentPrincipal;
                wrapper.Complete();
            }).Start();

            // Waits up to 10000 ms. A false result means Complete was never reached.
            Assert.True(context.WaitForCompletion(10000));
            Assert.Same(agent, resumed);
        }

        [Fact]
        public void MailData_CarriesTheMimeAndTheTnefSearchKey()
        {
            var mailData = new CMailData(m_mailItem, true);

            Assert.Equal("U0VBUkNIS0VZLVNBTVBMRQ==", mailData.SearchKey);
            Assert.Equal("sender@example.com", mailData.EmailFrom);
            Assert.Equal("Quarterly figures", mailData.Subject);
            Assert.Equal("utf-8", mailData.CharsetName);
            Assert.True(mailData.IsResend);
            Assert.Contains("filename=\"data.csv\"", Encoding.ASCII.GetString(mailData.MimeData));
        }

        [Fact]
        public void MailData_HasNoSearchKey_WithoutATnefPart()
        {
            var mailData = new CMailData(Mail("From: a@example.com\r\nTo: b@example.com\r\nSubject: Plain\r\n\r\nBody\r\n"), false);

            // The mail has no TNEF part, so there is no search key, while the MIME headers are
            // still read.
            Assert.Null(mailData.SearchKey);
            Assert.Equal("a@example.com", mailData.EmailFrom);
        }
    }
}
