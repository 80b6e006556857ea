/*
 * Installs, uninstalls, starts, stops and queries a Windows service identified by its executable
 * file. It loads that assembly by reflection, creates the first type marked with
 * RunInstallerAttribute, and takes the first ServiceInstaller inside it to learn the service name.
 * This lookup is repeated on every call. Install runs Install and then Commit with one shared
 * state dictionary, and calls Rollback on failure. It passes /assemblypath so the installer knows
 * which executable to register.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Linq;
using System.ServiceProcess;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using ServiceController = ServiceControlManager.ServiceController;

namespace ER.Attendant.Service
{
    class CServiceInstaller
    {
        /// <summary>
        /// Passed to InstallContext as the install log file; it is an empty string unless the
        /// caller sets it.
        /// </summary>
        public string LogFilePath { get; set; }

        // /assemblypath switch must be allways specified to Installer class.

        protected string m_strServiceFileName;
        
        public CServiceInstaller(string strServiceFileName)
        {
            LogFilePath = String.Empty;
            m_strServiceFileName = strServiceFileName;
            // A relative name is resolved against the folder of the running assembly. For example,
            // "CalneLia.ER.Engine.Service.exe" becomes a path to that file beside the attendant
            // executable.
            if (!Path.IsPathRooted(m_strServiceFileName))
            {
                String folder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                m_strServiceFileName = Path.Combine(folder, m_strServiceFileName);
            }
        }

        /// <summary>
        /// Check if service is installed.
        /// </summary>
        /// <returns>true if Installed.</returns>
        public Boolean IsInstalled()
        {
            // Errors from loading the assembly or finding the installer are thrown from here,
            // outside the try below.
            using (ServiceController controller = new ServiceController(GetServiceInstallerClass().ServiceName))
            {
                try
                {
                    // Reading Status is only a probe. Any exception it raises is treated as "not
                    // installed".
                    var status = controller.Status;
                }
                catch
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Loads the assembly and creates the installer again on every access.
        /// </summary>
        public String ServiceName => GetServiceInstallerClass().ServiceName;

        /// <summary>
        /// Check if service is running.
        /// </summary>
        /// <returns>true if Running.</returns>
        public Boolean IsRunning()
        {
            using (ServiceController controller =
                new ServiceController(GetServiceInstallerClass().ServiceName))
            {
                // Unlike IsInstalled, this does not catch errors from the status read.
                return (controller.Status == ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Returns the first installer class found in the service module.
        /// </summary>
        /// <returns></returns>
        private Installer GetInstallerClass()
        {
            // Reflection.
            Assembly assembly = Assembly.LoadFile(m_strServiceFileName);
            // Checks only that the attribute is present on the type itself (inherit false). A type
            // marked RunInstaller(false) would still match.
            IEnumerable<Type> x = assembly.GetTypes()
                .Where(t => (t.GetCustomAttributes(typeof(RunInstallerAttribute), false)).Length > 0);

            if (x.Count() < 1)
                throw new InvalidOperationException("Failed to find installer class in service module.");
                
            // Takes the first match in GetTypes order. The as-cast yields null for a matching type
            // that is not an Installer.
            Installer installer = Activator.CreateInstance(x.ElementAt(0)) as Installer;
            if (installer == null)
                throw new InvalidOperationException("Failed to create installer class.");
            return installer;
        }
        /// <summary>
        /// Returns the first service installer of the installer class.
        /// </summary>
        /// <returns></returns>
        private ServiceInstaller GetServiceInstallerClass()
        {
            var installerClass = GetInstallerClass();
            IEnumerable<ServiceInstaller> ins = installerClass.Installers.OfType<ServiceInstaller>();

            if (ins.Count() < 1)
                throw new InvalidOperationException("Failed to find service installers in service module.");
            return ins.ElementAt(0);
        }

        /// <summary>
        /// Call this to install a service.
        /// </summary>
        public void InstallService()
        {
            // Returns silently for a service that already exists, so an existing registration is
            // never changed by this method.
            if (IsInstalled())
                return;

            var installerClass = GetInstallerClass();
            // The same dictionary must reach Install, Commit and Rollback so the rollback can undo
            // what Install recorded.
            IDictionary stateSaver = new Hashtable();

            try
            {
                var strAssemblyPathArg = @"/assemblypath=" + m_strServiceFileName;
                installerClass.Context = new InstallContext(LogFilePath, new string[] { strAssemblyPathArg });
                installerClass.Install(stateSaver);
                installerClass.Commit(stateSaver);
            }
            catch (Exception e)
            {
                try
                {
                    // Rollback errors are swallowed so that the original install exception is the
                    // one rethrown.
                    installerClass.Rollback(stateSaver);
                }
                catch
                {
                }
                throw e;
            }
        }

        /// <summary>
        /// Sets credentials on the first ServiceProcessInstaller. These values are used only when
        /// that installer's Account is ServiceAccount.User, and this method leaves Account
        /// unchanged.
        /// </summary>
        public void InstallService(String strUserName, String strPassword)
        {
            if (IsInstalled())
                return;

            var installerClass = GetInstallerClass();
            IEnumerable<ServiceProcessInstaller> processInstaller =
                installerClass.Installers.OfType<ServiceProcessInstaller>();

            if (processInstaller.Count() < 1)
                throw new InvalidOperationException("Failed to find process installers in service module.");

            ServiceProcessInstaller proc = processInstaller.ElementAt(0);
            IDictionary stateSaver = new Hashtable();
            try
            {
                var strAssemblyPathArg = @"/assemblypath=" + m_strServiceFileName;
                installerClass.Context = new InstallContext(LogFilePath, new string[] { strAssemblyPathArg });
                
                // Setup account
                proc.Username = strUserName;
                proc.Password = strPassword;
                
                // lets do it.
                installerClass.Install(stateSaver);
                installerClass.Commit(stateSaver);
            }
            catch (Exception e)
            {
                try
                {
                    installerClass.Rollback(stateSaver);
                }
                catch
                {
                }
                throw e;
            }
        }

        public void UninstallService()
        {
            if (!IsInstalled())
                return;

            var installerClass = GetInstallerClass();
            var strAssemblyPathArg = @"/assemblypath=" + m_strServiceFileName;
            installerClass.Context = new InstallContext(LogFilePath, new string[] { strAssemblyPathArg });
            // Passes no saved state; the Context supplies the executable path.
            installerClass.Uninstall(null);
        }

        /// <summary>
        /// Does nothing when the service is not installed or is already running. Otherwise it waits
        /// up to iTimeoutInSeconds (10 by default) for Running.
        /// </summary>
        public void StartService(Int32 iTimeoutInSeconds = 10)
        {
            if (!IsInstalled())
                return;

            using (ServiceController controller =
                new ServiceController(GetServiceInstallerClass().ServiceName))
            {
                if (controller.Status != ServiceControllerStatus.Running)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running,
                        TimeSpan.FromSeconds(iTimeoutInSeconds));
                }
            }
        }

        public void StopService(Int32 iTimeoutInSeconds = 10)
        {
            if (!IsInstalled())
                return;

            using (ServiceController controller =
                new ServiceController(GetServiceInstallerClass().ServiceName))
            {
                // Any state other than Stopped, including StopPending, leads to a Stop call
                // followed by a wait.
                if (controller.Status != ServiceControllerStatus.Stopped)
                {
                    controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped,
                        TimeSpan.FromSeconds(iTimeoutInSeconds));
                }
            }
        }
    }
}
