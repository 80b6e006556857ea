/*
 * Tests how rule conditions decide whether a rule fires, using a block action as the probe, and
 * covers content categories, keyword removal, auto-reply loop protection and quoting, Or, Not and
 * exception logic with its trace, recipient splitting, encrypted message wrapping and composition
 * layouts. MailEngineFixture stores a blacklist cache before the engine runs, so the blacklist
 * filter has data to check. Each Filters row pairs a filter with a mail it must hold for and a
 * mail it must fail for, or null. Tests that process the same rules more than once upload the test
 * rules themselves instead of calling Process, and delete them in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using C2Common.AD;
using Common;
using Common.Blacklists;
using Common.Trace;
using ER.CloudStorage.Common;
using ER.Engine.Common;
using ER.Shared.Placeholders;
using ER.Shared.Settings;
using ER.Shared.Settings.Filters;
using Settings;
using Settings.Actions;
using Settings.Advanced;
using Settings.Filters;
using Settings.Filters.Attachments;
using Settings.Phrases;
using Xunit;

namespace ER.Engine.Tests
{
    /// <summary>
    /// The engine with a blacklist in its cache, as the blacklist updater leaves it.
    /// </summary>
    public class MailEngineFixture : EngineFixture
    {
        protected override void Prepare()
        {
            // The ID here must match the ID the blacklist filter rows refer to. The wildcard entry
            // covers any local part at that domain.
            var blacklist = new Blacklist { ID = "unsubscribed", Name = "Unsubscribed" };
            blacklist.Items.Add(new BlacklistedAddress { Address = "*@gone.example.com" });
            new CBlacklistsCache("BlacklistsCache.xml").Store(new BlacklistsSettings(new[] { blacklist }));
        }
    }

    public partial class MailProcessingTests
    {
        /// <summary>
        /// Three addresses in the directory's domain, which From treats as internal; the
        /// directory-based rows below depend on their accounts.
        /// </summary>
        const string Anna = "anna.nowak@er.test", Jan = "jan.kowalski@er.test", Piotr = "piotr.zielinski@er.test";

        /// <summary>
        /// A mail between the given addresses; those of the directory's domain are internal.
        /// </summary>
        static Email From(string strSender, params string[] recipients)
        {
            // Whether an address is internal is decided only by its domain suffix, so a recipient
            // outside the directory's domain is external.
            Email mail = Mail(recipients: recipients.Select(x => Address(x, x.EndsWith("@er.test"))).ToArray());
            // The sender is replaced after Mail has built the message with its default sender.
            mail.Sender = Address(strSender, strSender.EndsWith("@er.test"));
            return mail;
        }

        /// <summary>
        /// Changes the given mail and returns that same instance, so a change fits inside an
        /// expression.
        /// </summary>
        static Email With(Email mail, Action<Email> change)
        {
            change(mail);
            return mail;
        }

        static Email WithAttachment(string strName, long nSize)
        {
            return Mail(attachments: new[] { new EmailAttachment(strName, nSize, 0) });
        }

        static CDistinguishedName Dn(string strDn)
        {
            return new CDistinguishedName(strDn);
        }

        bool Blocks(Email mail, params Filter[] conditions)
        {
            // True when the response holds at least one block action, meaning the rule's
            // conditions held.
            return Process(mail, Rule(new ActionBlockMessage(), conditions)).Actions.OfType<MailActionBlock>().Any();
        }

        public static IEnumerable<object[]> Filters()
        {
            var types = new AttachmentsFilenamesCollectionsArray();
            // The rows expect a case-insensitive match on the extension, so "offer.PDF" holds,
            // while "*.doc" does not match "notes.docx".
            types.Add(new AttachmentsFilenamesCollection("Documents", new[] { "*.pdf", "*.doc" }));
            // Checks the largest attachment against a 1 MB size. The rows expect a 2 MB attachment
            // to match and a 10-byte one not to.
            var size = new AttachmentsSizeDesc(AttachmentsSizeDesc.EnumWhatToCheck.LargestSize, new AttachmentsSizeDesc.SizeDesc(1) { Unit = AttachmentsSizeDesc.EnumAttachmentSizeUnit.MB }, new AttachmentsSizeDesc.SizeDesc());
            var department = new ADPropertyCompareCriterion(new ADPropertyName("department", "Department"), new ADValueString("Sales"), EnumComparsionType.Equals);
            // A plain default mail, reused as the failing case in several rows.
            Email mail = Mail();
            // An internal sender writing to an external recipient counts as outgoing; internal to
            // internal does not.
            yield return new object[] { new FilterMessageDirection(EnumMessageDirection.Outgoing), From(Anna, "client@example.com"), From(Anna, Jan) };
            yield return new object[] { new FilterMessageType(EnumMessageType.MDN), With(Mail(), x => x.MessageType = EnumMessageType.MDN), mail };
            yield return new object[] { new FilterSecureMessageType { Type = EnumMessageType.Type_OpenPGP_Encrypted }, With(Mail(), x => x.MessageType = EnumMessageType.Type_OpenPGP_Encrypted), mail };
            // " HELLO " is expected to equal the subject "Hello", so padding and case are ignored,
            // while "Hello there" must fail.
            yield return new object[] { new FilterSubjectEquals(" HELLO "), mail, Mail("Hello there") };
            // "^hel+o$" must match "Hello" despite the capital H, and must not match "Help".
            yield return new object[] { new FilterSubjectRegex("^hel+o$"), mail, Mail("Help") };
            // "^\S+$" allows no whitespace: the one-word "Hello" holds and "Hello there" fails.
            yield return new object[] { new FilterSubjectRegex(@"^\S+$"), mail, Mail("Hello there") };
            yield return new object[] { new FilterFindKeyword { Keywords = new[] { new FilterFindKeyword.Keyword("invoice", false) } }, Mail(strBody: "<p>The invoice</p>"), mail };
            yield return new object[] { new FilterAttachments { AtachmentFilterType = FilterAttachments.EnumAttachmentFilter.ByFileType, FilenameCollection = types }, WithAttachment("offer.PDF", 10), WithAttachment("notes.txt", 10) };
            yield return new object[] { new FilterAttachments { AtachmentFilterType = FilterAttachments.EnumAttachmentFilter.ByFileType, FilenameCollection = types }, WithAttachment("notes.doc", 10), WithAttachment("notes.docx", 10) };
            yield return new object[] { new FilterAttachments { AtachmentFilterType = FilterAttachments.EnumAttachmentFilter.ByFileSize, SizeDesc = size }, WithAttachment("big.zip", 2 << 20), WithAttachment("small.zip", 10) };
            // A count of 1 holds for one attachment and fails for the default mail, which has
            // none.
            yield return new object[] { new FilterAttachments { AtachmentFilterType = FilterAttachments.EnumAttachmentFilter.SpecificCount, Count = 1 }, WithAttachment("one.txt", 10), mail };
            // No failing mail is given, so only the holding case is checked.
            yield return new object[] { new FilterDiagnostic { Value = true }, mail, null };
            yield return new object[] { new FilterUserSmtpAddress("anna@er.test", EnumPersonType.Sender), From("anna@er.test", Jan), From(Jan, Anna) };
            yield return new object[] { new FilterUserIsMemberOfGroup(Dn("CN=All Staff,OU=Groups,DC=er,DC=test"), EnumPersonType.Sender), From(Anna, "client@example.com"), From("client@example.com", Anna) };
            // This row and the next few depend on the test directory: the expected results mirror
            // where those accounts sit in groups and organizational units.
            yield return new object[] { new FilterUserOrganizationalUnit(Dn("OU=Engineering,DC=er,DC=test"), EnumPersonType.Recipient), From(Anna, Jan), From(Jan, Anna) };
            yield return new object[] { new FilterUserIsAdUser(Dn("CN=Anna Nowak,OU=Sales,DC=er,DC=test"), EnumPersonType.Sender), From(Anna, Jan), From(Jan, Anna) };
            yield return new object[] { new FilterUserInternal(EnumPersonType.Sender), From(Jan, "client@example.com"), From("client@example.com", Jan) };
            yield return new object[] { new FilterUserExternal(EnumPersonType.Recipient), From(Jan, "client@example.com"), From(Jan, Anna) };
            // The third directory constant's account is expected to be disabled and the second's
            // enabled.
            yield return new object[] { new FilterUserDisabled { PersonType = EnumPersonType.Sender }, From(Piotr, Anna), From(Jan, Anna) };
            yield return new object[] { new FilterUserAdProperty(department, EnumPersonType.Sender), From(Anna, Jan), From(Jan, Anna) };
            yield return new object[] { new FilterUserBelongsToBlacklist { PersonType = EnumPersonType.Recipient, Blacklist = new BlacklistDesc { ID = "unsubscribed", Name = "Unsubscribed" } }, From(Anna, "ex@gone.example.com"), From(Anna, "client@example.com") };
            // A domain that merely starts with the blacklisted domain must fail, so the wildcard
            // matches the whole domain, not a prefix.
            yield return new object[] { new FilterUserBelongsToBlacklist { PersonType = EnumPersonType.Recipient, Blacklist = new BlacklistDesc { ID = "unsubscribed", Name = "Unsubscribed" } }, From(Anna, "ex@gone.example.com"), From(Anna, "ex@gone.example.com.other.test") };
        }

        [Theory]
        [MemberData(nameof(Filters))]
        public void EachFilterDecidesTheRule(Filter filter, Email holds, Email fails)
        {
            Assert.True(Blocks(holds, filter));
            // A null failing mail skips the negative check.
            if (fails != null)
                Assert.False(Blocks(fails, filter));
        }

        [Fact]
        public void ContentCategoriesScoreTheirPhrasesAndTheirContentIsRemoved()
        {
            var phrases = new PhrasesSettings();
            phrases.Phrases.Add(new PhrasesContainer("Finance", new[] { new Phrase("invoice", EnumPhraseType.phraseExact, 30), new Phrase("overdue", EnumPhraseType.phraseExact, 30) }));
            // Phrases are uploaded with an empty tenant name. Each phrase weighs 30 against a
            // category threshold of 50, so "invoice" plus "overdue" makes 60 and blocks, while
            // "invoice" alone makes 30 and does not.
            m_storage.Service.UploadPhrases("", phrases);
            var filter = new FilterFindContent { Categories = new ContentCategoryDescContainer(new[] { new ContentCategoryDesc("Finance", 50, true, EnumTextSearchLocation.locationBody) }) };

            Assert.True(Blocks(Mail(strBody: "<p>The invoice is overdue.</p>"), filter));
            Assert.False(Blocks(Mail(strBody: "<p>The invoice is paid.</p>"), filter));

            // The same categories drive content removal, which must drop the matched phrase but
            // keep the surrounding text.
            var remove = new ActionRemoveContent { Phrases = filter.Categories };
            string strBody = Process(Mail(strBody: "<p>The invoice is overdue.</p>"), Rule(remove)).Actions.OfType<MailActionSetBody>().Single().Body.Text;
            Assert.DoesNotContain("invoice", strBody);
            Assert.Contains("The", strBody);
        }

        [Fact]
        public void KeywordsMarkedForRemovalLeaveTheSubjectAndTheBodyBothSearched()
        {
            // The keyword's true flag marks it for removal, and the location flags are combined so
            // that both the subject and the body are searched.
            var filter = new FilterFindKeyword { Location = EnumTextSearchLocation.locationSubject | EnumTextSearchLocation.locationBody, Keywords = new[] { new FilterFindKeyword.Keyword("secret", true) } };
            MailProcessingResponse response = Process(Mail("The secret plan", "<p>Body text, secret part</p>"), Rule(new ActionBlockMessage(), filter));

            // "The secret plan" must become "The plan", so the double space left by the removal is
            // collapsed too.
            Assert.Equal("The plan", response.Actions.OfType<MailActionSetSubject>().Single().Subject);
            Assert.DoesNotContain("secret", response.Actions.OfType<MailActionSetBody>().Single().Body.Text);
        }

        [Fact]
        public void LoopProtectionAnswersASenderNoMoreOftenThanItsFrequency()
        {
            var respond = new ActionAutoRespond();
            // Both calls use the same default sender, so with a frequency of 1 the first reply is
            // addressed to the sender and the second to no one.
            respond.Options.MaxFrequency = 1;

            Assert.Equal("sender@example.com", Process(Mail(), Rule(respond)).Actions.OfType<MailActionAutoRespond>().Single().Recipients.Single().Address);
            Assert.Empty(Process(Mail(), Rule(respond)).Actions.OfType<MailActionAutoRespond>().Single().Recipients);
        }

        [Fact]
        public void AnAutoReplyInHtmlQuotesAPlainTextOriginalAsText()
        {
            var respond = new ActionAutoRespond { OriginalMessageAction = EnumOriginalMessageAction.InsertAsTextInBody };
            Email mail = Mail(strBody: "Is 1 < 2? <b>Yes</b>", format: EnumMailFormat.PlainText);

            // The plain-text original is inserted into the HTML reply with its angle brackets
            // escaped as entities.
            Assert.Contains("Is 1 &lt; 2? &lt;b&gt;Yes&lt;/b&gt;", Process(mail, Rule(respond)).Actions.OfType<MailActionAutoRespond>().Single().Body.Text);
        }

        [Fact]
        public void OrGroupsNotAndExceptionsDecideAndTheTraceTellsWhich()
        {
            // The test expects the Or to split the conditions into two groups. "Hello" fails the
            // first group ("Other"), but passes the second, since it does not start with "bye" and
            // does start with "hel", so the rule blocks.
            RuleDesc rule = Rule(new ActionBlockMessage(), new FilterSubjectEquals("Other"), new FilterOr(), new FilterNot(new FilterSubjectRegex("^bye")), new FilterSubjectRegex("^hel"));

            MailProcessingResponse response = Process(Mail(), rule);
            CTraceItemRule trace = response.Trace.Rules.Single();
            Assert.Single(response.Actions.OfType<MailActionBlock>());
            Assert.Equal(rule.Name, trace.Name);
            Assert.Contains(trace.Conditions, x => x.Value == "^hel" && x.Result);

            // "Hello" ends in "llo", so the second exception group holds and the rule must no
            // longer block.
            rule.Exceptions = new FilterCollection(new FilterMessageType(EnumMessageType.MDN), new FilterOr(), new FilterSubjectRegex("l+o$"));
            response = Process(Mail(), rule);
            Assert.Empty(response.Actions.OfType<MailActionBlock>());
            Assert.Contains(response.Trace.Rules.Single().Exceptions, x => x.Value == "l+o$" && x.Result);
        }

        [Fact]
        public void RecipientsWithDifferentRulesAreSplitAndTheParkedSetComesBackAsABifurcatedItem()
        {
            AdvancedSettings advanced = m_storage.Service.DownloadAdvancedSettings();
            // Splitting is switched on for this test only and switched back off in finally.
            advanced.SplitMessages = true;
            m_storage.Service.UploadAdvancedSettings(advanced);
            RuleDesc rule = Rule(new ActionModifySubject { Template = Template("[Sales] {Message Subject}", new PlaceholderMessageSubject()) },
                new FilterUserIsMemberOfGroup(Dn("CN=Sales Team,OU=Groups,DC=er,DC=test"), EnumPersonType.Recipient));
            string strId = Guid.NewGuid().ToString();
            m_storage.Service.UploadTestRules(new[] { rule }, strId);
            try
            {
                // An external sender with two internal recipients, one of them a member of the
                // group the rule checks.
                Email mail = From("client@example.com", Jan, Anna);
                MailProcessingResponse first = m_unit.Service.ProcessTestItem(mail, strId, true);
                MailActionFork fork = first.Actions.OfType<MailActionFork>().Single();
                // Recipients listed in the fork are removed from the mail, and the rest is
                // processed as a bifurcated item under the fork's rules set ID.
                mail.Recipients = mail.Recipients.Where(x => fork.Recipients.All(y => y.SmtpAddress != x.SmtpAddress)).ToArray();
                MailProcessingResponse second = m_unit.Service.ProcessTestBifurcatedItem(mail, fork.RulesSetID, true);

                Assert.Single(fork.Recipients);
                Assert.Single(mail.Recipients);
                // Processing order does not fix which response handled the group member, so it is
                // chosen by whether the forked recipient is the first directory constant.
                MailProcessingResponse sales = fork.Recipients[0].SmtpAddress == Anna ? first : second;
                MailProcessingResponse other = sales == first ? second : first;
                Assert.Equal("[Sales] Hello", sales.Actions.OfType<MailActionSetSubject>().Single().Subject);
                Assert.Empty(other.Actions.OfType<MailActionSetSubject>());
                // The second pass must not fork again.
                Assert.Empty(second.Actions.OfType<MailActionFork>());
            }
            finally
            {
                m_storage.Service.DeleteTestRules(strId);
                advanced.SplitMessages = false;
                m_storage.Service.UploadAdvancedSettings(advanced);
            }
        }

        [Fact]
        public void AnEncryptedMessageIsWrappedAndItsEnvelopeGetsTheParkedRules()
        {
            var disclaimer = new ActionApplyInsertDisclaimer();
            disclaimer.CompositionLayout.Html.Bottom.Content = "Confidential";
            string strId = Guid.NewGuid().ToString();
            m_storage.Service.UploadTestRules(new[] { Rule(disclaimer), Rule(new ActionModifySubject { Template = Template("[x] {Message Subject}", new PlaceholderMessageSubject()) }) }, strId);
            try
            {
                MailProcessingResponse response = m_unit.Service.ProcessTestItem(With(Mail(), x => x.MessageType = EnumMessageType.Type_OpenPGP_Encrypted), strId, true);
                MailActionWrapSecureMessage wrap = response.Actions.OfType<MailActionWrapSecureMessage>().Single();
                // For the encrypted mail the subject rule still applies, but no body is set; the
                // disclaimer is expected later, on the envelope.
                Assert.Equal("[x] Hello", response.Actions.OfType<MailActionSetSubject>().Single().Subject);
                Assert.Empty(response.Actions.OfType<MailActionSetBody>());

                // The envelope built from the wrap's body, processed under the wrap's rules set
                // ID, must receive the disclaimer.
                MailProcessingResponse envelope = m_unit.Service.ProcessSecureItemEnvelope(Mail(strBody: wrap.Body.Text), wrap.RulesSetId, true);
                Assert.Contains("Confidential", envelope.Actions.OfType<MailActionSetBody>().Single().Body.Text);
                // A second envelope under the same ID, here a default mail, is expected to get no
                // body change.
                Assert.Empty(m_unit.Service.ProcessSecureItemEnvelope(Mail(), wrap.RulesSetId, true).Actions.OfType<MailActionSetBody>());
            }
            finally
            {
                m_storage.Service.DeleteTestRules(strId);
            }
        }

        [Theory]
        [InlineData(EnumMailFormat.HighlyFormatted, "<html><body><p>Original</p></body></html>")]
        [InlineData(EnumMailFormat.RichText, @"{\rtf1\ansi{\fonttbl{\f0 Arial;}}\f0 Original\par}")]
        [InlineData(EnumMailFormat.PlainText, "Original")]
        public void CompositionSectionsFrameTheBodyWithTheSendersDirectoryProperties(EnumMailFormat format, string strBody)
        {
            var composition = new ActionApplyInsertDisclaimer();
            var layouts = composition.CompositionLayout;
            // The Top sections are made visible in all three format layouts; the Bottom sections
            // below only get content.
            foreach (var section in new[] { layouts.Html.Top, layouts.Rtf.Top, layouts.PureText.Top })
            {
                section.Content = "Top {Department}";
                section.Visible = true;
            }
            foreach (var section in new[] { layouts.Html.Bottom, layouts.Rtf.Bottom, layouts.PureText.Bottom })
                section.Content = "Bottom {Title}";
            // Left and Right sections are set only in the HTML layout.
            layouts.Html.Left.Content = "Left";
            layouts.Html.Right.Content = "Right";
            layouts.Html.Left.Visible = layouts.Html.Right.Visible = true;
            // Each layout needs its own placeholders, so that {Department} and {Title} resolve
            // from the sender's directory properties.
            foreach (var placeholders in new[] { layouts.Html.Placeholders, layouts.Rtf.Placeholders, layouts.PureText.Placeholders })
                placeholders.AddRange(new[] { new PlaceholderSenderProperty("Department"), new PlaceholderSenderProperty("Title") });

            // The expected values show that the first directory constant has department Sales and
            // title Sales Manager.
            Email mail = With(From(Anna, Jan), x => x.Body = new EmailBody(strBody, format, Encoding.UTF8));
            string strResult = Process(mail, Rule(composition)).Actions.OfType<MailActionSetBody>().Single().Body.Text;

            // The order must be top, then body, then bottom; for example "Top Sales", then
            // "Original", then "Bottom Sales Manager".
            int nTop = strResult.IndexOf("Top Sales"), nBody = strResult.IndexOf("Original"), nBottom = strResult.IndexOf("Bottom Sales Manager");
            Assert.True(nTop >= 0 && nTop < nBody && nBody < nBottom, strResult);
            if (format == EnumMailFormat.HighlyFormatted)
                Assert.True(strResult.IndexOf("Left") < nTop && nTop < strResult.IndexOf("Right"), strResult);
            if (format == EnumMailFormat.RichText)
                Assert.StartsWith(@"{\rtf1", strResult);
        }
    }
}
