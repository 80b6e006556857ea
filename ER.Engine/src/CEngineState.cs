/*
 * Holds the engine's shared state: tenant and test rule sets, advanced and phrase settings,
 * blacklists, Active Directory user and group caches, service and notification containers, and
 * background worker threads. The constructor fills everything from settings files while logging
 * still goes to a CLogFileFake. Create must follow to attach the real logger and cache context,
 * rebuild the group cache, apply advanced settings and start the workers. ChangeSettings and the
 * test-rule methods swap settings at run time and re-register the groups named in active rules.
 * Methods that change settings lock m_syncRoot, and ShutDown stops the workers and releases the
 * caches.
 */
using ER.CloudStorage.Common;
using ER.Engine.Licensing;
using ER.Engine.Processor;
using ER.Engine.Processor.Notifs;
using ER.Engine.Settings;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Cache;
using Settings.Advanced;
using Settings.Phrases;
using System.Collections.Generic;
using System.Linq;
using Common.AD;
using Settings;
using Settings.Filters;

namespace ER.Engine
{
	internal class CEngineState : C2Common.Patterns.CSingletonT<CEngineState>
	{
		private CLicenseInfoHolder m_licenseInfo;
		/// <summary>
		/// Production rule sets are keyed by tenant name and test rule sets by test id. Both use
		/// ExchangeRules.3.xml, but from different roots: CSettingsRootFolderPath and
		/// TestSettingsRootFolderPath.
		/// </summary>
		private CSettingsContainerT<RulesSettings> m_settingsRules;
		private CSettingsContainerT<RulesSettings> m_settingsTestRules;
		private AdvancedSettings m_settingsAdvanced;
		private PhrasesSettings m_phrases;
		private BlacklistsSettings m_blacklistsSettings;

		private CBifurcatedRulesContainer m_bifurcatedRules;
		private CSecureItemsRulesContainer m_secureItemsRules;
		private CServicesContainer m_services;
		private CServiceNotifSendersContainer m_notifsSenders;
		private CLicensedUsersContainer m_licencedUsersContainer;
		/// <summary>
		/// The constructor builds these workers. Create replaces the blacklist updater and
		/// organization loader, then starts those two and the license checker. ShutDown stops all
		/// four.
		/// </summary>
		private	ER.Engine.Licensing.CThreadLicenseInfoChecker m_threadLicenseChecker;
		private CThreadBlacklistsUpdater m_threadBlacklistUpdater;
		private CThreadOrganizationInfoLoader m_threadOrganizationInfoLoader;
		private CThreadEmailAddressesActualizer m_threadActualizer;
		private CacheContext m_cacheContext;
		private AdUsersCache m_cacheUsers;
		private AdGroupsCache m_cacheGroups;
		
		/// <summary>
		/// These are defaults until Create runs: m_logFile is a CLogFileFake until Create passes
		/// the real log file, and the TimeProvider setter can swap the time source.
		/// </summary>
		private ITimeProvider m_timeProvider = new CTimeProvider();
		private global::Common.IAgentLogFile m_logFile = new CLogFileFake();
		private CStatsCalculator m_statsCalculator = new CStatsCalculator();
		/// <summary>
		/// Only touched through the OrganizationInfo property, which takes m_syncRoot on both read
		/// and write.
		/// </summary>
		private global::Engine.Common.OrganizationInfo m_organizationInfo;
		/// <summary>
		/// Guards Create, settings changes, ShutDown and RefreshGroupsCache. Monitor locks are
		/// reentrant, so RefreshGroupsCache can be called from methods that already hold it.
		/// </summary>
		private object m_syncRoot = new object();

		public CEngineState()
			: base()
		{
			// Creating new empty settings for settings containers so constructors and getters doesn't have to deal with NULLs.
			// These will be overridden by CEngineState.Create(), which is invoked after initial constructor startup.
			CommonInit();

			// Loads both rule containers from disk right after CommonInit has created them empty.
			m_settingsRules.Load();
			m_settingsTestRules.Load();

			var loaderAdv = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");
			m_settingsAdvanced = loaderAdv.Load();

			var loaderPhr = new CSettingsLoaderT<PhrasesSettings>("PhrasesDatabase.xml");
			m_phrases = loaderPhr.Load();

			var cacheBlacklists = new CBlacklistsCache("BlacklistsCache.xml");
			m_blacklistsSettings = cacheBlacklists.Load();

			// Create never starts the actualizer, but ShutDown still stops it.
			m_threadActualizer = new Settings.CThreadEmailAddressesActualizer();

			m_threadLicenseChecker = new ER.Engine.Licensing.CThreadLicenseInfoChecker();
			m_threadBlacklistUpdater = CThreadBlacklistsUpdaterFactory.Create(m_logFile);

			m_threadOrganizationInfoLoader = new CThreadOrganizationInfoLoader(m_logFile);
		}

