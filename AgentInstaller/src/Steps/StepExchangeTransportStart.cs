/*
 * Gives the transport service a fresh start. It waits for any pending state to settle, stops the
 * service if it is not already stopped, then starts it. Progress lines go to the log callback as
 * info.
 */
using AgentInstaller.Common;
using ER.Configuration;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using System.Threading;

namespace AgentInstaller.Steps
{
	internal class StepExchangeTransportStart : IStep
	{
		private ServiceController m_controller;
		private DelegateLogInfoOrError m_logInfoOrError;

		public StepExchangeTransportStart(ServiceController controller, DelegateLogInfoOrError logInfoOrError)
		{
			m_controller = controller;
			m_logInfoOrError = logInfoOrError;
		}

		public void Proceed()
		{
			const int m_iWaitServiceMaxTryCount = 30;
			const int m_iWaitServiceIntervalMs = 1000;
			int i;
			// Waits while the status is a pending one, polling up to 30 times at 1000 ms, so for
			// about 30 seconds at most.
			for (i = 1; i <= m_iWaitServiceMaxTryCount; ++i)
            {
				if (m_controller.Status != ServiceControllerStatus.Running && m_controller.Status != ServiceControllerStatus.Stopped
					&& m_controller.Status != ServiceControllerStatus.Paused)
                {
					Thread.Sleep(m_iWaitServiceIntervalMs);
					m_controller.Refresh();
				}
				else
                {
					break;
                }
			}

			// A Running or Paused service, or one still pending after the wait, is stopped here.
			// Start below is called even if this second 30-second wait ends before Stopped.
			if (m_controller.Status != ServiceControllerStatus.Stopped)
            {
				ProceedLog(Properties.Resources.IDS_STOPPING_EXCHANGETRANSPORT_SERVICE);
				m_controller.Stop();
				for (i = 1; i <= m_iWaitServiceMaxTryCount; ++i)
				{
					if (m_controller.Status != ServiceControllerStatus.Stopped)
					{
						Thread.Sleep(m_iWaitServiceIntervalMs);
						m_controller.Refresh();
					}
					else
					{
						break;
					}
				}
			}

			ProceedLog(Properties.Resources.IDS_STARTING_EXCHANGETRANSPORT_SERVICE);
			m_controller.Start();
		}

		private void ProceedLog(string strLog)
		{
			if (m_logInfoOrError != null)
			{
				m_logInfoOrError(strLog, false);
			}
		}
	}
}
