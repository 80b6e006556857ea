using System.Linq;

namespace C2.Interop
{
    /// <summary>
    /// The directory name of this computer's account: the computer object in the domain's
    /// Computers container, the domain being this machine's DNS domain (Kernel32).
    /// </summary>
    public static class Secur32
    {
        public enum EXTENDED_NAME_FORMAT
        {
            NameFullyQualifiedDN = 1
        }

        public static string GetComputerObjectName(EXTENDED_NAME_FORMAT format)
        {
            string strHost = Kernel32.GetComputerNameEx(Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsHostname);
            string strDomain = Kernel32.GetComputerNameEx(Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
            string strDn = "CN=" + strHost + ",CN=Computers";
            return strDn + string.Concat(strDomain.Split(new[] { '.' }, System.StringSplitOptions.RemoveEmptyEntries).Select(dc => ",DC=" + dc));
        }
    }
}
