using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Management.Automation;
using System.Management.Automation.Runspaces;
using System.ServiceProcess;
using System.Xml.Linq;
using AgentInstaller;
using AgentInstaller.PowerShellExecutor;
using AgentInstaller.Steps;
using ER.Configuration;
using Xunit;
using ServiceController = ServiceControlManager.ServiceController;

namespace AgentInstaller.Tests
{
    /// <summary>
    /// An Exchange organization of the shell stand-in, its transport service registered with the
    /// service manager stand-in (running unless asked otherwise) and an event log store, all in a
    /// folder of their own; the agent assembly is put beside the installer unless it is there.
    /// </summary>
    sealed class TestExchange : IDisposable
    {
        /// <summary>
        /// A fresh Guid gives each fixture its own folder, which Dispose deletes recursively.
        /// </summary>
        private string m_strFolder = Path.Combine(Path.GetTempPath(), "agentinstaller-test-" + Guid.NewGuid());
        /// <summary>
        /// Set only when the constructor had to create the agent file, so Dispose deletes a file
        /// only if this fixture wrote it.
        /// </summary>
        private string m_strAgentCopy;
        private Runspace m_runspace;

        /// <summary>
        /// strAgentsXml is spliced into the state file as it stands, so "" gives an organization
        /// with no agents. With bTransportInstalled false no .service file is written, so the
        /// transport is not registered.
        /// </summary>
        public TestExchange(string strAgentsXml, bool bTransportInstalled = true)
        {
            string bin = Path.GetDirectoryName(typeof(StepsExecutor).Assembly.Location);
            AgentAssembly = Path.Combine(bin, "CalneLia.ER.Agent.dll");
            if (!File.Exists(AgentAssembly))
            {
                // Placeholder content only: the tests compare the registered AssemblyPath with
                // this path and never load the file.
                File.WriteAllText(AgentAssembly, "agent");
                m_strAgentCopy = AgentAssembly;
            }
            Directory.CreateDirectory(m_strFolder);
            // For example, Agent("X", true) yields <Exchange><Server Name="EX01" /><TransportAgent
            // Identity="X" Enabled="True" /></Exchange>.
            File.WriteAllText(StatePath, "<Exchange><Server Name=\"EX01\" />" + strAgentsXml + "</Exchange>");
            Environment.SetEnvironmentVariable("EXCHANGE_STATE_DIR", m_strFolder);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", m_strFolder);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(m_strFolder, "eventlog"));

            // The controller is created even when the service is not registered;
            // AMissingTransportServiceStopsTheRemainingSteps relies on that to get its not-found
            // error.
            Transport = new ServiceController("MSExchangeTransport");
            if (bTransportInstalled)
            {
                // The file is named after the service and holds the path of the executable to run
                // for it.
                File.WriteAllText(Path.Combine(m_strFolder, "MSExchangeTransport.service"), Path.Combine(bin, "MSExchangeTransport.exe"));
                Transport.Start();
                Transport.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
            }

            var config = RunspaceConfiguration.Create();
            PSSnapInException warning;
            // The snap-in warning is received but not checked.
            config.AddPSSnapIn("Microsoft.Exchange.Management.PowerShell.SnapIn", out warning);
            m_runspace = RunspaceFactory.CreateRunspace(config);
            m_runspace.Open();
            // Log is handed over as a delegate, so every message from the executor lands in
            // Logged.
            Executor = new PSExecutorEX2013AndHigher(m_runspace, Log);
        }

        public string AgentAssembly { get; private set; }

        public ServiceController Transport { get; private set; }

        public IPSExecutor Executor { get; private set; }

        /// <summary>
        /// Item2 true marks an entry logged as an error; several tests assert there is none.
        /// </summary>
        public List<Tuple<string, bool>> Logged { get; } = new List<Tuple<string, bool>>();

        public string StatePath
        {
            get { return Path.Combine(m_strFolder, "Exchange.xml"); }
        }

        public string TransportPid
        {
            // Reads the process id from the running service's lock file, and throws if that file
            // is absent. A restart changes this value, which the install test compares.
            get { return File.ReadAllText(Path.Combine(m_strFolder, "MSExchangeTransport.lock")).Trim(); }
        }

        public XElement Agent(string strIdentity)
        {
            // Reloads the file on each call so changes made by the steps are seen. Gives null when
            // no agent has that identity and throws if two do.
            return XDocument.Load(StatePath).Root.Elements("TransportAgent").SingleOrDefault(a => (string)a.Attribute("Identity") == strIdentity);
        }

        public void Log(string strMessage, bool bLogAsError)
        {
            Logged.Add(Tuple.Create(strMessage, bLogAsError));
        }

        public void Dispose()
        {
            m_runspace.Close();
            // The && stops the check early: Status is read only when the lock file exists, so a
            // transport that was never started is left alone.
            if (File.Exists(Path.Combine(m_strFolder, "MSExchangeTransport.lock")) && Transport.Status == ServiceControllerStatus.Running)
            {
                Transport.Stop();
                Transport.WaitForStatus(ServiceControllerStatus.Stopped, TimeSpan.FromSeconds(20));
            }
            Environment.SetEnvironmentVariable("EXCHANGE_STATE_DIR", null);
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", null);
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", null);
            // Removes the state file, service files and event log store together.
            Directory.Delete(m_strFolder, true);
            if (m_strAgentCopy != null)
            {
                File.Delete(m_strAgentCopy);
            }
        }
    }