		/// <summary>
		/// Creates a fresh license holder, unloaded rule containers, default advanced and phrase
		/// settings, empty rule and service containers, and user and group caches built with
		/// CacheConfigDefault. It runs from the constructor and again from the test Create, so it
		/// replaces whatever state is already there.
		/// </summary>
		private void CommonInit()
		{
			m_licenseInfo = new CLicenseInfoHolder();
			m_settingsRules = new CSettingsContainerT<RulesSettings>(
				"ExchangeRules.3.xml",
				CSettingsRootFolderPath.Value);
			m_settingsTestRules = new CSettingsContainerT<RulesSettings>(
				"ExchangeRules.3.xml",
				TestSettingsRootFolderPath.Value);
			m_settingsAdvanced = new AdvancedSettings();
			m_phrases = new PhrasesSettings();
			
			m_bifurcatedRules = new CBifurcatedRulesContainer();
			m_secureItemsRules = new CSecureItemsRulesContainer();
			m_services = new CServicesContainer();
			m_notifsSenders = new CServiceNotifSendersContainer();
			// The licensed-users container is built over this notification sender container, so
			// both are replaced together.
			m_licencedUsersContainer = new CLicensedUsersContainer(m_notifsSenders);

			// This is non-null only on a second run, from the test Create. The previous group
			// cache is shut down before a new one replaces it.
			if (m_cacheGroups != null)
			{
				m_cacheGroups.ShutDown();
			}
			var cacheConfig = new CacheConfigDefault();
			m_cacheUsers = new AdUsersCache(m_logFile, cacheConfig);
			m_cacheGroups = new AdGroupsCache(m_logFile, cacheConfig);
		}

		/// <summary>
		/// Swaps in the real logger and cache context, then builds caches bound to that context.
		/// Initialize runs before RefreshGroupsCache registers groups into the new group cache, and
		/// LoadAdvancedSettings then writes to the new user cache and logger. Only after that are
		/// the workers rebuilt and started.
		/// </summary>
		public void Create(global::Common.IAgentLogFile logFile, CacheContext cacheContext)
		{
			lock (m_syncRoot)
			{
				m_logFile = logFile;
				m_cacheContext = cacheContext;

				m_cacheUsers = new AdUsersCache(cacheContext);
				m_cacheGroups = new AdGroupsCache(cacheContext);
				m_cacheGroups.Initialize();

				RefreshGroupsCache();

				LoadAdvancedSettings();

				// The workers built in the constructor hold the start-up logger; these log to the real one.
				m_threadBlacklistUpdater = CThreadBlacklistsUpdaterFactory.Create(m_logFile);
				m_threadOrganizationInfoLoader = new CThreadOrganizationInfoLoader(m_logFile);

				m_threadLicenseChecker.Start();

				m_threadBlacklistUpdater.Start();

				m_threadOrganizationInfoLoader.Start();
			}
		}

		// metoda pomocnicza dla testów
		internal void Create(
			global::Common.IAgentLogFile logFile,
			ER.Shared.RulesProcessor.Cache.ICacheConfig cacheConfig,
			ISettingsStorageConfig settingsStorageConfig,
			IEnumerable<RuleDesc> rules,
			PhrasesSettings phrases,
			BlacklistsSettings blacklists = null)
		{
			lock (m_syncRoot)
			{
				// Resets all engine state first, so each test starts from fresh containers and
				// caches.
				CommonInit();

				m_logFile = logFile;
				m_cacheContext = new CacheContext(logFile, cacheConfig);

				m_cacheUsers = new AdUsersCache(m_logFile, cacheConfig);
				m_cacheGroups = new AdGroupsCache(m_logFile, cacheConfig);
				
				// Replaces the stored rule sets with a single set under the tenant name "default"
				// and writes it through Store.
				m_settingsRules.Clear();

				var settings = new RulesSettings();
				settings.Rules = rules.ToArray();
				m_settingsRules.Add("default", settings);
				m_settingsRules.Store();

				// The phrases are written to PhrasesDatabase.xml, and the engine keeps the object
				// returned by CObjectCloner.ProceedWcf for them.
				var loader = new CSettingsLoaderT<PhrasesSettings>("PhrasesDatabase.xml");
				loader.Store(phrases);
				m_phrases = C2Common.CObjectCloner<PhrasesSettings>.ProceedWcf(phrases);

				m_cacheGroups.Initialize();
				RefreshGroupsCache();

				m_blacklistsSettings = C2Common.CObjectCloner<BlacklistsSettings>.ProceedWcf(blacklists);
			}
		}

