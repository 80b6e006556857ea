using System.Runtime.Serialization;

namespace TenantsConfigurator
{
    /// <summary>
    /// The configurator's settings (Tenants.Configurator.xml): whether to use the local engine,
    /// that engine's base address, and the settings storage's path under an engine's address.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Config
    {
        [DataMember]
        public bool UseLocalServices { get; set; }

        [DataMember]
        public string AddressEngineLocal { get; set; }

        [DataMember]
        public string PathSettingsStorage { get; set; }
    }
}
