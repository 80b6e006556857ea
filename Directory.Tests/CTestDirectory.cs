using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using C2Common;
using C2Common.AD;
using C2Common.LogFile;
using Novell.Directory.Ldap;

namespace Directory.Tests
{
    /// <summary>
    /// A unique OU in the Active Directory stand-in for one test, removed with all it holds. Starts
    /// the directory (directory/start.sh) when it doesn't answer; finds it as the code does.
    /// </summary>
    sealed class CTestDirectory : IDisposable
    {
        public const string Domain = "DC=er,DC=test";
        private readonly LdapConnection m_connection = new LdapConnection();

        public CTestDirectory()
        {
            LdapUrl server = new LdapUrl(CAdsPath.Resolve("LDAP://RootDSE"));
            try
            {
                m_connection.Connect(server.Host, server.Port);
            }
            catch (LdapException)
            {
                string strScript = Path.Combine(Path.GetDirectoryName(typeof(CTestDirectory).Assembly.Location), "..", "directory", "start.sh");
                Process.Start(new ProcessStartInfo("bash", strScript) { UseShellExecute = false }).WaitForExit();
                m_connection.Connect(server.Host, server.Port);
            }
            m_connection.Bind(null, null);
            Name = "Test-" + Guid.NewGuid().ToString("N");
            OuDn = Add("OU=" + Name, Domain, "organizationalUnit");
        }

        /// <summary>
        /// The OU's name, unique: it also makes the test's mail addresses unique.
        /// </summary>
        public string Name { get; private set; }

        public string OuDn { get; private set; }

        /// <summary>
        /// Adds an object under the parent (the test's OU when null); attributes come as name/value
        /// pairs, a byte[] value binary. Returns its DN.
        /// </summary>
        public string Add(string strRdn, string strParentDn, string strClass, params object[] attributes)
        {
            string strDn = strRdn + "," + (strParentDn ?? OuDn);
            LdapAttributeSet set = new LdapAttributeSet();
            set.Add(new LdapAttribute("objectClass", strClass));
            for (int i = 0; i < attributes.Length; i += 2)
            {
                string strName = (string)attributes[i];
                LdapAttribute attribute = set.getAttribute(strName);
                if (attribute == null)
                {
                    set.Add(attribute = new LdapAttribute(strName));
                }
                if (attributes[i + 1] is byte[])
                {
                    attribute.addValue(Array.ConvertAll((byte[])attributes[i + 1], b => (sbyte)b));
                }
                else
                {
                    attribute.addValue(attributes[i + 1].ToString());
                }
            }
            m_connection.Add(new LdapEntry(strDn, set));
            return strDn;
        }

        /// <summary>
        /// A user with the mail address, the given SID (as the domain's SIDs are made) and more attributes.
        /// </summary>
        public string AddUser(string strName, string strMail, int nRid, params object[] attributes)
        {
            byte[] sid = new byte[new System.Security.Principal.SecurityIdentifier("S-1-5-21-7-8-9-" + nRid).BinaryLength];
            new System.Security.Principal.SecurityIdentifier("S-1-5-21-7-8-9-" + nRid).GetBinaryForm(sid, 0);
            return Add("CN=" + strName, null, "user", new object[] { "cn", strName, "displayName", strName, "mail", strMail, "proxyAddresses", "SMTP:" + strMail, "userPrincipalName", strMail, "objectCategory", "person", "objectSid", sid }.Concat(attributes).ToArray());
        }

        public object[] Read(string strDn, string strAttribute)
        {
            LdapAttribute attribute = m_connection.Read(strDn, new[] { strAttribute }).getAttribute(strAttribute);
            return attribute == null ? new object[0] : attribute.ByteValueArray.Select(v => (object)Array.ConvertAll(v, b => (byte)b)).ToArray();
        }

        public void Dispose()
        {
            LdapSearchResults results = m_connection.Search(OuDn, LdapConnection.SCOPE_SUB, "(objectClass=*)", new[] { "1.1" }, false);
            var dns = new System.Collections.Generic.List<string>();
            while (results.hasMore())
            {
                dns.Add(results.next().DN);
            }
            foreach (string strDn in dns.OrderByDescending(dn => dn.Split(',').Length))
            {
                m_connection.Delete(strDn);
            }
            m_connection.Disconnect();
        }
    }

    /// <summary>
    /// A log that fails the test on any error the code under test logs.
    /// </summary>
    class CFailingLog : IC2LogFile2
    {
        public IC2LogFileManager LogFileManager { get { return null; } }
        public EnumC2LogFileLevel LogLevel { get { return EnumC2LogFileLevel.Min; } }
        public bool LogErrorMessage(string strMessage) { throw new Exception(strMessage); }
        public void LogException(Exception ex) { throw ex; }
        public void LogException(Exception ex, string strAdditionalInfo) { throw new Exception(strAdditionalInfo, ex); }
        public void LogInfoMessage(string strMessage) { }
        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level) { }
        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level = EnumC2LogFileLevel.Min) { }
    }
}
