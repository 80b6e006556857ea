/*
 * Exercises the settings storage service end to end. Each test stores settings or rules for a
 * tenant name unique to its test instance, reads them back through the service and, where it
 * matters, checks the files under the settings root directly. All tests in the class share the
 * EngineFixture class fixture, but each instance opens its own storage connection; Dispose closes
 * it and removes the tenant's folder. The remaining tests cover the viewer's licensing report, the
 * zip output of the compressor and how service faults carry their messages to the client.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.ServiceModel;
using System.Text;
using C2Common;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Settings;
using Settings;
using Settings.Actions;
using Settings.Advanced;
using Settings.Agent;
using Settings.Phrases;
using Settings.Security;
using Xunit;

namespace ER.Engine.Tests
{
    public class EngineServiceTests : IClassFixture<EngineFixture>, IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so every test gets its own GUID-based
        /// tenant and never shares a tenant folder with another.
        /// </summary>
        readonly string m_strTenant = "engine-test-" + Guid.NewGuid();
        readonly Caller<ISettingsStorage> m_storage = new Caller<ISettingsStorage>("SettingsStorage");

        public void Dispose()
        {
            // The connection is closed first, then the tenant folder is deleted recursively. The
            // existence check is needed because not every test writes tenant data.
            m_storage.Dispose();
            string strFolder = Path.Combine(CSettingsRootFolderPath.Value, m_strTenant);
            if (Directory.Exists(strFolder))
                Directory.Delete(strFolder, true);
        }

        [Fact]
        public void RootSettingsAreStoredInTheirFilesAndServedBack()
        {
            var advanced = new AdvancedSettings { NotificationSenderAddress = "engine@example.com", SplitMessages = true };
            // The tenant list names only this test's tenant, which is why GetTenantNames below is
            // expected to return exactly that one name.
            advanced.Tenants = new TenantsCollection(new[] { new Tenant(m_strTenant, "department", "Sales", C2Common.AD.EnumComparsionType.Equals) });
            var phrases = new PhrasesSettings();
            phrases.Phrases.Add(new PhrasesContainer("Offensive"));
            var agent = new TransportAgentSettings { MaxLogsCount = 7 };

            // Advanced and transport agent settings are uploaded without a tenant; only the
            // phrases are stored under the test tenant.
            m_storage.Service.UploadAdvancedSettings(advanced);
            m_storage.Service.UploadPhrases(m_strTenant, phrases);
            m_storage.Service.UploadTransportAgentSettings(agent);

            Assert.Equal("engine@example.com", m_storage.Service.DownloadAdvancedSettings().NotificationSenderAddress);
            Assert.Equal("Offensive", m_storage.Service.DownloadPhrases(m_strTenant).Phrases.Single().Name);
            Assert.Equal(7, m_storage.Service.DownloadTransportAgentSettings().MaxLogsCount);
            // Reading AdvancedSettings.xml directly, rather than through the service, shows that
            // the upload actually landed in that file.
            Assert.True(new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").Load().SplitMessages);
            Assert.Equal(new[] { m_strTenant }, new Caller<ISettingsStorageViewer>("SettingsStorageViewer").Service.GetTenantNames());
            // The organization ID the service reports must equal the one in the locally loaded
            // network configuration.
            Assert.Equal(CNetworkConfigLoader.Load().OrganizationGuid, m_storage.Service.GetOrganizationId());
        }

        [Fact]
        public void RulesAreAddedEditedDeletedAndSynchronizedPerTenant()
        {
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            m_storage.Service.AddRule(m_strTenant, rule);
            rule.Name = "Block all";
            m_storage.Service.EditRule(m_strTenant, rule);
            var second = new RuleDesc("Second", false);

            // The snapshot carries both rule IDs and the new rule. The download below expects the
            // edited rule first and the added one second.
            SyncRulesResult result = m_storage.Service.UploadChanges(m_strTenant, new ItemsSnapshotT<RuleDesc>(new[] { rule.ID, second.ID }, new string[0], new[] { second }, new RuleDesc[0]));

            Assert.NotNull(result);
            Assert.Equal(new[] { "Block all", "Second" }, m_storage.Service.DownloadRules(m_strTenant).Select(r => r.Name));
            m_storage.Service.DeleteRule(m_strTenant, second.ID);
            // After the second rule is deleted, the tenant's rules file, read directly, must hold
            // only the edited rule under its new name.
            Assert.Equal("Block all", new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", m_strTenant).Load().Rules.Single().Name);
        }

        [Fact]
        public void SecurityCategoriesAndTestRulesAreKept()
        {
            SecurityRole role = SecurityRolesPredefined.GetPredefinedRolesPRO().First();
            // The trailing true is the flag that SecurityEnabled is then asserted to report for
            // this tenant.
            m_storage.Service.UploadRulesSecuritySettings(m_strTenant, new ItemsSnapshotT<SecurityRole>(new[] { role.ID }, new string[0], new[] { role }, new SecurityRole[0]), true);
            var category = new Category("Signatures", 0, Guid.NewGuid().ToString());
            m_storage.Service.UploadCategories(new ItemsSnapshotT<Category>(new[] { category.ID }, new string[0], new[] { category }, new Category[0]), m_strTenant);
            string strTestId = Guid.NewGuid().ToString();
            // Test rules are stored under the test settings root, in a folder named by the test
            // ID, using the same file name as tenant rules.
            string strTestFile = Path.Combine(TestSettingsRootFolderPath.Value, strTestId, "ExchangeRules.3.xml");

            m_storage.Service.UploadTestRules(new[] { new RuleDesc("Test", true) }, strTestId);
            // The file's existence is captured before deletion so that both states can be asserted
            // afterwards.
            bool bTestRulesStored = File.Exists(strTestFile);
            m_storage.Service.DeleteTestRules(strTestId);

            Assert.True(m_storage.Service.SecurityEnabled(m_strTenant));
            Assert.Equal(role.ID, m_storage.Service.DownloadRulesSecuritySettings(m_strTenant).Roles.Single().ID);
            Assert.Contains(m_storage.Service.DownloadCategories(m_strTenant), c => c.ID == category.ID);
            Assert.True(bTestRulesStored);
            Assert.False(File.Exists(strTestFile));
        }

        [Fact]
        public void TheViewerReportsTheDemoLicence()
        {
            LicensingInfo info = new Caller<ISettingsStorageViewer>("SettingsStorageViewer").Service.GetLicensingInfo();

            Assert.True(info.DemoVersion);
            // A demo licence reports no seats and between 0 and 30 days left.
            Assert.Equal(0, info.TotalSeatsCount);
            Assert.InRange(info.DemoDaysLeft, 0, 30);
        }

        [Fact]
        public void TheCompressorZipsWhatTheAgentSends()
        {
            // The returned bytes must open as a zip holding exactly one entry whose text is the
            // input.
            byte[] zip = new Caller<IFileCompressor>("FileCompressor").Service.CompressData(Encoding.UTF8.GetBytes("attachment body"));

            using (var archive = new ZipArchive(new MemoryStream(zip)))
            using (var reader = new StreamReader(archive.Entries.Single().Open()))
                Assert.Equal("attachment body", reader.ReadToEnd());
        }

        [Fact]
        public void TheEnginesFaultsReachItsClientsWithTheirMessages()
        {
            // An empty test ID is rejected, and the text of the fault message arrives at the
            // client.
            Assert.StartsWith("The value must not be empty.", Assert.ThrowsAny<FaultException>(() => m_storage.Service.UploadTestRules(new RuleDesc[0], "")).Message);
            // Compressing a path that does not exist must fault with a message beginning with the
            // given text.
            Assert.StartsWith("Failure to create temporary file", Assert.ThrowsAny<FaultException>(() => new Caller<IFileCompressor>("FileCompressor").Service.CompressFile("/nonexistent/missing.txt")).Message);
        }
    }
}
