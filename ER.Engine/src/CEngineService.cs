/*
 * Runs the engine as a Windows service: a start builds the shared engine state, opens five WCF
 * hosts and kept them in m_hosts, and a stop stops the synchronizer, closes exactly those hosts
 * and shuts the state down. Whether the server is published to the engines topology on start, and
 * withdrawn on stop, depends on Network.config's stand-alone flag, which is read again each time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using System.ServiceProcess;
using C2Common.LogFile;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Settings;
using ER.Shared.RulesProcessor.Cache;

namespace ER.Engine
{
    /// <summary>
    /// The engine's Windows service: sets up the engine state with its log and directory caches,
    /// then hosts the settings storage (the variant the configured authentication mode names), the
    /// viewer, the synchronizer, the file compressor and the mails processing unit on the endpoints of the .exe.config, and
    /// publishes them unless Network.config says stand-alone.
    /// </summary>
    public class CEngineService : ServiceBase, ISettingsSynchronizerConfig
    {
        private SettingsSynchronizer m_synchronizer;
        /// <summary>
        /// Filled in opening order and cleared on stop, so a later start never reopens closed
        /// hosts.
        /// </summary>
        private readonly List<ServiceHost> m_hosts = new List<ServiceHost>();

        public CEngineService()
        {
            ServiceName = CProductConfig.ServiceNameEngine;
        }

        public Uri SettingsSynchronizerUrl
        {
            // Read from the .exe.config on each call; a missing key makes the Uri constructor
            // throw, so the start fails before any host opens.
            get { return new Uri(ConfigurationManager.AppSettings["SettingsSynchronizerUrl"]); }
        }

        protected override void OnStart(string[] args)
        {
            StartServiceHosts();
        }

        protected override void OnStop()
        {
            StopServiceHosts();
        }

        internal void StartServiceHosts()
        {
            var logFile = new global::Common.CAgentLogFile(Path.Combine(CSettingsRootFolderPath.Value, "Logs", "Service"), EnumC2LogFileLevel.Detailed);
            CEngineState.Instance.Create(logFile, new CacheContext(logFile, new CacheConfigDefault()));

            object settingsStorage;
            // Enum.Parse throws on a missing or unknown name, and it matches case-sensitively
            // here. Each storage variant is handed this service, which implements
            // ISettingsSynchronizerConfig.
            switch ((EnumClientAuthenticationMode)Enum.Parse(typeof(EnumClientAuthenticationMode), ConfigurationManager.AppSettings["AuthenticationMode"]))
            {
                case EnumClientAuthenticationMode.Windows:
                    settingsStorage = new SettingsStorage(this);
                    break;
                case EnumClientAuthenticationMode.External:
                    settingsStorage = new SettingsStorageCustomAuth(this);
                    break;
                // None, and any other member that parses, gets the storage without authentication.
                default:
                    settingsStorage = new SettingsStorageNoAuth(this);
                    break;
            }
            m_synchronizer = new SettingsSynchronizer();
            m_synchronizer.StartSettingsSynchronizer(SettingsSynchronizerUrl);

            // The storage and the synchronizer are hosted as the instances built above, so all
            // their calls reach that one object; the other three are hosted by type, and WCF
            // creates their instances.
            m_hosts.Add(new ServiceHost(settingsStorage));
            m_hosts.Add(new ServiceHost(m_synchronizer));
            m_hosts.Add(new ServiceHost(typeof(SettingsStorageViewer)));
            m_hosts.Add(new ServiceHost(typeof(FileCompressor)));
            m_hosts.Add(new ServiceHost(typeof(MailsProcessingUnit)));

            foreach (ServiceHost host in m_hosts)
            {
                // If an Open throws, the hosts opened before it stay open and the start fails.
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                {
                    logFile.LogInfoMessage(string.Format("Listening on {0}", endpoint.ListenUri));
                }
            }
            // Other servers find this one by the base address its synchronizer's path is added to
            // (CSettingsSynchronizerCatalog).
            if (!CNetworkConfigLoader.Load().StandAloneMode)
            {
                var machine = new ServiceMachineDesc();
                new CEnginesTopology(CServiceDescription.DescriptionEngine, logFile).PublishServer(machine, new Uri(SettingsSynchronizerUrl, "/").ToString().Replace("localhost", machine.DnsName));
            }
        }

        internal void StopServiceHosts()
        {
            // Null when no start has yet reached the synchronizer's creation.
            if (m_synchronizer != null)
            {
                m_synchronizer.StopSettingsSynchronizer();
            }
            foreach (ServiceHost host in m_hosts)
            {
                host.Close();
            }
            m_hosts.Clear();
            CEngineState.Instance.ShutDown();
            if (!CNetworkConfigLoader.Load().StandAloneMode)
            {
                new CEnginesTopology(CServiceDescription.DescriptionEngine).UnpublishServer(new ServiceMachineDesc());
            }
        }
    }

    /// <summary>
    /// Installs the engine's service under its product name.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : System.Configuration.Install.Installer
    {
        public ProjectInstaller()
        {
            Installers.Add(new ServiceProcessInstaller { Account = ServiceAccount.LocalSystem });
            Installers.Add(new ServiceInstaller { ServiceName = CProductConfig.ServiceNameEngine, StartType = ServiceStartMode.Automatic });
        }
    }

    static class Program
    {
        static void Main()
        {
            // Blocks until the service control manager stops the service; OnStart and OnStop are
            // called from there.
            ServiceBase.Run(new CEngineService());
        }
    }
}
