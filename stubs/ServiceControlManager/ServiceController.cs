// Stands in for Windows' service control manager as System.ServiceProcess.ServiceController reaches
// it (on Mono that class throws): it acts on services as mono-service runs them.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Threading;

namespace ServiceControlManager
{
    /// <summary>
    /// One service in the folder $SERVICE_MANAGER_DIR (default /var/lib/mono-services), keyed by its
    /// name with spaces as '_' (the mono-service script splits its arguments on spaces). The service
    /// is installed when &lt;key&gt;.service holds the path of its exe, and running while &lt;key&gt;.lock,
    /// mono-service's lock file, holds a live pid (start pending until that process handles SIGTERM).
    /// </summary>
    public class ServiceController : IDisposable
    {
        private const int SIGTERM = 15;

        public ServiceController()
        {
        }

        public ServiceController(string name)
        {
            ServiceName = name;
        }

        public string ServiceName { get; set; }

        /// <summary>
        /// Throws InvalidOperationException when the service is not installed, as on Windows.
        /// </summary>
        public ServiceControllerStatus Status
        {
            get
            {
                GetExePath();
                int pid = ReadPid();
                if (pid <= 0 || !Directory.Exists("/proc/" + pid))
                    return ServiceControllerStatus.Stopped;
                // mono-service writes the lock before it starts the service and handles SIGTERM
                // (stopping cleanly, removing the lock) only once the service has started and its
                // main thread polls for signals; a SIGTERM caught before that poll is not acted on.
                return HandlesSigTerm(pid) && PollsForSignals(pid) ? ServiceControllerStatus.Running : ServiceControllerStatus.StartPending;
            }
        }

        public void Refresh()
        {
        }

        public void Start()
        {
            string strExe = GetExePath();
            var info = new ProcessStartInfo("mono-service",
                String.Format("-l:{0}.lock -d:{1} {2}", GetFileBase(), Path.GetDirectoryName(strExe), strExe));
            info.UseShellExecute = false;
            // As the README starts the services: paths written with '\' resolve under MONO_IOMAP.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // The script sends mono-service to the background and returns at once.
            using (Process script = Process.Start(info))
            {
                script.WaitForExit();
            }
        }

        public void Stop()
        {
            GetExePath();
            int pid = ReadPid();
            if (pid > 0)
                kill(pid, SIGTERM);
        }

        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout)
        {
            DateTime end = DateTime.UtcNow + timeout;
            while (Status != desiredStatus)
            {
                if (DateTime.UtcNow > end)
                    throw new System.ServiceProcess.TimeoutException("Time out has expired and the operation has not been completed.");
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
        }

        private string GetFileBase()
        {
            string folder = Environment.GetEnvironmentVariable("SERVICE_MANAGER_DIR") ?? "/var/lib/mono-services";
            return Path.Combine(folder, ServiceName.Replace(' ', '_'));
        }

        private string GetExePath()
        {
            string file = GetFileBase() + ".service";
            if (!File.Exists(file))
                throw new InvalidOperationException(String.Format("Service {0} was not found on computer '.'.", ServiceName));
            return File.ReadAllText(file).Trim();
        }

        private int ReadPid()
        {
            int pid;
            string file = GetFileBase() + ".lock";
            return (File.Exists(file) && Int32.TryParse(File.ReadAllText(file).Trim(), out pid)) ? pid : 0;
        }

        private static bool HandlesSigTerm(int pid)
        {
            string line = File.ReadLines("/proc/" + pid + "/status").FirstOrDefault(l => l.StartsWith("SigCgt:"));
            return line != null && (Convert.ToUInt64(line.Substring(7).Trim(), 16) & (1UL << (SIGTERM - 1))) != 0;
        }

        private static bool PollsForSignals(int pid)
        {
            return File.ReadAllText("/proc/" + pid + "/wchan").Contains("poll");
        }

        [DllImport("libc")]
        private static extern int kill(int pid, int sig);
    }
}
