/*
 * Cuts an HTML string into text and tag fragments in one left-to-right scan. A '<' counts as a tag
 * only when IsTagStart accepts it; FindTagEnd gives where that tag stops, and GetTagName gives its
 * lower-case name. The text between two tags becomes one text fragment, so "a<b>x</b>" gives "a",
 * "<b>", "x", "</b>". After the start tag of a raw text element, the scan accepts only that
 * element's end tag.
 */
using System;
using System.Collections.Generic;

namespace ER.Shared.Html
{
    /// <summary>
    /// Splits an HTML document into tag and text fragments without losing a character: the
    /// fragments' values joined in order give the document back.
    /// </summary>
    public class CHtmlStripper
    {
        /// <summary>
        /// Elements whose content is raw text: a '&lt;' inside them starts no tag.
        /// </summary>
        private static readonly string[] s_rawTextTags = new string[] { "script", "style", "textarea", "title" };

        /// <summary>
        /// Each Proceed replaces this list rather than clearing it, so a list taken from Result
        /// earlier keeps the older document.
        /// </summary>
        private List<IPositionedTextFragment> m_result = new List<IPositionedTextFragment>();

        public List<IPositionedTextFragment> Result
        {
            get { return m_result; }
        }

        public void Proceed(string strHtml)
        {
            m_result = new List<IPositionedTextFragment>();
            string strRawTextTag = null;
            int iTextStart = 0;
            int i = 0;
            while (i < strHtml.Length)
            {
                // A '<' that starts no tag, as in "a < b", stays in the current text.
                if (strHtml[i] != '<' || !IsTagStart(strHtml, i, strRawTextTag))
                {
                    i++;
                    continue;
                }
                // No empty text fragment is made between adjacent tags or before a tag at index 0.
                if (i > iTextStart)
                {
                    m_result.Add(new CHtmlFragmentText(strHtml.Substring(iTextStart, i - iTextStart)));
                }
                int iEnd = FindTagEnd(strHtml, i);
                string strTag = strHtml.Substring(i, iEnd - i);
                bool bClosing = strTag.StartsWith("</");
                string strName = GetTagName(strTag);
                m_result.Add(new CHtmlFragmentTag(strTag, strName, bClosing));

                if (strRawTextTag != null)
                {
                    strRawTextTag = null; // only the raw text element's end tag is a tag there
                }
                else if (!bClosing && !strTag.EndsWith("/>") && Array.IndexOf(s_rawTextTags, strName) >= 0)
                {
                    strRawTextTag = strName;
                }
                i = iEnd;
                iTextStart = i;
            }
            if (strHtml.Length > iTextStart)
            {
                m_result.Add(new CHtmlFragmentText(strHtml.Substring(iTextStart)));
            }
        }

        private static bool IsTagStart(string strHtml, int i, string strRawTextTag)
        {
            if (i + 1 >= strHtml.Length)
            {
                return false;
            }
            if (strRawTextTag != null)
            {
                // Inside raw text only "</" plus the element's name counts, in any case:
                // "</SCRIPT" ends a script.
                return string.Compare(strHtml, i, "</" + strRawTextTag, 0, strRawTextTag.Length + 2, StringComparison.OrdinalIgnoreCase) == 0;
            }
            char c = strHtml[i + 1];
            if (c == '/')
            {
                // "</" needs a letter after it; "<" needs a letter, '!' or '?'.
                return i + 2 < strHtml.Length && char.IsLetter(strHtml[i + 2]);
            }
            return char.IsLetter(c) || c == '!' || c == '?';
        }

        /// <summary>
        /// Index just past the tag starting at iStart: past "--&gt;" for a comment, else past the
        /// first '&gt;' outside a quoted attribute value; the end of the text when there is none.
        /// </summary>
        private static int FindTagEnd(string strHtml, int iStart)
        {
            if (string.CompareOrdinal(strHtml, iStart, "<!--", 0, 4) == 0)
            {
                int iCommentEnd = strHtml.IndexOf("-->", iStart + 4, StringComparison.Ordinal);
                return iCommentEnd < 0 ? strHtml.Length : iCommentEnd + 3;
            }
            // A quote opens an attribute value only right after '=', with white space between
            // ignored, so the apostrophe in "<p don't>" hides no '>'. In <a title="1>2">, the
            // quoted '>' is skipped.
            char cPrevious = ' ';
            for (int i = iStart + 1; i < strHtml.Length; i++)
            {
                char c = strHtml[i];
                if (c == '>')
                {
                    return i + 1;
                }
                if ((c == '"' || c == '\'') && cPrevious == '=')
                {
                    int iQuoteEnd = strHtml.IndexOf(c, i + 1);
                    if (iQuoteEnd < 0)
                    {
                        // An unclosed quote makes the rest of the document part of this tag.
                        return strHtml.Length;
                    }
                    i = iQuoteEnd;
                }
                if (!char.IsWhiteSpace(c))
                {
                    cPrevious = c;
                }
            }
            return strHtml.Length;
        }

        private static string GetTagName(string strTag)
        {
            if (strTag.StartsWith("<!--"))
            {
                return "!--";
            }
            // "<DIV class=x>" gives "div", "<!DOCTYPE html>" gives "!doctype", and "<o:p>" gives
            // "o:p".
            int iStart = strTag.StartsWith("</") ? 2 : 1;
            int iEnd = iStart;
            while (iEnd < strTag.Length && (char.IsLetterOrDigit(strTag[iEnd]) || strTag[iEnd] == '!' || strTag[iEnd] == '?' || strTag[iEnd] == ':' || strTag[iEnd] == '-'))
            {
                iEnd++;
            }
            return strTag.Substring(iStart, iEnd - iStart).ToLowerInvariant();
        }
    }
}
