using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Linq;

namespace C2Common.AD
{
    /// <summary>
    /// Searches the directory of each given domain (or of this machine's domain when none is
    /// given) with an LDAP filter and returns the requested properties of each object found.
    /// </summary>
    public class CDirectorySearcher : IDisposable
    {
        private readonly List<DirectoryEntry> m_roots;

        public CDirectorySearcher(string[] domains)
        {
            IEnumerable<string> names = domains != null && domains.Length > 0 ? domains : new[] { C2.Interop.Kernel32.GetComputerNameEx(C2.Interop.Kernel32.COMPUTER_NAME_FORMAT.ComputerNameDnsDomain) };
            m_roots = names.Where(name => !string.IsNullOrEmpty(name)).Select(name => new DirectoryEntry(CAdsPath.Resolve("LDAP://" + name + "/" + string.Join(",", name.Split('.').Select(dc => "DC=" + dc))))).ToList();
        }

        public IEnumerable<CSearchResult> Proceed(string strFilter, EnumLdapPropertyNames[] properties)
        {
            return Proceed(strFilter, properties.Select(p => p.ToString()).ToArray());
        }

        public IEnumerable<CSearchResult> Proceed(string strFilter, string[] properties)
        {
            List<CSearchResult> results = new List<CSearchResult>();
            foreach (DirectoryEntry root in m_roots)
            {
                using (DirectorySearcher searcher = new DirectorySearcher(root, strFilter, properties))
                using (SearchResultCollection found = searcher.FindAll())
                {
                    results.AddRange(found.Cast<SearchResult>().Select(result => new CSearchResult(result)));
                }
            }
            return results;
        }

        public void Dispose()
        {
            m_roots.ForEach(root => root.Dispose());
        }
    }

    /// <summary>
    /// One object found in the directory: its path and its properties by LDAP name, each a list of
    /// values. Binary values that Mono's provider handed over as text are read again over LDAP; the
    /// distinguished name is taken from the path when the search didn't return it.
    /// </summary>
    public class CSearchResult
    {
        private readonly Dictionary<string, object[]> m_properties = new Dictionary<string, object[]>(StringComparer.OrdinalIgnoreCase);

        public CSearchResult(SearchResult result)
        {
            Path = result.Path;
            foreach (string strName in result.Properties.PropertyNames)
            {
                object[] values = result.Properties[strName].Cast<object>().ToArray();
                m_properties[strName] = ADValue.IsBinaryProperty(strName) && values.Length > 0 && !(values[0] is byte[]) ? CLdapReader.Read(Path, strName, true) : values;
            }
            int nDn = Path.IndexOf('/', Path.IndexOf("://", StringComparison.Ordinal) + 3);
            if (!m_properties.ContainsKey(EnumLdapPropertyNames.distinguishedName.ToString()) && nDn > 0)
            {
                m_properties[EnumLdapPropertyNames.distinguishedName.ToString()] = new object[] { Path.Substring(nDn + 1) };
            }
        }

        public string Path { get; private set; }

        public IDictionary<string, object[]> Properties
        {
            get { return m_properties; }
        }

        public T GetPropertyValue<T>(EnumLdapPropertyNames property)
        {
            object[] values;
            if (!m_properties.TryGetValue(property.ToString(), out values) || values.Length == 0)
            {
                return default(T);
            }
            return values[0] is T ? (T)values[0] : (T)Convert.ChangeType(values[0], typeof(T));
        }
    }
}
