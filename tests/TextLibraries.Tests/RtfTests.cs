/*
 * Checks RTF parsing, text extraction, in-place edits and writing the RTF back. Load parses bytes,
 * and Reread serializes the processor and parses the result with a fresh processor, so edits are
 * checked as they survive a round trip.
 */
using System.IO;
using System.Text;
using ER.Shared.Text.Rtf;
using Xunit;

namespace TextLibraries.Tests
{
    public class RtfTests
    {
        const string Rtf = @"{\rtf1\ansi\ansicpg1252\deff0{\fonttbl{\f0 Arial;}}{\*\generator Test;}\f0 Hello {\b secret} caf\'e9\par Card 4111\u8364?\par}";

        static CRtfProcessor Load(string rtf)
        {
            return new CRtfProcessor(Encoding.GetEncoding(28591).GetBytes(rtf));
        }

        static string Reread(CRtfProcessor processor)
        {
            // The cast assumes GetRtfStream returns a MemoryStream so ToArray can be used; any
            // other stream type would throw here.
            using (var stream = (MemoryStream)processor.GetRtfStream())
            {
                return new CRtfProcessor(stream.ToArray()).GetText();
            }
        }

        [Fact]
        public void TextLeavesOutTablesAndDecodesEscapes()
        {
            CRtfProcessor processor = Load(Rtf);

            Assert.Equal("Hello secret café\r\nCard 4111€\r\n", processor.GetText());
            // The encoding comes from the \ansicpg1252 control word.
            Assert.Equal(1252, processor.Encoding.CodePage);
        }

        [Fact]
        public void EditsChangeOnlyTheTextRuns()
        {
            CRtfProcessor processor = Load(Rtf);
            string text = processor.GetText();

            // All offsets come from the unedited text and are applied in decreasing order. "4111€"
            // (5 chars) becomes "[card]", "café" becomes "****", and removing "secret" leaves
            // "Hello  ****".
            processor.ReplaceWithText(text.IndexOf("4111€"), 5, "[card]");
            processor.ReplaceWithAsteriks(text.IndexOf("café"), 4);
            processor.RemoveText(text.IndexOf("secret"), 6);

            Assert.Equal("Hello  ****\r\nCard [card]\r\n", Reread(processor));
        }

        [Fact]
        public void RemovalAfterAControlWordDoesNotMergeIntoIt()
        {
            // \b1 takes the parameter 1, so "-5" is text and the extracted text is "-5x".
            CRtfProcessor processor = Load(@"{\rtf1\ansi\b1-5\b0 x}");

            // Removing "-" must not leave "5" written directly after \b1, where it would become
            // \b15 and drop out of the text.
            processor.RemoveText(0, 1);

            Assert.Equal("5x", Reread(processor));
        }
    }
}
