/*
 * Entry point. If any argument equals "-uninstall", ignoring case, it unpublishes the attendant
 * through UninstallService, ignores errors and exits. Otherwise it runs the service under the
 * service control manager.
 */
using System;
using System.Linq;
using System.ServiceProcess;

namespace ER.Attendant.Service
{
    static class Program
    {
        static void Main()
        {
            var args = Environment.GetCommandLineArgs();
            if (args != null)
            {
                // Check for uninstall.
                if (args.FirstOrDefault(x => { return (0 == String.Compare(x, @"-uninstall", true)); }) != null)
                {
                    try
                    {
                        CAttendantService att = new CAttendantService();
                        att.UninstallService();
                    }
                    catch { }
                    return;
                }
            }

            ServiceBase.Run(new CAttendantService());
        }
    }
}
