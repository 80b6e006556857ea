/*
 * Runs the tenants configurator's dialogs and the SDK client against a running engine and checks
 * listing, editing, saving, a failed download and the client's calls. A static constructor copies
 * both programs' shipped client endpoints into the process configuration once. Each test instance
 * then writes the shipped configurator XML into the machine-wide config folder and starts a
 * watchdog over message boxes. Tests seed the engine through the settings-storage caller with
 * tenant names carrying a per-instance prefix. Dispose restores or removes the config file and
 * folder, deletes only folders with that prefix, and asserts that the watchdog's list is empty.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Configuration.Internal;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceModel.Configuration;
using System.Windows.Forms;
using C2Common.AD;
using ER.Engine.Common;
using ER.Engine.Settings;
using ER.Engine.Tests;
using Settings;
using Settings.Advanced;
using TenantsConfigurator;
using Xunit;
using static FormsTesting.CFormsDriver;

namespace TenantsConfigurator.Tests
{
    /// <summary>
    /// The configurator's and the SDK client's jobs against the engine run as the README starts
    /// it, with the client endpoints of their shipped configs and Tenants.Configurator.xml where
    /// the configurator reads it.
    /// </summary>
    public class TenantsConfiguratorTests : IClassFixture<EngineFixture>, IDisposable
    {
        /// <summary>
        /// Folder of the test assembly, where the shipped program configs and the shipped
        /// Tenants.Configurator.xml are read from.
        /// </summary>
        static readonly string s_strBin = Path.GetDirectoryName(typeof(TenantsConfiguratorTests).Assembly.Location);
        /// <summary>
        /// The file lives in a machine-wide folder, so the fields below snapshot its state before
        /// any test changes it.
        /// </summary>
        static readonly string s_strConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Exchange Rules", "Config");
        static readonly string s_strConfigFile = Path.Combine(s_strConfigFolder, "Tenants.Configurator.xml");
        /// <summary>
        /// Eight hex characters of a new GUID, e.g. "tc-test-1a2b3c4d-", so this instance's tenants
        /// and settings folders don't collide with other runs.
        /// </summary>
        readonly string m_strPrefix = "tc-test-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "-";
        /// <summary>
        /// Field initializers run before the constructor body overwrites the file, so these capture
        /// the state Dispose must restore; a null text means no file existed.
        /// </summary>
        readonly bool m_bConfigFolderExisted = Directory.Exists(s_strConfigFolder);
        readonly string m_strConfigBefore = File.Exists(s_strConfigFile) ? File.ReadAllText(s_strConfigFile) : null;
        /// <summary>
        /// Seeds tenants and rules in the engine directly, without going through the dialog;
        /// disposed in Dispose.
        /// </summary>
        readonly Caller<ISettingsStorage> m_storage = new Caller<ISettingsStorage>("SettingsStorage");
        /// <summary>
        /// Handed to the watchdog; Dispose asserts it is empty once cleanup is done.
        /// </summary>
        readonly List<string> m_unanswered = new List<string>();
        readonly Timer m_watchdog;

        /// <summary>
        /// Runs once per process, although xUnit creates a new instance for each test.
        /// </summary>
        static TenantsConfiguratorTests()
        {
            AddClientEndpoints("Tenants.Configurator.exe");
            AddClientEndpoints("ER.SDK.Example.exe");
        }

        public TenantsConfiguratorTests()
        {
            // Each test starts from the shipped config, even after a test such as
            // OkAfterAFailedDownloadUploadsNothing rewrote it.
            WriteConfig(File.ReadAllText(Path.Combine(s_strBin, "Tenants.Configurator.xml")));
            m_watchdog = CloseUnansweredBoxes(m_unanswered);
        }

        public void Dispose()
        {
            m_watchdog.Dispose();
            m_storage.Dispose();
            if (m_strConfigBefore != null)
                File.WriteAllText(s_strConfigFile, m_strConfigBefore);
            else
                File.Delete(s_strConfigFile);
            // Directory.Delete without recursion throws if anything else is left in the folder.
            if (!m_bConfigFolderExisted)
                Directory.Delete(s_strConfigFolder);
            // Removes, recursively, only the folders under the settings root whose names start
            // with this instance's prefix.
            foreach (string strFolder in Directory.GetDirectories(CSettingsRootFolderPath.Value, m_strPrefix + "*"))
                Directory.Delete(strFolder, true);
            // The assertion comes last, so restoring the config and deleting folders still happen
            // when it fails.
            Assert.Empty(m_unanswered);
        }

        /// <summary>
        /// The test runner reads no test config, so the programs' client endpoints are added to
        /// the configuration in memory.
        /// </summary>
        static void AddClientEndpoints(string strProgram)
        {
            // Finds ConfigurationManager's private static config system by field type rather than
            // name, then reads its non-public Configuration property to reach the live
            // configuration object, so endpoints added below can be found later by name.
            object system = typeof(ConfigurationManager).GetFields(BindingFlags.NonPublic | BindingFlags.Static).First(x => x.FieldType == typeof(IInternalConfigSystem)).GetValue(null);
            var configuration = (System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            var client = (ClientSection)configuration.GetSection("system.serviceModel/client");
            // OpenExeConfiguration with a program path opens that program's .config file beside it
            // in the test bin folder.
            var shipped = ServiceModelSectionGroup.GetSectionGroup(ConfigurationManager.OpenExeConfiguration(Path.Combine(s_strBin, strProgram)));
            // Only the name, contract, binding and address are copied; other endpoint attributes
            // are left out.
            foreach (ChannelEndpointElement endpoint in shipped.Client.Endpoints)
                client.Endpoints.Add(new ChannelEndpointElement { Name = endpoint.Name, Contract = endpoint.Contract, Binding = endpoint.Binding, Address = endpoint.Address });
        }

        static void WriteConfig(string strXml)
        {
            // CreateDirectory does nothing if the folder exists and creates missing parents
            // otherwise.
            Directory.CreateDirectory(s_strConfigFolder);
            File.WriteAllText(s_strConfigFile, strXml);
        }

        Tenant NewTenant(string strName, string strProperty, string strValue)
        {
            // Every tenant made here gets the instance prefix and the Equals comparison.
            return new Tenant(m_strPrefix + strName, strProperty, strValue, EnumComparsionType.Equals);
        }

        void UploadTenants(params Tenant[] tenants)
        {
            // The sender address and MaxLogsCount are fixed values that
            // AddEditRemoveThenOkReplacesOnlyTheTenants checks are still stored after the
            // configurator saves.
            m_storage.Service.UploadAdvancedSettings(new AdvancedSettings { NotificationSenderAddress = "tenants@example.com", MaxLogsCount = 7, Tenants = new TenantsCollection(tenants) });
        }

        static ListView List(CDlgMain main) => Get<ListView>(main, "m_wndList");

        /// <summary>
        /// Returns only once the caller's condition holds and the status label is hidden.
        /// </summary>
        static CDlgMain OpenMain(Func<CDlgMain, bool> loaded)
        {
            var main = new CDlgMain();
            main.Show();
            WaitUntil(() => loaded(main) && !Get<Label>(main, "m_wndLabelStatus").Visible);
            return main;
        }

        /// <summary>
        /// iComparison is the comparison combo's index: index 1 gives Contains (see
        /// TenantDialogTakesAnEmptyNameAsEntered) and index 0 gives Equals (see the stored Support
        /// tenant).
        /// </summary>
        static void FillTenant(Form dialog, string strName, string strProperty, int iComparison, string strValue)
        {
            Get<TextBox>(dialog, "m_wndName").Text = strName;
            Get<ComboBox>(dialog, "m_wndPropertiesCombo").Text = strProperty;
            Get<ComboBox>(dialog, "m_wndComboComparisonType").SelectedIndex = iComparison;
            Get<TextBox>(dialog, "m_wndValue").Text = strValue;
            Get<Button>(dialog, "m_wndButtonOK").PerformClick();
        }

        [Fact]
        public void ConnectsToTheLocalEngineTheConfigNames()
        {
            // Echo returns its argument, so a match shows a full round trip through the endpoint
            // read from the configuration.
            Assert.Equal("7.0.0.0", new CEngineCallerSettingsStorageEx().Service.Echo("7.0.0.0"));
        }

        [Fact]
        public void ListsTheEngineTenants()
        {
            UploadTenants(NewTenant("Sales", "department", "Sales"), NewTenant("Legal", "company", "Legal"));

            using (CDlgMain main = OpenMain(m => List(m).Items.Count == 2))
            {
                // Each row joins its subitems as name, property and value. Rows keep the upload
                // order, and the first row is selected.
                Assert.Equal(new[] { m_strPrefix + "Sales department Sales", m_strPrefix + "Legal company Legal" },
                    List(main).Items.Cast<ListViewItem>().Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
                Assert.True(List(main).Items[0].Selected);
            }
        }

        [Fact]
        public void OkWaitsForTheDownload()
        {
            UploadTenants(NewTenant("Sales", "department", "Sales"));
            // OpenMain is not used here, because it would wait for the load and the disabled state
            // right after Show could not be checked.
            using (var main = new CDlgMain())
            {
                main.Show();
                Assert.False(Get<Button>(main, "m_wndOK").Enabled);

                WaitUntil(() => Get<Button>(main, "m_wndOK").Enabled);
                Assert.Single(List(main).Items);
            }
        }

        [Fact]
        public void AddEditRemoveThenOkReplacesOnlyTheTenants()
        {
            UploadTenants(NewTenant("Sales", "department", "Sales"), NewTenant("Legal", "company", "Legal"));
            using (CDlgMain main = OpenMain(m => List(m).Items.Count == 2))
            {
                // Row 0, Sales, is selected after the load, so the edit turns it into "Sales EU",
                // company, Contains. Row 1, Legal, is then removed, and Support is added.
                Answer("CDlgEditTenant", d => FillTenant(d, m_strPrefix + "Sales EU", "company", 1, "Sales"), () => Call(main, "m_wndButtonEdit_Click", null, EventArgs.Empty));
                List(main).Items[1].Selected = true;
                Get<Button>(main, "m_wndButtonRemove").PerformClick();
                Answer("CDlgEditTenant", d => FillTenant(d, m_strPrefix + "Support", "mail", 0, "support@example.com"), () => Call(main, "m_wndButtonAdd_Click", null, EventArgs.Empty));

                Call(main, "m_wndOK_Click", null, EventArgs.Empty);
                WaitUntil(() => !main.Visible);
            }

            // Reads AdvancedSettings.xml straight from the settings folder, not through the
            // dialog. Legal must be gone, Sales edited in place, Support appended, and the
            // non-tenant fields unchanged.
            AdvancedSettings stored = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").Load();
            // The prefix is stripped so the expected strings don't depend on this instance's GUID.
            Assert.Equal(new[] { "Sales EU company Contains Sales", "Support mail Equals support@example.com" },
                stored.Tenants.Select(t => string.Join(" ", t.Name.Substring(m_strPrefix.Length), t.LdapPropertyName, t.ComparisonType, t.PropertyValue)));
            Assert.Equal("tenants@example.com", stored.NotificationSenderAddress);
            Assert.Equal(7, stored.MaxLogsCount);
        }

        [Fact]
        public void OkAfterAFailedDownloadUploadsNothing()
        {
            UploadTenants(NewTenant("Sales", "department", "Sales"));
            // The changed address makes the dialog's download fail. The error box it shows is
            // answered at the next Answer call, and OpenMain waits only for the status label.
            WriteConfig(File.ReadAllText(Path.Combine(s_strBin, "Tenants.Configurator.xml")).Replace(":8735/", ":9/"));
            // Snapshot of the stored settings, compared byte for byte at the end.
            string strStored = File.ReadAllText(Path.Combine(CSettingsRootFolderPath.Value, "AdvancedSettings.xml"));
            string strWarning = null;

            CDlgMain main = null;
            Answer("MessageBoxForm", box => box.DialogResult = DialogResult.OK, () => main = OpenMain(m => true));
            using (main)
            {
                // The working config is restored before OK, so an unchanged settings file shows
                // that OK refused to upload, not that the engine was unreachable.
                WriteConfig(File.ReadAllText(Path.Combine(s_strBin, "Tenants.Configurator.xml")));
                Answer("MessageBoxForm", box => { strWarning = MessageText(box); box.DialogResult = DialogResult.OK; }, () => Call(main, "m_wndOK_Click", null, EventArgs.Empty));

                Assert.Equal("The tenants were not downloaded from the server, so they cannot be saved.", strWarning);
                Assert.True(main.Visible);
            }

            Assert.Equal(strStored, File.ReadAllText(Path.Combine(CSettingsRootFolderPath.Value, "AdvancedSettings.xml")));
        }

        [Fact]
        public void TenantDialogTakesAnEmptyNameAsEntered()
        {
            // No name is entered, so OK must still build a Result whose name is the empty string.
            using (var dlg = new CDlgEditTenant())
            {
                Get<ComboBox>(dlg, "m_wndPropertiesCombo").Text = "mail";
                Get<ComboBox>(dlg, "m_wndComboComparisonType").SelectedIndex = 1;
                Call(dlg, "m_wndButtonOK_Click", null, EventArgs.Empty);

                Assert.Equal("", dlg.Result.Name);
                Assert.Equal("mail", dlg.Result.LdapPropertyName);
                Assert.Equal(EnumComparsionType.Contains, dlg.Result.ComparisonType);
            }
        }

        [Fact]
        public void SdkClientEchoesAndDownloadsSettingsAndRules()
        {
            UploadTenants(NewTenant("Sales", "department", "Sales"));
            // Adds one rule under the tenant's name, so DownloadRules for that name returns
            // exactly it.
            m_storage.Service.AddRule(m_strPrefix + "Sales", new RuleDesc("Disclaimer", true));

            // "SettingsStorage" is resolved against the client endpoints the static constructor
            // added.
            using (var client = new ER.SDK.SettingsStorageClient("SettingsStorage"))
            {
                Assert.Equal("2.6.0.0", client.Echo("2.6.0.0"));
                Assert.Equal(m_strPrefix + "Sales", client.DownloadAdvancedSettings().Tenants.Single().Name);
                Assert.Equal("Disclaimer", client.DownloadRules(m_strPrefix + "Sales").Single().Name);
            }
        }
    }
}
