/*
 * Entry point: it picks a command from the arguments and runs it with console interaction and the
 * engine service manager. Any exception from either step is shown as its message instead of ending
 * the program with an unhandled error.
 */
using ER.Configuration;
using ER.Licensing.Console.Properties;
using System;

namespace ER.Licensing.Console
{
    internal class Program
    {
        private static void Main(string[] args)
        {
            IUserInteraction ui = new UserInteractionConsole();
            IServiceManager serviceManager = new ServiceManager(CProductConfig.ServiceNameEngine);

            try
            {
                CommandSelector cmdSelector = new CommandSelector(ui, serviceManager);
                // Selecting and running share one try block, so a failed activation is reported
                // here as its message.
                cmdSelector.Proceed(args).Proceed(ui);
            }
            catch (Exception e)
            {
                ui.Display(e.Message + Environment.NewLine);
            }
        }
    }
}
