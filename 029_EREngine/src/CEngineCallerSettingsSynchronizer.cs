using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Security.Principal;
using ER.Engine.Common;
using CalneLia.ER.Configuration.Protocols.Client.ConfigurationService;
using System.ServiceModel.Security;


namespace ER.Engine
{
    /// <summary>
    /// WCF client for the settings synchronizer service; every connection setting comes from the
    /// base class.
    /// </summary>
    public class CEngineCallerSettingsSynchronizer : CEngineCallerT<ISettingsSynchronizer>
    {
        protected CEngineCallerSettingsSynchronizer()
        {
        }

        public CEngineCallerSettingsSynchronizer(string strUrl)
            : base(strUrl)
        { }

        public CEngineCallerSettingsSynchronizer(string strUrl, EnumClientBindingType bindigType)
            : base(strUrl, bindigType)
        { }
    }
}
