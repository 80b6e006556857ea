/*
 * Tests the server attendant by calling its methods directly against real files and processes. The
 * log tests write a uniquely named file into the shared application-data Logs tree and look for it
 * through the attendant. The service tests stage the controlled service for a file-based service
 * manager whose folder is chosen through SERVICE_MANAGER_DIR. The helper classes undo their work
 * in Dispose and are always used in using blocks. SERVICE_MANAGER_DIR and MONO_IOMAP are
 * process-wide environment variables, so tests that set them change shared state while they run.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using ER.Attendant.Service;
using ER.Configuration;
using Xunit;

namespace AttendantService.Tests
{
    /// <summary>
    /// A log file in the settings root's Logs folder, removed with the folders it made.
    /// </summary>
    sealed class TestLogFile : IDisposable
    {
        /// <summary>
        /// Holds the folders this instance created, newest first, so Dispose deletes the deepest
        /// one before its parent. Folders that already existed are never recorded and so are never
        /// removed.
        /// </summary>
        private List<string> m_createdFolders = new List<string>();

        public TestLogFile(string strLogDirName, string strText)
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // Builds the path one level at a time under the common application-data folder so each
            // missing level can be recorded. For example, if the product folder exists but Logs
            // does not, Logs and the log folder are both created.
            foreach (string part in new[] { CProductConfig.ProductDirectoryName, "Logs", strLogDirName })
            {
                folder = Path.Combine(folder, part);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                    // Inserting at the front reverses creation order: after the example above the
                    // list holds the log folder, then Logs.
                    m_createdFolders.Insert(0, folder);
                }
            }
            // The GUID keeps the name from clashing with real logs or other runs, and the tests
            // look for exactly this name.
            Name = "attendant-test-" + Guid.NewGuid() + ".log";
            FilePath = Path.Combine(folder, Name);
            File.WriteAllText(FilePath, strText);
        }

        public string Name { get; private set; }

        public string FilePath { get; private set; }

        public void Dispose()
        {
            File.Delete(FilePath);
            // Directory.Delete without recursion works only on empty folders, so the file goes
            // first and the folders go deepest first. A folder that gained other files makes this
            // throw.
            m_createdFolders.ForEach(f => Directory.Delete(f));
        }
    }

    /// <summary>
    /// Puts the controlled service where the attendant looks for a service's file (unless that file
    /// is built) and installs the service so named with the service manager stand-in, in a folder
    /// of its own.
    /// </summary>
    sealed class TestInstalledService : IDisposable
    {
        /// <summary>
        /// This temporary folder is new for each instance and holds the service manager's .service
        /// and .lock files. The constructor creates it and Dispose deletes it with its contents.
        /// </summary>
        private string m_strFolder = Path.Combine(Path.GetTempPath(), "attendant-test-services-" + Guid.NewGuid());
        /// <summary>
        /// Set only when the constructor made the copy, so Dispose deletes a file it made and
        /// leaves one that was already there.
        /// </summary>
        private string m_strCopy;

        public TestInstalledService(string strFileName)
        {
            // The attendant's assembly folder is where the service file is looked for and where
            // the controlled service executable is expected to sit.
            string bin = Path.GetDirectoryName(typeof(ServerAttendant).Assembly.Location);
            string exe = Path.Combine(bin, "AttendantService.Tests.ControlledService.exe");
            string file = Path.Combine(bin, strFileName);
            // If the named file is missing, the controlled executable is copied under that name so
            // the installer below can name the service from it.
            if (!File.Exists(file))
            {
                File.Copy(exe, file);
                m_strCopy = file;
            }
            Directory.CreateDirectory(m_strFolder);
            // Set before the installer is made and before the attendant is called, so both see
            // this folder. It stays in effect for the whole process until Dispose clears it.
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", m_strFolder);
            // The name comes from the product's own installer class, so these files match whatever
            // name the attendant asks the service manager for.
            string name = new CServiceInstaller(strFileName).ServiceName;
            // Spaces become underscores in the file names. For example, a name "Controlled X"
            // gives Controlled_X.service and Controlled_X.lock.
            string strFileBase = Path.Combine(m_strFolder, name.Replace(' ', '_'));
            // The .service file holds the path of the executable to run, which is the controlled
            // service itself and not the copy.
            File.WriteAllText(strFileBase + ".service", exe);
            // Only the path is kept here. After a start, a test reads this file and uses its
            // trimmed content as the started process's id.
            LockFilePath = strFileBase + ".lock";
        }

        public string LockFilePath { get; private set; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SERVICE_MANAGER_DIR", null);
            Directory.Delete(m_strFolder, true);
            if (m_strCopy != null)
                File.Delete(m_strCopy);
        }
    }

    /// <summary>
    /// Each operation of the attendant's contract, called on the service class.
    /// </summary>
    public class ServerAttendantTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets a new attendant.
        /// </summary>
        private ServerAttendant m_attendant = new ServerAttendant();

        /// <summary>
        /// Each log type maps to its own folder name under Logs. The test only needs its own file
        /// to appear among the names returned, so other files already in the folder do not matter.
        /// </summary>
        [Theory]
        [InlineData(LogType.Engine, "Service")]
        [InlineData(LogType.SentItemsUpdate, "SentItemsUpdate")]
        [InlineData(LogType.ExchangeAgent, "TransportAgent")]
        public void LogsNamesListTheServicesLogFolder(LogType type, string strLogDirName)
        {
            using (var log = new TestLogFile(strLogDirName, "line"))
                Assert.Contains(log.Name, m_attendant.GetLogsNames(type));
        }

        [Fact]
        public void LogStreamsTheFile()
        {
            // The CRLF in the content checks that the stream returns the text with its line
            // endings unchanged.
            using (var log = new TestLogFile("TransportAgent", "first\r\nsecond"))
            using (var reader = new StreamReader(m_attendant.GetLog(log.Name, LogType.ExchangeAgent)))
                Assert.Equal("first\r\nsecond", reader.ReadToEnd());
        }

        [Fact]
        public void EngineServiceStartsAndStops()
        {
            using (new TestInstalledService(CDefs.EngineServiceFileName))
                StartsAndStops(m_attendant.EngineStartService, m_attendant.EngineStopService, m_attendant.EngineServiceIsRunning);
        }

        [Fact]
        public void TheEngineRunsWithThePathMappingOfTheReadmesStart()
        {
            // MONO_IOMAP is saved and cleared so that a value in the test process cannot reach the
            // engine, which must set it itself. The outer finally restores it even when the test
            // fails.
            string strMapping = Environment.GetEnvironmentVariable("MONO_IOMAP");
            Environment.SetEnvironmentVariable("MONO_IOMAP", null);
            try
            {
                using (var service = new TestInstalledService(CDefs.EngineServiceFileName))
                {
                    m_attendant.EngineStartService();
                    try
                    {
                        // Reads the started process's environment from /proc using the pid in the
                        // lock file, so this test runs only on Linux. Entries in environ are
                        // separated by NUL characters, hence the split.
                        string strEnvironment = File.ReadAllText("/proc/" + File.ReadAllText(service.LockFilePath).Trim() + "/environ");
                        Assert.Contains("MONO_IOMAP=all", strEnvironment.Split('\0'));
                    }
                    finally
                    {
                        // Stop is in finally so a failed assertion does not leave the engine
                        // running when the service folder is deleted.
                        m_attendant.EngineStopService();
                    }
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("MONO_IOMAP", strMapping);
            }
        }

        [Fact]
        public void SentItemsUpdateServiceStartsAndStops()
        {
            using (new TestInstalledService(CDefs.SentItemsUpdateServiceFileName))
                StartsAndStops(m_attendant.SiuStartService, m_attendant.SiuStopService, m_attendant.SiuServiceIsRunning);
        }

        [Fact]
        public void EnvironmentInfoRunsTheExchangeShellAfterTheVersionLookup()
        {
            // The Exchange version comes first, from the directory (started here unless it runs);
            // then the Exchange shell, whose snap-in is missing without $EXCHANGE_STATE_DIR/Exchange.xml.
            string strScript = Path.Combine(Path.GetDirectoryName(typeof(ServerAttendantTests).Assembly.Location), "..", "directory", "start.sh");
            // Runs the script through bash directly (no shell execute) and waits for the script
            // itself to exit before the lookup.
            Process.Start(new ProcessStartInfo("bash", strScript) { UseShellExecute = false }).WaitForExit();
            // The whole returned string must equal this message, so any other output from the
            // shell fails the test.
            Assert.Equal("The Windows PowerShell snap-in 'Microsoft.Exchange.Management.PowerShell.E2010' is not installed on this computer.", m_attendant.GetEnvironmentInfo());
        }

        [Fact]
        public void ProductVersionIsTheAttendantsAssemblyVersion()
        {
            // Compared as a fixed string, so a change to the attendant's assembly version needs a
            // change here.
            Assert.Equal("1.0.0.0", m_attendant.GetProductVersion());
        }

        /// <summary>
        /// Checks that the service is stopped before start, running after start, and stopped after
        /// stop. Stop is in finally so a failed running check still stops the service; the last
        /// check runs only when the earlier ones passed.
        /// </summary>
        private static void StartsAndStops(Action start, Action stop, Func<bool> isRunning)
        {
            Assert.False(isRunning());
            start();
            try
            {
                Assert.True(isRunning());
            }
            finally
            {
                stop();
            }
            Assert.False(isRunning());
        }
    }
}
