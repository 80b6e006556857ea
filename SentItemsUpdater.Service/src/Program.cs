using System.ServiceProcess;

namespace SentItemsUpdater.Service
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application service.
        /// </summary>
        static void Main()
        {
            // The process hosts a single service; ServiceBase.Run blocks until it stops.
            ServiceBase[] ServicesToRun = new ServiceBase[] 
				{
                    new ServiceSentItemsUpdater()
				};
            ServiceBase.Run(ServicesToRun);
        }
    }
}
