/*
 * Shared state for the agent register and unregister steps: the PowerShell executor, the agent
 * name, whether failures log as errors or as info, and the logging callback.
 */
using AgentInstaller.Common;
using AgentInstaller.PowerShellExecutor;

namespace AgentInstaller.Steps
{
	internal abstract class StepTransportAgent : IStep
	{
		protected IPSExecutor m_powerShellExecutor;
		protected string m_strTransportAgentName;
		protected bool m_bReportErrorWhenFail;
		protected DelegateLogInfoOrError m_logInfoOrError;

		public abstract void Proceed();

		protected void ReportErrorOrInfo(string strMessage, bool bLogAsError)
		{
			if (m_logInfoOrError != null)
			{
				m_logInfoOrError(strMessage, bLogAsError);
			}
		}
	}
}
