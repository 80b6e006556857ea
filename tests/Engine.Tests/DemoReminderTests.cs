/*
 * Starts the engine on a demo that is 25 days old, with a notification sender and one recipient
 * configured and no reminder recorded. The test uploads a blocking rule under a fresh id and
 * processes the same mail twice. The first result must carry exactly one reminder notification,
 * and the second none. The test rules are deleted whether processing succeeds or not.
 */
using System;
using System.IO;
using System.Linq;
using ER.Engine.Common;
using ER.Engine.Settings;
using Settings;
using Settings.Actions;
using Settings.Advanced;
using Xunit;

namespace ER.Engine.Tests
{
    /// <summary>
    /// The engine on a demo that started 25 days ago, with an administrator to notify and no
    /// reminder sent yet.
    /// </summary>
    public class DemoReminderFixture : DemoFixture
    {
        protected override int DemoAgeDays
        {
            get { return 25; }
        }

        protected override void Prepare()
        {
            base.Prepare();
            // Removing DemoReminder.xml means no reminder counts as sent yet. EngineFixture
            // restores the file afterwards.
            File.Delete(Path.Combine(CSettingsRootFolderPath.Value, "DemoReminder.xml"));
            var advanced = new AdvancedSettings { NotificationSenderAddress = "engine@er.test" };
            advanced.NotificationsRecipients.Add(new NotifRecipient { EmailAddress = "admin@er.test" });
            new CSettingsLoaderT<AdvancedSettings>("AdvancedSettings.xml").Store(advanced);
        }
    }

    public class DemoReminderTests : IClassFixture<DemoReminderFixture>
    {
        [Fact]
        public void AMailThatRunsARuleBringsTheReminderOncePerSpan()
        {
            var rule = new RuleDesc("Block", true);
            rule.Actions.Add(new ActionBlockMessage());
            // A fresh id keeps these test rules apart from any others uploaded to the engine.
            string strId = Guid.NewGuid().ToString();
            using (var storage = new Caller<ISettingsStorage>("SettingsStorage"))
            using (var unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit"))
            {
                storage.Service.UploadTestRules(new[] { rule }, strId);
                MailActionSendNotif[] reminders, again;
                try
                {
                    reminders = unit.Service.ProcessTestItem(MailProcessingTests.Mail(), strId, false).Actions.OfType<MailActionSendNotif>().ToArray();
                    again = unit.Service.ProcessTestItem(MailProcessingTests.Mail(), strId, false).Actions.OfType<MailActionSendNotif>().ToArray();
                }
                finally
                {
                    // The test rules are deleted even when processing throws.
                    storage.Service.DeleteTestRules(strId);
                }

                MailActionSendNotif reminder = Assert.Single(reminders);
                Assert.Equal(new[] { "admin@er.test" }, reminder.Recipients);
                Assert.Equal("engine@er.test", reminder.SenderAddress);
                Assert.Equal("License for Exchange Rules is going to expire.", reminder.Subject);
                // With the demo 25 days old, the body counts 5 days left.
                Assert.Contains("will expire in 5 day(s)", reminder.Body.Text);
                // The second mail, inside the same span, brings no reminder.
                Assert.Empty(again);
            }
        }
    }
}