		// metoda pomocnicza dla Integration Tests
		internal void Create(
			global::Common.IAgentLogFile logFile,
			ER.Shared.RulesProcessor.Cache.ICacheConfig cacheConfig,
			ISettingsStorageConfig settingsStorageConfig,
			IEnumerable<RuleDesc> rules,
			PhrasesSettings phrases,
			AdvancedSettings settingsAdvanced)
		{
			// Runs the test setup without blacklists, then stores and applies the given advanced
			// settings. The shorter overload leaves those at the defaults from CommonInit.
			Create(logFile, cacheConfig, settingsStorageConfig, rules, phrases);
			m_settingsAdvanced = settingsAdvanced;

			var loader = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");
			loader.Store(m_settingsAdvanced);

			LoadAdvancedSettings();
		}

		/// <summary>
		/// Applies a settings push for one tenant, and a null argument leaves that part unchanged.
		/// Services are reset on every call, even when all three arguments are null.
		/// </summary>
		public void ChangeSettings(string strTenantName,
			RulesSettings settingsRules, AdvancedSettings settingsAdvanced, PhrasesSettings phrases)
		{
			lock (m_syncRoot)
			{
				m_services.ResetAfterSettingsChange();

				if (settingsRules != null)
				{
					// Stores the rules under the tenant name, then re-registers groups, because
					// the groups named by active rules may have changed.
					m_settingsRules.Add(strTenantName, settingsRules);
					RefreshGroupsCache();
				}

				if (phrases != null)
				{
					m_phrases = phrases;
				}

				if (settingsAdvanced != null)
				{
					m_settingsAdvanced = settingsAdvanced;

					// Does the same work as LoadAdvancedSettings. It passes each schema extension
					// property's LdapName to the user cache's property name collection, then sets
					// the log count limit and deletes old log files at once.
					m_cacheUsers.PropertyNamesCollection.LoadExtendedPropertyNames(
						settingsAdvanced.SchemaExtension.Properties.Select(x => x.LdapName));

					m_logFile.LogFileManager.MaxLogsCount = m_settingsAdvanced.MaxLogsCount;
					m_logFile.LogFileManager.DeleteOldFiles();
				}
			}
		}

		/// <summary>
		/// Test rules are keyed by an id, separate from tenant names, and a null set is ignored.
		/// Groups from their active rules are registered alongside the production ones.
		/// </summary>
		public void ChangeTestSettings(string strTestRulesId, RulesSettings settingsRules)
		{
			lock (m_syncRoot)
			{
				if (settingsRules != null)
				{
					m_settingsTestRules.Add(strTestRulesId, settingsRules);
					RefreshGroupsCache();
				}
			}
		}

		public void DeleteTestSettings(string strTestRulesId)
		{
			lock (m_syncRoot)
			{
				m_settingsTestRules.Remove(strTestRulesId);
			}
		}

		/// <summary>
		/// Stops each worker that exists, then shuts down the group cache and clears the licensed
		/// users. The null checks let it run at any stage.
		/// </summary>
		public void ShutDown()
		{
			lock (m_syncRoot)
			{
				if (m_threadActualizer != null)
				{
					m_threadActualizer.Stop();
				}

				if (m_threadLicenseChecker != null)
				{
					m_threadLicenseChecker.Stop();
				}
		
				if (m_threadBlacklistUpdater != null)
				{
					m_threadBlacklistUpdater.Stop();
				}

				if (m_threadOrganizationInfoLoader != null)
				{
					m_threadOrganizationInfoLoader.Stop();
				}
		
				if (m_cacheGroups != null)
				{
					m_cacheGroups.ShutDown();
				}
		
				if (m_licencedUsersContainer != null)
				{
					m_licencedUsersContainer.Clear();
				}	
			}
		}

		/// <summary>
		/// Collects the Conditions and the Exceptions filter collection of every active rule across
		/// all production and test rule sets. It hands that list to CCacheGroupsRegistrar to
		/// register in m_cacheGroups, and inactive rules add nothing. Example: two tenants with 3
		/// and 1 active rules give a list of 8 entries.
		/// </summary>
		protected void RefreshGroupsCache()
		{
			lock (m_syncRoot)
			{
				if (m_settingsRules == null || m_cacheGroups == null)
				{
					return;
				}

				var allConditionsFromAllRulesInList = new List<ER.Shared.Settings.Filters.FilterCollection>();
				foreach (RulesSettings rulesSettings in m_settingsRules.GetAllItems().Concat(m_settingsTestRules.GetAllItems()))
				{
					foreach (RuleDesc ruleDesc in rulesSettings.Rules.Where(x => x.Active))
					{
						allConditionsFromAllRulesInList.Add(ruleDesc.Conditions);
						allConditionsFromAllRulesInList.Add(ruleDesc.Exceptions);
					}
				}

				var register = new CCacheGroupsRegistrar();
				register.Proceed(m_cacheGroups, allConditionsFromAllRulesInList);
			}
		}