    /// <summary>
    /// The install and uninstall step lists run by StepsExecutor against the Exchange shell and
    /// service manager stand-ins.
    /// </summary>
    public class TransportAgentStepsTests
    {
        private static string Agent(string strIdentity, bool bEnabled)
        {
            // A bool formats as "True" or "False", the same spelling the Enabled assertions
            // compare against.
            return string.Format("<TransportAgent Identity=\"{0}\" Enabled=\"{1}\" />", strIdentity, bEnabled);
        }

        private static void Run(TestExchange exchange, bool bReinstallMode)
        {
            // The tests pass true for the install path and false for uninstall.
            StepsExecutor.Execute(StepsBuilderTransportAgent.PrepareSteps(bReinstallMode, exchange.Transport, exchange.Executor, exchange.Log));
        }

        [Fact]
        public void InstallReplacesTheOldAgentEnablesTheNewAndRestartsTransport()
        {
            // The organization starts with the agent registered under an old name, which the
            // install is expected to replace.
            using (var exchange = new TestExchange(Agent("CalneLiaExchangeRules", true)))
            {
                // Captured before running so the restart can be proved by a changed process id.
                string pidBefore = exchange.TransportPid;

                Run(exchange, true);

                Assert.Null(exchange.Agent("CalneLiaExchangeRules"));
                XElement agent = exchange.Agent(CProductConfig.TransportAgentName);
                Assert.Equal("True", (string)agent.Attribute("Enabled"));
                Assert.Equal(exchange.AgentAssembly, (string)agent.Attribute("AssemblyPath"));
                Assert.Equal("Agent.CAgentFactoryRouting", (string)agent.Attribute("TransportAgentFactory"));
                Assert.True(EventLog.SourceExists(CProductConfig.ProductDirectoryName));
                // The absent old names are reported as progress only.
                Assert.Contains(exchange.Logged, l => l.Item1 == "Failed to find the transport agent \"CalneLiaExchangeRulesPro\"." && !l.Item2);
                // No entry at all may be flagged as an error, including for the other missing old
                // names.
                Assert.DoesNotContain(exchange.Logged, l => l.Item2);
                // Waits for the restart to finish before the lock file is read again.
                exchange.Transport.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
                Assert.NotEqual(pidBefore, exchange.TransportPid);
            }
        }

        [Fact]
        public void UninstallRemovesTheAgentAndTheEventLogSource()
        {
            using (var exchange = new TestExchange(Agent(CProductConfig.TransportAgentName, true)))
            {
                // Created beforehand so that its removal by the uninstall can be observed.
                EventLog.CreateEventSource(CProductConfig.ProductDirectoryName, "Application");

                Run(exchange, false);

                Assert.Null(exchange.Agent(CProductConfig.TransportAgentName));
                Assert.False(EventLog.SourceExists(CProductConfig.ProductDirectoryName));
                Assert.DoesNotContain(exchange.Logged, l => l.Item2);
                exchange.Transport.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
            }
        }

        [Fact]
        public void UninstallOfAnAbsentAgentReportsAnErrorAndStillStartsTransport()
        {
            using (var exchange = new TestExchange(""))
            {
                Run(exchange, false);

                // Unlike the install path, a missing agent on uninstall is logged with the error
                // flag set.
                Assert.Contains(Tuple.Create("Failed to find the transport agent \"" + CProductConfig.TransportAgentName + "\".", true), exchange.Logged);
                // Starting the transport is the final entry, so the steps after the failed removal
                // still ran.
                Assert.Equal("Starting Microsoft Exchange Transport Service...", exchange.Logged.Last().Item1);
                exchange.Transport.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(20));
            }
        }

        [Fact]
        public void InstallErrorsFollowTheHelpLinkAndSkipEnabling()
        {
            using (var exchange = new TestExchange(Agent(CProductConfig.TransportAgentName, false), false))
            {
                // Only the install step runs here, with no service steps, since the transport is
                // not registered.
                StepsExecutor.Execute(new IStep[] { new StepTransportAgentInstall(exchange.Executor, CProductConfig.TransportAgentName, true, exchange.Log) });

                // The first entry is skipped; the next three must match exactly and in this order.
                Assert.Equal(new[]
                {
                    Tuple.Create("Failed to install the " + CProductConfig.TransportAgentName + " component. Read this article to learn more: https://www.vendor.example/kb/441.", true),
                    Tuple.Create("Error details:", true),
                    Tuple.Create("Transport agent \"" + CProductConfig.TransportAgentName + "\" already exists.", true)
                }, exchange.Logged.Skip(1));
                // Enabled stays False, showing the enabling part was skipped after the install
                // failed.
                Assert.Equal("False", (string)exchange.Agent(CProductConfig.TransportAgentName).Attribute("Enabled"));
            }
        }

        [Fact]
        public void AMissingTransportServiceStopsTheRemainingSteps()
        {
            using (var exchange = new TestExchange(Agent(CProductConfig.TransportAgentName, true), false))
            {
                // Execute lets the service controller's exception escape instead of logging it.
                var x = Assert.Throws<InvalidOperationException>(() => Run(exchange, false));

                Assert.Equal("Service MSExchangeTransport was not found on computer '.'.", x.Message);
                // The agent is still present, so the uninstall step was never reached.
                Assert.NotNull(exchange.Agent(CProductConfig.TransportAgentName));
            }
        }
    }
}
