/*
 * Drives the mail processing unit with test rules. Helpers build sample emails and wrap a single
 * action in an enabled rule. Process uploads the rules under a fresh ID, processes the mail
 * against them and deletes them in a finally block. The partial class shares these helpers and
 * both service connections with its filter and rule tests. The theory pairs each rule action with
 * the mail action type it must yield and a text that the serialized result must contain.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common;
using Common.AD;
using ER.Engine.Common;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Disclaimers;
using ER.Shared.Settings.Filters;
using Settings;
using Settings.Actions;
using Settings.Actions.RemoveAttachments;
using Settings.Filters;
using Settings.Phrases;
using Xunit;

namespace ER.Engine.Tests
{
    public partial class MailProcessingTests : IClassFixture<MailEngineFixture>, IDisposable
    {
        readonly Caller<ISettingsStorage> m_storage = new Caller<ISettingsStorage>("SettingsStorage");
        readonly Caller<IMailsProcessingUnit> m_unit = new Caller<IMailsProcessingUnit>("MailsProcessingUnit");

        public void Dispose()
        {
            m_storage.Dispose();
            m_unit.Dispose();
        }

        static EmailAddress Address(string strAddress, bool bInternal = true)
        {
            // When bInternal is true the location is set to internal, and the last argument is its
            // negation, so it is true only for external addresses.
            return new EmailAddress(strAddress, null, UserAddress.EnumAddressType.Smtp, bInternal ? UserAddress.EnumUserLocation.Internal : UserAddress.EnumUserLocation.External, !bInternal);
        }

        internal static Email Mail(string strSubject = "Hello", string strBody = "<html><body><p>Body text</p></body></html>", EnumMailFormat format = EnumMailFormat.HighlyFormatted, EmailAttachment[] attachments = null, params EmailAddress[] recipients)
        {
            // When no recipients are passed, params gives an empty array, and a single internal
            // default recipient is used instead.
            recipients = recipients.Length > 0 ? recipients : new[] { Address("anna@example.com") };
            // The address field string joins the recipients' SMTP addresses with semicolons; for
            // example, two recipients a and b give "a;b".
            return new Email(Address("sender@example.com"), recipients, new EmailAdressFields("sender@example.com", string.Join(";", recipients.Select(r => r.SmtpAddress)), ""), strSubject,
                new EmailBody(strBody, format, Encoding.UTF8), EnumMessageType.MessageTypeMail, DateTime.Now, "<1@example.com>", attachments ?? new EmailAttachment[0], new MessageHeader[0]);
        }

        static RuleDesc Rule(IRuleActionDesc action, params Filter[] conditions)
        {
            // The rule is named after the action's type and enabled by passing true.
            var rule = new RuleDesc(action.GetType().Name, true);
            rule.Actions.Add(action);
            // This replaces the conditions entirely; when no filters are passed, the collection is
            // empty.
            rule.Conditions = new FilterCollection(conditions);
            return rule;
        }

        MailProcessingResponse Process(Email mail, params RuleDesc[] rules)
        {
            // A fresh GUID keeps these test rules apart from any other test's rules.
            string strId = Guid.NewGuid().ToString();
            m_storage.Service.UploadTestRules(rules, strId);
            try
            {
                return m_unit.Service.ProcessTestItem(mail, strId, true);
            }
            finally
            {
                // Deletion runs even when processing throws, so a failing test leaves no test
                // rules behind.
                m_storage.Service.DeleteTestRules(strId);
            }
        }

        static TemplateText Template(string strContent, params IPlaceholderDesc[] placeholders)
        {
            var template = new TemplateText { Content = strContent };
            template.Placeholders.AddRange(placeholders);
            return template;
        }

        /// <summary>
        /// An action as the agent receives it, with the text of any body it carries.
        /// </summary>
        static string Describe(IMailAction action)
        {
            var text = new StringWriter();
            // The action is serialized to XML with its runtime type, so the value of every
            // serialized member can be searched as text. Disposing the writer flushes it before
            // the text is read.
            using (var writer = System.Xml.XmlWriter.Create(text))
                new System.Runtime.Serialization.DataContractSerializer(action.GetType()).WriteObject(writer, action);
            // Only set-body and change-format actions get their body text appended after the XML;
            // for every other action type the XML alone is returned.
            EmailBody body = (action as MailActionSetBody)?.Body ?? (action as MailActionChangeBodyFormat)?.Body;
            return text + (body == null ? "" : body.Text);
        }

        public static IEnumerable<object[]> Actions()
        {
            var keywords = new ActionRemoveKeyword();
            keywords.Keywords.Add(new KeywordDesc("secret") { SearchLocation = EnumTextSearchLocation.locationBody });
            var disclaimer = new ActionApplyInsertDisclaimer();
            disclaimer.CompositionLayout.Html.Bottom.Content = "Confidential";
            var signature = new ActionApplyInsertSignature();
            signature.CompositionLayout.Html.Bottom.Content = "Anna, Sales";
            var composition = new ActionApplyFullComposition();
            composition.CompositionLayout.Html.Top.Content = "Letterhead";
            var forward = new ActionForwardMessage2();
            forward.Addresses.Add(new CAddressForwardMessage("archive@example.com"));
            // A real file on disk is needed for the fixed-path attachment; its name is the text
            // expected in the result.
            string strFile = Path.Combine(Path.GetTempPath(), "engine-test-terms.txt");
            File.WriteAllText(strFile, "terms");
            var attach = new ActionAddAttachment { FilesSource = EnumAttachmentFilesSource.sourceFixedFiles };
            attach.FixedPaths.Add(strFile);
            var rewrite = new ActionSenderAddressRewrite2 { UseDefaultAddress = true, DefaultRewrite = new RewriteMapped("info@example.com", EnumDisplayNameChange.original, "") };
            // Each row holds the rule action, the mail action type it must produce, and a text the
            // described result must contain, or null.
            yield return new object[] { new ActionModifySubject { Template = Template("[x] {Message Subject}", new PlaceholderMessageSubject()) }, typeof(MailActionSetSubject), "[x] Hello" };
            // Null means that only the presence of the action type is checked.
            yield return new object[] { new ActionBlockMessage(), typeof(MailActionBlock), null };
            yield return new object[] { new ActionAddRecipients(new[] { new RecipientDesc("Boss", "boss@example.com", EnumRecipientType.Main) }), typeof(MailActionExpandRecipients), "boss@example.com" };
            yield return new object[] { forward, typeof(MailActionForward), "archive@example.com" };
            yield return new object[] { new ActionAutoRespond(), typeof(MailActionAutoRespond), "Hello" };
            yield return new object[] { disclaimer, typeof(MailActionSetBody), "Confidential" };
            yield return new object[] { signature, typeof(MailActionSetBody), "Anna, Sales" };
            yield return new object[] { composition, typeof(MailActionSetBody), "Letterhead" };
            yield return new object[] { new ActionCompressAttachments(), typeof(MailActionCompressAttachments), "report.txt" };
            yield return new object[] { new ActionRemoveAttachments(), typeof(MailActionSaveRemoveAttachments), null };
            yield return new object[] { attach, typeof(MailActionAddAttachments), "engine-test-terms.txt" };
            yield return new object[] { rewrite, typeof(MailActionSetSender), "info@example.com" };
            yield return new object[] { new ActionForceEmailFormat { TargetFormat = EnumMailFormat.PlainText }, typeof(MailActionChangeBodyFormat), "Body text" };
            // This row's text is null because the keyword action is checked instead by "secret"
            // being absent.
            yield return new object[] { keywords, typeof(MailActionSetBody), null };
            yield return new object[] { new ActionRemoveStationery(), typeof(MailActionSetBody), "Body text" };
        }

        [Theory]
        [MemberData(nameof(Actions))]
        public void EachActionDoesItsWork(IRuleActionDesc action, Type expected, string strContains)
        {
            // The background image reference gives stationery removal something to strip, and
            // "secret" gives keyword removal something to remove.
            string strBody = "<html><body style=\"background-image:url(cid:bg)\"><p>Body text, secret part</p></body></html>";
            // 2 << 20 is 2,097,152 bytes, that is 2 MB.
            MailProcessingResponse response = Process(Mail(strBody: strBody, attachments: new[] { new EmailAttachment("report.txt", 2 << 20, 0) }), Rule(action));

            // Single fails if the response holds no action of the expected type or more than one.
            IMailAction result = response.Actions.Single(a => a.GetType() == expected);
            string strResult = Describe(result);
            if (strContains != null)
                Assert.Contains(strContains, strResult);
            if (action is ActionRemoveKeyword)
                Assert.DoesNotContain("secret", strResult);
        }
    }
}
