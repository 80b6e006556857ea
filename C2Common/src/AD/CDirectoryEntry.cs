using System;
using System.DirectoryServices;

namespace C2Common.AD
{
    /// <summary>
    /// Reads typed property values of a directory entry.
    /// </summary>
    public class CDirectoryEntry : IDisposable
    {
        private readonly DirectoryEntry m_entry;
        private readonly bool m_bOwnsEntry;

        public CDirectoryEntry(DirectoryEntry entry)
        {
            m_entry = entry;
        }

        public CDirectoryEntry(string strPath)
        {
            m_entry = new DirectoryEntry(strPath);
            m_bOwnsEntry = true;
        }

        /// <summary>
        /// The first value of the property converted to T, or default(T) when it has none.
        /// </summary>
        public T GetPropertyValueSimple<T>(EnumLdapPropertyNames property)
        {
            object value = GetFirstValue(property.ToString());
            if (value == null)
            {
                return default(T);
            }
            return value is T ? (T)value : (T)Convert.ChangeType(value, typeof(T));
        }

        public T GetPropertyValueEx<T>(EnumLdapPropertyNames property) where T : class, IADValue
        {
            return GetPropertyValueEx(property.ToString()) as T;
        }

        /// <summary>
        /// The first value of the property as a string, integer or binary value; null when it has none.
        /// </summary>
        public IADValue GetPropertyValueEx(string strLdapName)
        {
            object value = GetFirstValue(strLdapName);
            if (value == null)
            {
                return null;
            }
            if (value is byte[])
            {
                return new ADValueBinary((byte[])value);
            }
            if (value is int || value is long)
            {
                return new ADValueInteger(Convert.ToInt64(value));
            }
            return new ADValueString(value.ToString());
        }

        public void Dispose()
        {
            if (m_bOwnsEntry)
            {
                m_entry.Dispose();
            }
        }

        private object GetFirstValue(string strLdapName)
        {
            PropertyValueCollection values = m_entry.Properties[strLdapName];
            return values != null && values.Count > 0 ? values[0] : null;
        }
    }
}
