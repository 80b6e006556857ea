/*
 * Data-contract snapshot of rules that adds nothing to its generic base; both constructors pass
 * straight through to ItemsSnapshotT of RuleDesc.
 */
using System.Runtime.Serialization;

namespace ER.Engine.Common
{
	using Settings;

	[DataContract(Namespace = CSettingsGeneral.strDataContractNamespace)]
	public class RulesSnapshot : ItemsSnapshotT<RuleDesc>
	{
		public RulesSnapshot()
		{
		}

		public RulesSnapshot(string[] allRulesIds, string[] deletedRulesIds, RuleDesc[] newRules, RuleDesc[] changedRules)
			: base(allRulesIds, deletedRulesIds, newRules, changedRules)
		{
		}
	}
}
