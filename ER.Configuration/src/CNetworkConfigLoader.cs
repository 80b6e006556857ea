/*
 * Reads and writes a NetworkConfig as Network.config beside the executing assembly, using
 * DataContractSerializer in both directions so Store's output is what Load expects.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

namespace ER.Configuration
{
    public static class CNetworkConfigLoader
    {
        public static NetworkConfig Load()
        {
            string strFilePath = GetConfFilePath();

            if (!File.Exists(strFilePath))
            {
                // No file means a default-constructed config, not an exception.
                return new NetworkConfig();
            }

            var xmlSerializer = new DataContractSerializer(typeof(NetworkConfig));

            using (var reader = XmlReader.Create(strFilePath))
            {
                return xmlSerializer.ReadObject(reader) as NetworkConfig;
            }
        }

        public static void Store(NetworkConfig config)
        {
            string strFilePath = GetConfFilePath();

            var xmlSerializer = new DataContractSerializer(typeof(NetworkConfig));

            // XmlWriter.Create replaces any existing file, so Store always rewrites the whole
            // config.
            using (var writer = XmlWriter.Create(strFilePath))
            {
                xmlSerializer.WriteObject(writer, config);
            }
        }

        #region Implementation
        private static string GetConfFilePath()
        {
            return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Network.config");
        }
        #endregion // Implementation
    }
}
