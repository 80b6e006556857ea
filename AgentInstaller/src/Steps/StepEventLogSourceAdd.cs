/*
 * Registers an event log source named after the product directory under the Application log if it
 * is absent. Any failure is ignored.
 */
using ER.Configuration;
using System;
using System.Diagnostics;

namespace AgentInstaller.Steps
{
	internal class StepEventLogSourceAdd : IStep
	{
		public void Proceed()
		{
			try
			{
				string strLogName = CProductConfig.ProductDirectoryName;

				if (!EventLog.SourceExists(strLogName))
				{
					EventLog.CreateEventSource(strLogName, "Application");
                }
			}
            catch (Exception)
			{
                // Failed to create the source - don't report anything.
			}
		}
	}
}
