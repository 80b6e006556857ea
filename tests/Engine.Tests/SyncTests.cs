/*
 * Runs two engines side by side and tests the settings synchronizer between them. One test changes
 * phrases on the first engine, then polls a test rule on the second engine until the new phrase
 * makes it block a mail. The other test asks the first engine's synchronizer directly for stored
 * rules on either side of their time stamp. The fixture starts both engines once for the test
 * class and waits for the second synchronizer to appear in the topology before any test runs. Each
 * test removes what it creates: the test rules in a finally block, the tenant folder under the
 * settings root.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Settings;
using ER.Shared.Settings.Filters;
using Settings;
using Settings.Actions;
using Settings.Filters;
using Settings.Phrases;
using Xunit;

namespace ER.Engine.Tests
{
    /// <summary>
    /// Two engines from copies of bin/ that publish themselves in the directory: the first on
    /// 8745/8746, the second on 8747/8748. All engines of a machine publish under one name, so the
    /// second, started last, is the one the first finds.
    /// </summary>
    public class TwoEnginesFixture : EngineFixture
    {
        /// <summary>
        /// The fixture waits for exactly this address, so it must match the second engine's
        /// synchronizer port, 8748, in the form the topology lists it.
        /// </summary>
        internal const string SecondSynchronizer = "net.tcp://127.0.0.1:8748/ER.Engine/SettingsSynchronizer/";

        /// <summary>
        /// Starts the engines in order, then polls the topology up to 40 times at 250 ms, about 10
        /// seconds. If the second synchronizer never appears, the loop just ends and the tests
        /// start without it.
        /// </summary>
        protected override void Start()
        {
            // Each copy takes two ports. The tests reach the first of them through Caller (8745,
            // 8747) and the second through the synchronizer address (8746 in the second test).
            StartEngine(CopyBin(8745, 8746, "None", false), 8745);
            StartEngine(CopyBin(8747, 8748, "None", false), 8747);
            var topology = new CEnginesTopology(CServiceDescription.DescriptionEngine);
            for (int i = 0; i < 40 && !topology.EnumServers("ER.Engine/SettingsSynchronizer/").Contains(SecondSynchronizer); i++)
                Thread.Sleep(250);
        }
    }

    public class SyncTests : IClassFixture<TwoEnginesFixture>
    {
        [Fact]
        public void PhrasesChangedOnTheFirstEngineReachTheRulesOfTheSecond()
        {
            // A fresh category per run, so the phrase added below cannot meet a category left in
            // the shared phrase settings by an earlier run.
            string strCategory = "Sync " + Guid.NewGuid();
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            // The rule's condition looks in the body for the new category. Until the phrase is
            // uploaded that category has no phrases, which is why the first check must not block.
            rule.Conditions = new FilterCollection(new[] { new FilterFindContent { Categories = new ContentCategoryDescContainer(new[] { new ContentCategoryDesc(strCategory, 50, true, EnumTextSearchLocation.locationBody) }) } });
            string strId = Guid.NewGuid().ToString();
            Email mail = MailProcessingTests.Mail(strBody: "<p>A zebra crossing</p>");
            using (var first = new Caller<ISettingsStorage>("SettingsStorage", 8745))
            using (var second = new Caller<ISettingsStorage>("SettingsStorage", 8747))
            using (var unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit", 8747))
            {
                // Test rules live in the memory of the engine they are uploaded to.
                second.Service.UploadTestRules(new[] { rule }, strId);
                // Processes the same mail against the test rules uploaded under strId on the
                // second engine; true when the result holds a block action.
                Func<bool> blocks = () => unit.Service.ProcessTestItem(mail, strId, false).Actions.OfType<MailActionBlock>().Any();
                // bAfter starts false, so if the loop never sees a block, the final assert fails.
                bool bBefore, bAfter = false;
                try
                {
                    // Baseline taken before the phrases change; without it, a later true would not
                    // show that synchronization caused the block.
                    bBefore = blocks();
                    // Reads the whole phrase settings from the first engine, appends one container
                    // and writes it all back, so existing phrases are kept.
                    PhrasesSettings phrases = first.Service.DownloadPhrases("");
                    phrases.Phrases.Add(new PhrasesContainer(strCategory, new[] { new Phrase("zebra", EnumPhraseType.phraseExact, 60) }));
                    first.Service.UploadPhrases("", phrases);
                    // Polls up to 40 times at 250 ms. The assignment inside the condition keeps
                    // the last result in bAfter and stops at the first block seen on the second
                    // engine.
                    for (int i = 0; i < 40 && !(bAfter = blocks()); i++)
                        Thread.Sleep(250);
                }
                finally
                {
                    // Runs even when a call throws, so the test rules do not stay in the second
                    // engine's memory.
                    second.Service.DeleteTestRules(strId);
                }

                // The asserts come after the finally block, so a failing assert cannot skip
                // DeleteTestRules.
                Assert.False(bBefore);
                Assert.True(bAfter);
            }
        }

        [Fact]
        public void TheSynchronizerHandsOutOnlySettingsNewerThanTheCallers()
        {
            // A unique tenant per run keeps this test's rules file apart; the finally block
            // deletes its folder.
            string strTenant = "sync-test-" + Guid.NewGuid();
            try
            {
                var loader = new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", strTenant);
                // Stores the rules straight to disk under the tenant, then reads the stamp back.
                // The checks below then use the value the loader persisted rather than the
                // in-memory DateTime.Now.
                loader.Store(new RulesSettings { Rules = new[] { new RuleDesc("Stamped", true) }, TimeStamp = DateTime.Now });
                DateTime stamp = loader.Load().TimeStamp;

                using (var synchronizer = new CEngineCallerSettingsSynchronizer("net.tcp://127.0.0.1:8746/ER.Engine/SettingsSynchronizer/"))
                {
                    // Asking with a time one second before the stamp returns the stored rules;
                    // asking with the stamp itself returns null. So only strictly newer settings
                    // are handed out.
                    Assert.Equal("Stamped", synchronizer.Service.DownloadRules(strTenant, stamp.AddSeconds(-1)).Rules.Single().Name);
                    Assert.Null(synchronizer.Service.DownloadRules(strTenant, stamp));
                }
            }
            finally
            {
                // Removes the tenant folder and everything the loader wrote into it.
                Directory.Delete(Path.Combine(CSettingsRootFolderPath.Value, strTenant), true);
            }
        }
    }
}
