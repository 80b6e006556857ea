using System.Configuration;
using System.Net;

namespace C2.Interop
{
    /// <summary>
    /// Computer-name queries. The fully qualified DNS name comes from the resolver, as on Windows;
    /// the DNS domain is the one C2.Interop.dll.config names (DnsDomain: the domain this machine is
    /// joined to, which Windows keeps with its domain membership) or else the domain part of that name.
    /// </summary>
    public static class Kernel32
    {
        public enum COMPUTER_NAME_FORMAT
        {
            ComputerNameNetBIOS,
            ComputerNameDnsHostname,
            ComputerNameDnsDomain,
            ComputerNameDnsFullyQualified
        }

        private static string s_strConfiguredDomain;

        public static string GetComputerNameEx(COMPUTER_NAME_FORMAT format)
        {
            string strFqdn = Dns.GetHostEntry(Dns.GetHostName()).HostName;
            int nDot = strFqdn.IndexOf('.');
            string strHost = nDot < 0 ? strFqdn : strFqdn.Substring(0, nDot);
            string strDomain = ConfiguredDomain;
            if (string.IsNullOrEmpty(strDomain))
            {
                strDomain = nDot < 0 ? string.Empty : strFqdn.Substring(nDot + 1);
            }
            switch (format)
            {
                case COMPUTER_NAME_FORMAT.ComputerNameDnsFullyQualified:
                    return strDomain.Length == 0 ? strHost : strHost + "." + strDomain;
                case COMPUTER_NAME_FORMAT.ComputerNameDnsDomain:
                    return strDomain;
                case COMPUTER_NAME_FORMAT.ComputerNameNetBIOS:
                    return strHost.ToUpperInvariant();
                default:
                    return strHost;
            }
        }

        private static string ConfiguredDomain
        {
            get
            {
                if (s_strConfiguredDomain == null)
                {
                    KeyValueConfigurationElement setting = ConfigurationManager.OpenExeConfiguration(typeof(Kernel32).Assembly.Location).AppSettings.Settings["DnsDomain"];
                    s_strConfiguredDomain = setting == null ? string.Empty : setting.Value.Trim();
                }
                return s_strConfiguredDomain;
            }
        }
    }
}
