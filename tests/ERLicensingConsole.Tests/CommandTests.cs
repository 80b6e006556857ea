/*
 * Drives the licensing console's commands as its entry point would. CommandSelector picks a
 * command from the switches, and the command runs against a scripted user interface. That
 * interface collects every displayed line and answers prompts from a queue. The service manager
 * only counts restarts. xUnit builds a new instance for each test, so output and counters start
 * empty every time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ER.Engine.Settings;
using Xunit;

namespace ER.Licensing.Console.Tests
{
    class ScriptedUserInteraction : IUserInteraction
    {
        public readonly StringBuilder Output = new StringBuilder();
        public readonly Queue<string> Input = new Queue<string>();

        public void Display(string text) { Output.Append(text); }

        /// <summary>
        /// An empty queue yields null, and every queued answer consumed shows each prompt was
        /// asked.
        /// </summary>
        public string Read() { return Input.Count > 0 ? Input.Dequeue() : null; }
    }

    class RecordingServiceManager : IServiceManager
    {
        /// <summary>
        /// The count of engine restarts the commands asked for, checked to stay at zero when
        /// activation fails.
        /// </summary>
        public int Restarts;

        public string Name { get { return "engine"; } }

        public void Restart() { Restarts++; }
    }

    public class CommandTests
    {
        readonly ScriptedUserInteraction m_ui = new ScriptedUserInteraction();
        readonly RecordingServiceManager m_services = new RecordingServiceManager();

        /// <summary>
        /// Output accumulates over every Run of the same test instance, so a second call returns
        /// the first call's text as well.
        /// </summary>
        string Run(params string[] args)
        {
            new CommandSelector(m_ui, m_services).Proceed(args).Proceed(m_ui);
            return m_ui.Output.ToString();
        }

        [Theory]
        [InlineData()]
        [InlineData("/unknown")]
        public void NoOrUnknownSwitchPrintsTheSyntax(params string[] args)
        {
            string output = Run(args);

            foreach (string sw in new[] { "/info", "/regcode", "/activate", "/manualactivate" })
                Assert.Contains(sw, output);
        }

        [Fact]
        public void InfoReportsTheDemoCountedFromTheOldestSettingsFile()
        {
            // A uniquely named folder under the settings root, removed in finally. DemoStart.txt
            // is remembered first because the test changes what the demo counts from.
            string folder = Path.Combine(CSettingsRootFolderPath.Value, "licensing-test-" + Guid.NewGuid());
            string demoStart = Path.Combine(CSettingsRootFolderPath.Value, "DemoStart.txt");
            string remembered = File.Exists(demoStart) ? File.ReadAllText(demoStart) : null;
            Directory.CreateDirectory(folder);
            try
            {
                string file = Path.Combine(folder, "ExchangeRules.3.xml");
                File.WriteAllText(file, "<x/>");
                // Dated 40 days back, the file makes the demo look older than its trial, so the
                // status reads expired.
                File.SetLastWriteTimeUtc(file, DateTime.UtcNow.AddDays(-40));

                // The switch is given in upper case, so the match must ignore case.
                string output = Run("/INFO");

                Assert.Contains("Licensing - CalneLia Exchange Rules Pro", output);
                Assert.Contains("License status:\t\tTrial version, expired", output);
                Assert.Contains("licensing.htm", output);
            }
            finally
            {
                Directory.Delete(folder, true);
                // DemoStart.txt is restored to its earlier text, or deleted if it did not exist
                // before.
                if (remembered == null)
                    File.Delete(demoStart);
                else
                    File.WriteAllText(demoStart, remembered);
            }
        }

        [Fact]
        public void RegcodePrintsThisMachinesCode()
        {
            string first = Regex.Match(Run("/regcode"), @"Registration code:\t(\S+)").Groups[1].Value;
            string second = Regex.Match(Run("/regcode"), @"Registration code:\t(\S+)").Groups[1].Value;

            // The code is three groups of four upper-case letters or digits, and it must come out
            // the same twice.
            Assert.Matches("^[A-Z0-9]{4}-[A-Z0-9]{4}-[A-Z0-9]{4}$", first);
            Assert.Equal(first, second);
        }

        [Fact]
        public void OnlineActivationIsRefusedAndTheEngineIsNotRestarted()
        {
            // Assert.Throws demands exactly System.Exception, not a subclass.
            var ex = Assert.Throws<Exception>(() => Run("/activate", "ABCDE-FGHIJ-KLMNO"));

            Assert.StartsWith("Activation refused", ex.Message);
            Assert.DoesNotContain("activated successfully", m_ui.Output.ToString());
            Assert.Equal(0, m_services.Restarts);
        }

        [Fact]
        public void ManualActivationAsksForWhatIsMissingThenIsRefused()
        {
            m_ui.Input.Enqueue("ABCDE-FGHIJ");
            m_ui.Input.Enqueue("CODE-1");
            m_ui.Input.Enqueue("5");

            // The empty key and code and the invalid count "many" each make the command prompt for
            // a value. The three queued answers fill them in order before activation is refused.
            var ex = Assert.Throws<Exception>(() => Run("/manualactivate", "", "", "many"));

            string output = m_ui.Output.ToString();
            Assert.True(output.IndexOf("license key") < output.IndexOf("activation code"));
            Assert.Contains("number of licenses", output);
            Assert.Empty(m_ui.Input);
            Assert.StartsWith("Activation refused", ex.Message);
        }

        [Fact]
        public void LicenseKeysAreRegroupedInBlocksOfFive()
        {
            // Surrounding spaces and hyphens are dropped and the 11 characters are regrouped in
            // fives: ABCDE-FGHIJ-K.
            Assert.Equal("ABCDE-FGHIJ-K", new LicenseInfoChecker().FormatLicenseKey(" ABCDE-FGHIJK "));
        }
    }
}
