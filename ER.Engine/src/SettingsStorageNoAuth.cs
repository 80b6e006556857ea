/*
 * Settings storage service that skips authorization, returning null permissions for every tenant
 * and caller.
 */
using System;
using System.Linq;
using System.Security;
using System.Security.Principal;
using System.ServiceModel;
using Settings.Security;

namespace ER.Engine
{
    #region CSettingsStorageNoAuth: settings storage service without authentication method

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class SettingsStorageNoAuth : Private.CSettingsStorageImpl
    {
        public SettingsStorageNoAuth(ISettingsSynchronizerConfig synchronizerConfig)
            : base(synchronizerConfig) {}
        internal SettingsStorageNoAuth(ISettingsStorageConfig config) : base(config) { }

        /// <summary>
        /// Null is the same value the other variants return when authentication or security is
        /// disabled.
        /// </summary>
        protected override SecurityRoleList GetSenderPermissions(string strTenantName)
        {
            return null;
        }
    }

    #endregion CSettingsStorageNoAuth: settings storage service without authentication method
}
