/*
 * Unregisters one agent by name with Uninstall-TransportAgent. When reportErrorWhenFail is false,
 * PowerShell errors and exceptions are logged as info. Removing an agent that is not installed
 * then leaves the output's error flag unset.
 */
using AgentInstaller.PowerShellExecutor;
using ER.Configuration;
using System;
using System.Collections.Generic;
using AgentInstaller.Common;

namespace AgentInstaller.Steps
{
	internal class StepTransportAgentUninstall : StepTransportAgent
	{
        public StepTransportAgentUninstall(
			// parameters
			AgentInstaller.PowerShellExecutor.IPSExecutor powerShellExecutor,
			string transportAgentName,
			bool reportErrorWhenFail,
			DelegateLogInfoOrError logInfoOrError)
		{
			m_powerShellExecutor = powerShellExecutor;
			m_strTransportAgentName = transportAgentName;
			m_bReportErrorWhenFail = reportErrorWhenFail;
			m_logInfoOrError = logInfoOrError;
		}

		public override void Proceed()
		{
			try
			{
				ReportErrorOrInfo(string.Format("Unregistering Microsoft Exchange Server transport agent \"{0}\".", m_strTransportAgentName), false);

				var strCommand = "Uninstall-TransportAgent";

				// Confirm set to false suppresses the cmdlet's confirmation prompt.
				var paramsDict = new Dictionary<string, Object>
				{
					{ "Identity", m_strTransportAgentName },
					{ "Confirm", false },
				};

				// The result is ignored; errors reach the log through the executor.
				m_powerShellExecutor.Execute(strCommand, paramsDict, m_bReportErrorWhenFail, null);
			}
			catch (Exception ex)
			{
				ReportErrorOrInfo(ex.Message, m_bReportErrorWhenFail);
            }
		}
	}
}