		/// <summary>
		/// Takes no lock of its own; both Create overloads call it after the user cache and logger
		/// are in place. It does nothing while m_settingsAdvanced is null.
		/// </summary>
		private void LoadAdvancedSettings()
		{
			if (m_settingsAdvanced != null)
			{
				m_cacheUsers.PropertyNamesCollection.LoadExtendedPropertyNames(
					m_settingsAdvanced.SchemaExtension.Properties.Select(x => x.LdapName));
				m_logFile.LogFileManager.MaxLogsCount = m_settingsAdvanced.MaxLogsCount;
				m_logFile.LogFileManager.DeleteOldFiles();
			}
		}

		#region Getters and setters
		internal CLicenseInfoHolder LicenseHolder
		{
			get
			{
				return m_licenseInfo;
			}
		}

		internal ITimeProvider TimeProvider
		{
			get
			{
				return m_timeProvider;
			}
			set
			{
				m_timeProvider = value;
			}
		}

		internal global::Common.IAgentLogFile LogFile
		{
			get
			{
				return m_logFile;
			}
		}

		internal AdUsersCache CacheUsers
		{
			get
			{
				return m_cacheUsers;
			}
		}

		internal AdGroupsCache CacheGroups
		{
			get
			{
				return m_cacheGroups;
			}
		}
		
		internal CLicensedUsersContainer LicencedUsersContainer
		{
			get
			{
				return m_licencedUsersContainer;
			}
		}
		
		internal CServicesContainer ServicesContainer
		{
			get
			{
				return m_services;
			}
		}

		internal CServiceNotifSendersContainer NotifsSenders
		{
			get
			{
				return m_notifsSenders;
			}
		}

		internal CBifurcatedRulesContainer BifurcatedRules
		{
			get
			{
				return m_bifurcatedRules;
			}
		}

		internal CSecureItemsRulesContainer SecureItemsRules
		{
			get
			{
				return m_secureItemsRules;
			}
		}

		internal RulesSettings GetRules(string strTenantName)
		{
			return m_settingsRules.FindSettings(strTenantName);
		}

		internal CThreadEmailAddressesActualizer ThreadActualizer
		{
			get
			{
				return m_threadActualizer;
			}
		}

		internal RulesSettings GetTestRules(string strTestRulesId)
		{
			return m_settingsTestRules.FindSettings(strTestRulesId);
		}

		/// <summary>
		/// Returns the live container rather than a copy, so changes made through it act on the
		/// engine's rules directly.
		/// </summary>
		internal CSettingsContainerT<RulesSettings> GetAllRules()
		{
			return m_settingsRules;
		}

		internal PhrasesSettings Phrases
		{
			get
			{
				return m_phrases;
			}
		}

		internal AdvancedSettings AdvancedSettings
		{
			get { return m_settingsAdvanced; }
		}

		internal BlacklistsSettings BlacklistsSettings
		{
			get
			{
				return m_blacklistsSettings;
			}
			set
			{
				m_blacklistsSettings = value;
			}
		}

		internal CStatsCalculator StatsCalculator
		{
			get
			{
				return m_statsCalculator;
			}
		}

		/// <summary>
		/// Reads and writes take m_syncRoot, so they wait while Create, ShutDown or a settings
		/// change holds the lock.
		/// </summary>
		internal global::Engine.Common.OrganizationInfo OrganizationInfo
		{
			get
			{
				global::Engine.Common.OrganizationInfo tmp;
				lock (m_syncRoot)
				{
					tmp = m_organizationInfo;
				}
				return tmp;
			}
			set
			{
				lock (m_syncRoot)
				{
					m_organizationInfo = value;
				}
			}
		}

		/// <summary>
		/// Falls back to an empty array when there is no cache context, no config or no domain
		/// list. Before any Create that is the case, and callers can still enumerate the result.
		/// </summary>
		internal string[] AdditionalDomains
		{
			get
			{
				if ((m_cacheContext != null) && (m_cacheContext.Config != null) && (m_cacheContext.Config.AdditionalDomains != null))
				{
					return m_cacheContext.Config.AdditionalDomains;
				}
				else
				{
					return new string[] { };
				}
			}
		}
		#endregion
	}
}
