/*
 * Runs the shared HTML library on one fixed document. It checks the processor's text extraction
 * and in-place text removal. It checks the stripper's fragments and their mapping from decoded
 * text back to source characters. It also checks the entity-encoding and body-extraction helpers.
 */
using System.Linq;
using System.Text;
using ER.Shared.Html;
using Xunit;

namespace TextLibraries.Tests
{
    public class HtmlTests
    {
        /// <summary>
        /// Has a head with title and style, a b tag inside running text, and both &amp;nbsp; and
        /// &amp;amp;, covering skipped content, tags inside text and entity decoding.
        /// </summary>
        const string Html = "<html><head><title>T</title><style>p{color:red}</style></head><body><p class=\"x\">Hello <b>secret</b>&nbsp;world</p><p>a&amp;b</p></body></html>";

        [Fact]
        public void ProcessorTextSkipsHeadAndDecodesEntities()
        {
            var processor = new CHtmlProcessor();
            processor.PutHtml(Html, true);

            // Head text is absent, &nbsp; becomes U+00A0 rather than a plain space, and each
            // paragraph ends with CRLF.
            Assert.Equal("Hello secret\u00a0world\r\na&b\r\n", processor.GetText());
        }

        [Fact]
        public void RemovingTextKeepsTheMarkupAroundIt()
        {
            var processor = new CHtmlProcessor();
            processor.PutHtml(Html, true);
            string text = processor.GetText();

            // Last first, as the engine does; "lo secret" crosses the <b> tag.
            processor.RemoveText(text.IndexOf("a&b"), 3, true);
            // Both offsets come from text read before any removal. "lo secret" is 9 characters: 2
            // before the b tag and 7 inside it.
            processor.RemoveText(text.IndexOf("lo secret"), 9, true);

            // "Hel" and an empty b element remain, the second paragraph becomes an empty p, and
            // everything else is byte-identical.
            Assert.Equal(Html.Replace("Hello <b>secret</b>", "Hel<b></b>").Replace("<p>a&amp;b</p>", "<p></p>"), processor.GetHtml());
        }

        [Fact]
        public void StripperFragmentsRebuildTheDocumentAndMapDecodedRangesToTheSource()
        {
            var stripper = new CHtmlStripper();
            stripper.Proceed(Html);
            var fragments = stripper.Result;

            // Joining the values gives back the input exactly, so the fragments cover every source
            // character with no gap or overlap.
            Assert.Equal(Html, string.Concat(fragments.Select(x => x.Value)));
            // Title and style each appear twice, once for the opening tag and once for the closing
            // tag.
            Assert.Equal(new[] { "title", "title", "style", "style" }, fragments.OfType<CHtmlFragmentTag>().Select(x => x.TagName).Where(x => x == "title" || x == "style"));
            CHtmlFragmentText text = fragments.OfType<CHtmlFragmentText>().Single(x => x.Value == "a&amp;b");
            text.GeneratePureTextRepresentation();
            Assert.Equal("a&b", text.PureText.PureText);
            // Decoded index 1 is '&', which came from the five characters "&amp;", so 4 characters
            // were compressed into it. Index 0, 'a', maps one to one, giving 0.
            Assert.Equal(4, text.PureText.CompressedCharsInRange(1, 1));
            Assert.Equal(0, text.PureText.CompressedCharsInRange(0, 1));
        }

        [Fact]
        public void HelpersEncodeEntitiesAndExtractTheBody()
        {
            // With false, markup and quotes stay and non-ASCII characters become decimal
            // references. The emoji is two UTF-16 units but yields one reference, for its code
            // point.
            Assert.Equal("<p a=\"1\">caf&#233; &#8364; &#128512;</p>", CHtmlHelpers.EncodeHtmlEntities("<p a=\"1\">café € \U0001F600</p>", false));
            // With true, named entities are used where one exists.
            Assert.Equal("caf&eacute; &euro;", CHtmlHelpers.EncodeHtmlEntities("café €", true));
            Assert.Equal("<p>Hi</p>", CHtmlHelpers.ExtractHtmlBody("<html><head><title>x</title></head><body><p>Hi</p></body></html>"));
        }
    }
}
