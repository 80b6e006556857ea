/*
 * Serves settings storage with Windows-identity authorization and keeps forward-message addresses
 * in rule files in step with directory data. Construction hooks the shared actualizer thread from
 * CEngineState: CollectDataToObservate is its feeder, gathering the user and group addresses of
 * forward actions across all tenants' rules, and ChangesOnThreadDetected is its change handler,
 * which writes the fresh emails and distinguished names back into those rules, stores them and
 * propagates the change. GetSenderPermissions maps the calling Windows account to the security
 * roles that list its SID directly or through one of its domain groups, with AuthorizationGroups
 * fetching those groups only when needed.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;

using C2Common;
using Patterns = C2Common.Patterns;
using ER.Engine.Settings;
using Settings.Advanced;
using Settings.Actions;
using Settings.Security;

namespace ER.Engine
{
    #region CSettingsStorage: default version of settings storage service

    /// <summary>
    /// With InstanceContextMode.Single, one service object handles every call, so the actualizer
    /// hookup in the constructor runs once per hosted instance.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SettingsStorage : Private.CSettingsStorageImpl
    {
        /// <summary>
        /// Subscribes the change handler and sets the feeder on the singleton actualizer thread,
        /// then refreshes its observed list and starts it; because the thread is shared, each
        /// storage built this way adds another OnChanges subscription.
        /// </summary>
        public SettingsStorage(ISettingsSynchronizerConfig synchronizerConfig) : base(synchronizerConfig)
        {
            var thread = Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer;
            thread.OnChanges += ChangesOnThreadDetected;
            Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer.FeederObserved = CollectDataToObservate;
            Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer.ChangeListObservableObjects();
            Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer.Start(ApartmentState.Unknown);
        }

        /// <summary>
        /// This overload leaves the actualizer thread alone, so rule addresses are not synchronized
        /// for this instance.
        /// </summary>
        internal SettingsStorage(ISettingsStorageConfig config) : base(config) {}
        /// <summary>
        /// Same wiring as the public constructor, but the thread is not started here, so change
        /// notifications arrive only once it is started elsewhere.
        /// </summary>
        internal SettingsStorage(ISettingsStorageConfig config, ISettingsSynchronizerConfig synchronizerConfig) : base(config, synchronizerConfig) 
        {
            var thread = Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer;
            thread.OnChanges += ChangesOnThreadDetected;
            Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer.FeederObserved = CollectDataToObservate;
            Patterns.CSingletonT<CEngineState>.Instance.ThreadActualizer.ChangeListObservableObjects();
        }


        #region Security routines

        /// <summary>
        /// Returns null when the configuration turns authentication off or the tenant's security
        /// settings are missing or disabled, which the log treats as full permissions; otherwise
        /// returns the roles the caller belongs to, and throws SecurityException when there are
        /// none.
        /// </summary>
        protected override SecurityRoleList GetSenderPermissions(string strTenantName)
        {
            try
            {
                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("GetSenderPermissions for tenant '{0}'.", strTenantName));
                if (m_config != null && !m_config.EnableAuthentication) // m_config might be null in tests
                {
                    return null;
                }

                // The current principal must carry a WindowsIdentity; any other identity type is
                // refused, since roles are matched by Windows SID.
                var idenWnd = Thread.CurrentPrincipal.Identity as WindowsIdentity;
                if (idenWnd == null) throw new SecurityException("Caller windows identity not provided.");

                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(
                    string.Format("Checking permissions for identity '{0}'.", idenWnd.Name));

                // Security settings are loaded per tenant, so each tenant keeps its own role list.
                var loader = new CSettingsLoaderT<SecuritySettings>(m_config.SettingsFileNameSecurity, strTenantName);
                var security = loader.Load();
                if (security == null || !security.SecurityEnabled)
                {
                    Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Security is disabled. Returing full permisions.");
                    return null;
                }

                var strCallerSid = idenWnd.User.Value;
                var strUserName = idenWnd.Name;
                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Caller identity: '{0}' '{1}'.", strUserName, strCallerSid));

                var retRoles = new SecurityRoleList();
                // One instance serves the whole loop, so the domain is queried at most once per
                // call even when several roles list groups.
                var authorizationGroups = new AuthorizationGroups(); // retrieved on demand
                
                foreach (var role in security.Roles)
                {
                    var users = role.Members.OfType<SecurityUser>();
                    if (users != null)
                    {
                        Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching for user rights.");
                        // SIDs are compared ignoring case; a direct user match adds the role and
                        // skips its group checks via continue.
                        if (users.FirstOrDefault(x => 0 == string.Compare(strCallerSid, x.Sid, true)) != null)
                        {
                            Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("User rights found.");
                            retRoles.Add(role);
                            continue;
                        }
                    }

                    var groups = role.Members.OfType<SecurityGroup>();
                    // Group membership is fetched from the domain only when the role actually
                    // lists group members.
                    if (groups != null && groups.Count() > 0)
                    {
                        Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Searching for group rights.");
                        foreach (AuthorizationGroups.GroupDesc group in authorizationGroups.GetGroupsForCurrentUser(strCallerSid, strUserName))
                        {
                            Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Checking user '{0}' group '{1}'", strUserName, group.Name));
                            if (groups.FirstOrDefault(x => 0 == string.Compare(((SecurityUser)x).Sid, group.Sid, true)) != null)
                            {
                                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("User '{0}' group {1} is on allowed users list. Returning rights for this group.",
                                    strUserName, group.Name));
                                retRoles.Add(role);
                            }
                        }
                    }
                }

                // A caller who matches no role at all is refused rather than given empty
                // permissions.
                if (retRoles.Count == 0)
                {
                    throw new SecurityException("User not found on list of authorised users.");
                }

                return retRoles;
            }
            catch (PrincipalOperationException)
            {
                // Directory lookup failures propagate unchanged instead of being wrapped.
                throw;
            }
            catch (SecurityException sec)
            {
                throw sec;
            }
            catch (Exception exc)
            {
                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogException(exc, "Error checking user permissions.");
                // Any other failure, including the ArgumentException raised when the caller's SID
                // is not found in the domain, is logged and wrapped, so callers see only
                // SecurityException or PrincipalOperationException.
                throw new SecurityException("Error checking user permissions.", exc);
            }
        }

        #endregion Security routines

        /// <summary>
        /// Handles actualizer change notifications: for every tenant it reloads the rules, patches
        /// matching addresses, stamps and stores the rules, then propagates the new rules.
        /// </summary>
        internal void ChangesOnThreadDetected(IEnumerable<Settings.CADObjectToObeservate> dataToUpdate)
        {
            // Materialized once because it is searched for every address of every rule.
            var observableCollection = dataToUpdate.ToList();
            Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Settings storage. Upload users and groups data.");

            try
            {
                // Holds m_mutex for the whole load-modify-store cycle so other code using the same
                // mutex cannot interleave with the rule files.
                m_mutex.WaitOne();
                var loaderAdvanced = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");
                var advanced = loaderAdvanced.Load();
                // The list always starts with one empty name, so that rules file is processed even
                // when AdvancedSettings.xml lists no tenants.
                var listOfTenants = new List<string>() { "" };
                if (advanced.Tenants != null && advanced.Tenants.Count > 0)
                    listOfTenants.AddRange(advanced.Tenants.Select(x => x.Name));

                foreach (var tenantName in listOfTenants)
                {
                    var loader = new CSettingsLoaderT<global::Settings.RulesSettings>(m_config.SettingsFileNameRules, tenantName);
                    var rules = loader.Load();
                    var container = new CRulesContainer(rules.Rules);
                    foreach (var rule in container)
                    {
                        ChangesOnRule(rule, observableCollection);
                    }
                    // Every tenant's rules are stamped and stored, even when no address in them
                    // matched.
                    rules.TimeStamp = DateTime.Now;
                    loader.Store(rules);
                    // Only the rules are passed; the other settings arguments stay null.
                    PropagateSettingsChangedInfo(tenantName, rules, null, null, null, null);
                }
                
            }
            catch (Exception exc)
            {
                // Failures are logged and swallowed; tenants after the failing one are not
                // processed in this pass.
                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogException(exc, "Failed to change settings.");
            }
            finally
            {
                m_mutex.ReleaseMutex();
            }
        }

        /// <summary>
        /// Overwrites the DN and email of each forward-message address whose SID appears among the
        /// updated objects.
        /// </summary>
        private void ChangesOnRule(global::Settings.RuleDesc rule, List<Settings.CADObjectToObeservate> observableCollections)
        {
            foreach (var action in rule.Actions.Where(act => act is global::Settings.Actions.ActionForwardMessage2).Select(act => act as ActionForwardMessage2))
            {
                foreach (CADUserForwardMessage address in action.Addresses.Where(a => a is CADUserForwardMessage))
                {
                    //only for ADUserFowardMessage and derived classes
                    var serviceObject = observableCollections.FirstOrDefault(d => d.Sid.Equals(address.Sid));
                    // For example, an address with SID S-1-5-21-1 and an updated object with that
                    // SID and email new@corp gets new@corp; addresses with no matching SID keep
                    // their values. The SID match here is exact and case-sensitive.
                    if (serviceObject != null)
                    {
                        Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Actualize data for sid {0}. New email: '{1}', new DistinguishedName: '{2}'",
                            address.Sid, serviceObject.Email, serviceObject.DN));
                        address.DistinguishedName = serviceObject.DN;
                        address.Address = serviceObject.Email;
                        // Flagging the action dirty marks it as changed alongside the rules that
                        // are stored afterwards.
                        action.DirtyIndicator.IsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Feeder for the actualizer: gathers the addresses of forward actions across all tenants,
        /// in tenant order.
        /// </summary>
        internal List<Settings.CADObjectToObeservate> CollectDataToObservate()
        {
            // Loaded outside the try block, so a failure reading AdvancedSettings.xml reaches the
            // caller instead of being logged.
            var loaderAdvanced = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml");
            var advanced = loaderAdvanced.Load();
            var listOfTenants = new List<string>() { "" };
            if (advanced.Tenants != null && advanced.Tenants.Count > 0)
                listOfTenants.AddRange(advanced.Tenants.Select(x => x.Name));

            try
            {
                var returnedData = new List<Settings.CADObjectToObeservate>();
                foreach (var tenantName in listOfTenants)
                {
                    var loader = new CSettingsLoaderT<global::Settings.RulesSettings>(m_config.SettingsFileNameRules, tenantName);
                    var rules = loader.Load();
                    var container = new CRulesContainer(rules.Rules);
                    foreach (var rule in container)
                    {
                        returnedData.AddRange(CollectDataToObservateInRule(rule));
                    }
                }
                return returnedData;
            }
            catch(Exception exc)
            {
                // A failure in any tenant discards everything collected so far; the caller gets an
                // empty list.
                Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogException(exc, "Failed to collect data to observate.");
            }

            return new List<Settings.CADObjectToObeservate>();
        }

        internal List<Settings.CADObjectToObeservate> CollectDataToObservateInRule(global::Settings.RuleDesc rule)
        {
            var listObservedObjects = new List<Settings.CADObjectToObeservate>();
            var actions = rule.Actions.Where(act => act is global::Settings.Actions.ActionForwardMessage2).Select(act => act as ActionForwardMessage2);
            foreach (var action in actions)
            {
                var addresses = action.Addresses.Where(a => a is CADUserForwardMessage).Select(a => a as CADUserForwardMessage);
                foreach (var address in addresses)
                {
                    // Group addresses become group observables and every other user-forward
                    // address becomes a user observable, each carrying its current SID, DN and
                    // email.
                    if (address is CADGroupForwardMessage)
                        listObservedObjects.Add(new CADGroupToObservate(address.Sid, address.DistinguishedName, address.Address));
                    else
                        listObservedObjects.Add(new CADUserToObservate(address.Sid, address.DistinguishedName, address.Address));
                }
            }
            return listObservedObjects;
        }

        /// <summary>
        /// Lazily fetches and caches the caller's domain authorization groups for one permission
        /// check.
        /// </summary>
        internal class AuthorizationGroups
        {
            public IEnumerable<GroupDesc> GetGroupsForCurrentUser(string strADUserSid, string strADUserName)
            {
                // After the first call the cached list is returned whatever arguments are passed.
                if (m_data != null) return m_data;

                // Assigned before the lookup, so if the user is not found the exception leaves an
                // empty list cached for later calls on this instance.
                m_data = new List<GroupDesc>();

                // A domain context with no name binds to the domain of the current machine.
                using (var domain = new PrincipalContext(ContextType.Domain))
                {
                    var user = UserPrincipal.FindByIdentity(domain, IdentityType.Sid, strADUserSid);
                    if (user == null)
                    {
                        throw new ArgumentException(string.Format("Failed to find user principal for '{0}'", strADUserName));
                    }

                    Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage("Enumerating user groups.");
                    // The result set is disposed once the group names and SIDs have been copied
                    // out.
                    using (var groups = user.GetAuthorizationGroups())
                    {
                        if (groups != null)
                        {
                            m_data.AddRange(groups.Select(x => new GroupDesc(x.Name, x.Sid.Value)));
                        }
                    }
                }

                return m_data;
            }

            List<GroupDesc> m_data;

            /// <summary>
            /// Name and SID of one authorization group; the SID is what GetSenderPermissions
            /// matches against role group members.
            /// </summary>
            public class GroupDesc
            {
                /// <summary>
                /// Sid property value
                /// </summary>
                public string Sid { get; private set; }
                public string Name { get; private set; }

                public GroupDesc(string strName, string strSid)
                {
                    Name = strName;
                    Sid = strSid;
                }
            }
        }
    }

    #endregion CSettingsStorage default version of settings storage service
}
