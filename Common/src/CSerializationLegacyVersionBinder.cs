using System;
using System.Runtime.Serialization;

namespace Common
{
    /// <summary>
    /// Reads a settings file's version object whatever namespace and assembly an older product wrote it
    /// from: every type named CSettingsVersion binds to this one; any other type is refused.
    /// </summary>
    public class CSerializationLegacyVersionBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == "CSettingsVersion" || typeName.EndsWith(".CSettingsVersion", StringComparison.Ordinal))
            {
                return typeof(CSettingsVersion);
            }
            throw new SerializationException(String.Format("A settings file's version cannot be a {0}.", typeName));
        }
    }
}
