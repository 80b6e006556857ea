/*
 * Found through RunInstaller. It registers the attendant under LocalSystem with the same service
 * name CAttendantService uses.
 */
using ER.Configuration;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ER.Attendant.Service
{
    [RunInstaller(true)]
    public partial class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
            m_serviceInstaller.ServiceName = CProductConfig.ServiceNameAttendant;
        }
    }
}
