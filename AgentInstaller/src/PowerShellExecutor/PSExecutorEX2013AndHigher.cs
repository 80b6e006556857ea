/*
 * Runs a command in the shared runspace opened by the main window and turns its error stream into
 * log lines. It returns false when any error record is present and true otherwise. Exceptions from
 * Invoke pass to the calling step.
 */
using AgentInstaller.Common;
using System;
using System.Collections.Generic;
using System.Management.Automation;
using System.Management.Automation.Runspaces;

namespace AgentInstaller.PowerShellExecutor
{
	internal class PSExecutorEX2013AndHigher : PSExecutorBase
	{
		private Runspace m_runspace;

		public PSExecutorEX2013AndHigher(Runspace runspace, DelegateLogInfoOrError logInfoOrError)
		{
			m_runspace = runspace;
			m_logInfoOrError = logInfoOrError;
		}

		public override bool Execute(string strCommand, Dictionary<string, Object> paramsDict, bool bLogAsError, Action actionBeforeErrors = null)
		{
			using (PowerShell powerShellInstance = PowerShell.Create())
			{
				powerShellInstance.Runspace = m_runspace;
				powerShellInstance.AddCommand(strCommand, true);

				if (paramsDict != null)
                {
					foreach (var item in paramsDict)
					{
						powerShellInstance.AddParameter(item.Key, item.Value);
					}
				}

				powerShellInstance.Invoke();
				// Non-terminating errors are read here after Invoke. When there are any,
				// actionBeforeErrors runs once before they are logged, so the install step's help
				// message comes ahead of the error list.
				var errors = powerShellInstance.Streams.Error.ReadAll();

				if (errors != null && errors.Count > 0)
				{
					actionBeforeErrors?.Invoke();

					foreach (var error in errors)
					{
						ReportErrorOrInfo(error.Exception.Message, bLogAsError);
					}

					return false;
				}
				else
				{
					return true;
				}
			}
		}
	}
}
