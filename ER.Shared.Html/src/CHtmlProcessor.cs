using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ER.Shared.Html
{
    /// <summary>
    /// Gives the readable text of an HTML document and edits the document through positions in
    /// that text, leaving the markup around the edited text in place.
    /// </summary>
    public class CHtmlProcessor
    {
        private static readonly string[] s_hiddenTags = new string[] { "head", "script", "style", "title" };
        private static readonly string[] s_blockTags = new string[] { "address", "blockquote", "center", "dd", "div", "dl", "dt", "form", "h1", "h2", "h3", "h4", "h5", "h6", "hr", "li", "ol", "p", "pre", "table", "tr", "ul" };
        private static readonly string[] s_cellTags = new string[] { "td", "th" };
        private static readonly string[] s_voidTags = new string[] { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "wbr" };

        /// <summary>
        /// Where one character of the text comes from: a span of a text fragment's value, or no
        /// fragment (-1) for a line break or space the markup stands for.
        /// </summary>
        private class CTextUnit
        {
            public int Fragment;
            public int Start;
            public int End;
        }

        private List<IPositionedTextFragment> m_fragments = new List<IPositionedTextFragment>();
        private List<CTextUnit> m_units = new List<CTextUnit>();
        private string m_strText = string.Empty;

        /// <summary>
        /// Loads a document; with bDecodeEntities the text shows "&amp;amp;" as "&amp;", else as written.
        /// </summary>
        public void PutHtml(string strHtml, bool bDecodeEntities)
        {
            CHtmlStripper stripper = new CHtmlStripper();
            stripper.Proceed(strHtml);
            m_fragments = stripper.Result;
            m_units = new List<CTextUnit>();
            StringBuilder sbText = new StringBuilder();
            int iHiddenDepth = 0;

            for (int iFragment = 0; iFragment < m_fragments.Count; iFragment++)
            {
                CHtmlFragmentTag tag = m_fragments[iFragment] as CHtmlFragmentTag;
                if (tag != null)
                {
                    if (s_hiddenTags.Contains(tag.TagName) && !tag.IsSelfClosing)
                    {
                        iHiddenDepth = Math.Max(0, iHiddenDepth + (tag.IsClosing ? -1 : 1));
                    }
                    else if (tag.TagName == "br")
                    {
                        AppendMarkupChars(sbText, "\r\n");
                    }
                    else if (s_blockTags.Contains(tag.TagName))
                    {
                        if (sbText.Length > 0 && sbText[sbText.Length - 1] != '\n')
                        {
                            AppendMarkupChars(sbText, "\r\n");
                        }
                    }
                    else if (s_cellTags.Contains(tag.TagName) && !tag.IsClosing)
                    {
                        if (sbText.Length > 0 && !char.IsWhiteSpace(sbText[sbText.Length - 1]))
                        {
                            AppendMarkupChars(sbText, " ");
                        }
                    }
                    continue;
                }

                CHtmlFragmentText text = (CHtmlFragmentText)m_fragments[iFragment];
                if (iHiddenDepth > 0)
                {
                    continue;
                }
                CHtmlEntitiesRemoverResult pure = null;
                string strText = text.Value;
                if (bDecodeEntities)
                {
                    text.GeneratePureTextRepresentation();
                    pure = text.PureText;
                    strText = pure.PureText;
                }
                for (int i = 0; i < strText.Length; i++)
                {
                    int iStart = pure == null ? i : i + pure.CompressedCharsInRange(0, i);
                    int iEnd = pure == null ? i + 1 : i + 1 + pure.CompressedCharsInRange(0, i + 1);
                    char c = strText[i];
                    if (c == ' ' || c == '\t' || c == '\r' || c == '\n' || c == '\f')
                    {
                        // A run of white space reads as one space, and none at a line's start.
                        if (sbText.Length == 0 || char.IsWhiteSpace(sbText[sbText.Length - 1]))
                        {
                            CTextUnit last = m_units.LastOrDefault();
                            if (last != null && last.Fragment == iFragment && last.End == iStart)
                            {
                                last.End = iEnd;
                            }
                            continue;
                        }
                        c = ' ';
                    }
                    sbText.Append(c);
                    m_units.Add(new CTextUnit { Fragment = iFragment, Start = iStart, End = iEnd });
                }
            }
            m_strText = sbText.ToString();
        }

        public string GetText()
        {
            return m_strText;
        }

        public string GetHtml()
        {
            StringBuilder sb = new StringBuilder();
            foreach (IPositionedTextFragment fragment in m_fragments)
            {
                sb.Append(fragment.Value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Removes a range of GetText's text (positions as GetText gave them before any removal).
        /// With bKeepMarkup only the text goes and every tag inside the range stays; without it the
        /// whole source from the range's first to its last character goes, tags included.
        /// </summary>
        public void RemoveText(int iStartIndex, int iLength, bool bKeepMarkup)
        {
            List<CTextUnit> listUnits = m_units.Skip(iStartIndex).Take(iLength).Where(x => x.Fragment >= 0 && x.End > x.Start).ToList();
            if (listUnits.Count == 0)
            {
                return;
            }
            // Cuts per fragment: (fragment, start, end) of the source to remove.
            List<Tuple<int, int, int>> listCuts = new List<Tuple<int, int, int>>();
            if (bKeepMarkup)
            {
                foreach (var group in listUnits.GroupBy(x => x.Fragment))
                {
                    listCuts.Add(Tuple.Create(group.Key, group.Min(x => x.Start), group.Max(x => x.End)));
                }
            }
            else
            {
                CTextUnit first = listUnits.First();
                CTextUnit last = listUnits.Last();
                for (int iFragment = first.Fragment; iFragment <= last.Fragment; iFragment++)
                {
                    int iStart = iFragment == first.Fragment ? first.Start : 0;
                    int iEnd = iFragment == last.Fragment ? last.End : m_fragments[iFragment].Value.Length;
                    listCuts.Add(Tuple.Create(iFragment, iStart, iEnd));
                }
            }
            foreach (Tuple<int, int, int> cut in listCuts)
            {
                Cut(cut.Item1, cut.Item2, cut.Item3);
            }
        }

        /// <summary>
        /// Source position of the text position iTextIndex, moved back over the start tags that
        /// open right before it, so that content put there comes before the element holding it.
        /// </summary>
        internal int GetHtmlPosition(int iTextIndex)
        {
            CTextUnit unit = m_units.Skip(iTextIndex).FirstOrDefault(x => x.Fragment >= 0);
            if (unit == null)
            {
                return GetHtml().Length;
            }
            int iFragment = unit.Fragment;
            int iOffset = unit.Start;
            if (string.IsNullOrWhiteSpace(m_fragments[iFragment].Value.Substring(0, iOffset)))
            {
                iOffset = 0;
                while (iFragment > 0 && IsOpeningOrBlank(m_fragments[iFragment - 1]))
                {
                    iFragment--;
                }
                while (iFragment < unit.Fragment && m_fragments[iFragment] is CHtmlFragmentText)
                {
                    iFragment++; // white space before the first tag stays before the position
                }
            }
            return m_fragments.Take(iFragment).Sum(x => x.Value.Length) + iOffset;
        }

        private static bool IsOpeningOrBlank(IPositionedTextFragment fragment)
        {
            CHtmlFragmentTag tag = fragment as CHtmlFragmentTag;
            if (tag == null)
            {
                return string.IsNullOrWhiteSpace(fragment.Value);
            }
            return !tag.IsClosing && !tag.IsSelfClosing && !tag.TagName.StartsWith("!") && !s_voidTags.Contains(tag.TagName);
        }

        private void AppendMarkupChars(StringBuilder sbText, string strChars)
        {
            sbText.Append(strChars);
            foreach (char c in strChars)
            {
                m_units.Add(new CTextUnit { Fragment = -1 });
            }
        }

        private void Cut(int iFragment, int iStart, int iEnd)
        {
            IPositionedTextFragment fragment = m_fragments[iFragment];
            string strValue = fragment.Value.Remove(iStart, iEnd - iStart);
            if (fragment is CHtmlFragmentText)
            {
                ((CHtmlFragmentText)fragment).Value = strValue;
            }
            else
            {
                ((CHtmlFragmentTag)fragment).Value = strValue;
            }
            // Keeps the units of this fragment pointing at the same characters after the cut.
            foreach (CTextUnit unit in m_units.Where(x => x.Fragment == iFragment))
            {
                unit.Start = MapAfterCut(unit.Start, iStart, iEnd);
                unit.End = MapAfterCut(unit.End, iStart, iEnd);
            }
        }

        private static int MapAfterCut(int iIndex, int iStart, int iEnd)
        {
            if (iIndex <= iStart)
            {
                return iIndex;
            }
            return iIndex >= iEnd ? iIndex - (iEnd - iStart) : iStart;
        }
    }
}
