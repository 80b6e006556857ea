/*
 * Checks that an engine started on an expired demo runs no rule, both right after starting and
 * after a rules change and a restart. DemoFixture's Prepare stores an empty rules file for its own
 * tenant and sets the file's last write time back by DemoAgeDays. ExpiredDemoFixture uses 40 days,
 * beyond the 30-day demo, and adds a Restart. The test asserts the expired state, adds a blocking
 * rule to the tenant through storage, restarts the engine and asserts the same state again.
 */
using System;
using System.IO;
using System.Linq;
using ER.Engine.Common;
using ER.Engine.Settings;
using Settings;
using Settings.Actions;
using Xunit;

namespace ER.Engine.Tests
{
    /// <summary>
    /// The engine on a demo that started DemoAgeDays ago: a tenant's rules file that old.
    /// </summary>
    public abstract class DemoFixture : EngineFixture, IDisposable
    {
        public readonly string Tenant = "demo-" + Guid.NewGuid();

        protected abstract int DemoAgeDays { get; }

        protected override void Prepare()
        {
            // Store writes the tenant's rules file, which the next line then backdates.
            new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", Tenant).Store(new RulesSettings());
            // The time is set in UTC, DemoAgeDays before now; for example, 40 gives a write time
            // 40 days in the past.
            File.SetLastWriteTimeUtc(Path.Combine(CSettingsRootFolderPath.Value, Tenant, "ExchangeRules.3.xml"), DateTime.UtcNow.AddDays(-DemoAgeDays));
        }

        public new void Dispose()
        {
            // Base disposal runs first; after that the tenant folder created in Prepare is
            // removed.
            base.Dispose();
            Directory.Delete(Path.Combine(CSettingsRootFolderPath.Value, Tenant), true);
        }
    }

    /// <summary>
    /// The engine started on a demo whose 30 days ran out.
    /// </summary>
    public class ExpiredDemoFixture : DemoFixture
    {
        protected override int DemoAgeDays
        {
            get { return 40; }
        }

        public void Restart()
        {
            // The engine is stopped before it is started again.
            Stop();
            Start();
        }
    }

    public class ExpiredDemoTests : IClassFixture<ExpiredDemoFixture>
    {
        readonly ExpiredDemoFixture m_fixture;

        public ExpiredDemoTests(ExpiredDemoFixture fixture)
        {
            m_fixture = fixture;
        }

        [Fact]
        public void AnExpiredDemoRunsNoRule_AlsoAfterARulesChangeAndARestart()
        {
            AssertTheDemoIsExpiredAndRunsNoRule();
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            // Adding a rule changes the tenant's rules file before the restart, so the second
            // check covers a rules change as well as a fresh start.
            using (var storage = new Caller<ISettingsStorage>("SettingsStorage"))
                storage.Service.AddRule(m_fixture.Tenant, rule);

            m_fixture.Restart();

            AssertTheDemoIsExpiredAndRunsNoRule();
        }

        static void AssertTheDemoIsExpiredAndRunsNoRule()
        {
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            string strId = Guid.NewGuid().ToString();
            using (var storage = new Caller<ISettingsStorage>("SettingsStorage"))
            using (var unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit"))
            using (var viewer = new Caller<ISettingsStorageViewer>("SettingsStorageViewer"))
            {
                // These test rules use their own GUID, so the check does not depend on the
                // tenant's rules, and they are deleted at the end.
                storage.Service.UploadTestRules(new[] { rule }, strId);
                Email mail = MailProcessingTests.Mail();

                Assert.True(viewer.Service.GetLicensingInfo().DemoExpired);
                // The rule has only a block action and sets no conditions, so an empty set of
                // block actions shows that no rule ran.
                Assert.Empty(unit.Service.ProcessTestItem(mail, strId, true).Actions.OfType<MailActionBlock>());
                storage.Service.DeleteTestRules(strId);
            }
        }
    }
}
