/*
 * Reads and writes one settings object of type T as XML in a file under the settings root,
 * optionally inside a per-tenant subfolder. GetConfFilePath builds the path and creates the tenant
 * folder when needed. Load returns a fresh default T when the file is missing and otherwise
 * deserializes the whole file, while Store writes T with DataContractSerializer.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using C2Common;

namespace ER.Engine.Settings
{
    public class CSettingsLoaderT<T> where T : class, new()
	{
		private string m_strSettingsFileName = string.Empty;
        private string m_strTenantName = string.Empty;

		public CSettingsLoaderT(string strFileName)
		{
			m_strSettingsFileName = strFileName;
		}

        /// <summary>
        /// A null or empty tenant becomes the default tenant folder, so this constructor always
        /// uses a subfolder; the one-argument constructor leaves the tenant empty and puts the file
        /// directly in the root.
        /// </summary>
        public CSettingsLoaderT(string strFileName, string strTenantName)
        {
            m_strSettingsFileName = strFileName;
            m_strTenantName = strTenantName;
            if (string.IsNullOrEmpty(m_strTenantName))
                m_strTenantName = CDefs.DefaultTenantName;
        }



		public T Load()
		{
			string strFilePath = this.GetConfFilePath();

			if (File.Exists(strFilePath) == false)
			{
				return new T();	
			}
						
			T result = new T();
			using (StreamReader reader = new StreamReader(strFilePath))
			{
				result = CSerializerString<T>.DeserializeSafeWcf(reader.ReadToEnd());
			}

			return result;
		}

		public void Store(T settings)
		{
			string strFilePath = this.GetConfFilePath();

			DataContractSerializer serializer = new DataContractSerializer(typeof(T));

			var xmlSettings = new XmlWriterSettings();
			// Entitize writes newline characters in text as character references, so they come
			// back unchanged when read instead of being normalized.
			xmlSettings.NewLineHandling = NewLineHandling.Entitize;

            // XmlWriter.Create replaces any existing file at this path.
            using (var writer = XmlWriter.Create(strFilePath, xmlSettings))
                serializer.WriteObject(writer, settings);
		}

		public string GetConfFilePath()
		{
            string strFolderPath = CSettingsRootFolderPath.Value;
		    if (!string.IsNullOrEmpty(m_strTenantName))
            {
                strFolderPath = Path.Combine(strFolderPath, m_strTenantName);
                // Because the folder is created here, even Load creates an empty tenant folder for
                // a tenant that has no settings yet.
                if (!Directory.Exists(strFolderPath))
                {
                    try
                    {
                        Directory.CreateDirectory(strFolderPath);
                    }
                    catch (Exception e)
                    {
                        // Wraps the failure together with the folder path and keeps the original
                        // exception as the inner exception.
                        throw new Exception(string.Format("Failed to create directory '{0}'", strFolderPath), e);
                    }
                }
            }
		    return Path.Combine(strFolderPath, m_strSettingsFileName);
        }
    }
}
