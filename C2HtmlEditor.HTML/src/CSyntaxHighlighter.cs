/*
 * Colours HTML source inside a TextControl. Inside a CWindowUpdateLocker scope on the editor
 * handle, it selects all text and resets it to black. It then runs three regex passes, for tag
 * openings and closings, quoted strings and attribute names. Each pass moves the selection over
 * every match and sets its colour. Finally it restores the caller's selection start and length.
 * Where matches overlap, the later pass wins, so the order of the three calls decides the final
 * colours.
 */
using System.Drawing;
using System.Text.RegularExpressions;
using C2Common;
using TXTextControl;

namespace C2HtmlEditor.HTML
{
    internal class CSyntaxHighlighter
    {
        public CSyntaxHighlighter()
        {
        }

        public void Proceed(TextControl wndEditor)
        {
            // With no selection object there is nothing to recolour, and the saved start and
            // length could not be read.
            if (wndEditor.Selection == null)
                return;

            using (new CWindowUpdateLocker(wndEditor.Handle))
            {
                // Length and start are saved before the whole-text selection overwrites them, and
                // they are restored at the end of the block.
                var selectionLength = wndEditor.Selection.Length;
                var start = wndEditor.Selection.Start;

                wndEditor.Selection.Start = 0;
                wndEditor.Selection.Length = wndEditor.Text.Length;

                wndEditor.Selection.ForeColor = Color.Black;

                HighlightHtmlTags(wndEditor);
                HighlightStrings(wndEditor);
                HighlightHtmlProperty(wndEditor);

                wndEditor.Selection.Start = start;
                wndEditor.Selection.Length = selectionLength;
            }
        }

        /// <summary>
        /// Newlines are stripped before matching, so match indexes are offsets into the text
        /// without "\n" characters. They are used directly as selection positions.
        /// </summary>
        private void Highlight(TextControl wndEditor, string exp, Color color)
        {
            var text = wndEditor.Text.Replace("\n", "");

            var regex = new Regex(exp, RegexOptions.IgnoreCase);
            var matches = regex.Matches(text);

            foreach (Match match in matches)
            {
                wndEditor.Selection.Start = match.Index;
                wndEditor.Selection.Length = match.Length;

                wndEditor.Selection.ForeColor = color;
            }
        }

        void HighlightStrings(TextControl wndEditor)
        {
            Highlight(wndEditor, "\"[^\"]*?\"", Color.Blue);
        }

        void HighlightHtmlTags(TextControl wndEditor)
        {
            // Matches "<" plus the tag name up to, but not including, the first whitespace or ">",
            // or a lone ">". In <a href="x"> this colours "<a" and the final ">".
            Highlight(wndEditor, @"(<[^>]*?(?=[\s>]))|(>)", Color.Maroon);
        }

        void HighlightHtmlProperty(TextControl wndEditor)
        {
            // The lookbehind needs whitespace before the word, and the lookahead needs "=" right
            // after it. In <a href="x"> only "href" matches, and "=" itself stays uncoloured.
            Highlight(wndEditor, @"(?<=\s+)\w+?(?==)", Color.Red);
        }
    }
}
