/*
 * Runs as a queued-command thread that drains settings-change commands and, for each one,
 * downloads the matching settings from the server named in the command over a net.tcp binding.
 * Every handler follows the same steps: load the local file through CSettingsLoaderT, log its time
 * stamp, request the remote settings, and store a non-null result locally. Rules, advanced
 * settings and phrases are then pushed into CEngineState, and rules also refresh the address
 * actualizer's observed objects. Security and transport agent settings are only written to disk
 * here. An error in one command is logged and does not stop the rest of the batch.
 */
#region Imports

using System;
using ER.Engine.Processor;
using C2Common.Patterns;
using ER.Engine.Common;

#endregion

namespace ER.Engine.Settings
{
    class CThreadSettingsUpdater : CQueuedCommandsProcessingThread<ISettingsUpdaterCommand>
    {
        /// <summary>
        /// Supplies the file names each loader reads and writes.
        /// </summary>
        private ISettingsStorageConfig m_config;

        public CThreadSettingsUpdater(ISettingsStorageConfig config, CQueuedCommandsQueueT<ISettingsUpdaterCommand> queue, int iSleepTime)
            : base(queue, iSleepTime)
        {
            m_config = config;
        }

        /// <summary>
        /// Method is in charge of processing commands from queue.
        /// </summary>
        protected override void ProcessQueue()
        {
            // Takes every queued command at once and handles them one by one on this thread.
            var items = m_queue.GetAllItems();
            foreach(var command in items)
            {
                // Dispatch is by runtime type, checked in this order; a command matching none of
                // these types is ignored.
                if (command is CSettingsUpdaterCommandRulesChanged)
                {
                    UpdateSettings((CSettingsUpdaterCommandRulesChanged)command);
                }
                else if (command is CSettingsUpdaterCommandAdvancedSettingsChanged)
                {
                    UpdateSettings((CSettingsUpdaterCommandAdvancedSettingsChanged)command);
                }
                else if (command is CSettingsUpdaterCommandSecurityChanged)
                {
                    UpdateSettings((CSettingsUpdaterCommandSecurityChanged)command);
                }
                else if (command is CSettingsUpdaterCommandPhrasesChanged)
                {
                    UpdateSettings((CSettingsUpdaterCommandPhrasesChanged)command);
                }
                else if (command is CSettingsUpdaterCommandTransportAgentSettingsChanged)
                {
                    UpdateSettings((CSettingsUpdaterCommandTransportAgentSettingsChanged)command);
                }
            }
        }

        /// <summary>
        /// Updates rules from remote server.
        /// </summary>
        /// <param name="command">command.</param>
        /// <returns></returns>
        private void UpdateSettings(CSettingsUpdaterCommandRulesChanged command)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("CThreadSettingsUpdater. Processing command CSettingsUpdaterCommandRulesChanged.");

                CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(command.SourceServerUrl, EnumClientBindingType.bidingNetTcp);
                // Rules files are per tenant, so the tenant name goes to the loader as well as to
                // the download.
                CSettingsLoaderT<global::Settings.RulesSettings> loader = new CSettingsLoaderT<global::Settings.RulesSettings>(m_config.SettingsFileNameRules, command.TenantName);

                // If loading throws, the catch below logs it and no download is attempted.
                global::Settings.RulesSettings localSettings = loader.Load();
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Local rules time stamp {0}.", localSettings.TimeStamp));

                // Only the rules request sends the local time stamp; the other handlers pass a
                // default DateTime.
                global::Settings.RulesSettings remoteSettings
                    = caller.Service.DownloadRules(command.TenantName, localSettings.TimeStamp);

                // A null reply leaves both the local file and the engine state unchanged.
                if (remoteSettings != null)
                {
                    // The file is written first, so if ChangeSettings then throws, the disk holds
                    // the new rules while the engine keeps the old ones.
                    loader.Store(remoteSettings);
                    // Only the tenant and rules arguments are filled; the advanced settings and
                    // phrases arguments get null.
                    CSingletonT<CEngineState>.Instance.ChangeSettings(command.TenantName, remoteSettings, null, null);
                    // Reloads the actualizer's observed objects from its feeder once the new rules
                    // are in the engine state.
                    CSingletonT<CEngineState>.Instance.ThreadActualizer.ChangeListObservableObjects();
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Downloaded new rules. Time stamp {0}", remoteSettings.TimeStamp));
                }
            }

