using System;
using System.Configuration;
using System.Linq;
using C2.Interop;

namespace C2Common.AD
{
    /// <summary>
    /// Makes Active Directory paths bindable by Mono's LDAP provider, which needs a server in every
    /// path: a path naming no server ("LDAP://RootDSE", "LDAP://DC=corp,DC=com", "GC://…") or naming
    /// this machine's domain goes to the domain controller that C2Common.dll.config names
    /// (DirectoryServer, "host:port"). The global catalog is that server's LDAP directory and the
    /// root DSE its empty DN, as Mono's provider reads it. With no server configured a path stays as
    /// it is, for ADSI to find the domain controller.
    /// </summary>
    public static class CAdsPath
    {
        private static string s_strServer;

        public static string Resolve(string strPath)
        {
            int nScheme = strPath == null ? -1 : strPath.IndexOf("://", StringComparison.Ordinal);
            if (string.IsNullOrEmpty(Server) || nScheme < 0)
            {
                return strPath;
            }
            string strScheme = strPath.Substring(0, nScheme);
            if (!strScheme.Equals("LDAP", StringComparison.OrdinalIgnoreCase) && !strScheme.Equals("GC", StringComparison.OrdinalIgnoreCase))
            {
                return strPath;
            }
            string strRest = strPath.Substring(nScheme + 3);
            int nSlash = strRest.IndexOf('/');
            string strFirst = nSlash < 0 ? strRest : strRest.Substring(0, nSlash);
            string strHost = null;
            string strDn = strRest;
            if (!strFirst.Contains("=") && !IsRootDse(strFirst))
            {
                strHost = strFirst;
                strDn = nSlash < 0 ? string.Empty : strRest.Substring(nSlash + 1);
            }
            string strDomain = Kernel32.GetComputerNameEx(Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
            if (strHost != null && strHost.Equals(strDomain, StringComparison.OrdinalIgnoreCase) && strDn.Length == 0)
            {
                // A domain's name alone binds to the domain itself.
                strDn = string.Join(",", strDomain.Split('.').Select(dc => "DC=" + dc));
            }
            if (strHost == null || strHost.Equals(strDomain, StringComparison.OrdinalIgnoreCase))
            {
                strHost = Server;
            }
            return "LDAP://" + strHost + (strDn.Length == 0 || IsRootDse(strDn) ? string.Empty : "/" + strDn);
        }

        private static string Server
        {
            get
            {
                if (s_strServer == null)
                {
                    KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(typeof(CAdsPath).Assembly.Location).AppSettings.Settings["DirectoryServer"];
                    s_strServer = setting == null ? string.Empty : setting.Value.Trim();
                }
                return s_strServer;
            }
        }

        private static bool IsRootDse(string strName)
        {
            return strName.Equals("RootDSE", StringComparison.OrdinalIgnoreCase);
        }
    }
}
