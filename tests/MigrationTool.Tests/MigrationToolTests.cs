/*
 * Exercises the settings copy window end to end on an old-format rules file. The constructor
 * writes that file and four templates into a fresh temp folder. It snapshots the engine's rules,
 * advanced and stats files, and starts a watchdog that cancels stray message boxes. Install writes
 * a component file pointing into that folder, so the window finds the old settings on opening;
 * without it the window warns and keeps copying off. Copy clicks the copy button and returns the
 * result box's text. Dispose restores or deletes the snapshotted files, removes both temp folders
 * and fails the test if any box went unanswered.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Common;
using Common.AD;
using ER.Engine.Common;
using ER.Engine.Settings;
using ER.Engine.Tests;
using ER.Shared.Settings.Filters;
using MigrationTool;
using Settings;
using Settings.Actions;
using Settings.Advanced;
using Settings.Filters;
using Settings.Phrases;
using Xunit;
using static FormsTesting.CFormsDriver;

namespace MigrationTool.Tests
{
    /// <summary>
    /// The settings copy tool's jobs through its main window, on an old settings file of the
    /// stand-in's format made here; the engine's files it writes are put back afterwards.
    /// </summary>
    public class MigrationToolTests : IDisposable
    {
        /// <summary>
        /// Install writes a file of this name into the components folder; whether it exists is what
        /// separates the two start-up tests.
        /// </summary>
        const string ER2010Component = "{A109320A-C000-28DC-7AA2-F6B41A58EDE4}";
        /// <summary>
        /// Two rules that cover every mapping the copy test checks: sender, recipient and exclusion
        /// address lists, an AD property with AndCondition false, an AD group exclusion, and
        /// subject and body phrases with and without RemovePhrase. They also carry
        /// ContinueProcessingAfterMe, DontAddIfExists and InsertOption. SplitMessages and
        /// MaxLogCount 15 feed the advanced settings check.
        /// </summary>
        const string OldSettings = @"<ExchangeRules>
  <AdvancedSettings SplitMessages='true' />
  <LogFile MaxLogCount='15' />
  <Rules>
    <Disclaimer Name='Sales' Description='To partners' PureTextTemplate='sales.txt' HtmlTemplate='sales.htm' DontAddIfExists='true'>
      <AcceptedSenders><SmtpAddress Addresses='anna.nowak@er.test; piotr.zielinski@er.test' /></AcceptedSenders>
      <AcceptedRecipients><SmtpAddressRecipients Addresses='*@partner.test' /></AcceptedRecipients>
      <ExcludedRecipients><SmtpAddress Addresses='boss@partner.test' /></ExcludedRecipients>
      <ContentFilter Enabled='true'><Phrase SearchType='Subject'>NODISCLAIMER</Phrase></ContentFilter>
    </Disclaimer>
    <Disclaimer Name='Engineering' ContinueProcessingAfterMe='false' PureTextTemplate='eng.txt' HtmlTemplate='eng.htm' InsertOption='AboveQuotedText'>
      <AcceptedSenders><SmtpAddress Addresses='jan.kowalski@er.test' />
        <AdProperty AndCondition='false'><Criterion LdapName='department' Value='Engineering' /><Criterion LdapName='title' Value='Intern' /></AdProperty></AcceptedSenders>
      <ExcludedSenders><AdGroup DN='CN=Sales Team,OU=Groups,DC=er,DC=test' /></ExcludedSenders>
      <ContentFilter Enabled='true'><Phrase SearchType='Body' RemovePhrase='true'>CONFIDENTIAL</Phrase>
        <Phrase SearchType='Subject' RemovePhrase='true'>secret</Phrase><Phrase SearchType='Subject'>private</Phrase></ContentFilter>
    </Disclaimer>
  </Rules>
</ExchangeRules>";

        /// <summary>
        /// The engine's real rules file, which the copy appends to and which the failed-copy test
        /// compares byte for byte; resolved once for all tests.
        /// </summary>
        static readonly string s_strRules = new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", null).GetConfFilePath();
        static readonly string s_strAdvanced = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").GetConfFilePath();
        /// <summary>
        /// Included only so Dispose puts this file back as it was.
        /// </summary>
        static readonly string s_strStats = new CSettingsLoaderT<MailProcessingStats>("Stats.xml").GetConfFilePath();
        /// <summary>
        /// Field initializers run before the constructor body, so this snapshot is taken before
        /// anything is written. A null value marks a file that did not exist, which Dispose then
        /// deletes instead of writing back.
        /// </summary>
        readonly Dictionary<string, byte[]> m_saved = new[] { s_strRules, s_strAdvanced, s_strStats }.ToDictionary(f => f, f => File.Exists(f) ? File.ReadAllBytes(f) : null);
        /// <summary>
        /// A new GUID per instance gives each test its own folders; Dispose deletes both
        /// recursively.
        /// </summary>
        readonly string m_strOld = Path.Combine(Path.GetTempPath(), "migration-test-" + Guid.NewGuid());
        readonly string m_strComponents = Path.Combine(Path.GetTempPath(), "migration-test-msi-" + Guid.NewGuid());
        /// <summary>
        /// Texts of message boxes the watchdog had to close; Dispose asserts this is empty, so an
        /// unexpected box fails the test.
        /// </summary>
        readonly List<string> m_unanswered = new List<string>();
        readonly Timer m_watchdog;

        public MigrationToolTests()
        {
            Directory.CreateDirectory(m_strOld);
            Directory.CreateDirectory(m_strComponents);
            // Set before any window is created. The folder starts empty, so only a test that calls
            // Install has a component file in it.
            Environment.SetEnvironmentVariable("MSI_COMPONENTS_DIR", m_strComponents);
            // The start-up test expects exactly this path in the window's path box once the
            // settings are found.
            File.WriteAllText(Path.Combine(m_strOld, "ExchangeRules.dat"), OldSettings);
            // The relative logo.png must come out of the copy as an absolute path in this folder,
            // while the http URL must stay unchanged.
            File.WriteAllText(Path.Combine(m_strOld, "sales.htm"), "<p>Best regards,<br>[First name] [Last name]<br>{RT}Phone: [Phone]{/RT}</p><img src=\"logo.png\"><img src=\"http://cdn.example.com/logo.png\">");
            File.WriteAllText(Path.Combine(m_strOld, "sales.txt"), "Best regards, [First name] [Last name]\r\n{RT}Phone: [Phone]{/RT}");
            File.WriteAllText(Path.Combine(m_strOld, "eng.htm"), "<p>[Department], [Display name]</p>");
            File.WriteAllText(Path.Combine(m_strOld, "eng.txt"), "[Department], [Display name]");
            // Started last, so a box any test leaves open is closed after about three seconds and
            // recorded instead of blocking the thread.
            m_watchdog = CloseUnansweredBoxes(m_unanswered);
        }

        public void Dispose()
        {
            m_watchdog.Dispose();
            foreach (KeyValuePair<string, byte[]> file in m_saved)
            {
                // A null snapshot means the file did not exist before the test, so whatever the
                // test wrote there is deleted.
                if (file.Value != null)
                    File.WriteAllBytes(file.Key, file.Value);
                else
                    File.Delete(file.Key);
            }
            Directory.Delete(m_strOld, true);
            Directory.Delete(m_strComponents, true);
            // Asserted only after cleanup, so a failing check still leaves the engine files
            // restored and the folders removed.
            Assert.Empty(m_unanswered);
        }

        /// <summary>
        /// Opens the window, answering the box it shows on opening when answer is given.
        /// </summary>
        static CDlgMain Open(Action<Form> answer = null)
        {
            var main = new CDlgMain();
            if (answer == null)
                main.Show();
            else
                Answer("MessageBoxForm", answer, main.Show);
            return main;
        }

        /// <summary>
        /// Registers the old product's 2010 component with its key file in the old settings' folder.
        /// </summary>
        void Install()
        {
            // The file holds the path of an executable inside m_strOld, followed by a newline.
            // That executable is never created; the start-up test expects ExchangeRules.dat to be
            // found in the same folder.
            File.WriteAllText(Path.Combine(m_strComponents, ER2010Component), Path.Combine(m_strOld, "ExchangeRules.Service.exe") + "\n");
        }

        /// <summary>
        /// Acknowledges the result box with OK and returns its text; Answer fails the test if no
        /// box appears.
        /// </summary>
        static string Copy(CDlgMain main)
        {
            string strMessage = null;
            Answer("MessageBoxForm", box => { strMessage = MessageText(box); box.DialogResult = DialogResult.OK; }, () => Get<Button>(main, "m_wndMigrateButton").PerformClick());
            return strMessage;
        }

        [Fact]
        public void StartWithoutTheOldProductSaysSoAndLeavesCopyOff()
        {
            string strWarning = null;
            using (CDlgMain main = Open(box => { strWarning = MessageText(box); box.DialogResult = DialogResult.OK; }))
            {
                Assert.Equal("Cannot find the settings file created in CalneLia Exchange Rules 2007/2010.\n\nClick OK and then Browse to locate the settings file manually.", strWarning);
                // With no component file, the path box stays empty and the copy button stays
                // disabled.
                Assert.Equal("", Get<TextBox>(main, "m_wndConfigFilePathTextBox").Text);
                Assert.False(Get<Button>(main, "m_wndMigrateButton").Enabled);
            }
        }

        [Fact]
        public void StartFindsTheOldSettingsBesideTheInstalledComponent()
        {
            Install();
            using (CDlgMain main = Open())
            {
                Assert.Equal(Path.Combine(m_strOld, "ExchangeRules.dat"), Get<TextBox>(main, "m_wndConfigFilePathTextBox").Text);
                Assert.True(Get<Button>(main, "m_wndMigrateButton").Enabled);
            }
        }

        [Fact]
        public void CopyAppendsTheRulesAndSettingsInTheCurrentModel()
        {
            Install();
            // A rule already stored must survive: the copied rules are appended after Existing
            // instead of replacing it.
            new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", null).Store(new RulesSettings(new[] { new RuleDesc("Existing", true) }, null));
            // A value absent from the old file must be kept, while SplitMessages and the log count
            // are overwritten.
            new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").Store(new AdvancedSettings { NotificationSenderAddress = "admin@er.test" });

            using (CDlgMain main = Open())
                Assert.Equal("All settings copied successfully.", Copy(main));

            AdvancedSettings advanced = new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").Load();
            // true comes from SplitMessages and 15 from MaxLogCount; the notification address is
            // the one stored before the copy.
            Assert.Equal(new object[] { true, 15, "admin@er.test" }, new object[] { advanced.SplitMessages, advanced.MaxLogsCount, advanced.NotificationSenderAddress });
            RuleDesc[] rules = new CSettingsLoaderT<RulesSettings>("ExchangeRules.3.xml", null).Load().Rules;
            Assert.Equal(new[] { "Existing", "Sales", "Engineering" }, rules.Select(r => r.Name));

            // Each old list is one condition of alternatives; exceptions are alternatives too.
            Assert.Equal("(Sender: anna.nowak@er.test; piotr.zielinski@er.test) (Recipient: *@partner.test)", Describe(rules[1].Conditions));
            // The excluded recipient list and the subject phrase filter are joined by FilterOr in
            // one exceptions list.
            Assert.Equal("(Recipient: boss@partner.test) | keywords NODISCLAIMER in locationSubject", Describe(rules[1].Exceptions));
            // AndCondition false turns the two AD criteria into an OR group nested among the
            // sender alternatives.
            Assert.Equal("(Sender: jan.kowalski@er.test | (department Equals Engineering | title Equals Intern))", Describe(rules[2].Conditions));
            // The RemovePhrase phrases merge into one keyword filter marked with !, over both
            // subject and body. private has no RemovePhrase and gets a filter of its own.
            Assert.Equal("(Sender: CN=Sales Team,OU=Groups,DC=er,DC=test) | keywords CONFIDENTIAL! secret! in locationSubject, locationBody | keywords private in locationSubject",
                Describe(rules[2].Exceptions));
            // ContinueProcessingAfterMe false on the second rule becomes StopProcessingMoreRules
            // true; the first rule, without that attribute, keeps processing.
            Assert.Equal(new[] { false, true }, rules.Skip(1).Select(r => r.ProcessingOptions.StopProcessingMoreRules));

            var sales = ((ActionApplyInsertDisclaimer)rules[1].Actions.Single()).CompositionLayout;
            // Square-bracket fields become brace placeholders; line endings are normalised so CRLF
            // in the stored text doesn't matter.
            Assert.Equal("Best regards, {First name} {Last name}\n{RT}Phone: {Phone}{/RT}", sales.PureText.Bottom.Content.Replace("\r\n", "\n"));
            Assert.Equal(new[] { "{First name}", "{Last name}", "{RT}", "{Phone}", "{/RT}" }, sales.PureText.Placeholders.Select(p => p.Tag));
            Assert.Equal(sales.PureText.Placeholders.Select(p => p.Tag), sales.Html.Placeholders.Select(p => p.Tag));
            Assert.Contains("<img src=\"" + Path.Combine(m_strOld, "logo.png") + "\"><img src=\"http://cdn.example.com/logo.png\">", sales.Html.Bottom.Content);
            Assert.True(sales.Html.Bottom.Options.DoNotInsertIfAlreadyExists);
            // InsertOption AboveQuotedText on the second rule shows up as AfterReplyMessage true;
            // the first rule's default gives false.
            Assert.Equal(new[] { false, true }, rules.Skip(1).Select(r => ((ActionApplyInsertDisclaimer)r.Actions.Single()).CompositionLayout.PureText.Bottom.AfterReplyMessage));
        }

        [Fact]
        public void AFailedCopyIsReportedAndStoresNothing()
        {
            Install();
            // Removing a template the second rule needs makes the copy fail partway; the rules
            // file must then be byte-identical to what it was.
            File.Delete(Path.Combine(m_strOld, "eng.txt"));
            byte[] before = File.Exists(s_strRules) ? File.ReadAllBytes(s_strRules) : null;

            using (CDlgMain main = Open())
                Assert.StartsWith("Failed to copy settings due to:\n\n", Copy(main));

            Assert.Equal(before, File.Exists(s_strRules) ? File.ReadAllBytes(s_strRules) : null);
        }

        [Fact]
        public void TheEngineStartedAfterACopyAppliesTheCopiedRules()
        {
            Install();
            // Without a prior rules file, the engine sees only the two copied rules.
            File.Delete(s_strRules);
            using (CDlgMain main = Open())
                Copy(main);

            using (new EngineFixture())
            using (var unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit"))
            {
                // Called off the window's thread, whose synchronization context the client's replies would wait for.
                Func<Email, string> body = mail => Task.Run(() => unit.Service.ProcessNormalItem(mail, false)).Result.Actions.OfType<MailActionSetBody>().Select(a => a.Body.Text).SingleOrDefault();
                string strHtml = "<html><body><p>Our offer</p></body></html>";

                // The Replace chain turns any mix of LF and CRLF into CRLF. Both rules add text
                // for this sender, Sales first and then Engineering, because the first rule
                // doesn't stop processing.
                Assert.Equal("Our offer\r\nBest regards, Piotr Zielinski\r\nEngineering, Piotr Zielinski", body(Mail("piotr.zielinski@er.test", "Offer", "Our offer", "buyer@partner.test")).Replace("\r\n", "\n").Replace("\n", "\r\n"));
                // HTML mail gets the HTML template, with the {RT} markers gone and the Phone field
                // filled in.
                Assert.Contains("Best regards,<br>Anna Nowak<br>Phone: +48 22 555 01 01</p>", body(Mail("anna.nowak@er.test", "Offer", strHtml, "buyer@partner.test")));
                // The subject holds the exception phrase, so no disclaimer is added.
                Assert.Null(body(Mail("anna.nowak@er.test", "NODISCLAIMER offer", strHtml, "buyer@partner.test")));
                // The recipient is on the exclusion list, so no disclaimer is added.
                Assert.Null(body(Mail("anna.nowak@er.test", "Offer", strHtml, "boss@partner.test")));
                // Only the Engineering rule matches this sender, and plain text mail gets the
                // plain text template.
                Assert.Equal("Specs\r\nEngineering, Jan Kowalski", body(Mail("jan.kowalski@er.test", "Specs", "Specs", "buyer@partner.test")));
            }
        }

        static Email Mail(string strSender, string strSubject, string strBody, string strRecipient)
        {
            var recipient = new EmailAddress(strRecipient, null, UserAddress.EnumAddressType.Smtp, UserAddress.EnumUserLocation.External, true);
            // A body starting with <html> is sent as HTML and anything else as plain text; the
            // sender is internal and the recipient external.
            var format = strBody.StartsWith("<html>") ? EnumMailFormat.HighlyFormatted : EnumMailFormat.PlainText;
            return new Email(new EmailAddress(strSender, null, UserAddress.EnumAddressType.Smtp, UserAddress.EnumUserLocation.Internal, false), new[] { recipient },
                new EmailAdressFields(strSender, strRecipient, ""), strSubject, new EmailBody(strBody, format, Encoding.UTF8), EnumMessageType.MessageTypeMail, DateTime.Now,
                "<" + Guid.NewGuid() + "@er.test>", new EmailAttachment[0], new MessageHeader[0]);
        }

        /// <summary>
        /// A filter tree in short: collections in parentheses, alternatives split by "|".
        /// </summary>
        static string Describe(Filter filter)
        {
            var collection = filter as FilterCollection;
            if (collection != null)
                return string.Join(" ", collection.Select(f => f is FilterCollection ? "(" + Describe(f) + ")" : Describe(f))).Replace(" FilterOr ", " | ");
            var keywords = filter as FilterFindKeyword;
            if (keywords != null)
                return "keywords " + string.Join(" ", keywords.Keywords.Select(k => k.Value + (k.RemoveFromMessage ? "!" : ""))) + " in " + keywords.Location;
            var property = filter as FilterUserAdProperty;
            if (property != null)
                return property.Criterion.PropertyName.LdapName + " " + property.Criterion.ComparsionType + " " + property.Criterion.Value;
            // Any other filter uses its own ToString, which supplies the "Sender: ..." and
            // "Recipient: ..." parts in the expected texts.
            return filter is FilterOr ? "FilterOr" : filter.ToString();
        }
    }
}
