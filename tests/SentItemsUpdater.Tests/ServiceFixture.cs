using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Internal;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using SentItemsUpdater.Interface;
using SentItemsUpdater.Service;
using Xunit;

namespace SentItemsUpdater.Tests
{
    /// <summary>
    /// Runs the service's queue worker over a mailbox store in a temporary folder; at the end puts
    /// the service's log folder under /usr/share back as it was.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        public static readonly string LogFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Exchange Rules", "Logs", "SentItemsUpdate");
        public readonly string Mailboxes = Path.Combine(Path.GetTempPath(), "SentItemsUpdater.Tests." + Guid.NewGuid().ToString("N"));
        readonly string[] m_createdFolders;
        readonly Dictionary<string, long> m_logLengths = new Dictionary<string, long>();

        public ServiceFixture()
        {
            m_createdFolders = new[] { LogFolder, Path.GetDirectoryName(LogFolder), Path.GetDirectoryName(Path.GetDirectoryName(LogFolder)) }.Where(x => !Directory.Exists(x)).ToArray();
            if (Directory.Exists(LogFolder))
            {
                foreach (string strFile in Directory.GetFiles(LogFolder))
                    m_logLengths[strFile] = new FileInfo(strFile).Length;
            }
            SetAppSetting("C2EWSMailboxesFolder", Mailboxes);
            GlobalObjects.Instance.CEmailQueueProcessingThread.Create();
        }

        public void Dispose()
        {
            GlobalObjects.Instance.CEmailQueueProcessingThread.Shutdown();
            Thread.Sleep(500);
            Directory.Delete(Mailboxes, true);
            foreach (string strFile in Directory.GetFiles(LogFolder))
            {
                long nLength;
                if (!m_logLengths.TryGetValue(strFile, out nLength))
                    File.Delete(strFile);
                else
                    using (var stream = new FileStream(strFile, FileMode.Open))
                        stream.SetLength(nLength);
            }
            // Other programs may have put files in the settings root meanwhile: only empty folders go.
            foreach (string strFolder in m_createdFolders.Where(x => !Directory.EnumerateFileSystemEntries(x).Any()))
                Directory.Delete(strFolder);
        }

        /// <summary>
        /// The service reads its appSettings at each use. Under Mono they are made anew from the
        /// process's cached configuration (the test runner's) at each read, so the key is set there.
        /// A null value removes the key.
        /// </summary>
        public static void SetAppSetting(string strKey, string strValue)
        {
            object system = typeof(ConfigurationManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(x => x.FieldType == typeof(IInternalConfigSystem)).GetValue(null);
            var configuration = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            configuration.AppSettings.Settings.Remove(strKey);
            if (strValue != null)
                configuration.AppSettings.Settings.Add(strKey, strValue);
        }

        /// <summary>
        /// A mail as the transport agent sends it; its fields are set the way CMailData's MailItem
        /// constructor (not built yet) sets them.
        /// </summary>
        public static CMailData Mail(string strFrom, string strSearchKey)
        {
            var mail = (CMailData)FormatterServices.GetUninitializedObject(typeof(CMailData));
            var values = new Dictionary<string, object>
            {
                { "MimeData", Encoding.ASCII.GetBytes("From: " + strFrom + "\r\nTo: to@example.com\r\nSubject: Processed\r\n\r\nProcessed body\r\n") },
                { "SearchKey", strSearchKey },
                { "EmailFrom", strFrom },
                { "Subject", "Processed" },
                { "DateTimeAdd", DateTime.Now },
            };
            foreach (var value in values)
                typeof(CMailData).GetField(value.Key).SetValue(mail, value.Value);
            return mail;
        }

        /// <summary>
        /// Makes the sender's mailbox with an empty Sent Items; with a search key, Outlook's copy in it
        /// (Bcc hidden@example.com).
        /// </summary>
        public string SentItems(string strFrom, string strSearchKey = null)
        {
            string strFolder = Directory.CreateDirectory(Path.Combine(Mailboxes, strFrom, "SentItems")).FullName;
            if (strSearchKey != null)
                AddOutlookCopy(strFolder, strSearchKey);
            return strFolder;
        }

        public static void AddOutlookCopy(string strSentItems, string strSearchKey)
        {
            File.WriteAllText(Path.Combine(strSentItems, "outlook.eml"), "X-C2EWS-SearchKey: " + strSearchKey + "\r\nFrom: a@example.com\r\nTo: to@example.com\r\nBcc: hidden@example.com\r\nSubject: Original\r\n\r\nOriginal body\r\n");
        }

        public static void WaitFor(Func<bool> condition, int nSeconds)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(nSeconds);
            bool bDone;
            while (!(bDone = condition()) && DateTime.Now < dtEnd)
                Thread.Sleep(100);
            Assert.True(bDone);
        }

        public static string LogText()
        {
            var text = new StringBuilder();
            foreach (string strFile in Directory.GetFiles(LogFolder, "*.log"))
                using (var reader = new StreamReader(new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    text.Append(reader.ReadToEnd());
            return text.ToString();
        }
    }
}
