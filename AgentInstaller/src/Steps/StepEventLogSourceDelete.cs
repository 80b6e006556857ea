/*
 * Removes the product's event log source if it exists, ignoring any failure; it is the last step
 * of uninstall.
 */
using ER.Configuration;
using System;
using System.Diagnostics;

namespace AgentInstaller.Steps
{
	internal class StepEventLogSourceDelete : IStep
	{
		public void Proceed()
		{
			try
			{
				string strLogName = CProductConfig.ProductDirectoryName;
				if (EventLog.SourceExists(strLogName))
				{
					EventLog.DeleteEventSource(strLogName);
				}
			}
			catch (Exception)
			{
                // Failed to delete the name - don't report anything.
            }
		}
	}
}
