/*
 * Decides whether a caret offset in source text lies outside an HTML tag by comparing the last '<'
 * and '>' in the text up to the caret. Before the search, the offset is shifted by the number of
 * carriage returns before it.
 */
using System;

namespace C2HtmlEditor.HTML.SourceView
{
    public class CHtmlTagsHelper
    {
        public static bool IsOutsideHtmlTag(string text, int caretPosition)
        {
            
            // An offset outside 0..Length counts as inside a tag (false).
            if (caretPosition > text.Length || caretPosition < 0)
            {
                return false;
            }
            // Empty text holds no tag.
            if (text.Length == 0)
            {
                return true;
            }
            caretPosition++;
            if (caretPosition > text.Length)
        {
                caretPosition = text.Length;
            }
            string breakText = text.Substring(0, caretPosition);
            // Splitting on "\r" gives one more piece than there are carriage returns, so
            // breakCount - 2 is that count minus one. With no carriage returns, the offset moves
            // back by one, which undoes the increment above.
            int breakCount = breakText.Split(new []{ "\r" }, StringSplitOptions.None).Length;
            caretPosition = caretPosition + (breakCount - 2);
            if (caretPosition < 0)
            {
                caretPosition = 0;  
            }
            // A '\n' at the adjusted offset is stepped over.
            if (caretPosition < text.Length && text[caretPosition] == '\n')    
            {
                caretPosition++;
            }

            // This increment makes the search include the character at the offset. For example,
            // "<b>x" with caret 3 goes to 4, then 3, then 4. The last '>' (at 2) comes after the
            // '<' (at 0), so the result is true. Caret 1 ends with sub "<b", which is inside the
            // tag.
            caretPosition++;
            if (caretPosition > text.Length)
            {
                caretPosition = text.Length;
            }
            string sub = text.Substring(0, caretPosition);
            int startIndex = sub.LastIndexOf('<');
            int endIndex = sub.LastIndexOf('>');
            // Only an unclosed '<' counts as inside. With neither bracket present, both indexes
            // are -1 and the result is true.
            if (startIndex > endIndex)
            {
                //caretPosition locates inside a html tag.
                return false;
            }

            //caretPosition locates in the outside of html Tags.
            return true;
        }
    }
}
