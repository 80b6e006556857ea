using System;
using System.DirectoryServices;
using System.Linq;

namespace C2Common.AD
{
    /// <summary>
    /// Reads typed property values of a directory entry. What Mono's provider doesn't hand over
    /// (binary values, operational attributes such as distinguishedName) is read over LDAP.
    /// </summary>
    public class CDirectoryEntry : IDisposable
    {
        private readonly DirectoryEntry m_entry;
        private readonly bool m_bOwnsEntry;

        public CDirectoryEntry(DirectoryEntry entry)
        {
            m_entry = entry;
        }

        /// <summary>
        /// Binds the path, which may name no server ("LDAP://CN=John,DC=corp,DC=com").
        /// </summary>
        public CDirectoryEntry(string strPath)
        {
            m_entry = new DirectoryEntry(CAdsPath.Resolve(strPath));
            m_bOwnsEntry = true;
        }

        /// <summary>
        /// The first value of the property converted to T, or default(T) when it has none.
        /// </summary>
        public T GetPropertyValueSimple<T>(EnumLdapPropertyNames property)
        {
            object value = GetValues(property.ToString()).FirstOrDefault();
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
            return ADValue.FromObject(GetValues(strLdapName).FirstOrDefault());
        }

        public void Dispose()
        {
            if (m_bOwnsEntry)
            {
                m_entry.Dispose();
            }
        }

        /// <summary>
        /// The values the provider holds, else (binary values spoilt as text, attributes it didn't
        /// load) the values read over LDAP.
        /// </summary>
        private object[] GetValues(string strLdapName)
        {
            PropertyValueCollection values = m_entry.Properties[strLdapName];
            bool bBinary = ADValue.IsBinaryProperty(strLdapName);
            if (values != null && values.Count > 0 && (!bBinary || values[0] is byte[]))
            {
                return values.Cast<object>().ToArray();
            }
            return CLdapReader.Read(m_entry.Path, strLdapName, bBinary);
        }
    }
}
