/*
 * Factory whose Create builds a new CRulesProcessorContext on every call.
 */
using ER.Engine.Processor;

namespace ER.Engine
{
	internal class CRulesProcessorContextFactory : IRulesProcessorContextFactory
	{
		#region IRulesProcessorContextFactory Members

		public CRulesProcessorContext Create()
		{
			return new CRulesProcessorContext();
		}

		#endregion
	}
}
