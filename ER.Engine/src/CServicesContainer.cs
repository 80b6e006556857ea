/*
 * Builds the engine's service container by passing its base class a common-config service. That
 * service reports the product name from CProductConfig, does nothing on Create or Reset, and
 * returns false for KillAfterSettingsChange.
 */
using C2Common.Patterns;
using Common;
using ER.Configuration;

namespace ER.Engine
{
	class CServicesContainer : CServicesContainerImpl
	{
        class CServiceCommonConfig : IServiceCommonConfig
        {
            #region IServiceCommonConfig Members

            public string ProductName
            {
                get { return CProductConfig.ProductName; }
            }
            #endregion

            #region IService Members

            public void Create(IServicesContainer parentContainer)
            {
            }

            public bool KillAfterSettingsChange
            {
                get { return false; }
            }

            public void Reset()
            {
            }
            #endregion
        }
		
		public CServicesContainer() : base(new CServiceCommonConfig())
		{
		}
	}
}
