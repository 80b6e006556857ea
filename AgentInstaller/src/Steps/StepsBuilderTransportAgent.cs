/*
 * Builds the ordered step list for the chosen mode. All steps share one service controller, one
 * PowerShell executor and one logging callback.
 */
using AgentInstaller.Common;
using AgentInstaller.PowerShellExecutor;
using ER.Configuration;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;

namespace AgentInstaller.Steps
{
	internal class StepsBuilderTransportAgent
	{
		public static IStep[] PrepareSteps(
			// parameters
			bool bReinstallMode,
			ServiceController controller,
			IPSExecutor powerShellExecutor,
			DelegateLogInfoOrError logInfoOrError)
		{
			IStep[] steps;

			if (bReinstallMode)
            {
				// Reinstall: stop the service, then remove the three older agent names and the
				// current one, logging failures as info. Install the current name with failures
				// logged as errors, then start the service.
				steps = new IStep[]
				{
					new StepEventLogSourceAdd(),
					new StepExchangeTransportStop(controller, logInfoOrError),
					new StepTransportAgentUninstall(powerShellExecutor, CDefs.TransportAgentOldFamilyNameUpTo_X_5, false, logInfoOrError),
					new StepTransportAgentUninstall(powerShellExecutor, CDefs.TransportAgentOldERProNameUpTo_2_5, false, logInfoOrError),
					new StepTransportAgentUninstall(powerShellExecutor, CDefs.TransportAgentOldNameUpTo_X_12, false, logInfoOrError),
					new StepTransportAgentUninstall(powerShellExecutor, CDefs.TransportAgentName, false, logInfoOrError),
					new StepTransportAgentInstall(powerShellExecutor, CDefs.TransportAgentName, true, logInfoOrError),
					new StepExchangeTransportStart(controller, logInfoOrError)
				};
            }
			else
            {
				// Uninstall: removing the current agent logs failures as errors, and the event log
				// source is deleted only after the service is started again.
				steps = new IStep[]
				{
					new StepExchangeTransportStop(controller, logInfoOrError),
					new StepTransportAgentUninstall(powerShellExecutor, CDefs.TransportAgentName, true, logInfoOrError),
					new StepExchangeTransportStart(controller, logInfoOrError),
					new StepEventLogSourceDelete()
				};
			}

			return steps;
		}
	}
}
