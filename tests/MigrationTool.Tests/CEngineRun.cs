using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ER.Engine.Common;

namespace ER.Engine.Tests
{
    /// <summary>
    /// Runs the engine service under mono-service, as the README starts it, from now until disposed.
    /// Other runs may hold its ports: it waits until they are free, and starts again until the engine
    /// answering is its own.
    /// </summary>
    public class CEngineRun : IDisposable
    {
        static readonly int[] s_ports = { 8735, 8736 };
        int m_nPid;

        public CEngineRun()
        {
            string strBin = Path.GetDirectoryName(typeof(CEngineRun).Assembly.Location);
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed < TimeSpan.FromMinutes(10))
            {
                if (!s_ports.All(IsFree))
                {
                    Thread.Sleep(1000);
                    continue;
                }
                string strLock = Path.Combine(Path.GetTempPath(), "migration-tests-" + Guid.NewGuid() + ".lock");
                var start = new ProcessStartInfo("mono-service", string.Format("-l:{0} -d:{1} {2}", strLock, strBin, Path.Combine(strBin, "CalneLia.ER.Engine.Service.exe"))) { UseShellExecute = false };
                start.EnvironmentVariables["MONO_IOMAP"] = "all";
                Process.Start(start).WaitForExit();
                for (int i = 0; i < 60; i++)
                {
                    Thread.Sleep(500);
                    if (m_nPid == 0 && File.Exists(strLock))
                        int.TryParse(File.ReadAllText(strLock).Trim(), out m_nPid);
                    if (m_nPid != 0 && s_ports.All(IsOurs) && Answers())
                        return;
                }
                Dispose();
            }
            throw new TimeoutException("The engine's ports did not come free.");
        }

        static bool IsFree(int nPort)
        {
            var listener = new TcpListener(IPAddress.Loopback, nPort);
            try
            {
                listener.Start();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
            finally
            {
                listener.Stop();
            }
        }

        /// <summary>
        /// Whether a socket of this run's process listens on the port (from /proc).
        /// </summary>
        bool IsOurs(int nPort)
        {
            string strPort = ":" + nPort.ToString("X4") + " ";
            var inodes = File.ReadAllLines("/proc/net/tcp").Concat(File.ReadAllLines("/proc/net/tcp6")).Skip(1)
                .Select(l => l.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                .Where(f => (f[1] + " ").EndsWith(strPort) && f[3] == "0A").Select(f => "socket:[" + f[9] + "]");
            try
            {
                return new DirectoryInfo("/proc/" + m_nPid + "/fd").GetFiles().Any(fd => inodes.Contains(ReadLink(fd.FullName)));
            }
            catch (IOException)
            {
                return false;
            }
        }

        static string ReadLink(string strPath)
        {
            return new Mono.Unix.UnixSymbolicLinkInfo(strPath).ContentsPath;
        }

        static bool Answers()
        {
            try
            {
                using (var caller = new Caller<ISettingsStorage>("SettingsStorage"))
                    return caller.Service.Echo("7.0.0.0") == "7.0.0.0";
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Ends the engine (mono-service removes its lock file).
        /// </summary>
        public void Dispose()
        {
            if (m_nPid == 0)
                return;
            Process.Start(new ProcessStartInfo("kill", m_nPid.ToString()) { UseShellExecute = false }).WaitForExit();
            for (int i = 0; i < 40 && Directory.Exists("/proc/" + m_nPid); i++)
                Thread.Sleep(250);
            m_nPid = 0;
        }
    }
}
