/*
 * Drives the Sent Items updater against the mailbox folders of ServiceFixture, which all tests in
 * the class share. Each test uses a fresh sender address, so mailboxes and log lines from other
 * tests cannot match. Some tests let the fixture's background worker take the mail and then wait
 * on the log or the folder; others call the queue and the per-mail worker directly on the test
 * thread. Tests change timing through the process configuration, so the constructor resets it
 * before each one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using C2EWS;
using SentItemsUpdater.Interface;
using SentItemsUpdater.Service;
using Xunit;

namespace SentItemsUpdater.Tests
{
    /// <summary>
    /// The service's jobs through its own classes, and its retry and purge rules.
    /// </summary>
    public class SentItemsUpdaterTests : IClassFixture<ServiceFixture>
    {
        readonly ServiceFixture m_fixture;
        readonly string m_strFrom = Guid.NewGuid().ToString("N") + "@example.com";

        public SentItemsUpdaterTests(ServiceFixture fixture)
        {
            m_fixture = fixture;
            // Short wait and cycle values keep the background worker quick; removing the stay key
            // returns it to the service's default.
            ServiceFixture.SetAppSetting("SentItemsUpdaterTimeWait", "1");
            ServiceFixture.SetAppSetting("SentItemsUpdaterCycleSleepTime", "100");
            ServiceFixture.SetAppSetting("SentItemsUpdaterTimeItemStay", null);
        }

        [Fact]
        public void Proceed_ReplacesOutlooksCopy_MarksIt_AndKeepsItsBcc()
        {
            string strSentItems = m_fixture.SentItems(m_strFrom, "a2V5MQ==");

            new CSentItemsUpdater().Proceed(ServiceFixture.Mail(m_strFrom, "a2V5MQ=="), new CUpdaterSettings { ReplaceOutlookCopy = true });

            string strCopy = Path.Combine(strSentItems, "outlook.eml");
            // The worker runs on another thread, so the test polls the log for this sender's
            // success line for up to 10 seconds before it reads any files.
            ServiceFixture.WaitFor(() => ServiceFixture.LogText().Contains("Updating successful. From: " + m_strFrom), 10);
            // A single file left means the existing copy was replaced in place, not added beside.
            Assert.Single(Directory.GetFiles(strSentItems));
            string strText = File.ReadAllText(strCopy);
            Assert.Contains("Processed body", strText);
            Assert.Contains("Bcc: hidden@example.com", strText);
            // The marker property is 1 when the copy is replaced and 2 when a separate copy is
            // added.
            Assert.Contains(";C2UpdatePro;Integer;1", strText);
        }

        [Fact]
        public void Proceed_AddsAMarkedCopyWithTheBcc_WhenOutlooksCopyIsNotReplaced()
        {
            string strSentItems = m_fixture.SentItems(m_strFrom, "a2V5Mg==");

            new CSentItemsUpdater().Proceed(ServiceFixture.Mail(m_strFrom, "a2V5Mg=="), new CUpdaterSettings());

            // Both must hold: a second file in Sent Items and this sender's copy-status line in
            // the log.
            ServiceFixture.WaitFor(() => Directory.GetFiles(strSentItems).Length == 2 && ServiceFixture.LogText().Contains("Copy email status: True, form: " + m_strFrom), 10);
            string strCopy = File.ReadAllText(Directory.GetFiles(strSentItems).Single(x => Path.GetFileName(x) != "outlook.eml"));
            Assert.Contains("Processed body", strCopy);
            Assert.Contains("Bcc: hidden@example.com", strCopy);
            Assert.Contains(";C2UpdatePro;Integer;2", strCopy);
            // The existing copy is left as it was.
            Assert.Contains("Original body", File.ReadAllText(Path.Combine(strSentItems, "outlook.eml")));
        }

        [Fact]
        public void LogFilesFolderPath_IsTheLogFolderTheAttendantReads()
        {
            string strPath = new CSentItemsUpdaterEnvironment().LogFilesFolderPath;

            // The environment's log path must be the same folder the fixture reads and restores.
            Assert.Equal(ServiceFixture.LogFolder, strPath);
            Assert.NotEmpty(Directory.GetFiles(strPath, "*.log"));
        }

        [Fact]
        public void AMailNotYetInSentItems_IsUpdatedOnItsRetry_WithTheDefaultTimes()
        {
            // Without the wait override, the service's default wait applies between tries.
            ServiceFixture.SetAppSetting("SentItemsUpdaterTimeWait", null);
            string strSentItems = m_fixture.SentItems(m_strFrom);
            var queue = new CEmailsQueue();
            queue.Add(new CEmail(ServiceFixture.Mail(m_strFrom, "a2V5Mw=="), new CUpdaterSettings { ReplaceOutlookCopy = true }));

            // The first turn finds no copy in the empty Sent Items. The mail is still due on the
            // second turn, which runs after the copy is added and updates it.
            ProceedWhenDue(queue);
            ServiceFixture.AddOutlookCopy(strSentItems, "a2V5Mw==");
            ProceedWhenDue(queue);

            Assert.Contains("Processed body", File.ReadAllText(Path.Combine(strSentItems, "outlook.eml")));
        }

        /// <summary>
        /// One turn of the service's worker on the queue, on this thread, once a mail is due.
        /// </summary>
        static void ProceedWhenDue(CEmailsQueue queue)
        {
            // Polls for up to 10 seconds until the queue reports due mails, then runs the worker
            // on each one on this thread; a timeout fails through WaitFor's assertion.
            List<CEmail> due = null;
            ServiceFixture.WaitFor(() => (due = queue.SearchItemsToProcess()).Count > 0, 10);
            due.ForEach(CEWSSentItemsUpdater.Proceed);
        }

        [Fact]
        public void QueuePurge_DropsIdleMailsOlderThanTheStay_AndKeepsThoseInWork()
        {
            // The stay is set to 1, and the 1.1-second sleep puts both mails past it.
            ServiceFixture.SetAppSetting("SentItemsUpdaterTimeItemStay", "1");
            var queue = new CEmailsQueue();
            var inWork = new CEmail(ServiceFixture.Mail(m_strFrom, "a2V5NA=="), new CUpdaterSettings());
            queue.Add(inWork);
            queue.Add(new CEmail(ServiceFixture.Mail(m_strFrom, "a2V5NQ=="), new CUpdaterSettings()));
            inWork.IsWork = true;
            Thread.Sleep(1100);

            // The idle mail is purged. The mail marked in work is kept but not returned; once
            // released, it is the only due mail.
            Assert.Empty(queue.SearchItemsToProcess());
            inWork.IsWork = false;
            Assert.Same(inWork, Assert.Single(queue.SearchItemsToProcess()));
        }

        [Fact]
        public void AddressCachePurge_DropsEveryOutdatedEntry()
        {
            // With the stay set to 1 and the sleep past it, both entries are outdated.
            ServiceFixture.SetAppSetting("SentItemsUpdaterTimeItemStay", "1");
            var cache = new CAddressesDataCache();
            cache.AddAddressData(new CAddressesData(), "no-bcc");
            cache.AddAddressData(new CAddressesData { AddressesList = { "hidden@example.com" } }, "with-bcc");
            Thread.Sleep(1100);

            // An outdated entry is dropped even when it holds addresses, so the lookup returns
            // null.
            Assert.Null(cache.GetAddressData("with-bcc"));
        }
    }
}
