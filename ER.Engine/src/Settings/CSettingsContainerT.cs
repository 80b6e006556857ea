/*
 * Keeps one settings object of type T per tenant, keyed by tenant name, and loads them from or
 * stores them to settings files. Load rebuilds the map from the subfolders of the root folder, one
 * subfolder per tenant, each holding the named settings file. Add and FindSettings map an empty
 * tenant name to "default". FindSettings falls back to a new T when a tenant is unknown. Every
 * access to the map takes the same lock.
 */
using C2Common.Patterns;
using ER.Configuration;
using System.Collections.Generic;
using System.IO;

namespace ER.Engine.Settings
{
    internal class CSettingsContainerT<T> where T : class, new()
    {
        private string m_strSettingsFileName;
        private string m_strRootFolderPath;

        public CSettingsContainerT(string strSettingsFileName, string strRootFolderPath)
        {
            m_strSettingsFileName = strSettingsFileName;
            m_strRootFolderPath = strRootFolderPath;
        }

        private object m_syncRoot = new object();

        private Dictionary<string, T> m_data = new Dictionary<string, T>();

        public void Clear()
        {
            lock (m_syncRoot)
            {
                m_data.Clear();
            }
        }

        public IEnumerable<T> GetAllItems()
        {
            lock (m_syncRoot)
            {
                // Returns a copy of the values, so callers can enumerate it without holding the
                // lock.
                return new List<T>(m_data.Values);
            }
        }

        public void Load()
        {
            lock (m_syncRoot)
            {
                // Clearing first drops tenants whose folders are gone; a missing root folder
                // leaves the container empty.
                m_data.Clear();

                if (!Directory.Exists(m_strRootFolderPath))
                    return;

                DirectoryInfo dirInfo = new DirectoryInfo(m_strRootFolderPath);

                foreach (DirectoryInfo tenantDir in dirInfo.GetDirectories())
                {
                    string strTenant = tenantDir.Name;

                    CSettingsLoaderT<T> loader = new CSettingsLoaderT<T>(Path.Combine(tenantDir.FullName, m_strSettingsFileName));

                    T settings = loader.Load();

                    // Tenants whose loader returns null are skipped, so FindSettings later gives
                    // them a new T.
                    if (settings != null)
                        Add(strTenant, settings);
                }
            }
        }

        public void Store()
        {
            lock (m_syncRoot)
            {
                foreach (KeyValuePair<string, T> pair in m_data)
                {
                    // Unlike Load, this passes the file name and tenant name instead of a combined
                    // path; CSettingsLoaderT decides where the file is written.
                    CSettingsLoaderT<T> loader = new CSettingsLoaderT<T>(m_strSettingsFileName, pair.Key);

                    loader.Store(pair.Value);
                }
            }
        }

        /// <summary>
        /// Replaces any existing entry for the tenant, because Dictionary.Add would throw on a
        /// duplicate key.
        /// </summary>
        public void Add(string strTenantName, T settings)
        {
            if (string.IsNullOrEmpty(strTenantName))
                strTenantName = "default";

            lock (m_syncRoot)
            {

                if (m_data.ContainsKey(strTenantName))
                    m_data.Remove(strTenantName);

                m_data.Add(strTenantName, settings);
            }
        }


        /// <summary>
        /// Never returns null. An unknown tenant gets a new T that is not stored, so changes to it
        /// are kept only if it is passed to Add.
        /// </summary>
        public T FindSettings(string strTenantName)
        {
            if (string.IsNullOrEmpty(strTenantName))
                strTenantName = "default";

            lock (m_syncRoot)
            {
                T settings = null;
                m_data.TryGetValue(strTenantName, out settings);

                if (settings == null)
                    settings = new T();

                return settings;
            }
        }



        /// <summary>
        /// Checks the name with Ensure.ParamNotNullOrEmpty instead of mapping it to "default".
        /// Removing an unknown tenant changes nothing.
        /// </summary>
        public void Remove(string strTenantName)
        {
            C2Common.Ensure.ParamNotNullOrEmpty(strTenantName, "strTenantName");

            lock (m_syncRoot)
            {
                m_data.Remove(strTenantName);
            }
        }
    }
}
