/*
 * Builds the engine service's description from its product name, a GUID from CConfiguration and
 * one from the loaded network configuration.
 */
namespace ER.Configuration
{
	internal class CServiceDescriptionEngine : CServiceDescription
	{
		public CServiceDescriptionEngine() : base(CProductConfig.ServiceNameEngine, CConfiguration.Instance.ServiceGuidEngine, CNetworkConfigLoader.Load().ServiceGuidEngine)
		{
		}
	}
}
