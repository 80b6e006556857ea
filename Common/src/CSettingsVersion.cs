using System;

namespace Common
{
    /// <summary>
    /// The format version written at the head of a settings file, before its content.
    /// </summary>
    [Serializable]
    public class CSettingsVersion
    {
        private int m_version;

        public CSettingsVersion(int version)
        {
            m_version = version;
        }

        public int Version
        {
            get { return m_version; }
        }
    }
}
