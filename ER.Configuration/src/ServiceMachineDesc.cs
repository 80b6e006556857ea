/*
 * Identifies a computer by its directory distinguished name and its DNS name. The parameterless
 * constructor queries the local machine for both.
 */
namespace ER.Configuration
{
	using C2.Interop;

	public class ServiceMachineDesc
	{
		private string m_strDn;
		private string m_strDnsName;

		public ServiceMachineDesc()
		{
			m_strDnsName = Kernel32.GetComputerNameEx(Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsFullyQualified);
			m_strDn = Secur32.GetComputerObjectName(Secur32.EXTENDED_NAME_FORMAT.NameFullyQualifiedDN);
		}

		public ServiceMachineDesc(string strDn, string strDnsName)
		{
			m_strDn = strDn;
			m_strDnsName = strDnsName;
		}

		public string Dn
		{
			get { return m_strDn; }
		}

		public string DnsName
		{
			get { return m_strDnsName; }
			// DnsName can be changed after construction, but Dn cannot.
			set { m_strDnsName = value; }
		}
	}
}
