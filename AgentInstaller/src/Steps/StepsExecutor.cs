/*
 * Runs steps in order; a throwing step ends the run; null runs nothing.
 */
using System.Collections.Generic;

namespace AgentInstaller.Steps
{
	internal class StepsExecutor
	{
		public static void Execute(
			// parameters
			IEnumerable<IStep> steps)
		{
			if (steps != null)
			{
				foreach (var step in steps)
				{
					step.Proceed();
				}
			}
		}
	}
}
