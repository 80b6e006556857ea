/*
 * Restarts a named service by polling its status and then stopping and starting it. Restart first
 * waits for the service to reach Running, Stopped or Paused, checking up to 30 times with 1000 ms
 * sleeps between checks. It then stops the service unless it is already stopped and starts it
 * again.
 */
using System;
using System.ServiceProcess;
using System.Threading;
using ServiceController = ServiceControlManager.ServiceController;

namespace ER.Licensing.Console
{
    internal class ServiceManager : IServiceManager
    {
        private string m_strServiceName;

        private const int m_iWaitServiceMaxTryCount = 30;
        private const int m_iWaitServiceIntervalMs = 1000;

        public ServiceManager(string serviceName)
        {
            m_strServiceName = serviceName;
        }

        public string Name
        {
            get { return m_strServiceName; }
        }

        public void Restart()
        {
            using (ServiceController controller = new ServiceController(m_strServiceName))
            {
                int count = 1;
                // The loop ends on a steady state or once count passes 30, after up to 30 sleeps
                // of about a second each; it carries on even if the state is still pending.
                while (
                    count <= m_iWaitServiceMaxTryCount
                    && controller.Status != ServiceControllerStatus.Running
                    && controller.Status != ServiceControllerStatus.Stopped
                    && controller.Status != ServiceControllerStatus.Paused)
                {
                    ++count;
                    Thread.Sleep(m_iWaitServiceIntervalMs);
                    // Refresh is needed because Status keeps its cached value until the controller
                    // is refreshed.
                    controller.Refresh();
                }

                if (controller.Status != ServiceControllerStatus.Stopped)
                {
                    controller.Stop();
                    // The stop is waited for, up to 30 seconds, so that Start runs on a stopped
                    // service.
                    controller.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromMilliseconds(30000));
                }

                controller.Start();
            }
        }
    }
}
