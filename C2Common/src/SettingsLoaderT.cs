using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace C2Common
{
    /// <summary>
    /// Reads and writes a settings object as data-contract XML. Built with a location (0: the
    /// common application data folder), relative paths are taken inside that folder. Paths may
    /// use Windows' backslash, read as this system's separator.
    /// </summary>
    public class SettingsLoaderT<T> where T : class, new()
    {
        private readonly string m_strBaseFolder = string.Empty;

        public SettingsLoaderT()
        {
        }

        public SettingsLoaderT(int nLocation)
        {
            m_strBaseFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        /// <summary>
        /// A missing file gives a new T, or throws FileNotFoundException when bMustExist is set.
        /// </summary>
        public T Load(string strPath, bool bMustExist)
        {
            string strFullPath = Path.Combine(m_strBaseFolder, strPath.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(strFullPath))
            {
                if (bMustExist)
                {
                    throw new FileNotFoundException("Settings file not found.", strFullPath);
                }
                return new T();
            }
            return CSerializerString<T>.DeserializeSafeWcf(File.ReadAllText(strFullPath));
        }

        public void Store(string strPath, T settings)
        {
            string strFullPath = Path.Combine(m_strBaseFolder, strPath.Replace('\\', Path.DirectorySeparatorChar));
            Directory.CreateDirectory(Path.GetDirectoryName(strFullPath));
            using (XmlWriter writer = XmlWriter.Create(strFullPath, new XmlWriterSettings { Indent = true }))
            {
                new DataContractSerializer(typeof(T)).WriteObject(writer, settings);
            }
        }
    }
}
