/*
 * Base for PowerShell executors. It holds the logging callback set by the subclass constructor and
 * forwards messages to it, dropping them when no callback was given.
 */
using AgentInstaller.Common;
using System;
using System.Collections.Generic;

namespace AgentInstaller.PowerShellExecutor
{
	internal abstract class PSExecutorBase : IPSExecutor
	{
		protected DelegateLogInfoOrError m_logInfoOrError;

		public abstract bool Execute(string strCommand, Dictionary<string, Object> paramsDict, bool bLogAsError, Action actionBeforeErrors = null);

		protected void ReportErrorOrInfo(string strMessage, bool bLogAsError)
		{
			if (m_logInfoOrError != null)
			{
				m_logInfoOrError(strMessage, bLogAsError);
			}
		}
	}
}
