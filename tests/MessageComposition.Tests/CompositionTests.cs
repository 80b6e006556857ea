/*
 * Tests the message composition executors for HTML, plain text and RTF. Each executor takes a body
 * and a layout of top, left, right and bottom sections and returns the composed text and format.
 * The HTML tests show the sections framing the body in a borderless table. PositionFinder marks
 * where the quoted reply begins, and bottom sections flagged for it are placed there.
 * PlaceholdersReplacer changes section text but leaves the body as it was. Each test instance logs
 * into its own temp folder, which Dispose deletes.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using C2Common.LogFile;
using Common;
using ER.Shared.MessageComposition.Processor;
using ER.Shared.Settings.Disclaimers;
using Xunit;

namespace MessageComposition.Tests
{
    public class CompositionTests : IDisposable
    {
        readonly string m_strFolder = Path.Combine(Path.GetTempPath(), "MessageComposition.Tests." + Guid.NewGuid().ToString("N"));
        readonly IAgentLogFile m_log;

        public CompositionTests()
        {
            // Logs everything into the per-test folder that Dispose removes.
            m_log = new CAgentLogFile(m_strFolder, EnumC2LogFileLevel.All);
        }

        public void Dispose()
        {
            if (Directory.Exists(m_strFolder))
            {
                Directory.Delete(m_strFolder, true);
            }
        }

        [Fact]
        public void Html_SectionsFrameTheBodyAsTheirExpandFlagsSay()
        {
            var layout = new CompositionLayoutHtml();
            // Grid traced from the expected text: columns are left, body and right. T covers left
            // and body; R spans rows 1 and 2; L spans rows 2 and 3; B covers body and right.
            layout.Top = new CompositionSectionTop(true, "T", null, true, false);
            layout.Left = new CompositionSectionLeft(true, "L", null);
            layout.Right = new CompositionSectionRight(true, "R", null);
            layout.Bottom = new CompositionSectionBottom(true, "B", null, false, true, true);
            string strBody = "<html><head><title>x</title></head><BODY class=\"m\"><p>Hello</p></body></html>";

            var result = new CMessageCompositionExecutorHtml(strBody, layout, m_log).Proceed();

            // The table goes right after the BODY open tag, which keeps its case and class
            // attribute, and closes just before </body>; the head is untouched.
            Assert.Equal("<html><head><title>x</title></head><BODY class=\"m\">"
                + "<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">"
                + "<tr><td valign=\"top\" colspan=\"2\">T</td><td valign=\"top\" rowspan=\"2\">R</td></tr>"
                + "<tr><td valign=\"top\" rowspan=\"2\">L</td><td valign=\"top\"><p>Hello</p></td></tr>"
                + "<tr><td valign=\"top\" colspan=\"2\">B</td></tr>"
                + "</table></body></html>", result.Text);
            // HTML input yields HighlyFormatted.
            Assert.Equal(EnumMailFormat.HighlyFormatted, result.Format);
        }

        [Fact]
        public void Html_MessageRowExpandsOverASide()
        {
            var layout = new CompositionLayoutHtml();
            // With this original-message section, the body row spans both columns, leaving L
            // beside T, an empty cell under L and B beside it. A body with no tags gets an
            // html/body wrapper.
            layout.Top = new CompositionSectionTop(true, "T", null, false, false);
            layout.Left = new CompositionSectionLeft(true, "L", null);
            layout.Bottom = new CompositionSectionBottom(true, "B", null, false, false, false);
            layout.OriginalMessage = new CompositionSectionOriginalMessage(true, false);

            var result = new CMessageCompositionExecutorHtml("Hi", layout, m_log).Proceed();

            Assert.Equal("<html><body><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">"
                + "<tr><td valign=\"top\">L</td><td valign=\"top\">T</td></tr>"
                + "<tr><td valign=\"top\" colspan=\"2\">Hi</td></tr>"
                + "<tr><td valign=\"top\"></td><td valign=\"top\">B</td></tr>"
                + "</table></body></html>", result.Text);
        }

        [Fact]
        public void Html_BottomAfterReplyGoesToTheSeparatorAndPlaceholdersAreReplacedInSectionsOnly()
        {
            var layout = new CompositionLayoutHtml();
            // Both sections contain {Name}. The replacer turns it into Ann there, while the body's
            // "New {Name}" stays as written.
            layout.Top = new CompositionSectionTop(true, "Hi {Name}", null, false, false);
            layout.Bottom = new CompositionSectionBottom(true, "Bye {Name}", null, false, false, true);
            string strBody = "<body><p>New {Name}</p><div id=\"sep\">From: old</div></body>";
            var executor = new CMessageCompositionExecutorHtml(strBody, layout, m_log);
            executor.PlaceholdersReplacer = s => s.Replace("{Name}", "Ann");
            // The finder returns the index of the separator div. Since Bottom's last flag is true,
            // "Bye Ann" goes in as a div right before it, inside the body cell.
            executor.PositionFinder = s => s.IndexOf("<div id=\"sep\">");

            var result = executor.Proceed();

            Assert.Equal("<body><table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">"
                + "<tr><td valign=\"top\">Hi Ann</td></tr>"
                + "<tr><td valign=\"top\"><p>New {Name}</p><div>Bye Ann</div><div id=\"sep\">From: old</div></td></tr>"
                + "</table></body>", result.Text);
        }

        /// <summary>
        /// With the after-reply flag true, the bottom line lands before "From:", as located by
        /// PositionFinder; with it false, the bottom line goes after the old text. Either way, each
        /// section sits on its own CRLF line.
        /// </summary>
        [Theory]
        [InlineData(true, "Top Ann\r\nNew\r\nBottom Ann\r\nFrom: old\r\nOld text")]
        [InlineData(false, "Top Ann\r\nNew\r\nFrom: old\r\nOld text\r\nBottom Ann")]
        public void PureText_TopAndBottomOnLinesOfTheirOwn(bool bAfterReply, string strExpected)
        {
            var layout = new CompositionLayoutPureText();
            layout.Top = new CompositionSectionTop(true, "Top {Name}", null, false, false);
            layout.Bottom = new CompositionSectionBottom(true, "Bottom {Name}", null, false, false, bAfterReply);
            var executor = new CMessageCompositionExecutorPureText("New\r\nFrom: old\r\nOld text", layout, m_log);
            executor.PlaceholdersReplacer = s => s.Replace("{Name}", "Ann");
            executor.PositionFinder = s => s.IndexOf("From:");

            var result = executor.Proceed();

            Assert.Equal(strExpected, result.Text);
            // Payload holds the text as UTF-16 little-endian bytes.
            Assert.Equal(Encoding.Unicode.GetBytes(strExpected), result.Payload);
        }

        [Fact]
        public void Rtf_SectionsGoInAsParagraphsAndTheRtfStaysValid()
        {
            // RTF with font and colour tables, cp1252-escaped accented letters in "Hello" and a
            // "From:" line marking the reply.
            string strRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fswiss Arial;}}{\\colortbl ;\\red255\\green0\\blue0;}"
                + "{\\*\\generator Riched20 10.0;}\\viewkind4\\uc1\\pard\\f0\\fs20 Hello \\'e9t\\'e9\\par\r\n"
                + "From: old\\par\r\nOld text\\par\r\n}\r\n";
            var layout = new CompositionLayoutRtf();
            // The top section ends in a backslash and holds braces, all of which must be escaped
            // in RTF. The replacer therefore matches the escaped form \{Name\}, and {x} must come
            // back as literal text.
            layout.Top = new CompositionSectionTop(true, "Top {Name} {x}\\", null, false, false);
            // Ł lies outside cp1252, and the CRLF must become two separate paragraphs.
            layout.Bottom = new CompositionSectionBottom(true, "Bottom \u0141\r\nline 2", null, false, false, true);
            var executor = new CMessageCompositionExecutorRtf(Encoding.ASCII.GetBytes(strRtf), layout, m_log);
            executor.PlaceholdersReplacer = s => s.Replace("\\{Name\\}", "Ann");
            executor.PositionFinder = s => s.IndexOf("From:");

            var result = executor.Proceed();

            Assert.Equal(EnumMailFormat.RichText, result.Format);
            Assert.StartsWith("{\\rtf1\\ansi", result.Text);
            // Counts only unescaped braces: \\, \{ and \} match as single tokens that add 0. Depth
            // must stay above zero until the final closing brace and end at exactly zero.
            int nDepth = 0;
            foreach (Match token in Regex.Matches(result.Text, @"\\[\\{}]|[{}]"))
            {
                nDepth += token.Value == "{" ? 1 : token.Value == "}" ? -1 : 0;
                Assert.True(nDepth > 0 || token.Index == result.Text.TrimEnd().Length - 1);
            }
            Assert.Equal(0, nDepth);

            // Converts the RTF to HTML with RtfPipe, breaks it at tags, decodes entities and keeps
            // the non-empty trimmed lines. The expected order puts the bottom section before
            // "From: old".
            string strText = Regex.Replace(RtfPipe.Rtf.ToHtml(result.Text), "<[^>]+>", "\n");
            string[] lines = strText.Split('\n').Select(x => System.Net.WebUtility.HtmlDecode(x).Trim()).Where(x => x.Length > 0).ToArray();
            Assert.Equal(new[] { "Top Ann {x}\\", "Hello \u00e9t\u00e9", "Bottom \u0141", "line 2", "From: old", "Old text" }, lines);
        }
    }
}
