/*
 * Registers the agent with Exchange and then enables it, both through the PowerShell executor.
 * Enabling runs only when Install-TransportAgent reported no errors. On a failure, a message
 * pointing to the help article is logged ahead of the error details, at the configured error or
 * info level.
 */
using ER.Configuration;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using AgentInstaller.Common;

namespace AgentInstaller.Steps
{
	internal class StepTransportAgentInstall : StepTransportAgent
	{
        public StepTransportAgentInstall(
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
				ReportErrorOrInfo(string.Format("Registering Microsoft Exchange Server transport agent \"{0}\".", m_strTransportAgentName), false);

				if (InstallTA())
                {
					EnableTA();
				}
			}
			catch (Exception ex)
			{
				ReportKBLink();
				ReportErrorOrInfo(ex.Message, m_bReportErrorWhenFail);
			}
		}

		private bool InstallTA()
		{
			var executionDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
			// The agent assembly is expected in the same directory as the running installer
			// executable.
			var agentAssembly = Path.Combine(executionDirectory, "CalneLia.ER.Agent.dll");

			var strCommand = "Install-TransportAgent";

			var paramsDict = new Dictionary<string, Object>
			{
				{ "Name", m_strTransportAgentName },
				{ "AssemblyPath", agentAssembly },
				{ "TransportAgentFactory", "Agent.CAgentFactoryRouting" }
			};

			// ReportKBLink is passed as actionBeforeErrors, so the output reads: the help article
			// line, then Error details:, then each PowerShell error.
			return m_powerShellExecutor.Execute(strCommand, paramsDict, m_bReportErrorWhenFail, ReportKBLink);
		}

		private void EnableTA()
		{
			var strCommand = "Enable-TransportAgent";

			var paramsDict = new Dictionary<string, Object>
			{
				{ "Identity", m_strTransportAgentName },
			};
			
			// Errors here are logged by the executor; its result does not change what this step
			// does.
			m_powerShellExecutor.Execute(strCommand, paramsDict, m_bReportErrorWhenFail, null);
		}

		private void ReportKBLink()
		{
			// Any exception while building or reporting the message, including from loading the
			// help configuration, is discarded.
			try
			{
				string strMessage = string.Format(
					"Failed to install the {0} component. Read this article to learn more: {1}.", 
					CDefs.TransportAgentName, 
					CHelpConfigLoader.Load().AgentInstallationKB);
				
				ReportErrorOrInfo(strMessage, m_bReportErrorWhenFail);

				ReportErrorOrInfo("Error details:", m_bReportErrorWhenFail);
			}
			catch
			{

			}
		}
	}
}
