/*
 * Runs as a single WCF service instance that serves this server's settings to peers and pulls
 * newer settings from them. The Download methods load a local settings file and return it only
 * when its timestamp is strictly later than the caller's; otherwise they return null. Any failure
 * is wrapped in a FaultException. The Notify methods only add a command to m_commandsQueue, and
 * that same queue is handed to the updater created in StartSettingsSynchronizer. Unless
 * stand-alone mode is on, StartSettingsSynchronizer also runs DownloadLatestSettings on a worker.
 * That method queries every other catalog server, stores newer copies locally and passes some of
 * them to CEngineState. StopSettingsSynchronizer stops both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using C2Common.Patterns;
using C2Common.LogFile;
using ER.Engine.Common;
using ER.Engine.Settings;
using ER.Engine.Private;
using C2Common;



namespace ER.Engine
{
	[ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
	public class SettingsSynchronizer : ISettingsSynchronizer
	{
		/// <summary>
		/// Filled by the Notify methods and passed to CThreadSettingsUpdater in
		/// StartSettingsSynchronizer. It exists from construction, so notifications that arrive
		/// before start or after stop are still added.
		/// </summary>
		private CQueuedCommandsQueueT<ISettingsUpdaterCommand> m_commandsQueue = new CQueuedCommandsQueueT<ISettingsUpdaterCommand>();
		/// <summary>
		/// Set by a constructor; the parameterless WCF constructor builds the default config.
		/// </summary>
		private ISettingsStorageConfig m_config;
		/// <summary>
		/// Null until StartSettingsSynchronizer runs outside stand-alone mode.
		/// StopSettingsSynchronizer sets it back to null, so the next start builds a new updater.
		/// </summary>
		private CThreadSettingsUpdater m_threadSettingsUpdater;
		/// <summary>
		/// Built once on the first start and reused afterwards. Its lambda keeps the URL passed to
		/// that first StartSettingsSynchronizer call.
		/// </summary>
		private C2WorkerThreadSimple m_threadStarter;


		/// <summary>
		/// THis default constructor is intended for usage by WCF service.
		/// </summary>
		public SettingsSynchronizer()
		{
			m_config = new CSettingsStorageConfigDefault();
		}

		/// <summary>
		/// Lets the config be supplied directly instead of using CSettingsStorageConfigDefault.
		/// </summary>
		internal SettingsSynchronizer(ISettingsStorageConfig config)
		{
			m_config = config;
		}

		/// <summary>
		/// Queries peers for each settings kind in this order: advanced, transport agent, rules,
		/// security, phrases. Each kind has its own try/catch. If a call throws, for example when a
		/// server is unreachable, the remaining servers and tenants for that kind are skipped, but
		/// the next kind still runs. Every request sends the local timestamp, so a peer returns
		/// data only when it holds a newer copy.
		/// </summary>
		protected void DownloadLatestSettings(Uri urlSettingsSynchronizer)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadLatestSettings.");

			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching latest settings versions.");
			try
			{
				// start with all other servers in the catalog (but skip the current one)
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Enumerating other servers.");
					// The Where query is lazy, so the catalog is enumerated again and every entry
					// is parsed as a Uri on each foreach below. The comparison covers scheme,
					// host, port, path and query, ignoring case. Entries that match
					// urlSettingsSynchronizer are dropped. An entry that cannot be parsed throws
					// during the logging loop, which lands in the outer catch, so no kind is
					// downloaded.
					IEnumerable<string> enumOtherServers = m_config.ServersCatalog.EnumServers.Where(strUrl => 0 != Uri.Compare(urlSettingsSynchronizer, new Uri(strUrl), UriComponents.HttpRequestUrl, UriFormat.Unescaped, StringComparison.CurrentCultureIgnoreCase));
					foreach (string strServer in enumOtherServers)
					{
						CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(strServer);
					}
				
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("");

				// download advanced settings
				try
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching advanced settings.");

					CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings> objLoaderAdvanced = new CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings>(m_config.SettingsFileNameAdvanced);
					global::Settings.Advanced.AdvancedSettings objAdvancedSettingsLocal = objLoaderAdvanced.Load();
					
					// The local copy is replaced after each hit, so later servers are asked with
					// the raised timestamp. For example, with local T1, server A holding T3 and
					// server B holding T2: A returns T3, which is stored, then B returns null
					// because T2 is not after T3.
					foreach (string strServerUrl in enumOtherServers)
					{
						CEngineCallerSettingsSynchronizer objCaller = new CEngineCallerSettingsSynchronizer(strServerUrl);
						global::Settings.Advanced.AdvancedSettings objAdvancedSettingsServer = objCaller.Service.DownloadAdvancedSettings(objAdvancedSettingsLocal.TimeStamp);
						if (objAdvancedSettingsServer != null)
						{
							CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Found advanced settings at {0}.", strServerUrl));
							
							objLoaderAdvanced.Store(objAdvancedSettingsServer);
							objAdvancedSettingsLocal = objAdvancedSettingsServer;
							
							// Applies the downloaded advanced settings to the running engine
							// state, passing null for the other three arguments.
							CSingletonT<CEngineState>.Instance.ChangeSettings(null, null, objAdvancedSettingsServer, null);
						}
					}
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest advanced settings version.");
				}

				// download transport agent settings
				try
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching transport agent settings.");

					CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings> objLoaderTransportAgent = new CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings>(m_config.SettingsFileNameTransportAgent);
					global::Settings.Agent.TransportAgentSettings objTransportAgentSettingsLocal = objLoaderTransportAgent.Load();
					
					foreach (string strServerUrl in enumOtherServers)
					{
						CEngineCallerSettingsSynchronizer objCaller = new CEngineCallerSettingsSynchronizer(strServerUrl);
						global::Settings.Agent.TransportAgentSettings objTransportAgentSettingsServer = objCaller.Service.DownloadTransportAgentSettings(objTransportAgentSettingsLocal.TimeStamp);
						if (objTransportAgentSettingsServer != null)
						{
							CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Found transport agent settings at {0}.", strServerUrl));
							
							// Transport agent settings are written to the local file only; they
							// are not passed to ChangeSettings.
							objLoaderTransportAgent.Store(objTransportAgentSettingsServer);
							objTransportAgentSettingsLocal = objTransportAgentSettingsServer;
						}
					}
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest transport agent settings version.");
				}



				// for each tenant download rules and security settings
				List<string> lstTenantNames = new List<string> { null };

				// Reloaded from the file rather than reusing the earlier copy, so the tenant list
				// reflects any advanced settings stored just above.
				CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings> objLoaderAdvanced2 = new CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings>(m_config.SettingsFileNameAdvanced);
				global::Settings.Advanced.AdvancedSettings objAdvancedSettings2 = objLoaderAdvanced2.Load();
				if ((objAdvancedSettings2 != null) && (objAdvancedSettings2.Tenants != null) && (objAdvancedSettings2.Tenants.Count > 0))
				{
					// Drops the null placeholder so that only named tenants are queried.
					lstTenantNames.Clear();
					IEnumerable<string> name = objAdvancedSettings2.Tenants.Select(x => x.Name);
					lstTenantNames.AddRange(name);
				}


				try
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching rules settings.");
					// Servers form the outer loop and tenants the inner one. The local file is
					// loaded again on every pass, so a copy stored for a tenant from one server
					// raises the timestamp sent to the next server.
					foreach (string strServerUrl in enumOtherServers)
					{
						foreach (string strTenantName in lstTenantNames)
						{
							// rules
							CSettingsLoaderT<global::Settings.RulesSettings> objLoaderRules = new CSettingsLoaderT<global::Settings.RulesSettings>(m_config.SettingsFileNameRules, strTenantName);
							global::Settings.RulesSettings objRulesSettingsLocal = objLoaderRules.Load();
							
							CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Local settings time stamp {0}", objRulesSettingsLocal.TimeStamp));
							
							CEngineCallerSettingsSynchronizer objCaller = new CEngineCallerSettingsSynchronizer(strServerUrl);
							global::Settings.RulesSettings objRulesSettingsServer = objCaller.Service.DownloadRules(strTenantName, objRulesSettingsLocal.TimeStamp);
							if (objRulesSettingsServer != null)
							{
								CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Found rules settings at {0} time stamp {1}.", strServerUrl, objRulesSettingsServer.TimeStamp));
								
								objLoaderRules.Store(objRulesSettingsServer);
								
								// Hands the new rules to the engine state for this tenant, with
								// the advanced and phrases arguments set to null.
								CSingletonT<CEngineState>.Instance.ChangeSettings(strTenantName, objRulesSettingsServer, null, null);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest rules settings version.");
				}

				// security
				try
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching security settings.");
					foreach (string strServerUrl in enumOtherServers)
					{
						foreach (string strTenantName in lstTenantNames)
						{
							// Security files are per tenant, like rules.
							CSettingsLoaderT<global::Settings.Security.SecuritySettings> objLoaderSecurity = new CSettingsLoaderT<global::Settings.Security.SecuritySettings>(m_config.SettingsFileNameSecurity, strTenantName);
							global::Settings.Security.SecuritySettings objSecuritySettingsLocal = objLoaderSecurity.Load();
							
							CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Local settings time stamp {0}", objSecuritySettingsLocal.TimeStamp));
							
							CEngineCallerSettingsSynchronizer objCaller = new CEngineCallerSettingsSynchronizer(strServerUrl);
							global::Settings.Security.SecuritySettings objSecuritySettingsServer = objCaller.Service.DownloadSecuritySettings(strTenantName, objSecuritySettingsLocal.TimeStamp);
							if (objSecuritySettingsServer != null)
							{
								CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Found security settings at {0} time stamp {1}.", strServerUrl, objSecuritySettingsServer.TimeStamp));
								
								// Security settings are stored locally only; ChangeSettings is not
								// called for them.
								objLoaderSecurity.Store(objSecuritySettingsServer);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest security settings version.");
				}

				// phrases settings
				try
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching phrases settings.");
					foreach (string strServerUrl in enumOtherServers)
					{
						foreach (string strTenantName in lstTenantNames)
						{
							// The phrases loader takes no tenant name, so the same file is checked
							// once per tenant per server. After the first store, later checks
							// return null unless a server holds an even newer copy.
							CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings> objLoaderPhrases = new CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings>(m_config.SettingsFileNamePhrases);
							global::Settings.Phrases.PhrasesSettings objPhrasesSettingsLocal = objLoaderPhrases.Load();
							
							CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Local settings time stamp {0}", objPhrasesSettingsLocal.TimeStamp));
							
							CEngineCallerSettingsSynchronizer objCaller = new CEngineCallerSettingsSynchronizer(strServerUrl);
							global::Settings.Phrases.PhrasesSettings objPhrasesSettingsServer = objCaller.Service.DownloadPhrases(objPhrasesSettingsLocal.TimeStamp);
							if (objPhrasesSettingsServer != null)
							{
								CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Found phrases settings at {0} timestamp {1}.", strServerUrl, objPhrasesSettingsServer.TimeStamp));
								
								objLoaderPhrases.Store(objPhrasesSettingsServer);
								
								// Passes the tenant name of the current pass along with the
								// phrases.
								CSingletonT<CEngineState>.Instance.ChangeSettings(strTenantName, null, null, objPhrasesSettingsServer);
							}
						}
					}
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest phrases version.");
				}

				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Finished searching latest settings versions.");

			}
			catch (Exception ex)
			{
				// log & leave
				CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to search for newer settings version.");
			}
		}

		/// <summary>
		/// In stand-alone mode nothing is started. Otherwise it starts the updater and then the
		/// download worker. Download failures are only logged and never reach the caller.
		/// </summary>
		public void StartSettingsSynchronizer(Uri urlSettingsSynchronizer)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. StartSettingsSynchronizer.");

			string strStarting = string.Format("Starting settings storage service\r\nStand alone mode: '{0}'\r\nSettings file name: '{1}'", m_config.StandAloneMode, m_config.SettingsFileNameRules);
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMulitiline(strStarting, default(EnumC2LogFileLevel));

			bool blStandAloneMode = false;
			if (m_config != null)
			{
				blStandAloneMode = m_config.StandAloneMode;
			}

			if (!blStandAloneMode)
			{
				// start the updater thread
				m_threadSettingsUpdater = new CThreadSettingsUpdater(m_config, m_commandsQueue, 500);
				m_threadSettingsUpdater.Start(ApartmentState.Unknown);

				// try to retrieve the settings
				try
				{
					// The worker is created only on the first call, so later calls rerun the
					// download with the URL captured here.
					if (m_threadStarter == null)
					{
						m_threadStarter = new C2WorkerThreadSimple(() =>
							{
								DownloadLatestSettings(urlSettingsSynchronizer);
							});
					}

					// If a previous download pass is still running, it is stopped before the
					// worker is started again.
					if (m_threadStarter.IsRunning())
						m_threadStarter.Stop(2000);

					m_threadStarter.Start(ApartmentState.Unknown);
				}
				catch (Exception ex)
				{
					CSingletonT<CEngineState>.Instance.LogFile.LogException(ex, "Failed to download latest settings version.");
				}
			}
		}

		/// <summary>
		/// Stops the updater and clears it so that a later start makes a new one. The download
		/// worker is kept for reuse and stopped only if it is running. Commands already in
		/// m_commandsQueue stay there.
		/// </summary>
		public void StopSettingsSynchronizer()
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. StopSettingsSynchronizer.");

			// stop the threads first
			if (m_threadSettingsUpdater != null)
			{
				CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. Stopping settings updater thread.");

				m_threadSettingsUpdater.Stop();
				m_threadSettingsUpdater = null;
			}

			if (m_threadStarter != null && m_threadStarter.IsRunning())
				m_threadStarter.Stop(2000);

		}


	
		/// <summary>
		/// Only enqueues a command carrying the tenant name and source URL, and returns at once.
		/// Acting on the change is left to whatever drains the queue, which suits the one-way
		/// contract.
		/// </summary>
		public void NotifySettingsChangedRules(string strTenantName, string strSourceServerUrl)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. NotifySettingsChangedRules.");

			m_commandsQueue.Add(new CSettingsUpdaterCommandRulesChanged(strTenantName, strSourceServerUrl));
		}

		public void NotifySettingsChangedAdvanced(string strSourceServerUrl)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. NotifySettingsChangedAdvanced.");

			m_commandsQueue.Add(new CSettingsUpdaterCommandAdvancedSettingsChanged(strSourceServerUrl));
		}

		public void NotifySettingsChangedRulesSecurity(string strTenantName, string strSourceServerUrl)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. NotifySettingsChangedRulesSecurity.");

			m_commandsQueue.Add(new CSettingsUpdaterCommandSecurityChanged(strTenantName, strSourceServerUrl));
		}

		public void NotifySettingsChangedPhrases(string strSourceServerUrl)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. NotifySettingsChangedPhrases.");

			m_commandsQueue.Add(new CSettingsUpdaterCommandPhrasesChanged(strSourceServerUrl));
		}

		public void NotifySettingsChangedTransportAgent(string strSourceServerUrl)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. NotifySettingsChangedTransportAgent.");

			m_commandsQueue.Add(new CSettingsUpdaterCommandTransportAgentSettingsChanged(strSourceServerUrl));
		}

		/// <summary>
		/// Loads the named tenant's rules file and returns it only when its timestamp is strictly
		/// after timeStamp. For local T2: a caller sending T1 gets the settings, and a caller
		/// sending T2 or later gets null, which DownloadLatestSettings treats as nothing newer.
		/// </summary>
		public global::Settings.RulesSettings DownloadRules(string strTenantName, DateTime timeStamp)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadRules.");

			try
			{
				CSettingsLoaderT<global::Settings.RulesSettings> objLoader = new CSettingsLoaderT<global::Settings.RulesSettings>(m_config.SettingsFileNameRules, strTenantName);
				global::Settings.RulesSettings objSettings = objLoader.Load();

				if (objSettings.TimeStamp <= timeStamp)
				{
					return null;
				}

				return objSettings;
			}
			catch (Exception ex)
			{
				// Every exception, including a failed load, becomes a FaultException that carries
				// only the message text, so the peer receives a service fault rather than the
				// original exception.
				throw new FaultException(ex.Message);
			}
		}

		/// <summary>
		/// Same newer-than rule as DownloadRules, applied to the single advanced settings file.
		/// </summary>
		public global::Settings.Advanced.AdvancedSettings DownloadAdvancedSettings(DateTime timeStamp)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadAdvancedSettings.");

			try
			{
				CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings> objLoader = new CSettingsLoaderT<global::Settings.Advanced.AdvancedSettings>(m_config.SettingsFileNameAdvanced);
				global::Settings.Advanced.AdvancedSettings objSettings = objLoader.Load();

				if (objSettings.TimeStamp <= timeStamp)
				{
					return null;
				}

				return objSettings;
			}
			catch (Exception ex)
			{
				throw new FaultException(ex.Message);
			}
		}

		/// <summary>
		/// Same newer-than rule as DownloadRules, applied to the named tenant's security file.
		/// </summary>
		public global::Settings.Security.SecuritySettings DownloadSecuritySettings(string strTenantName, DateTime timeStamp)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadSecuritySettings.");

			try
			{
				CSettingsLoaderT<global::Settings.Security.SecuritySettings> objLoader = new CSettingsLoaderT<global::Settings.Security.SecuritySettings>(m_config.SettingsFileNameSecurity, strTenantName);
				global::Settings.Security.SecuritySettings objSettings = objLoader.Load();

				if (objSettings.TimeStamp <= timeStamp)
				{
					return null;
				}

				return objSettings;
			}
			catch (Exception ex)
			{
				throw new FaultException(ex.Message);
			}
		}

		/// <summary>
		/// Same newer-than rule, applied to the phrases file, which has no tenant name.
		/// </summary>
		public global::Settings.Phrases.PhrasesSettings DownloadPhrases(DateTime timeStamp)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadPhrases.");

			try
			{
				CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings> objLoader = new CSettingsLoaderT<global::Settings.Phrases.PhrasesSettings>(m_config.SettingsFileNamePhrases);
				global::Settings.Phrases.PhrasesSettings objSettings = objLoader.Load();

				if (objSettings.TimeStamp <= timeStamp)
				{
					return null;
				}

				return objSettings;
			}
			catch (Exception ex)
			{
				throw new FaultException(ex.Message);
			}
		}

		/// <summary>
		/// Same newer-than rule, applied to the single transport agent settings file.
		/// </summary>
		public global::Settings.Agent.TransportAgentSettings DownloadTransportAgentSettings(DateTime timeStamp)
		{
			CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings synchronizer. DownloadTransportAgentSettings.");

			try
			{
				CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings> objLoader = new CSettingsLoaderT<global::Settings.Agent.TransportAgentSettings>(m_config.SettingsFileNameTransportAgent);
				global::Settings.Agent.TransportAgentSettings objSettings = objLoader.Load();

				if (objSettings.TimeStamp <= timeStamp)
				{
					return null;
				}

				return objSettings;
			}
			catch (Exception ex)
			{
				throw new FaultException(ex.Message);
			}
		}
	}
}
