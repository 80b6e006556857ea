/*
 * Keeps a DN string, with null stored as empty, and serializes it through its private field.
 * ToCanonicalName splits the string into parts at unescaped commas and splits each part at its
 * first '='. It drops parts with no '=', then joins the DC values with dots and the remaining
 * values in reverse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace C2Common.AD
{
    /// <summary>
    /// A directory object's distinguished name ("CN=John,OU=Sales,DC=corp,DC=com").
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class CDistinguishedName
    {
        [DataMember]
        private string m_strDn;

        public CDistinguishedName() : this(string.Empty)
        {
        }

        public CDistinguishedName(string strDn)
        {
            m_strDn = strDn ?? string.Empty;
        }

        public string Value
        {
            get { return m_strDn; }
        }

        /// <summary>
        /// The canonical name: the DC parts joined by dots, then the other parts from the root
        /// down, e.g. "corp.com/Sales/John".
        /// </summary>
        public string ToCanonicalName()
        {
            // The split limit of 2 keeps any later '=' in the value, e.g. "CN=a=b" gives type "CN"
            // and value "a=b".
            List<string[]> parts = SplitParts().Select(p => p.Split(new[] { '=' }, 2)).Where(p => p.Length == 2).ToList();
            string strDomain = string.Join(".", parts.Where(p => IsType(p, "DC")).Select(p => p[1]));
            IEnumerable<string> path = parts.Where(p => !IsType(p, "DC")).Select(p => p[1]).Reverse();
            // For an empty DN, the domain and the path are both empty, so the result is "". For a
            // DN with no DC parts, the result starts with "/".
            return string.Join("/", new[] { strDomain }.Concat(path));
        }

        public override string ToString()
        {
            return m_strDn;
        }

        private static bool IsType(string[] part, string strType)
        {
            // The type is trimmed, so " DC" after ", " still matches. Values are not trimmed.
            return string.Equals(part[0].Trim(), strType, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits at commas that are not escaped with a backslash.
        /// </summary>
        private IEnumerable<string> SplitParts()
        {
            int nStart = 0;
            for (int i = 0; i < m_strDn.Length; i++)
            {
                // Skipping the character after a backslash keeps "\," from ending a part.
                if (m_strDn[i] == '\\')
                {
                    i++;
                }
                else if (m_strDn[i] == ',')
                {
                    // Only the escaped comma is unescaped; other backslash escapes stay in the
                    // text.
                    yield return m_strDn.Substring(nStart, i - nStart).Replace("\\,", ",");
                    nStart = i + 1;
                }
            }
            // A trailing comma yields no empty last part.
            if (nStart < m_strDn.Length)
            {
                yield return m_strDn.Substring(nStart).Replace("\\,", ",");
            }
        }
    }
}
