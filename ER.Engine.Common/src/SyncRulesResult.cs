using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	/// <summary>
	/// class contains status of rules/roles synchronization operation
	/// </summary>
	[DataContract(Namespace = Settings.CSettingsGeneral.strDataContractNamespace)]
	public class SyncRulesResult
	{
		/// <summary>
		/// Carries no members, so a caller receives only that the call returned.
		/// </summary>
		public SyncRulesResult()
		{
		}
	}
}
