/*
 * Finds the local server's Exchange server object in Active Directory and unpacks its
 * versionNumber attribute into major, minor and build numbers. The constructor captures the host
 * and DNS domain names. GetServerVersionFromAD searches the domain's configuration naming context
 * and matches entries by name. ToString reports whatever the last successful conversion stored, or
 * zeros if none.
 */
using System;
using System.DirectoryServices;
using System.Net;
using C2.Interop;
using C2Common.AD;

namespace ER.Configuration
{
    public class ExchangeVersionReader
    {
        private string m_strServerName;
        private string m_strDomainName;

        public int MajorVersion { get; private set; }

        public int MinorVersion { get; private set; }

        public int BuildNumber { get; private set; }

        public ExchangeVersionReader()
        {
            m_strServerName = Dns.GetHostName();
            // Empty when the machine is not joined to a domain; the lookup then fails.
            m_strDomainName = Kernel32.GetComputerNameEx(Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain);
        }

        /// <summary>
        /// Any exception, including a failed bind or a missing attribute, returns false. If no
        /// server entry matches the host name, the result is still true, and the version stays
        /// 0.0.0.
        /// </summary>
        public bool GetServerVersionFromAD()
        {
            try
            {
                using (var rootDSE = new DirectoryEntry(CAdsPath.Resolve("LDAP://" + m_strDomainName + "/rootDSE")))
                using (var directoryEntrySite = new DirectoryEntry(CAdsPath.Resolve("LDAP://" + m_strDomainName + "/" + rootDSE.Properties["configurationNamingContext"].Value.ToString())))
                using (var searcher = new DirectorySearcher(directoryEntrySite, "(&(objectClass=msExchExchangeServer))"))
                {  
                    var allResults = searcher.FindAll();

                    foreach (var result in allResults)
                    {
                        var directoryEntry = ((SearchResult)result).GetDirectoryEntry();
                        
                        // Compares the AD object name case-insensitively with the short host name
                        // from Dns.GetHostName.
                        if(string.Equals(directoryEntry.Properties["name"].Value.ToString(), m_strServerName, StringComparison.OrdinalIgnoreCase))
                        {
                            var serverVersion = Convert.ToInt64(directoryEntry.Properties["versionNumber"].Value);
                            var serverVersionInHex = serverVersion.ToString("X");

                            if (string.IsNullOrEmpty(serverVersionInHex))
                            {
                                return false;
                            }

                            ConvertFromHex(serverVersionInHex);
                        }                  
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}", MajorVersion, MinorVersion, BuildNumber);
        }

        private void ConvertFromHex(string strServerVersionHex)
        { 
            // Pads to 32 bits when the top bit is clear but the next one is set. Example: hex
            // 70420003 gives a 31-character string, padded to 0111 000001 000010 0
            // 000000000000011. The major version is bits 4–9, which is 1. The minor version is
            // bits 10–15, which is 2. Bit 16 is skipped, and the build number is bits 17–31, which
            // is 3.
            string strServerVersionBinary = Convert.ToString(Convert.ToInt32(strServerVersionHex, 16), 2);
            if(strServerVersionBinary.Length == 31)
            {
                strServerVersionBinary = "0" + strServerVersionBinary;
            }

            MajorVersion = Convert.ToInt32(strServerVersionBinary.Substring(4, 6), 2);
            MinorVersion = Convert.ToInt32(strServerVersionBinary.Substring(10, 6), 2);
            BuildNumber = Convert.ToInt32(strServerVersionBinary.Substring(17, 15), 2);
        }
    }
}
