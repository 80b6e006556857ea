/*
 * Tests installer custom actions against a session whose log goes to a StringWriter. The actions
 * covered move an older agent's config file into Agent.xml, convert an old rules file under the
 * settings root, and open links through xdg-open. Each test instance gets its own temp folder and
 * tenant folder name. Dispose removes both, deletes Agent.xml, and removes the Config folder only
 * when this instance created it and it is empty. Agent.xml lives in the shared common application
 * data folder, so every test here writes and deletes the same file.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml;
using Agent;
using C2Common;
using Microsoft.Deployment.WindowsInstaller;
using Settings;
using Xunit;

namespace ExchangeRulesCA.Tests
{
    public class CustomActionsTests : IDisposable
    {
        /// <summary>
        /// Settings root under common application data. Tenant folders and the Config folder both
        /// sit beneath it, and the rules rewrite action scans it.
        /// </summary>
        static readonly string s_strRoot = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "CalneLia Exchange Rules");
        static readonly string s_strConfigDir = Path.Combine(s_strRoot, "Config");
        static readonly string s_strAgentXml = Path.Combine(s_strConfigDir, "Agent.xml");

        readonly string m_strTemp = Path.Combine(Path.GetTempPath(), "ca-test-" + Guid.NewGuid());
        readonly string m_strTenant = Path.Combine(s_strRoot, "ca-test-" + Guid.NewGuid());
        /// <summary>
        /// Captured when the instance is built, so Dispose can tell whether the Config folder
        /// existed before this test ran.
        /// </summary>
        readonly bool m_bConfigDirExisted = Directory.Exists(s_strConfigDir);
        readonly StringWriter m_log = new StringWriter();
        /// <summary>
        /// Built over m_log, so tests can assert on the text the custom actions log.
        /// </summary>
        readonly Session m_session;

        public CustomActionsTests()
        {
            Directory.CreateDirectory(m_strTemp);
            m_session = new Session(m_log);
        }

        public void Dispose()
        {
            Directory.Delete(m_strTemp, true);
            if (Directory.Exists(m_strTenant))
                Directory.Delete(m_strTenant, true);
            // File.Delete does not throw for a missing file, so tests that write no Agent.xml
            // still dispose cleanly.
            File.Delete(s_strAgentXml);
            // Deletes Config only if it did not exist before and nothing is left in it, so files
            // placed there by anything else survive.
            if (!m_bConfigDirExisted && Directory.Exists(s_strConfigDir) && Directory.GetFileSystemEntries(s_strConfigDir).Length == 0)
                Directory.Delete(s_strConfigDir);
        }

        /// <summary>
        /// Lays out an older installation in the temp folder: an empty agent dll beside a .config
        /// holding four applicationSettings values. It then points OLDINSTALLATIONPATH at that
        /// folder. UseLocalServices is inserted as given, so a test can pass a value that does not
        /// parse as a bool.
        /// </summary>
        void WriteOldAgent(string strUseLocalServices)
        {
            File.WriteAllText(Path.Combine(m_strTemp, "CalneLia.ER.Agent.dll"), string.Empty);
            File.WriteAllText(Path.Combine(m_strTemp, "CalneLia.ER.Agent.dll.config"),
                "<configuration><configSections><sectionGroup name='applicationSettings' type='System.Configuration.ApplicationSettingsGroup, System'>" +
                "<section name='Agent.Properties.Settings' type='System.Configuration.ClientSettingsSection, System' /></sectionGroup></configSections>" +
                "<applicationSettings><Agent.Properties.Settings>" +
                "<setting name='UseLocalServices' serializeAs='String'><value>" + strUseLocalServices + "</value></setting>" +
                "<setting name='AddressEngineLocal' serializeAs='String'><value>http://127.0.0.1:8735/ER.Engine/</value></setting>" +
                "<setting name='ProcessingTimeoutMs' serializeAs='String'><value>120000</value></setting>" +
                "<setting name='MaxLogsCount' serializeAs='String'><value>35</value></setting>" +
                "</Agent.Properties.Settings></applicationSettings></configuration>");
            // Without this property the session names no old installation; the
            // SkipRemainingActions test relies on leaving it unset.
            m_session["OLDINSTALLATIONPATH"] = m_strTemp;
        }

        [Fact]
        public void RewriteAppConfigCarriesTheOldAgentSettingsIntoAgentXml()
        {
            WriteOldAgent("True");

            Assert.Equal(ActionResult.Success, CustomActions.RewriteAppConfig(m_session));

            // Reads Agent.xml back and checks that each value from WriteOldAgent came across with
            // its type: "True" as a bool, 120000 as a long, 35 as an int.
            Config config = new SettingsLoaderT<Config>().Load(s_strAgentXml, true);
            Assert.True(config.UseLocalServices);
            Assert.Equal("http://127.0.0.1:8735/ER.Engine/", config.AddressEngineLocal);
            Assert.Equal(120000L, config.ProcessingTimeoutMs);
            Assert.Equal(35, config.MaxLogsCount);
        }

        [Fact]
        public void RewriteAppConfigWithABoolThatDoesNotParseIsNotExecutedAndWritesNothing()
        {
            // "yes" is not a bool value, so the action must report NotExecuted and write no
            // Agent.xml at all.
            WriteOldAgent("yes");

            Assert.Equal(ActionResult.NotExecuted, CustomActions.RewriteAppConfig(m_session));
            Assert.False(File.Exists(s_strAgentXml));
        }

        [Fact]
        public void RewriteAppConfigWithoutAnOldInstallationSkipsTheRemainingActions()
        {
            // The session here has no OLDINSTALLATIONPATH, which the action answers with
            // SkipRemainingActions rather than failure.
            Assert.Equal(ActionResult.SkipRemainingActions, CustomActions.RewriteAppConfig(m_session));
        }

        [Fact]
        public void RewriteRulesSettingsConvertsOldRulesUnderTheSettingsRoot()
        {
            Directory.CreateDirectory(m_strTenant);
            // A legacy rewrite action. Its runtime type is passed below as a known type so
            // DataContractSerializer can write it inside the rule.
            var action = new Legacy.Actions.ActionSenderAddressRewrite { UseDefaultAddress = true, DefaultAddress = "info@example.com", Addresses = new Legacy.Actions.RewriteAddresses() };
            var rule = new RuleDesc("Old rule", true);
            rule.Actions.Add(action);
            // Writes the old-format file, ExchangeRules.2.xml, into a tenant folder directly under
            // the settings root.
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(m_strTenant, "ExchangeRules.2.xml")))
                new DataContractSerializer(typeof(RulesSettings), new[] { action.GetType() }).WriteObject(writer, new RulesSettings(new[] { rule }, new CategoryList()));

            // The action is expected to find the tenant under the root, write ExchangeRules.3.xml
            // with the legacy action converted to ActionSenderAddressRewrite2, and log its
            // progress as ActionData lines.
            Assert.Equal(ActionResult.Success, CRewriteSettings.RewriteRulesSettings(m_session));

            Assert.Contains("ActionData: Updating rules...", m_log.ToString());
            Assert.Contains("ActionSenderAddressRewrite2", File.ReadAllText(Path.Combine(m_strTenant, "ExchangeRules.3.xml")));
        }

        [Fact]
        public void UninstallHyperLinkNavigatorHandsTheUrlToXdgOpen()
        {
            string strOpened = Path.Combine(m_strTemp, "opened.txt");
            string strOpener = Path.Combine(m_strTemp, "xdg-open");
            // A shell script named xdg-open that writes its first argument to opened.txt. The
            // quoted $1 keeps the URL, with its ? and &, as one argument.
            File.WriteAllText(strOpener, "#!/bin/sh\necho \"$1\" > '" + strOpened + "'\n");
            // The script must be executable before the action runs it, hence the wait for chmod to
            // exit.
            System.Diagnostics.Process.Start("chmod", "+x '" + strOpener + "'").WaitForExit();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // Puts the temp folder first on the colon-separated PATH, so the action finds this
            // script before any other xdg-open.
            Environment.SetEnvironmentVariable("PATH", m_strTemp + ":" + strPath);
            m_session["UNINSTALLURL"] = "https://www.example.com/uninstall?product=ER&v=3";
            try
            {
                Assert.Equal(ActionResult.Success, CustomActions.UninstallHyperLinkNavigator(m_session));
            }
            finally
            {
                // Restores PATH in finally, so later tests in the process do not find the fake
                // opener.
                Environment.SetEnvironmentVariable("PATH", strPath);
            }

            // The opener can run after the action returns, so this polls up to 50 times at 100 ms,
            // about 5 seconds, for its output.
            for (int i = 0; i < 50 && !File.Exists(strOpened); i++)
                Thread.Sleep(100);
            // echo adds the trailing newline.
            Assert.Equal("https://www.example.com/uninstall?product=ER&v=3\n", File.ReadAllText(strOpened));
        }

        [Fact]
        public void HelplHyperLinkNavigatorWithoutAUrlIsNotExecuted()
        {
            // The session has no URL property set for help, so the action reports NotExecuted.
            Assert.Equal(ActionResult.NotExecuted, CustomActions.HelplHyperLinkNavigator(m_session));
        }
    }
}
