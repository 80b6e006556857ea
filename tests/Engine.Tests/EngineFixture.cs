using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using ER.Engine.Common;
using ER.Engine.Settings;

namespace ER.Engine.Tests
{
    /// <summary>
    /// A client of the engine's contracts as the engine's own callers make them, without authentication.
    /// </summary>
    class Caller<T> : CEngineCallerT<T> where T : class
    {
        public Caller(string strService) : base("http://127.0.0.1:8735/ER.Engine/" + strService + "/")
        {
            AuthenticationMode = EnumClientAuthenticationMode.None;
        }
    }

    /// <summary>
    /// Runs the engine service under mono-service, as the README starts it, for the tests of a
    /// class; puts back the root settings files the tests change.
    /// </summary>
    public class EngineFixture : IDisposable
    {
        static readonly string[] s_rootFiles = { "AdvancedSettings.xml", "PhrasesDatabase.xml", "TransportAgentSettings.xml", "BlacklistsCache.xml" };
        readonly string m_strLock = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid() + ".lock");
        readonly string m_strBackup = Path.Combine(Path.GetTempPath(), "engine-tests-" + Guid.NewGuid());

        public EngineFixture()
        {
            Directory.CreateDirectory(m_strBackup);
            foreach (string strFile in s_rootFiles.Where(f => File.Exists(Path.Combine(CSettingsRootFolderPath.Value, f))))
                File.Copy(Path.Combine(CSettingsRootFolderPath.Value, strFile), Path.Combine(m_strBackup, strFile));
            Prepare();

            string strBin = Path.GetDirectoryName(typeof(EngineFixture).Assembly.Location);
            Run("mono-service", string.Format("-l:{0} -d:{1} {2}", m_strLock, strBin, Path.Combine(strBin, "CalneLia.ER.Engine.Service.exe")));
            Exception last = null;
            for (int i = 0; i < 60; i++)
            {
                try
                {
                    using (var caller = new Caller<ISettingsStorage>("SettingsStorage"))
                        caller.Service.Echo("7.0.0.0");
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

        public void Dispose()
        {
            Run("kill", File.ReadAllText(m_strLock).Trim());
            for (int i = 0; i < 40 && File.Exists(m_strLock); i++)
                Thread.Sleep(250);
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
