// Stands in for DTF's Record (Microsoft.Deployment.WindowsInstaller), a Windows Installer record:
// field 0 is the template the other fields fill.
using System;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// A record of fields 0 to the count given; as text it is field 0 with each [n] replaced by field n.
    /// </summary>
    public class Record : IDisposable
    {
        private readonly string[] m_fields;

        public Record(int nFieldCount)
        {
            m_fields = new string[nFieldCount + 1];
        }

        public void SetString(int nField, string strValue)
        {
            if (nField < 0 || nField >= m_fields.Length)
            {
                throw new ArgumentOutOfRangeException("nField");
            }
            m_fields[nField] = strValue;
        }

        public override string ToString()
        {
            return Regex.Replace(m_fields[0] ?? string.Empty, @"\[(\d+)\]", match =>
            {
                int nField = int.Parse(match.Groups[1].Value);
                return nField < m_fields.Length ? m_fields[nField] ?? string.Empty : string.Empty;
            });
        }

        public void Dispose()
        {
        }
    }
}
