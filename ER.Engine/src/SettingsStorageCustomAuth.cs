/*
 * Authorizes settings-storage callers by the name of their WCF primary identity rather than a
 * Windows SID, matching it case-insensitively against the external users listed in each role of
 * the tenant's security settings.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using C2Common;
using Patterns = C2Common.Patterns;
using ER.Engine.Settings;
using Settings.Security;

namespace ER.Engine
{
    #region CSettingsStorageCustomAuth: settings storage service with custom authentication method

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SettingsStorageCustomAuth : Private.CSettingsStorageImpl
    {
        public SettingsStorageCustomAuth(ISettingsSynchronizerConfig synchronizerConfig) 
            : base(synchronizerConfig) {}
        internal SettingsStorageCustomAuth(ISettingsStorageConfig config) : base(config) { }

        /// <summary>
        /// Unlike the Windows variant, disabled or missing security settings are an error here,
        /// because without role lists there is nothing to match a custom identity against.
        /// </summary>
        protected override SecurityRoleList GetSenderPermissions(string strTenantName)
        {
            try
            {
                if (m_config != null && !m_config.EnableAuthentication) // m_config might be null in tests
                {
                    return null;
                }
                // OperationContext.Current is null outside a WCF call; that case falls through to
                // the SecurityException below.
                var context = OperationContext.Current;
                if (context != null)
                {
                    var securityContext = context.ServiceSecurityContext;
                    if (securityContext != null)
                    {
                        var identity = securityContext.PrimaryIdentity;
                        if (identity == null) throw new SecurityException("Caller identity not provided.");

                        var strUserName = identity.Name;
                        Patterns.CSingletonT<CEngineState>.Instance.LogFile.LogInfoMessage(string.Format("Checking permissions for identity {0}", strUserName));

                        var loader = new CSettingsLoaderT<SecuritySettings>(m_config.SettingsFileNameSecurity, strTenantName);
                        var security = loader.Load();
                        if (security == null || !security.SecurityEnabled)
                            throw new SecurityException("You cannot use custom authorization method of accessing Exchange Rules services because Access rights are disabled.");

                        var retRoles = new SecurityRoleList();
                        foreach (var role in security.Roles)
                        {
                            var users = role.Members.OfType<SecurityExternalUser>();
                            if (users != null)
                            {
                                // A role is added at most once, when any of its external users has
                                // the caller's name.
                                if (users.FirstOrDefault(x => 0 == string.Compare(strUserName, x.UserName, true)) != null)
                                {
                                    retRoles.Add(role);
                                }
                            }
                        }

                        if (retRoles.Count == 0)
                        {
                            throw new SecurityException("User not found on list of authorised users.");
                        }

                        return retRoles;
                    }
                }
                // Reached when there is no operation context or no service security context.
                throw new SecurityException("Caller identity not provided.");
            }
            catch (SecurityException ex)
            {
                throw ex;
            }
            catch (Exception exc)
            {
                // Other failures are wrapped without logging, so callers only ever see
                // SecurityException.
                throw new SecurityException("Error checking user permissions.", exc);
            }
        }
    }

    #endregion CSettingsStorageCustomAuth: settings storage service with custom authentication method

}
