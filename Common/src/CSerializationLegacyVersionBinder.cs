using System;
using System.Runtime.Serialization;

namespace Common
{
    /// <summary>
    /// Reads a settings file's version object whatever namespace and assembly an older product wrote it
    /// from: every type named CSettingsVersion binds to this one; other types bind as named.
    /// </summary>
    public class CSerializationLegacyVersionBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == "CSettingsVersion" || typeName.EndsWith(".CSettingsVersion", StringComparison.Ordinal))
            {
                return typeof(CSettingsVersion);
            }
            return Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
        }
    }
}