            catch (Exception ex)
            {
                // The source URL is logged so the failing server can be identified; the next
                // command in the batch still runs.
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, string.Format("Failed to download rules from {0}", command.SourceServerUrl));
            }
        }

        /// <summary>
        /// Updates advanced settings from remote server.
        /// </summary>
        /// <param name="command">command.</param>
        /// <returns></returns>
        private void UpdateSettings(CSettingsUpdaterCommandAdvancedSettingsChanged command)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("CThreadSettingsUpdater. Processing command CSettingsUpdaterCommandAdvancedSettingsChanged.");

                CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(command.SourceServerUrl, EnumClientBindingType.bidingNetTcp);
                // Advanced settings take no tenant, either for the loader or for the download.
                CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings> loader = new CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings>(m_config.SettingsFileNameAdvanced);

                global::Settings.Advanced.AdvancedSettings localSettings = loader.Load();
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Local advanced settings time stamp {0}.", localSettings.TimeStamp));

                // The local time stamp is only logged; the request passes new DateTime(), which is
                // DateTime.MinValue.
                global::Settings.Advanced.AdvancedSettings remoteSettings
                    = caller.Service.DownloadAdvancedSettings(new DateTime());

                if (remoteSettings != null)
                {
                    loader.Store(remoteSettings);
                    // Fills only the advanced settings argument of ChangeSettings.
                    CSingletonT<CEngineState>.Instance.ChangeSettings(null, null, remoteSettings, null);
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Downloaded new advanced settings. Time stamp {0}", remoteSettings.TimeStamp));
                }
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, string.Format("Failed to download advanced settings from {0}", command.SourceServerUrl));
            }
        }

        private void UpdateSettings(CSettingsUpdaterCommandTransportAgentSettingsChanged command)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("CThreadSettingsUpdater. Processing command CSettingsUpdaterCommandTransportAgentSettingsChanged.");

                CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(command.SourceServerUrl, EnumClientBindingType.bidingNetTcp);
                // Transport agent settings are loaded without a tenant name.
                CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings> loader = new CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings>(m_config.SettingsFileNameTransportAgent);

                global::Settings.Agent.TransportAgentSettings localSettings = loader.Load();
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Local transport agent settings time stamp {0}.", localSettings.TimeStamp));

                global::Settings.Agent.TransportAgentSettings remoteSettings
                    = caller.Service.DownloadTransportAgentSettings(new DateTime());

                if (remoteSettings != null)
                {
                    // Only the file is updated; this handler passes nothing to CEngineState.
                    loader.Store(remoteSettings);
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Downloaded new transport agent settings. Time stamp {0}", remoteSettings.TimeStamp));
                }
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, string.Format("Failed to download transport agent settings from {0}", command.SourceServerUrl));
            }
        }

        /// <summary>
        /// Returns true without doing any work; command handling lives in ProcessQueue.
        /// </summary>
        protected override bool OnThreadLoop()
        {
            return true;
        }

        private void UpdateSettings(CSettingsUpdaterCommandSecurityChanged command)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("CThreadSettingsUpdater. Processing command CSettingsUpdaterCommandSecurityChanged.");

                CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(command.SourceServerUrl, EnumClientBindingType.bidingNetTcp);
                // Security settings are per tenant, both for the file and for the download, as
                // with rules.
                CSettingsLoaderT<global::Settings.Security.SecuritySettings> loader = new CSettingsLoaderT<global::Settings.Security.SecuritySettings>(m_config.SettingsFileNameSecurity, command.TenantName);

                global::Settings.Security.SecuritySettings localSettings = loader.Load();
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Local security settings time stamp {0}.", localSettings.TimeStamp));

                // As with advanced settings, the local time stamp is only logged and a default
                // DateTime is sent.
                global::Settings.Security.SecuritySettings remoteSettings
                    = caller.Service.DownloadSecuritySettings(command.TenantName, new DateTime());

                if (remoteSettings != null)
                {
                    // Written to the file only; this handler does not change CEngineState.
                    loader.Store(remoteSettings);
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Downloaded new security settings. Time stamp {0}", remoteSettings.TimeStamp));
                }
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, string.Format("Failed to download security settings from {0}", command.SourceServerUrl));
            }
        }

        private void UpdateSettings(CSettingsUpdaterCommandPhrasesChanged command)
        {
            try
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("CThreadSettingsUpdater. Processing command CSettingsUpdaterCommandPhrasesChanged.");

                CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(command.SourceServerUrl, EnumClientBindingType.bidingNetTcp);
                // Phrases, like advanced settings, are loaded without a tenant name.
                CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings> loader = new CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings>(m_config.SettingsFileNamePhrases);

                global::Settings.Phrases.PhrasesSettings localSettings = loader.Load();
                CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Local phrases time stamp {0}.", localSettings.TimeStamp));

                global::Settings.Phrases.PhrasesSettings remoteSettings
                    = caller.Service.DownloadPhrases(new DateTime());

                if (remoteSettings != null)
                {
                    loader.Store(remoteSettings);
                    // Fills only the phrases argument; tenant, rules and advanced settings are
                    // passed as null.
                    CSingletonT<CEngineState>.Instance.ChangeSettings(null, null, null, remoteSettings);
                    CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("CThreadSettingsUpdater. Downloaded new phrases. Time stamp {0}", remoteSettings.TimeStamp));
                }
            }
            catch (Exception ex)
            {
                CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, string.Format("Failed to download phrases from {0}", command.SourceServerUrl));
            }
        }
    }
}
