using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Security.Principal;
using ER.Engine.Common;
using System.ServiceModel.Security;


namespace ER.Engine
{
    /// <summary>
    /// WCF client for the settings synchronizer service: servers call each other without
    /// authentication, the one mode the base class offers on every binding.
    /// </summary>
    public class CEngineCallerSettingsSynchronizer : CEngineCallerT<ISettingsSynchronizer>
    {
        protected CEngineCallerSettingsSynchronizer()
        {
        }

        public CEngineCallerSettingsSynchronizer(string strUrl)
            : base(strUrl)
        {
            AuthenticationMode = EnumClientAuthenticationMode.None;
        }

        public CEngineCallerSettingsSynchronizer(string strUrl, EnumClientBindingType bindigType)
            : base(strUrl, bindigType)
        {
            AuthenticationMode = EnumClientAuthenticationMode.None;
        }
    }
}
