using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.ServiceProcess;

namespace AttendantService.Tests
{
    /// <summary>
    /// A service that does nothing until it is stopped.
    /// </summary>
    public class CControlledService : ServiceBase
    {
        static void Main()
        {
            ServiceBase.Run(new CControlledService());
        }
    }

    /// <summary>
    /// Names the service after the file it is loaded from, so each copy is a service of its own.
    /// </summary>
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            var installer = new ServiceInstaller();
            installer.ServiceName = "Controlled " + Path.GetFileNameWithoutExtension(GetType().Assembly.Location);
            Installers.Add(installer);
        }
    }
}
