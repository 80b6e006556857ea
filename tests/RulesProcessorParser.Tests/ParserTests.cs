/*
 * Runs the rules processor's HTML, RTF and plain-text template parsers over one fixed test message
 * and a dictionary of sender directory properties, and checks what each placeholder turns into.
 * Every test gets a fresh temporary folder, made in the constructor and deleted with its contents
 * in Dispose, which holds the log and the placeholder counter file. Parse wraps the given
 * placeholders in a collection, builds a parser context from the shared fields and returns the
 * parser's Result. The expected strings pin down each format's rules for encoding, escaping,
 * casing and images.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using C2Common.LogFile;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.RulesProcessor;
using ER.Shared.RulesProcessor.Cache;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.Settings.Disclaimers;
using Xunit;

namespace RulesProcessorParser.Tests
{
    public class ParserTests : IDisposable
    {
        /// <summary>
        /// Image bytes used as the sender's photo; the tests only compare them byte for byte with
        /// what the parsers emit.
        /// </summary>
        static readonly byte[] s_png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAACCAIAAAD91JpzAAAAFklEQVR4nGP8z8DAwMDAxMDAwMDAAAANHQEDasKb6QAAAABJRU5ErkJggg==");

        /// <summary>
        /// A unique name per test instance keeps logs and counter files from different tests or
        /// runs apart.
        /// </summary>
        readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "RulesProcessorParser.Tests." + Guid.NewGuid().ToString("N"));
        readonly IAgentLogFile m_log;
        readonly CServicesContainerImpl m_services = new CServicesContainerImpl(new CCommonConfig());
        /// <summary>
        /// The recipients differ in case from the To field, and To adds a third address, so the
        /// recipient placeholder and the original-recipient placeholder give different results. The
        /// subject holds an HTML-special character and a braced word that must stay plain text.
        /// </summary>
        readonly CTestMessage m_message = new CTestMessage("john@example.com", "Anna@Example.com", "bob@example.com")
        {
            Subject = "Q&A {x}",
            MessageID = "<id1@example.com>",
            MessageTime = new DateTime(2024, 3, 5, 14, 7, 0),
            To = "Anna@Example.com;bob@example.com;carl@example.com",
        };
        /// <summary>
        /// Directory properties keyed by attribute name, each a one-element value array. givenName
        /// holds HTML-special characters, and there is no phone entry, so the Phone placeholder
        /// comes out empty.
        /// </summary>
        readonly Dictionary<string, object[]> m_sender = new Dictionary<string, object[]>
        {
            { "givenName", new object[] { "Tom & <Jerry>" } },
            { "department", new object[] { "Sales" } },
            { "mail", new object[] { "john.smith@example.com" } },
            { "wWWHomePage", new object[] { "www.example.com" } },
            { "thumbnailPhoto", new object[] { s_png } },
        };

        public ParserTests()
        {
            Directory.CreateDirectory(m_strFolder);
            m_log = new CAgentLogFile(Path.Combine(m_strFolder, "Logs"), EnumC2LogFileLevel.All);
            // Points the counter state at the temporary folder; the counter test reads this path
            // back to simulate a restart.
            m_services.GetService<CServicePlaceholdersState>().FilePath = Path.Combine(m_strFolder, "PlaceholderCounters.xml");
        }

        public void Dispose()
        {
            Directory.Delete(m_strFolder, true);
        }

        /// <summary>
        /// A null placeholders array gives the context a null collection; the test without a
        /// collection depends on this to see braced names read as sender properties.
        /// </summary>
        string Parse(CParserBase parser, string strTemplate, params IPlaceholderDesc[] placeholders)
        {
            PlaceholdersCollection collection = null;
            if (placeholders != null)
            {
                collection = new PlaceholdersCollection();
                collection.AddRange(placeholders);
            }
            parser.Proceed(strTemplate, Context(collection));
            return parser.Result;
        }

        CParserContext Context(PlaceholdersCollection placeholders)
        {
            // The organization context's "Sales" matches the "Sales" part of the counter key used
            // in the counter test.
            return new CParserContext(new ADPropertiesCollection(m_sender), new ADPropertyNamesCollection(), m_message, m_log, m_services,
                                      placeholders, new COrganizationContext("Sales", "org"));
        }

        [Fact]
        public void Html_TextValuesAreEncodedAndCasedInTextOnly()
        {
            var name = new PlaceholderSenderProperty("First name") { Formatting = EnumTextualPlaceholderFormatting.UpperCase };
            string strResult = Parse(new CParserHtml(CParserHtml.ParserWorkingMode.Html, null),
                "<p title=\"{First name}\">Hi <SPAN id=C2Field alt=\"b\" ATOMICSELECTION=\"true\">{First name}</SPAN>, {Message Subject}</p>",
                name, new PlaceholderMessageSubject());

            // The value is left untouched inside the title attribute. In text and in the C2Field
            // span it is upper-cased and HTML-encoded, and the span wrapper is dropped. The
            // subject's braces stay as plain text.
            Assert.Equal("<p title=\"{First name}\">Hi TOM &amp; &lt;JERRY&gt;, Q&amp;A {x}</p>", strResult);
        }

        [Fact]
        public void PureText_TimesRecipientsAndLowerCase()
        {
            string strResult = Parse(new CParserPureText(), "{Message Date}|{Recipient Address}|{Original recipient}|{Original sender}|{Current Date/Time}",
                new PlaceholderMessageTime { Format = "yyyy-MM-dd HH:mm" },
                new PlaceholderRecipientAddress { Formatting = EnumTextualPlaceholderFormatting.LowerCase },
                new PlaceholderOriginalRecipient(), new PlaceholderOriginalSender(), new PlaceholderDateTime { Format = "yyyy" });

            // Recipients are joined with "; " and lower-cased, the original recipients keep the To
            // field's casing, and the current time is checked by its year only.
            Assert.Equal("2024-03-05 14:07|anna@example.com; bob@example.com|Anna@Example.com; bob@example.com; carl@example.com|john@example.com|"
                + DateTime.Now.Year, strResult);
        }

        [Fact]
        public void PureText_WithoutACollectionBracedNamesAreSenderProperties()
        {
            // {E-mail} reads the mail property; {Pager} has no property behind it, so it becomes
            // empty.
            Assert.Equal("john.smith@example.com, ", Parse(new CParserPureText(), "{E-mail}, {Pager}", null));
        }

        [Fact]
        public void Rtf_ValuesAreEscapedAndLinksAreFields()
        {
            m_message.Subject = "a{b}\\ é";
            string strResult = Parse(new CParserRtf(), @"{\rtf1 \{Message Subject\} \{E-mail as link\}}",
                new PlaceholderMessageSubject(), new PlaceholderSenderEmailAsLink());

            Assert.Equal(@"{\rtf1 a\{b\}\\ \u233? {\field{\*\fldinst{HYPERLINK ""mailto:john.smith@example.com""}}{\fldrslt{\ul john.smith@example.com}}}}", strResult);
        }

        [Fact]
        public void CustomCalculator_AnswersFirstAndTheStandardOneTheRest()
        {
            var parser = new CParserHtml(CParserHtml.ParserWorkingMode.MessageComposition, null);
            // The custom calculator is asked first, and a null answer falls back to the standard
            // one. So the custom HTML value passes through, while the message ID is HTML-encoded.
            parser.CustomPlaceholdersCalculator = new CCustomCalculator();

            Assert.Equal("<b>reply</b> / &lt;id1@example.com&gt;",
                Parse(parser, "{Autorespond message} / {Message ID}", new PlaceholderAutorespondMessage(), new PlaceholderMessageID()));
        }

        [Fact]
        public void RemoveTextTags_DropTheirTextWhenAPlaceholderInItIsEmpty()
        {
            // Phone is empty, so the first RT pair drops its whole "Tel:" text; the second pair
            // keeps its text, and the tags themselves vanish.
            Assert.Equal("<p></p><p>Dept: Sales</p>", Parse(new CParserHtml(CParserHtml.ParserWorkingMode.Html, null),
                "<p>{RT}Tel: {Phone}{/RT}</p><p>{RT}Dept: {Department}{/RT}</p>",
                new PlaceholderRtOpenTag(), new PlaceholderRtCloseTag(), new PlaceholderSenderProperty("Phone"), new PlaceholderSenderProperty("Department")));
        }

        [Fact]
        public void Counter_GoesOnAfterARestartAndResetsDaily()
        {
            var counter = new PlaceholderCounter { ID = 1, ResetMode = PlaceholderCounter.EnumResetMode.daily };
            // Two occurrences in one parse both give 1, so the counter advances once per parse
            // rather than per occurrence; the next parse gives 2.
            Assert.Equal("1 1", Parse(new CParserPureText(), "{Counter 1} {Counter 1}", counter));
            Assert.Equal("2", Parse(new CParserPureText(), "{Counter 1}", counter));

            // A second services container reading the same file stands in for a restart. The value
            // 3 shows the count was saved, and a date one day later restarts the daily count at 1.
            var restarted = new CServicesContainerImpl(new CCommonConfig()).GetService<CServicePlaceholdersState>();
            restarted.FilePath = m_services.GetService<CServicePlaceholdersState>().FilePath;
            Assert.Equal(3, restarted.NextCounterValue("Sales|1", PlaceholderCounter.EnumResetMode.daily, DateTime.Now));
            Assert.Equal(1, restarted.NextCounterValue("Sales|1", PlaceholderCounter.EnumResetMode.daily, DateTime.Now.AddDays(1)));
        }

        [Fact]
        public void Images_AreMessagePartsDataOrPictures()
        {
            var images = new CompositionImages();
            // With an image collection, FilteringPlaceholders mode makes each picture a message
            // part referenced by cid. The QR code's own placeholder collection resolves the
            // {E-mail} in its template.
            string strHtml = Parse(new CParserHtml(CParserHtml.ParserWorkingMode.FilteringPlaceholders, images), "{Photo}{QR Code image}",
                new PlaceholderSenderPhoto(), new PlaceholderQRCode { TemplateContent = "MAILTO:{E-mail}", PlaceholdersContainer = new PlaceholdersCollection { new PlaceholderSenderProperty("E-mail") } });

            Assert.Equal(2, images.Count());
            Assert.Equal(s_png, images.First().Payload);
            // The QR payload is checked only by its first four bytes, the PNG signature.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, images.Last().Payload.Take(4));
            Assert.Equal("<img src=\"cid:" + images.First().FileName + "\" alt=\"\" border=\"0\"><img src=\"cid:" + images.Last().FileName + "\" alt=\"\" border=\"0\" width=\"200\">", strHtml);

            // Text mode inlines the photo as a base64 data URI, RTF writes a \pict group with the
            // bytes as hex, and plain text drops the image.
            Assert.Equal("<img src=\"data:image/png;base64," + Convert.ToBase64String(s_png) + "\" alt=\"\" border=\"0\">",
                Parse(new CParserHtml(CParserHtml.ParserWorkingMode.Text, null), "{Photo}", new PlaceholderSenderPhoto()));
            Assert.StartsWith(@"{\pict\pngblip\picw2\pich2\picwgoal30\pichgoal30 89504e47", Parse(new CParserRtf(), @"\{Photo\}", new PlaceholderSenderPhoto()));
            Assert.Equal("", Parse(new CParserPureText(), "{Photo}", new PlaceholderSenderPhoto()));
        }

        [Fact]
        public void RotatingText_SequentialTakesTheFilesInTurn()
        {
            // Files are written out of name order, with a .log file among them. The expected ONE,
            // TWO, ONE shows sequential mode takes only the .txt files, in name order, and wraps
            // around.
            string strTexts = Directory.CreateDirectory(Path.Combine(m_strFolder, "texts")).FullName;
            File.WriteAllText(Path.Combine(strTexts, "b.txt"), "two");
            File.WriteAllText(Path.Combine(strTexts, "a.txt"), "one");
            File.WriteAllText(Path.Combine(strTexts, "c.log"), "other");
            var rotating = new PlaceholderRotatingText { FolderPath = strTexts, WorkingMode = PlaceholderRotatingText.EnumWorkingMode.modeSequential, Formatting = EnumTextualPlaceholderFormatting.UpperCase };

            // The same placeholder object and services container serve all three parses, and each
            // parse takes the next file.
            Assert.Equal(new[] { "ONE", "TWO", "ONE" }, Enumerable.Range(0, 3).Select(x => Parse(new CParserPureText(), "{Rotating text}", rotating)));
        }

        [Fact]
        public void Attachments_NamesPathsAndLinks()
        {
            m_message.Add(new CTestAttachment { FileName = "a b.pdf", FilePath = "/srv/saved/a b.pdf" });
            m_message.Add(new CTestAttachment { FileName = "c.doc", FilePath = "/srv/saved/c.doc" });

            // With OnlyName the saved files give their names joined with ", ", and the default
            // mode gives their paths. {Original filename} comes out as the calculator's marker
            // constant.
            Assert.Equal("a b.pdf, c.doc|/srv/saved/a b.pdf, /srv/saved/c.doc|" + CPlaceholderValueCalculator.ORIGINAL_FILENAME_MARK,
                Parse(new CParserPureText(), "{Attachment filenames}|{Attachment filenames 2}|{Original filename}",
                    new PlaceholderMessageAttachmentsFilenames { Mode = PlaceholderMessageAttachmentsFilenames.EnumMode.OnlyName },
                    new PlaceholderMessageAttachmentsFilenames { ID = 2 }, new PlaceholderMessageAttachmentFilename()));
            // Link targets are file URIs with the space encoded as %20, while the link text is the
            // upper-cased file name.
            Assert.Equal("<a href=\"file:///srv/saved/a%20b.pdf\">A B.PDF</a>, <a href=\"file:///srv/saved/c.doc\">C.DOC</a>",
                Parse(new CParserHtml(CParserHtml.ParserWorkingMode.Html, null), "{Attachment filenames as links}",
                    new PlaceholderMessageAttachmentsFilenamesAsLinks { Formatting = EnumTextualPlaceholderFormatting.UpperCase }));
        }

        /// <summary>
        /// Answers only the autorespond placeholder, with ready HTML; a null for any other
        /// placeholder hands it to the standard calculator.
        /// </summary>
        class CCustomCalculator : IPlaceholderValueCalculator
        {
            public CPlaceholderValue Proceed(IPlaceholderDesc placeholder)
            {
                return placeholder is PlaceholderAutorespondMessage ? new CPlaceholderValueString("<b>reply</b>", EnumPlaceholderValueFormat.Html) : null;
            }
        }

        /// <summary>
        /// Bare config the services container needs; Create and Reset do nothing.
        /// </summary>
        class CCommonConfig : IServiceCommonConfig
        {
            public string ProductName { get { return "Tests"; } }
            public bool KillAfterSettingsChange { get { return false; } }
            public void Create(IServicesContainer parentContainer) { }
            public void Reset() { }
        }
    }
}
