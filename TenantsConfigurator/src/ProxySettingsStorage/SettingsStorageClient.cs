using System.ServiceModel;

namespace TenantsConfigurator.ProxySettingsStorage
{
    /// <summary>
    /// Client of the engine's settings storage through the endpoint configuration named in the
    /// constructor, at the given address: the operations the configurator calls.
    /// </summary>
    public class SettingsStorageClient : ClientBase<ISettingsStorage>
    {
        public SettingsStorageClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public string Echo(string strData)
        {
            return Channel.Echo(strData);
        }

        public Settings.Advanced.AdvancedSettings DownloadAdvancedSettings()
        {
            return Channel.DownloadAdvancedSettings();
        }

        public void UploadAdvancedSettings(Settings.Advanced.AdvancedSettings settings)
        {
            Channel.UploadAdvancedSettings(settings);
        }
    }
}
