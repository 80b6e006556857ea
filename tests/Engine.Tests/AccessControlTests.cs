/*
 * Runs an engine copy that demands a user name and password, then writes the default tenant's
 * RulesSecurity.xml with one role whose single member is "operator". Each test calls the settings
 * storage's Echo with credentials. The right user gets the version back. A wrong password, an
 * unknown user, or security switched off gets HTTP 401. The constructor saves the earlier file and
 * folder state, and Dispose puts it back.
 */
using System;
using System.IO;
using System.Net;
using ER.Engine.Common;
using ER.Engine.Settings;
using Settings.Security;
using Xunit;

namespace ER.Engine.Tests
{
    /// <summary>
    /// An engine from a copy of bin/ in External mode: its settings storage takes user names and
    /// passwords, which CustomUserValidator checks against the roles of RulesSecurity.xml.
    /// </summary>
    public class ExternalAuthFixture : EngineFixture
    {
        protected override void Start()
        {
            // HTTP on 8745 and TCP on 8746 keep clear of the engine on 8735. The copy runs
            // stand-alone, so it does not publish itself in the directory.
            StartEngine(CopyBin(8745, 8746, "External", true), 8745);
        }
    }

    public class AccessControlTests : IClassFixture<ExternalAuthFixture>, IDisposable
    {
        // A user name without a domain is checked against the default tenant's roles.
        readonly CSettingsLoaderT<SecuritySettings> m_security = new CSettingsLoaderT<SecuritySettings>("RulesSecurity.xml", "");
        /// <summary>
        /// The file m_security writes, whose earlier bytes are saved and restored around each test.
        /// </summary>
        readonly string m_strSecurityFile = Path.Combine(CSettingsRootFolderPath.Value, "default", "RulesSecurity.xml");
        readonly byte[] m_previous;
        readonly bool m_bFolderExisted;

        public AccessControlTests()
        {
            // If the folder did not exist, Dispose removes it, but only once it is empty again.
            m_bFolderExisted = Directory.Exists(Path.GetDirectoryName(m_strSecurityFile));
            m_previous = File.Exists(m_strSecurityFile) ? File.ReadAllBytes(m_strSecurityFile) : null;
        }

        public void Dispose()
        {
            if (m_previous != null)
                File.WriteAllBytes(m_strSecurityFile, m_previous);
            else
                File.Delete(m_strSecurityFile);
            if (!m_bFolderExisted && Directory.GetFileSystemEntries(Path.GetDirectoryName(m_strSecurityFile)).Length == 0)
                Directory.Delete(Path.GetDirectoryName(m_strSecurityFile));
        }

        string Echo(string strUser, string strPassword)
        {
            using (var caller = new Caller<ISettingsStorage>("SettingsStorage", 8745, new NetworkCredential(strUser, strPassword)))
                return caller.Service.Echo("7.0.0.0");
        }

        void GiveRights(bool bSecurityEnabled)
        {
            var role = new SecurityRole("Operators", "");
            role.Members.Add(new SecurityExternalUser("operator", "Pa55word"));
            var security = new SecuritySettings { SecurityEnabled = bSecurityEnabled };
            security.Roles.Add(role);
            m_security.Store(security);
        }

        [Fact]
        public void OnlyAUserOfARoleGetsIn()
        {
            GiveRights(true);

            Assert.Equal("7.0.0.0", Echo("operator", "Pa55word"));
            // The refusal surfaces as a WebException whose message carries the 401 status.
            Assert.Contains("401", Assert.Throws<WebException>(() => Echo("operator", "wrong")).Message);
            Assert.Contains("401", Assert.Throws<WebException>(() => Echo("intruder", "Pa55word")).Message);
        }

        [Fact]
        public void WithAccessRightsOffNoUserGetsIn()
        {
            GiveRights(false);

            // The member and password are correct, but with SecurityEnabled false nobody is
            // admitted.
            Assert.Contains("401", Assert.Throws<WebException>(() => Echo("operator", "Pa55word")).Message);
        }
    }
}
