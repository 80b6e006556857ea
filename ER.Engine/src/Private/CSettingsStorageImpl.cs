/*
 * Serves the engine's settings over WCF. Each public operation loads or stores one kind of
 * settings through CSettingsLoaderT, which is keyed by tenant for rules and security, and most
 * operations turn any failure into a FaultException. After a stored change,
 * PropagateSettingsChangedInfo can push the new objects into CEngineState. It then queues a
 * thread-pool notification to every other server in the catalog and refreshes the
 * ThreadActualizer's observable objects. Read-modify-write sequences on rules and security files
 * hold the shared m_mutex, so concurrent calls on one instance do not interleave. Derived classes
 * supply GetSenderPermissions, which both gates callers and limits which rules DownloadRules
 * returns.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.ServiceModel;
using C2Common;
using C2Common.LogFile;
using Common.AD;
using ER.Configuration;
using ER.Engine.Common;
using ER.Engine.Settings;
using Settings;
using Settings.Advanced;
using Settings.Agent;
using Settings.Phrases;
using Settings.Security;

namespace ER.Engine.Private
{
    /// <summary>
    /// Abstract base for the settings service. A subclass must provide GetSenderPermissions; every
    /// other operation is implemented here.
    /// </summary>
    public abstract class CSettingsStorageImpl : ISettingsStorage
    {
        /// <summary>
        /// Supplies the settings file names, the server catalog and the UpdateSettingsInEngineState
        /// and StandAloneMode switches used when propagating changes.
        /// </summary>
        protected ISettingsStorageConfig m_config;
        /// <summary>
        /// Gives this server's own synchronizer URL. The config-only constructor leaves it null, in
        /// which case PropagateSettingsChangedInfo logs an ArgumentException and notifies no other
        /// server.
        /// </summary>
        protected ISettingsSynchronizerConfig m_synchronizerConfig;

        /// <summary>
        /// Returns the caller's security roles for the tenant. A PrincipalOperationException from
        /// it is turned into a SecurityFault by the callers below, and DownloadRules treats a null
        /// result as "no restriction".
        /// </summary>
        protected abstract SecurityRoleList GetSenderPermissions( string strTenantName );

        /// <summary>
        /// Unnamed mutex, so it serialises only threads that share this instance. A Mutex is owned
        /// by the thread that waits on it, which is why each WaitOne is paired with ReleaseMutex in
        /// a finally on the same thread. It is also re-entrant for that thread.
        /// </summary>
        protected Mutex m_mutex = new Mutex();

        /// <summary>
        /// Initializes a new instance of the <see cref="CSettingsStorageImpl"/> class.
        /// </summary>
        /// <param name="synchronizerConfig">The synchronizer config.</param>
        public CSettingsStorageImpl( ISettingsSynchronizerConfig synchronizerConfig )
        {
            // Public constructor: uses the default storage config, so only the synchronizer config
            // comes from the caller.
            m_config = new CSettingsStorageConfigDefault();
            m_synchronizerConfig = synchronizerConfig;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSettingsStorageImpl"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        internal CSettingsStorageImpl( ISettingsStorageConfig config )
        {
            // Leaves m_synchronizerConfig null; stored changes are then still written and applied
            // locally, but propagation to other servers fails and is only logged.
            m_config = config;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CSettingsStorageImpl"/> class.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <param name="synchronizerConfig">The synchronizer config.</param>
        internal CSettingsStorageImpl( ISettingsStorageConfig config, ISettingsSynchronizerConfig synchronizerConfig )
        {
            // Both collaborators supplied; this is the form in which cross-server propagation can
            // run.
            m_config = config;
            m_synchronizerConfig = synchronizerConfig;
        }

        /// <summary>
        /// Echo method for testing the connection
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public string Echo( string strData )
        {
            // The echoed data is logged before it is checked, so incompatible clients also leave a
            // trace.
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Echo: " + strData );

            // ServiceEchoChecker decides whether the client's echo payload matches what this
            // server expects; a mismatch means client and server versions cannot talk.
            if ( false == ServiceEchoChecker.IsCorrect( strData ) )
            {
                CEngineState.Instance.LogFile.LogErrorMessage( "Settings storage. Echo exception: " + ServiceEchoChecker.MessageClientNotComaptibleWithServer);
                // Throwing a FaultException lets the WCF client receive the compatibility message
                // as a fault instead of a generic communication error.
                throw new FaultException( ServiceEchoChecker.MessageClientNotComaptibleWithServer );
            }

            // On success the input comes back unchanged, which is all the client needs to confirm
            // the round trip.
            return strData;
        }
        
        /// <summary>
        /// Method to download phrases from the server 
        /// </summary>
        /// <returns></returns>
        public PhrasesSettings DownloadPhrases( string strTenantName )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download phrases." );

            // Runs outside the try, so a SecurityFault raised for a rejected caller reaches the
            // client as is, not rewrapped as a plain FaultException.
            CheckIfUserCanConnect(strTenantName);

            try
            {
                // The phrases loader is built from the file name alone, without the tenant
                // argument that the rules and security loaders take.
                CSettingsLoaderT<PhrasesSettings> contSettingsLoader =
                    new CSettingsLoaderT<PhrasesSettings>( m_config.SettingsFileNamePhrases );

                return contSettingsLoader.Load();
            }
            catch ( Exception ex )
            {
                // Any load failure is reduced to its message text in a FaultException; the
                // original exception type and stack are not sent to the client.
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }


        /// <summary>
        /// Method to upload phrases to the server 
        /// </summary>
        /// <returns></returns>
        public void UploadPhrases( string strTenantName, PhrasesSettings phrases )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Upload phrases." );

            // Same access check as DownloadPhrases, done before anything is written.
            CheckIfUserCanConnect(strTenantName);

            try
            {
                CSettingsLoaderT<PhrasesSettings> contSettingsLoader =
                    new CSettingsLoaderT<PhrasesSettings>( m_config.SettingsFileNamePhrases );
                
                // Stamping the time before Store means the stored file and the object handed to
                // propagation carry the same TimeStamp.
                phrases.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( phrases );

                // Only the phrases argument is non-null, so other servers receive just the
                // phrases-changed notification.
                PropagateSettingsChangedInfo( strTenantName, null, null, phrases, null, null );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }


        /// <summary>
        /// Method to download settings from the server 
        /// </summary>
        /// <returns></returns>
        public AdvancedSettings DownloadAdvancedSettings()
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download settings." );

            // No mutex and no caller check here: advanced settings are read without either.
            try
            {
                CSettingsLoaderT<AdvancedSettings> contSettingsLoader =
                    new CSettingsLoaderT<AdvancedSettings>( m_config.SettingsFileNameAdvanced );

                return contSettingsLoader.Load();
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }


        /// <summary>
        /// Method to upload settings to the server 
        /// </summary>
        /// <returns></returns>
        public void UploadAdvancedSettings( AdvancedSettings settings )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Upload settings." );

            try
            {
                // The lock covers the whole sequence of loading current settings, comparing
                // tenants, storing and seeding tenant rules, so two uploads cannot compute the
                // new-tenant set against the same stale file.
                m_mutex.WaitOne();

                CSettingsLoaderT<AdvancedSettings> contSettingsLoader =
                    new CSettingsLoaderT<AdvancedSettings>( m_config.SettingsFileNameAdvanced );

                // The stored settings are loaded first only so the incoming tenant list can be
                // compared with the one on disk.
                AdvancedSettings currentSettings = contSettingsLoader.Load();
                // Defaults to an empty array so the seeding loop below does nothing when the
                // upload carries no tenants.
                var newTenants = new Tenant[ 0 ];

                // A tenant counts as new when it is in the upload but not equal, by Tenant's
                // equality, to any stored tenant. When nothing is stored yet, every uploaded
                // tenant is new. For example, stored {A, B} and uploaded {B, C} give new tenants
                // {C}.
                if ( settings.Tenants != null )
                {
                    if ( currentSettings.Tenants == null )
                        newTenants = settings.Tenants.ToArray();
                    else
                        newTenants = settings.Tenants.Except( currentSettings.Tenants ).ToArray();
                }

                // The timestamp is set on the caller's object, which is then both stored and
                // passed on to propagation.
                settings.TimeStamp = DateTime.Now;

                // The advanced settings are written before tenant rules are seeded, so a failure
                // while seeding still leaves the new tenant list stored, and the exception becomes
                // a fault.
                contSettingsLoader.Store( settings );

                foreach ( var newTenant in newTenants )
                {
                    // Each new tenant's rules file is opened through the tenant-keyed loader,
                    // separately from the shared advanced settings.
                    var contRulesSettingsLoader = new CSettingsLoaderT<RulesSettings>(m_config.SettingsFileNameRules, newTenant.Name);
                    var currentRulesSettings = contRulesSettingsLoader.Load();
                    // Predefined categories are written only when the tenant has none. A tenant
                    // that already has categories keeps them untouched, so re-adding a tenant does
                    // not overwrite its categories.
                    if ( currentRulesSettings.Categories == null || currentRulesSettings.Categories.Count == 0 )
                    {
                        currentRulesSettings.Categories = PredefinedCategoriesBuilder.BuildCategoriesERFamily();
                        contRulesSettingsLoader.Store( currentRulesSettings );
                    }
                }
                
                // An empty tenant name is passed because advanced settings are not per tenant;
                // only the advanced-changed notification goes out.
                PropagateSettingsChangedInfo( "", null, settings, null, null, null );

                if ( null != settings )
                {
                    // Applying the new MaxLogsCount and then ResetIfNecessary lets the local log
                    // file pick up the limit without a restart.
                    CEngineState.Instance.LogFile.LogFileManager.MaxLogsCount = settings.MaxLogsCount;
                    CEngineState.Instance.LogFile.ResetIfNecessary();
                }
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                // Released in finally, so the mutex is freed on success, on the wrapped fault and
                // on any return path.
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Reads the transport agent settings file; no caller check, no lock, and failures surface
        /// as FaultException.
        /// </summary>
        public TransportAgentSettings DownloadTransportAgentSettings()
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download transport agent settings." );

            try
            {
                CSettingsLoaderT<TransportAgentSettings> contSettingsLoader =
                    new CSettingsLoaderT<TransportAgentSettings>( m_config.SettingsFileNameTransportAgent );

                return contSettingsLoader.Load();
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }

        public void UploadTransportAgentSettings(TransportAgentSettings settings)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Upload transport agent settings." );

            try
            {
                CSettingsLoaderT<TransportAgentSettings> contSettingsLoader =
                    new CSettingsLoaderT<TransportAgentSettings>( m_config.SettingsFileNameTransportAgent );

                // Timestamped just before storing, as with the other uploads.
                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( settings );

                // Only the transport agent argument is set, so CEngineState.ChangeSettings, which
                // takes no transport agent settings, gets all-null settings arguments apart from
                // the empty tenant name.
                PropagateSettingsChangedInfo( "", null, null, null, null, settings );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }


        /// <summary>
        /// Check is security enabled
        /// </summary>
        /// <returns></returns>
        public bool SecurityEnabled(string strTenantName)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. SecurityEnabled." );

            try
            {
                // Loads the tenant's security file only to read its flag; no lock is taken.
                CSettingsLoaderT<SecuritySettings> contSettingsLoader =
                    new CSettingsLoaderT<SecuritySettings>( m_config.SettingsFileNameSecurity,strTenantName );

                SecuritySettings settings = contSettingsLoader.Load();

                return settings.SecurityEnabled; 
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        }

        /// <summary>
        /// Method to download security settings from the server 
        /// </summary>
        /// <returns></returns>
        public global::Settings.Security.SecuritySettingsEx DownloadRulesSecuritySettings(string strTenantName)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download security settings." );

            try
            {
                // Held across both loads so the security settings and the rule list they are
                // annotated with come from the same moment.
                m_mutex.WaitOne();

                CSettingsLoaderT<global::Settings.Security.SecuritySettingsEx> contSettingsLoader =
                    new CSettingsLoaderT<global::Settings.Security.SecuritySettingsEx>( m_config.SettingsFileNameSecurity, strTenantName );

                // Loaded as SecuritySettingsEx, the extended type that carries RulesNames, from
                // the same file the upload path reads as SecuritySettings.
                global::Settings.Security.SecuritySettingsEx settings = contSettingsLoader.Load();

                CSettingsLoaderT<RulesSettings> contRulesSettingsLoader =
                    new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings rulesSettings = contRulesSettingsLoader.Load();

                // RulesNames is rebuilt on every download from the current rules, so it always
                // lists exactly the tenant's rules by ID and name, whatever the stored file held.
                settings.RulesNames = new global::Settings.Security.RuleSimpleDescCollection();

                foreach ( RuleDesc rule in rulesSettings.Rules )
                {
                    settings.RulesNames.Add(new RuleSimpleDesc(rule.ID, rule.Name));
                }

                return settings;
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Method to upload security settings to the server 
        /// </summary>
        public void UploadRulesSecuritySettings(string strTenantName, ItemsSnapshotT<global::Settings.Security.SecurityRole> rolesSnapshot, bool bSecurityEnabled )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Upload security settings." );

            // The null check runs before the try and before the lock, so a null snapshot is not
            // converted into a FaultException here.
            Ensure.ParamNotNull(rolesSnapshot, "rolesSnapshot");

            try
            {
                m_mutex.WaitOne();

                CSettingsLoaderT<global::Settings.Security.SecuritySettings> contSettingsLoader =
                    new CSettingsLoaderT<global::Settings.Security.SecuritySettings>( m_config.SettingsFileNameSecurity, strTenantName );

                global::Settings.Security.SecuritySettings settings = contSettingsLoader.Load();

                // Tracks whether the snapshot or the enabled flag changed anything; if nothing
                // did, the files are left untouched.
                bool continueOperation = false;

                // Deletions are applied before additions, so a role that is both deleted and
                // re-added in one snapshot ends up present.
                if ( null != rolesSnapshot.DeletedItemsIds && rolesSnapshot.DeletedItemsIds.Length > 0 )
                {
                    foreach ( string roleId in rolesSnapshot.DeletedItemsIds )
                    {
                        settings.Roles.Remove( roleId );
                        continueOperation = true;
                    }
                }

                if ( null != rolesSnapshot.NewItems && rolesSnapshot.NewItems.Length > 0 )
                {
                    // Every new role counts as a change, even if Roles already treats it as
                    // present.
                    foreach ( global::Settings.Security.SecurityRole role in rolesSnapshot.NewItems )
                    {
                        settings.Roles.Add( role );
                        continueOperation = true;
                    }
                }

                if ( null != rolesSnapshot.ChangedItems && rolesSnapshot.ChangedItems.Length > 0 )
                {
                    // Changed roles go through the same Add call as new roles.
                    foreach ( global::Settings.Security.SecurityRole role in rolesSnapshot.ChangedItems )
                    {
                        settings.Roles.Add( role );
                        continueOperation = true;
                    }
                }

                // Flipping the enabled flag alone is enough to store and propagate, even with an
                // empty snapshot.
                if ( settings.SecurityEnabled != bSecurityEnabled )
                {
                    settings.SecurityEnabled = bSecurityEnabled;
                    continueOperation = true;
                }

                // Returning here skips the store, the timestamp and propagation; the finally still
                // releases the mutex.
                if ( !continueOperation )
                    return;

                CSettingsLoaderT<RulesSettings> contRulesSettingsLoader =
                    new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings rulesSettings = contRulesSettingsLoader.Load();

                // Before storing, the updater aligns the role rights with the tenant's current
                // rule list.
                global::Settings.Security.SecuritySettingsRulesRightsUpdater updater = new global::Settings.Security.SecuritySettingsRulesRightsUpdater();
                updater.Update(settings, rulesSettings.Rules);

                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( settings );

                // Only the security argument is set. CEngineState.ChangeSettings receives no
                // security object, so the local effect is through other servers' notification
                // handling and the ThreadActualizer refresh.
                PropagateSettingsChangedInfo( strTenantName, null, null, null, settings, null );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Method returns the Organization Id
        /// </summary>
        /// <returns></returns>
        public string GetOrganizationId()
        {
            try
            {
                // Reads the organisation info cached in engine state; nothing is loaded from disk.
                global::Engine.Common.OrganizationInfo info = CEngineState.Instance.OrganizationInfo;

                if ( null == info )
                {
                    // A missing organisation yields null rather than a fault, so callers must
                    // handle a null ID.
                    return null;
                }

                return info.Guid;
            }
            catch ( System.Exception ex )
            {
                throw new System.ServiceModel.FaultException( ex.Message );
            }
        }

        /// <summary>
        /// Method test if current user has permission to connect with engine
        /// </summary>
        /// <returns></returns>
        protected void CheckIfUserCanConnect( string strTenantName )
        {
            try
            {
                // The returned roles are discarded. The call only matters for the exception it may
                // throw, so any caller for whom permissions can be resolved is allowed through.
                GetSenderPermissions( strTenantName );
            }
            catch ( PrincipalOperationException ex )
            {
                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, "Error obtaining sender permissions.");
                // Only PrincipalOperationException is translated, into a typed SecurityFault the
                // client can catch. Any other exception from GetSenderPermissions propagates
                // unchanged.
                throw new System.ServiceModel.FaultException<ER.Engine.Common.SecurityFault>(new ER.Engine.Common.SecurityFault(ex));
            }
        }

        /// <summary>
        /// Method to download user security settings from the server 
        /// </summary>
        /// <returns></returns>
        public SecurityRoleList DownloadUserSecuritySettings( string strTenantName )
        {
            // Stays null if GetSenderPermissions itself returns null; that null is passed straight
            // to the client.
            SecurityRoleList lstRoles = null;
            
            try
            {
                lstRoles = GetSenderPermissions( strTenantName );
            }
            catch ( PrincipalOperationException ex )
            {
                // Unlike CheckIfUserCanConnect, this path does not log the exception before
                // faulting.
                throw new System.ServiceModel.FaultException<ER.Engine.Common.SecurityFault>( new ER.Engine.Common.SecurityFault(ex));
            }

            return lstRoles;
        }

        /// <summary>
        /// Appends a rule to the tenant's rule file under the mutex, then propagates the change to
        /// the engine state and other servers.
        /// </summary>
        public void AddRule( string strTenantName, RuleDesc rule)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Add rule." );

            try
            {
                m_mutex.WaitOne();

                CSettingsLoaderT<RulesSettings> contSettingsLoader =
                            new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings settings = contSettingsLoader.Load();

                // Copied into a list because settings.Rules is rebuilt as a new array after the
                // append.
                var rules = new List<RuleDesc>(settings.Rules);

                // Category references that no longer exist in the tenant's categories are dropped
                // from the incoming rule before it is stored; with no categories at all, every
                // reference is dropped.
                UpdateRuleCategoriesIds(rule, settings.Categories == null ? new List<string>() : settings.Categories.Select(x => x.ID));

                // The rule is appended without looking for an existing rule with the same ID.
                rules.Add(rule);

                settings.Rules = rules.ToArray();
                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( settings );

                PropagateSettingsChangedInfo( strTenantName, settings, null, null, null, null);
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Replaces a stored rule by ID, and only if a rule with that ID already exists.
        /// </summary>
        public void EditRule(string strTenantName, RuleDesc rule)
        {
            CEngineState.Instance.LogFile.LogInfoMessage("Settings storage. Edit rule.");

            try
            {
                m_mutex.WaitOne();

                CSettingsLoaderT<RulesSettings> contSettingsLoader =
                            new CSettingsLoaderT<RulesSettings>(m_config.SettingsFileNameRules, strTenantName);

                RulesSettings settings = contSettingsLoader.Load();
                
                CRulesContainer container = new CRulesContainer(settings.Rules);

                var oldRule = container.FindRuleByID(rule.ID);

                // An unknown ID ends the call silently: nothing is stored or propagated, and the
                // client gets no error.
                if (null == oldRule)
                    return;

                UpdateRuleCategoriesIds(rule, settings.Categories == null ? new List<string>() : settings.Categories.Select(x => x.ID));

                // The edited rule goes back through CRulesContainer.Add, the same call used for
                // new rules.
                container.Add(rule);

                settings.Rules = container.ToArray();
                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store(settings);

                PropagateSettingsChangedInfo(strTenantName, settings, null, null, null, null);
            }
            catch (Exception ex)
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Reads one rule under the mutex, so it never sees a rules file half way through one of
        /// the locked updates.
        /// </summary>
        public RuleDesc DownloadRule(string strTenantName, string strRuleID)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download rule." );

            try
            {
                m_mutex.WaitOne();
            
                CSettingsLoaderT<RulesSettings> contSettingsLoader =
                            new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings settings = contSettingsLoader.Load();

                CRulesContainer rules = new CRulesContainer( settings.Rules );

                // Returns whatever FindRuleByID yields; EditRule relies on that being null for an
                // unknown ID.
                return rules.FindRuleByID( strRuleID );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        public void DeleteRule(string strTenantName, string strRuleID)
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Delete rule." );

            try
            {
                m_mutex.WaitOne();

                CSettingsLoaderT<RulesSettings> contSettingsLoader =
                            new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings settings = contSettingsLoader.Load();

                CRulesContainer rules = new CRulesContainer( settings.Rules );

                // The file is stored and propagated even when the ID matched no rule.
                rules.Remove( strRuleID );

                settings.Rules = rules.ToArray();
                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( settings );

                PropagateSettingsChangedInfo( strTenantName, settings, null, null, null, null );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Applies a client's rule snapshot as deletions, then additions, then changes. It strips
        /// stale category IDs and reorders the rules to match the order the client sent in
        /// AllItemsIds. It then realigns the security rights and propagates the change if anything
        /// differed.
        /// </summary>
        public SyncRulesResult UploadChanges(string strTenantName, ItemsSnapshotT<RuleDesc> rulesSnapshot)
        {
            CEngineState.Instance.LogFile.LogInfoMessage("Settings storage. Upload changes.");

            // Runs before the lock, so a rejected caller never blocks other threads waiting on the
            // mutex.
            CheckIfUserCanConnect(strTenantName);

            try
            {
                m_mutex.WaitOne();

                CSettingsLoaderT<RulesSettings> contSettingsLoader =
                    new CSettingsLoaderT<RulesSettings>(m_config.SettingsFileNameRules, strTenantName);

                RulesSettings settings = contSettingsLoader.Load();

                CRulesContainer rules = new CRulesContainer(settings.Rules);

                // Set by any applied snapshot item or by a reorder; when it stays false nothing is
                // written.
                bool changed = false;

                if (null != rulesSnapshot.DeletedItemsIds && rulesSnapshot.DeletedItemsIds.Length > 0)
                {
                    foreach (string ruleID in rulesSnapshot.DeletedItemsIds)
                    {
                        rules.Remove(ruleID);
                        changed = true;
                    }
                }

                if (null != rulesSnapshot.NewItems && rulesSnapshot.NewItems.Length > 0)
                {
                    foreach (RuleDesc rule in rulesSnapshot.NewItems)
                    {
                        rules.Add(rule);
                        changed = true;
                    }
                }

                if (null != rulesSnapshot.ChangedItems && rulesSnapshot.ChangedItems.Length > 0)
                {
                    foreach (RuleDesc rule in rulesSnapshot.ChangedItems)
                    {
                        rules.Add(rule);
                        changed = true;
                    }
                }

                // A lazy query over the current categories, re-enumerated for each rule inside
                // UpdateRuleCategoriesIds.
                var ids = settings.Categories == null ? new List<string>() : settings.Categories.Select(x => x.ID);

                // Every rule is checked, not just the uploaded ones. A stored rule that points at
                // a deleted category is cleaned here and then saved only if something else also
                // marked the snapshot as changed.
                foreach (var rule in rules)
                {
                    UpdateRuleCategoriesIds(rule, ids);
                }

                // Order of the rules after the snapshot was applied, which is stored order plus
                // appended or updated entries.
                var clientRulesIdsList = rules.Select(x => x.ID).ToList();

                // The snapshot's full ID list gives the order the client wants.
                var serverRulesIdsList = rulesSnapshot.AllItemsIds.ToList();

                if (!clientRulesIdsList.SequenceEqual(serverRulesIdsList))
                {
                    // IDs present in the container but missing from the snapshot's list are merged
                    // into it, so no rule is lost. For example, a snapshot order [A, C] with
                    // container order [A, B, C] yields [A, B, C].
                    serverRulesIdsList = InsertSkippedIds(serverRulesIdsList, clientRulesIdsList);
                    // The container is rebuilt in the merged order. IDs that the snapshot lists
                    // but no rule carries are skipped by CreateRulesContainer.
                    rules = CreateRulesContainer(rules, serverRulesIdsList);
                    changed = true;
                }

                if (changed)
                {
                    settings.Rules = rules.ToArray();
                    settings.TimeStamp = DateTime.Now;

                    contSettingsLoader.Store(settings);

                    // Security settings are loaded only after rules change, because role rights
                    // are kept per rule.
                    var contSecuritySettings = new CSettingsLoaderT<global::Settings.Security.SecuritySettings>(m_config.SettingsFileNameSecurity, strTenantName);
                    var securitySettings = contSecuritySettings.Load();

                    var updater = new global::Settings.Security.SecuritySettingsRulesRightsUpdater();
                    // The security file is rewritten only when the updater reports that it changed
                    // something.
                    if (updater.Update(securitySettings, rules))
                    {
                        contSecuritySettings.Store(securitySettings);
                    }

                    // The security object is passed even if it was not stored, so a security
                    // notification goes out with every rules change from this path.
                    PropagateSettingsChangedInfo(strTenantName, settings, null, null, securitySettings, null);
                }

                // A fresh SyncRulesResult is returned; nothing from the merge is reported back to
                // the client.
                return new SyncRulesResult();
            }
            catch (Exception ex)
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        public RuleDesc[] DownloadRules(  string strTenantName  )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Download rules." );

            // Stays null when GetSenderPermissions returns null, which means every rule is
            // returned.
            SecurityRoleAccessRights rights;

            try
            {
                var sender = GetSenderPermissions(strTenantName);
                // The rights of all the caller's roles are merged into one set, and visibility is
                // judged against that merged set.
                rights = sender != null ? SecurityRoleRightsMerger.Merge(sender.Select(x=>x.AccessRights)) : null;
            }
            catch ( PrincipalOperationException ex )
            {
                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, "Error obtaining sender permissions.");
                throw new System.ServiceModel.FaultException<ER.Engine.Common.SecurityFault>(new ER.Engine.Common.SecurityFault(ex));
            }
            
            try
            {
                var contSettingsLoader =  new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );
                var settings = contSettingsLoader.Load();
                var collection = settings.Rules;
                
                // Only rules whose ID the merged rights mark as visible are returned; the read is
                // done without the mutex.
                return rights == null ? collection.ToArray() : collection.Where(r => rights.GetEffectiveRightRuleVisible(r.ID)).ToArray();
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException(ex.Message);
            }
        } 

        /// <summary>
        /// Applies a stored change locally and announces it to the other servers. Each non-null
        /// settings argument selects one notification kind; the objects themselves are not sent,
        /// only the tenant name where relevant and this server's URL, so receivers reload from
        /// their own source.
        /// </summary>
        internal void PropagateSettingsChangedInfo(string strTenantName, RulesSettings settingsRules,
                                                   AdvancedSettings settingsAdvanced, PhrasesSettings phrases,
                                                   global::Settings.Security.SecuritySettings settingsSecurity,
                                                   TransportAgentSettings settingsTransportAgent)
        {
            // ChangeSettings takes only rules, advanced settings and phrases, so security and
            // transport agent changes are not pushed into engine state here.
            if (m_config.UpdateSettingsInEngineState)
            {
                CEngineState.Instance.ChangeSettings( strTenantName, settingsRules, settingsAdvanced, phrases );
            }

            // Everything below is caught and logged, so a propagation failure never fails the
            // upload that triggered it; the data is already stored by then.
            try
            {
                CEngineState.Instance.LogFile.LogInfoMessage("Propagating changes to other servers.");
                if (null == m_synchronizerConfig)
                {
                    // Throwing inside the try lands in the catch at the end: the failure is logged
                    // and the ThreadActualizer refresh is skipped as well.
                    throw new ArgumentException("Synchronizer config interface was not provided.");
                }

                // Returning here also skips the ThreadActualizer refresh at the end of the try.
                if (m_config.StandAloneMode)
                {
                    CEngineState.Instance.LogFile.LogInfoMessage("Stand alone mode activated. Aborting changes propagation.");
                    return;
                }

                // This URL is both the self-filter for the catalog and the sender identity given
                // to each remote server.
                Uri urlServerThis = m_synchronizerConfig.SettingsSynchronizerUrl;
                if (null == urlServerThis)
                {
                    throw new ArgumentException("Local synchronizer service url is empty.");
                }

                foreach (string strUrl in m_config.ServersCatalog.EnumServers)
                {
                    // A malformed catalog entry throws here; that ends the loop, so servers later
                    // in the catalog are not notified.
                    Uri urlServerTarget = new Uri(strUrl);
                    // HttpRequestUrl compares scheme, host, port, path and query, ignoring case,
                    // so this server's own catalog entry is skipped even if written with different
                    // casing.
                    if (Uri.Compare(urlServerThis, urlServerTarget, UriComponents.HttpRequestUrl,
                                    UriFormat.Unescaped, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        CEngineState.Instance.LogFile.LogInfoMessage(string.Format("Skipping propagation to localhost '{0}'.", strUrl));
                        continue;
                    }

                    // Each target gets its own work item, so one slow or unreachable server does
                    // not delay the others or the caller. The method returns before any
                    // notification completes.
                    ThreadPool.QueueUserWorkItem(x =>
                        {
                            try
                            {
                                CEngineState.Instance.LogFile.LogInfoMessage(string.Format("Starting propagation to '{0}'.", strUrl));
                                // A net.tcp caller is opened per target and disposed when its
                                // notifications are done.
                                using (CEngineCallerSettingsSynchronizer caller = new CEngineCallerSettingsSynchronizer(strUrl, EnumClientBindingType.bidingNetTcp))
                                {
                                    if (settingsRules != null)
                                    {
                                        CEngineState.Instance.LogFile.LogInfoMessage(
                                            string.Format("Sending rules settings changed notification to {0}", urlServerTarget));
                                        // Rules and security notifications carry the tenant name;
                                        // the advanced, phrases and transport agent ones do not,
                                        // as those settings are shared by all tenants.
                                        caller.Service.NotifySettingsChangedRules(strTenantName, urlServerThis.ToString());
                                    }

                                    if (settingsAdvanced != null)
                                    {
                                        CEngineState.Instance.LogFile.LogInfoMessage(
                                            string.Format("Sending advanced settings changed notification to {0}",
                                                          urlServerTarget));
                                        caller.Service.NotifySettingsChangedAdvanced(urlServerThis.ToString());
                                    }

                                    if (settingsSecurity != null)
                                    {
                                        CEngineState.Instance.LogFile.LogInfoMessage(
                                            string.Format("Sending security settings changed notification to {0}",
                                                          urlServerTarget));
                                        caller.Service.NotifySettingsChangedRulesSecurity(strTenantName, urlServerThis.ToString());
                                    }

                                    if (phrases != null)
                                    {
                                        CEngineState.Instance.LogFile.LogInfoMessage(
                                            string.Format("Sending phrases changed notification to {0}",
                                                          urlServerTarget));
                                        caller.Service.NotifySettingsChangedPhrases(urlServerThis.ToString());
                                    }

                                    if (settingsTransportAgent != null)
                                    {
                                        CEngineState.Instance.LogFile.LogInfoMessage(
                                            string.Format("Sending transport agent settings changed notification to {0}", urlServerTarget)
                                        );
                                        caller.Service.NotifySettingsChangedTransportAgent(urlServerThis.ToString());
                                    }
                                }
                                // Logged only if every selected notification to this target
                                // returned without throwing.
                                CEngineState.Instance.LogFile.LogInfoMessage(string.Format("Finished propagation to '{0}'.", strUrl));
                            }
                            catch (System.Exception ex)
                            {
                                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, string.Format("Failed to send settings change notification to {0}", urlServerTarget));
                            }
                        }
                        );
                }

                // change the Observable Objects in Thread Actualizer.
                CEngineState.Instance.ThreadActualizer.ChangeListObservableObjects();
            }
            catch ( Exception ex )
            {
                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, "Failed to propagate setttings change to other servers.");
            }
        }

        #region Test setting 

        /// <summary>
        /// Stores a throw-away rule set under its own test ID and registers it with the engine,
        /// with no categories and no propagation to other servers.
        /// </summary>
        public void UploadTestRules( RuleDesc[] rules, string strTestRulesId )
        {
            // These checks run before the try, so what they raise is not caught by the logging
            // catch below.
            Ensure.ParamNotNullOrEmpty( strTestRulesId, "strTestRulesId" );
            Ensure.ParamNotNull( rules, "rules" );

            try
            {
                var testRules = new RulesSettings( rules, new CategoryList() );
                testRules.TimeStamp = DateTime.Now;
                // CombineInsideFolder rejects a test ID that resolves outside the "Rules Tester"
                // folder, for example a path that climbs up with "..", before anything is written.
                var loader = new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, CombineInsideFolder( "Rules Tester", strTestRulesId ) );
                loader.Store( testRules );
                // Registering with the engine after the store means the engine only learns of test
                // rules that were saved.
                CEngineState.Instance.ChangeTestSettings( strTestRulesId, testRules );
            }
            catch ( System.Exception ex )
            {
                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, "Failed to save a test rules set.");
            }
        }

        public void DeleteTestRules( string strTestRulesId )
        {
            Ensure.ParamNotNullOrEmpty( strTestRulesId, "strTestRulesId" );

            try
            {
                // The test ID folder is deleted recursively, contents included. The path is
                // checked by CombineInsideFolder first, so the delete cannot reach outside the
                // root folder.
                System.IO.Directory.Delete( CombineInsideFolder( Settings.TestSettingsRootFolderPath.Value, strTestRulesId ), true );
                // The engine entry is dropped only if the folder delete succeeded; otherwise the
                // exception skips this line and is logged.
                CEngineState.Instance.DeleteTestSettings( strTestRulesId );
            }
            catch ( System.Exception ex )
            {
                ((IC2LogFile2)CEngineState.Instance.LogFile).LogException(ex, string.Format("Failed to delete a test rules with id {0}.", strTestRulesId));
            }
        }

        /// <summary>
        /// Joins a relative path onto a base folder and refuses any result that resolves outside
        /// that base.
        /// </summary>
        private static string CombineInsideFolder( string strBaseFolder, string strRelativePath )
        {
            string strBase = strBaseFolder ?? string.Empty;
            // An empty or null base resolves against the current directory. The trailing separator
            // keeps a sibling such as "Rules TesterX" from passing as inside "Rules Tester".
            string strBaseFull = System.IO.Path.GetFullPath( strBase.Length == 0 ? "." : strBase )
                .TrimEnd( System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar ) + System.IO.Path.DirectorySeparatorChar;
            // If the relative part is rooted, Path.Combine returns it unchanged, and the prefix
            // check below then rejects it unless it happens to lie under the base.
            string strCombined = System.IO.Path.Combine( strBase, strRelativePath );
            string strCombinedFull = System.IO.Path.GetFullPath( strCombined );

            // The test uses fully resolved paths, so ".." segments are collapsed first. For
            // example, base "Rules Tester" and ID "a\..\..\x" resolve beside the base, not inside
            // it, and are rejected.
            if ( !strCombinedFull.StartsWith( strBaseFull, StringComparison.OrdinalIgnoreCase ) )
            {
                throw new ArgumentException( string.Format( "Test rules id '{0}' is not valid.", strRelativePath ) );
            }

            // The unresolved combined path is returned, not the full one, so callers keep a path
            // relative to the same base they passed in.
            return strCombined;
        }

        #endregion Test setting

        /// <summary>
        /// Reads the tenant's categories from the rules file without the mutex, the log line or
        /// fault wrapping, and returns an empty list instead of null.
        /// </summary>
        public CategoryList DownloadCategories( string strTenantName )
        {
            var loader = new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );
            var rules = loader.Load();
            return rules.Categories ?? new CategoryList();
        }

        /// <summary>
        /// Drops a rule's references to categories that are not in the given ID set, and recomputes
        /// the rule's content hash only when the list actually changes.
        /// </summary>
        private void UpdateRuleCategoriesIds( RuleDesc rule, IEnumerable<string> categoriesIds )
        {
            // A rule with no categories is left as is, so its hash is never touched.
            if ( rule.Categories == null || rule.Categories.Count() <= 0) 
                return;

            // Intersect keeps the rule's own order and removes duplicates. For example, categories
            // [c1, c3, c1] against known IDs {c1, c2} give [c1].
            var ids = rule.Categories.Intersect( categoriesIds ).ToArray();

            // Comparing with the original avoids recalculating the hash, and so changing the
            // rule's content identity, when every reference was already valid.
            if ( !ids.SequenceEqual( rule.Categories ) )
            {
                rule.Categories = ids;
                rule.CalculateContentHash();
            }
        }

        /// <summary>
        /// Applies a categories snapshot to the tenant's rules file and then cleans every rule's
        /// category references against the result, all under the mutex.
        /// </summary>
        public void UploadCategories( ItemsSnapshotT<Category> categoriesSnapshot, string strTenantName )
        {
            CEngineState.Instance.LogFile.LogInfoMessage( "Settings storage. Upload categories." );

            try
            {
                m_mutex.WaitOne();

                var contSettingsLoader = new CSettingsLoaderT<RulesSettings>( m_config.SettingsFileNameRules, strTenantName );

                RulesSettings settings = contSettingsLoader.Load();

                // A rules file without categories starts from an empty list, so the snapshot can
                // be applied.
                if ( null == settings.Categories )
                {
                    settings.Categories = new CategoryList();
                }

                // Deletions go first, so an ID that is both deleted and added in one snapshot
                // survives.
                if ( null != categoriesSnapshot.DeletedItemsIds && categoriesSnapshot.DeletedItemsIds.Length > 0 )
                {
                    foreach ( string categoryId in categoriesSnapshot.DeletedItemsIds )
                    {
                        settings.Categories.Remove( categoryId );
                    }
                }

                if ( null != categoriesSnapshot.NewItems && categoriesSnapshot.NewItems.Length > 0 )
                {
                    foreach ( Category category in categoriesSnapshot.NewItems )
                    {
                        settings.Categories.Add( category );
                    }
                }

                if ( null != categoriesSnapshot.ChangedItems && categoriesSnapshot.ChangedItems.Length > 0 )
                {
                    // Changed categories use the same Add call as new ones.
                    foreach ( Category category in categoriesSnapshot.ChangedItems )
                    {
                        settings.Categories.Add( category );
                    }
                }

                // The IDs are taken after the snapshot is applied, so rules lose references to
                // categories deleted just now.
                if ( settings.Rules != null)
                {
                    var ids = settings.Categories == null ? new List<string>() : settings.Categories.Select(x => x.ID);
                    foreach ( var rule in settings.Rules )
                    {
                        UpdateRuleCategoriesIds( rule, ids );
                    }
                }

                // Unlike UploadChanges, this path always stores and propagates, even for an empty
                // snapshot.
                settings.TimeStamp = DateTime.Now;

                contSettingsLoader.Store( settings );

                PropagateSettingsChangedInfo( strTenantName, settings, null, null, null, null );
            }
            catch ( Exception ex )
            {
                throw new System.ServiceModel.FaultException( ex.Message );
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Builds a new container holding the found rules in the order of the ID list. IDs with no
        /// matching rule are left out, and rules whose ID is not listed are dropped.
        /// </summary>
        private CRulesContainer CreateRulesContainer(CRulesContainer rules, List<string> rulesIdsList)
        {
            var rulesContainer = new CRulesContainer();

            foreach (var ruleId in rulesIdsList)
            {
                var rule = rules.FindRuleByID(ruleId);

                if (rule != null)
                    rulesContainer.Add(rule);
            }

            return rulesContainer;
        }

        /// <summary>
        /// Merges into the first list every ID from the second list that it lacks, placing each one
        /// right after the nearest preceding ID that both lists share, and returns the first list
        /// modified in place.
        /// </summary>
        private List<string> InsertSkippedIds(List<string> clientRulesIdsList, List<string> serverRulesIdsList)
        {
            // Position for the next missing ID: just after the last shared ID met so far, or the
            // front of the list if none has been met.
            var skippedIndex = 0;
            foreach (var serverRuleId in serverRulesIdsList)
            {
                // Linear search per ID, so the merge costs about the product of the two list
                // lengths.
                var index = clientRulesIdsList.IndexOf(serverRuleId);

                if (index >= 0)
                {
                    // A shared ID moves the insertion point to just after its position in the
                    // first list. For example, first [B, A] and second [A, C]: A is found at 1, so
                    // the point becomes 2.
                    skippedIndex = index + 1;
                }
                else
                {
                    // Continuing the example, C is missing and 2 equals the count, so C is
                    // appended, giving [B, A, C].
                    if (skippedIndex < clientRulesIdsList.Count)
                        clientRulesIdsList.Insert(skippedIndex, serverRuleId);
                    else
                        clientRulesIdsList.Add(serverRuleId);

                    // Advancing keeps consecutive missing IDs in their second-list order instead
                    // of stacking each one in front of the last.
                    skippedIndex++;
                }

            }

            return clientRulesIdsList;
        }
    }
}
