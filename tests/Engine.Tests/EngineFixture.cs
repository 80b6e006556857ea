using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ER.Engine.Common;
using ER.Engine.Settings;

namespace ER.Engine.Tests
{
    /// <summary>
    /// A client of the engine's contracts as the engine's own callers make them: without
    /// authentication, or with a user name and password (External).
    /// </summary>
    class Caller<T> : CEngineCallerT<T> where T : class
    {
        public Caller(string strService, int iPort = 8735, NetworkCredential credentials = null)
            : base(string.Format("http://127.0.0.1:{0}/ER.Engine/{1}/", iPort, strService))
        {
            AuthenticationMode = credentials == null ? EnumClientAuthenticationMode.None : EnumClientAuthenticationMode.External;
            Credentials = credentials;
        }
    }

    /// <summary>
    /// Runs the engine service under mono-service, as the README starts it, for the tests of a
    /// class (or engines from copies of bin/ with their own ports and configs); puts back the root
    /// settings files the tests change.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        static readonly string[] s_rootFiles = { "AdvancedSettings.xml", "PhrasesDatabase.xml", "TransportAgentSettings.xml", "BlacklistsCache.xml", "DemoReminder.xml", "DemoStart.txt" };
        readonly List<string> m_locks = new List<string>();
        readonly List<string> m_copies = new List<string>();
        readonly string m_strBackup = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid());

        public EngineFixture()
        {
            Directory.CreateDirectory(m_strBackup);
            foreach (string strFile in s_rootFiles.Where(f => File.Exists(Path.Combine(CSettingsRootFolderPath.Value, f))))
                File.Copy(Path.Combine(CSettingsRootFolderPath.Value, strFile), Path.Combine(m_strBackup, strFile));
            Prepare();
            Start();
        }

        protected static string Bin
        {
            get { return Path.GetDirectoryName(typeof(EngineFixture).Assembly.Location); }
        }

        /// <summary>
        /// Starts the engines of the tests: the one of bin/ on its shipped ports.
        /// </summary>
        protected virtual void Start()
        {
            StartEngine(Bin, 8735);
        }

        /// <summary>
        /// A copy of bin/ whose engine listens on the given ports with the given authentication
        /// mode, stand-alone or publishing itself in the directory.
        /// </summary>
        protected string CopyBin(int iHttpPort, int iTcpPort, string strAuthenticationMode, bool bStandAlone)
        {
            string strCopy = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid());
            m_copies.Add(strCopy);
            Run("cp", string.Format("-r {0} {1}", Bin, strCopy));
            string strConfig = Path.Combine(strCopy, "CalneLia.ER.Engine.Service.exe.config");
            File.WriteAllText(strConfig, File.ReadAllText(strConfig).Replace(":8735/", ":" + iHttpPort + "/").Replace(":8736/", ":" + iTcpPort + "/")
                .Replace("\"AuthenticationMode\" value=\"None\"", "\"AuthenticationMode\" value=\"" + strAuthenticationMode + "\""));
            string strNetwork = Path.Combine(strCopy, "Network.config");
            File.WriteAllText(strNetwork, File.ReadAllText(strNetwork).Replace("<StandAloneMode>true<", "<StandAloneMode>" + (bStandAlone ? "true" : "false") + "<"));
            return strCopy;
        }

        /// <summary>
        /// Starts the engine of the given folder and waits until its last service answers.
        /// </summary>
        protected void StartEngine(string strDir, int iHttpPort)
        {
            // An engine of another run on these ports is waited out, lest the tests talk to it.
            for (int i = 0; i < 240 && PortBusy(iHttpPort); i++)
                Thread.Sleep(500);
            string strLock = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid() + ".lock");
            m_locks.Add(strLock);
            Run("mono-service", string.Format("-l:{0} -d:{1} {2}", strLock, strDir, Path.Combine(strDir, "CalneLia.ER.Engine.Service.exe")));
            Exception last = null;
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    using (var caller = new Caller<IMailsProcessingUnit>("MailsProcessingUnit", iHttpPort))
                        caller.Service.ReturnBinaryData(new byte[0]);
                    return;
                }
                catch (Exception ex)
                {
                    last = ex;
                    Thread.Sleep(500);
                }
            }
            throw new TimeoutException("The engine did not start.", last);
        }

        static bool PortBusy(int iPort)
        {
            try
            {
                using (new TcpClient("127.0.0.1", iPort))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes what the engine reads at its start.
        /// </summary>
        protected virtual void Prepare()
        {
        }

        static void Run(string strCommand, string strArguments)
        {
            Process.Start(new ProcessStartInfo(strCommand, strArguments) { UseShellExecute = false }).WaitForExit();
        }

        /// <summary>
        /// Stops the engines started so far.
        /// </summary>
        protected void Stop()
        {
            foreach (string strLock in Enumerable.Reverse(m_locks).Where(File.Exists))
            {
                Run("kill", File.ReadAllText(strLock).Trim());
                for (int i = 0; i < 40 && File.Exists(strLock); i++)
                    Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
            Stop();
            foreach (string strCopy in m_copies)
                Directory.Delete(strCopy, true);
            foreach (string strFile in s_rootFiles)
            {
                string strBackup = Path.Combine(m_strBackup, strFile);
                string strPath = Path.Combine(CSettingsRootFolderPath.Value, strFile);
                if (File.Exists(strBackup))
                    File.Copy(strBackup, strPath, true);
                else
                    File.Delete(strPath);
            }
            Directory.Delete(m_strBackup, true);
        }
    }
}
