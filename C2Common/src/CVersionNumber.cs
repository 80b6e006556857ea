/*
 * Wraps System.Version, so the text needs two to four numeric parts and an invalid text throws in
 * the constructor.
 */
using System;

namespace C2Common
{
    /// <summary>
    /// A dotted version number ("2.6.0.0") that compares part by part.
    /// </summary>
    public class CVersionNumber : IComparable<CVersionNumber>
    {
        private readonly Version m_version;

        public CVersionNumber(string strVersion)
        {
            m_version = new Version(strVersion.Trim());
        }

        public int CompareTo(CVersionNumber other)
        {
            // A null other compares as smaller, and a missing part counts below zero, so 2.6 sorts
            // before 2.6.0.
            return m_version.CompareTo(other?.m_version);
        }

        public static bool operator <=(CVersionNumber a, CVersionNumber b) { return a.CompareTo(b) <= 0; }

        public static bool operator >=(CVersionNumber a, CVersionNumber b) { return a.CompareTo(b) >= 0; }

        public override string ToString()
        {
            return m_version.ToString();
        }
    }
}
