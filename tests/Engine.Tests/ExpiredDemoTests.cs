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
    /// The engine started on a demo whose 30 days ran out: a tenant's rules file 40 days old.
    /// </summary>
    public class ExpiredDemoFixture : EngineFixture, IDisposable
    {
        static readonly string s_strTenant = "expired-demo-" + Guid.NewGuid();

        protected override void Prepare()
        {
            new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", s_strTenant).Store(new RulesSettings());
            File.SetLastWriteTimeUtc(Path.Combine(CSettingsRootFolderPath.Value, s_strTenant, "ExchangeRules.3.xml"), DateTime.UtcNow.AddDays(-40));
        }

        public new void Dispose()
        {
            base.Dispose();
            Directory.Delete(Path.Combine(CSettingsRootFolderPath.Value, s_strTenant), true);
        }
    }

    public class ExpiredDemoTests : IClassFixture<ExpiredDemoFixture>
    {
        [Fact]
        public void AnExpiredDemoRunsNoRule()
        {
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            string strId = Guid.NewGuid().ToString();
            using (var storage = new Caller<ISettingsStorage>("SettingsStorage"))
            using (var unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit"))
            using (var viewer = new Caller<ISettingsStorageViewer>("SettingsStorageViewer"))
            {
                storage.Service.UploadTestRules(new[] { rule }, strId);
                Email mail = MailProcessingTests.Mail();

                Assert.True(viewer.Service.GetLicensingInfo().DemoExpired);
                Assert.Empty(unit.Service.ProcessTestItem(mail, strId, true).Actions.OfType<MailActionBlock>());
                storage.Service.DeleteTestRules(strId);
            }
        }
    }
}
