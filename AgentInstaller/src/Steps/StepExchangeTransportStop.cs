/*
 * Stops the transport service before agents are changed. The stopping message is always logged,
 * but only a Running service is stopped; in any other state the step just returns. A stop that
 * does not finish within 60 seconds lets the user retry the wait or give up.
 */
using AgentInstaller.Common;
using ER.Configuration;
using System;
using System.ServiceProcess;
using ServiceController = ServiceControlManager.ServiceController;
using System.Windows.Forms;

namespace AgentInstaller.Steps
{
	internal class StepExchangeTransportStop : IStep
	{
		private ServiceController m_controller;
		private DelegateLogInfoOrError m_logInfoOrError;

		public StepExchangeTransportStop(ServiceController controller, DelegateLogInfoOrError logInfoOrError)
		{
			m_controller = controller;
			m_logInfoOrError = logInfoOrError;
		}

		public void Proceed()
		{
			if (m_logInfoOrError != null)
			{
				m_logInfoOrError(Properties.Resources.IDS_STOPPING_EXCHANGETRANSPORT_SERVICE, false);
			}

			if (m_controller.Status == ServiceControllerStatus.Running)
            {
				m_controller.Stop();

				while (true)
                {
					try
					{
						m_controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, 60));
					}
					catch (System.ServiceProcess.TimeoutException x)
					{
						string strMessage = string.Format("Failed to stop Microsoft Exchange Transport service. {0}\n\nDo you want to try again?", x.Message);

						if (DialogResult.Yes != MessageBox.Show(strMessage, CProductConfig.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
						{
							// Rethrowing ends StepsExecutor, so the remaining steps are skipped
							// and OnTimer reports the timeout as an error.
							throw x;
						}

						continue;
					}

					break;
				}
			}
		}
	}
}
