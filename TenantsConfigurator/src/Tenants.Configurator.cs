/*
 * Chooses a settings-storage service client once, in the constructor, and exposes it through
 * Service. In local or stand-alone mode it uses the local engine address; otherwise it tries the
 * topology's servers in order and keeps the first whose Echo returns this program's version. If
 * none qualifies, construction throws.
 */
using System;
using System.ServiceModel;
using ER.Configuration;
using C2Common;
using TenantsConfigurator.ProxySettingsStorage;

namespace TenantsConfigurator
{
    internal class CEngineCallerSettingsStorageEx
    {
        private SettingsStorageClient m_service;

        public CEngineCallerSettingsStorageEx()
        {
            Config config = new SettingsLoaderT<Config>(0).Load("CalneLia Exchange Rules\\Config\\Tenants.Configurator.xml", false);
            NetworkConfig networkConfig = CNetworkConfigLoader.Load();
            if (config.UseLocalServices || networkConfig.StandAloneMode)
            {
                m_service = new SettingsStorageClient("SettingsStorageHttpEndpoint", config.AddressEngineLocal.ConcatenateUrl(config.PathSettingsStorage));
                return;
            }

            // Holds only the most recent FaultException; a later fault replaces an earlier one,
            // and other exception types are dropped.
            FaultException exception = null;
            string myVersion = VersionChecker.GetVersion();

            foreach (string url in new CEnginesTopology(CServiceDescription.DescriptionEngine, null).EnumServers(config.PathSettingsStorage))
            {
                if (string.IsNullOrEmpty(url))
                {
                    continue;
                }

                try
                {
                    SettingsStorageClient service = new SettingsStorageClient("SettingsStorageHttpEndpoint", url);
                    string serverVersion = service.Echo(myVersion);
                    // A server reporting a different version is skipped without recording an
                    // error, so if every server mismatches, the generic exception below is thrown.
                    if (myVersion != serverVersion)
                    {
                        continue;
                    }

                    m_service = service;
                    return;
                }
                catch (FaultException ex)
                {
                    exception = ex;
                }
                catch (Exception)
                {
                }
            }

            // A recorded service fault takes precedence over the generic not-found message.
            if (exception != null)
            {
                throw exception;
            }

            throw new Exception("Failed to find any Exchange Rules Service in the domain. Please ensure that at least one Exchange Rules Service is installed and running in your domain.");
        }

        public SettingsStorageClient Service
        {
            get { return m_service; }
        }
    }
}
