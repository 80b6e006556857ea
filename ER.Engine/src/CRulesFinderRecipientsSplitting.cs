/*
 * Rules finder that never reports an existing rules set: FindExistingRulesSet returns null
 * whatever collection and vector it is given.
 */
using ER.Engine.Common;
using ER.Engine.MessageModel;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Filters;

namespace ER.Engine
{
	internal class CRulesFinderRecipientsSplitting : CRulesFinder
	{
		public CRulesFinderRecipientsSplitting( IRulesProcessorContext context, IFiltersCollectionEvaluator executorCondition )
			: base( context, executorCondition )
		{
		}

		protected override CRulesSet FindExistingRulesSet( CRulesSetsCollection listRulesSets, CRulesVector vecRulesFound )
		{
			return null;
		}
	}
}
