using System.Net;

namespace C2.Interop
{
    /// <summary>
    /// Computer-name queries. The fully qualified DNS name comes from the resolver, as on Windows.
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

        public static string GetComputerNameEx(COMPUTER_NAME_FORMAT format)
        {
            string strFqdn = Dns.GetHostEntry(Dns.GetHostName()).HostName;
            int nDot = strFqdn.IndexOf('.');
            switch (format)
            {
                case COMPUTER_NAME_FORMAT.ComputerNameDnsFullyQualified:
                    return strFqdn;
                case COMPUTER_NAME_FORMAT.ComputerNameDnsDomain:
                    return nDot < 0 ? string.Empty : strFqdn.Substring(nDot + 1);
                case COMPUTER_NAME_FORMAT.ComputerNameNetBIOS:
                    return (nDot < 0 ? strFqdn : strFqdn.Substring(0, nDot)).ToUpperInvariant();
                default:
                    return nDot < 0 ? strFqdn : strFqdn.Substring(0, nDot);
            }
        }
    }
}
