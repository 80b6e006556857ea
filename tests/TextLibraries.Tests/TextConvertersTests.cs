/*
 * Runs the TextConverters HtmlToText and TextToHtml converters through a stream helper. The helper
 * encodes the input, passes source and target streams to the converter's Convert, and decodes the
 * target with the converter's output encoding.
 */
using System.IO;
using System.Text;
using Microsoft.Exchange.Data.TextConverters;
using Xunit;

namespace TextLibraries.Tests
{
    public class TextConvertersTests
    {
        static string Convert(string input, Encoding inputEncoding, System.Action<Stream, Stream> convert, Encoding outputEncoding)
        {
            using (var source = new MemoryStream(inputEncoding.GetBytes(input)))
            using (var target = new MemoryStream())
            {
                // The input bytes must be in the encoding the converter's InputEncoding names,
                // Unicode in both tests.
                convert(source, target);
                return outputEncoding.GetString(target.ToArray());
            }
        }

        [Fact]
        public void HtmlBecomesItsReadableText()
        {
            var converter = new HtmlToText { InputEncoding = Encoding.Unicode };

            string text = Convert("<html><head><style>p{}</style></head><body><p>Hello&nbsp;<b>World</b></p>\r\n<p>a &amp;   b<br>c</p></body></html>",
                                  Encoding.Unicode, converter.Convert, converter.OutputEncoding);

            // The style is dropped and &nbsp; stays U+00A0. Runs of spaces collapse, paragraph and
            // br breaks become CRLF, and there is no trailing break.
            Assert.Equal("Hello\u00a0World\r\na & b\r\nc", text);
        }

        [Fact]
        public void TextBecomesEncodedHtmlWithLineBreaks()
        {
            var converter = new TextToHtml { InputEncoding = Encoding.Unicode };

            string html = Convert("a < b\r\nc", Encoding.Unicode, converter.Convert, converter.OutputEncoding);

            // Contains is used because the output wraps this text in document markup. '<' is
            // encoded, and each CRLF becomes br followed by CRLF.
            Assert.Contains("a &lt; b<br>\r\nc</div></body></html>", html);
        }
    }
}
