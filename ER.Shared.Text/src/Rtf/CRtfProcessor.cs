using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ER.Shared.Text.Rtf
{
    /// <summary>
    /// Reads the text of an RTF document and edits the document through positions in that text;
    /// control words and groups around the edited text stay as they are.
    /// </summary>
    public class CRtfProcessor
    {
        /// <summary>
        /// Destinations whose content is not document text.
        /// </summary>
        private static readonly HashSet<string> s_hiddenDestinations = new HashSet<string>
        {
            "author", "buptim", "colortbl", "comment", "creatim", "datastore", "doccomm", "fonttbl", "footer", "footerf",
            "footerl", "footerr", "footnote", "generator", "header", "headerf", "headerl", "headerr", "info", "keywords",
            "latentstyles", "listoverridetable", "listtable", "object", "operator", "pict", "printim", "revtim", "rsidtbl",
            "stylesheet", "subject", "themedata", "title", "xmlnstbl"
        };
        private static readonly Encoding s_bytes = Encoding.GetEncoding(28591);

        /// <summary>
        /// Where one character of the text comes from: the span [Start, End) of the document; a line
        /// break's two characters share the span of its \par.
        /// </summary>
        private class CTextUnit
        {
            public int Start;
            public int End;
        }

        private class CGroupState
        {
            public bool Hidden;
            public int UnicodeSkip = 1;

            public CGroupState Clone()
            {
                return (CGroupState)MemberwiseClone();
            }
        }

        /// <summary>
        /// The document, one character per byte.
        /// </summary>
        private string m_strRtf;
        private Encoding m_encoding = Encoding.GetEncoding(1252);
        private List<CTextUnit> m_units = new List<CTextUnit>();
        private StringBuilder m_sbText = new StringBuilder();

        public CRtfProcessor(byte[] arRtf)
        {
            m_strRtf = s_bytes.GetString(arRtf);
            Parse();
        }

        /// <summary>
        /// The code page of the document's \ansicpg (1252 without it).
        /// </summary>
        public Encoding Encoding
        {
            get { return m_encoding; }
        }

        /// <summary>
        /// The document's text as read before any edit; paragraphs end with "\r\n".
        /// </summary>
        public string GetText()
        {
            return m_sbText.ToString();
        }

        public void RemoveText(int iStartIndex, int iLength)
        {
            List<CTextUnit> listSpans = GetSpans(iStartIndex, iLength);
            Apply(listSpans.Select(x => Tuple.Create(x.Start, x.End, string.Empty)));
        }

        /// <summary>
        /// Puts '*' in place of every character of the range but white space.
        /// </summary>
        public void ReplaceWithAsteriks(int iStartIndex, int iLength)
        {
            List<Tuple<int, int, string>> listEdits = new List<Tuple<int, int, string>>();
            for (int i = iStartIndex; i < iStartIndex + iLength && i < m_units.Count; i++)
            {
                if (!char.IsWhiteSpace(m_sbText[i]) && m_units[i].End > m_units[i].Start)
                {
                    listEdits.Add(Tuple.Create(m_units[i].Start, m_units[i].End, "*"));
                }
            }
            Apply(listEdits);
        }

        public void ReplaceWithText(int iStartIndex, int iLength, string strText)
        {
            List<CTextUnit> listSpans = GetSpans(iStartIndex, iLength);
            Apply(listSpans.Select((x, i) => Tuple.Create(x.Start, x.End, i == 0 ? Escape(strText) : string.Empty)));
        }

        /// <summary>
        /// The edited document, as bytes again.
        /// </summary>
        public Stream GetRtfStream()
        {
            return new MemoryStream(s_bytes.GetBytes(m_strRtf));
        }

        /// <summary>
        /// Index in the document of the text position iTextIndex (the document's length past the
        /// text's end).
        /// </summary>
        internal int GetRtfPosition(int iTextIndex)
        {
            CTextUnit unit = m_units.Skip(iTextIndex).FirstOrDefault(x => x.End > x.Start);
            return unit == null ? m_strRtf.Length : unit.Start;
        }

        private void Parse()
        {
            string s = m_strRtf;
            Stack<CGroupState> stackStates = new Stack<CGroupState>();
            CGroupState state = new CGroupState();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == '{')
                {
                    stackStates.Push(state);
                    state = state.Clone();
                    i++;
                }
                else if (c == '}')
                {
                    if (stackStates.Count > 0)
                    {
                        state = stackStates.Pop();
                    }
                    i++;
                }
                else if (c == '\r' || c == '\n')
                {
                    i++;
                }
                else if (c == '\\' && i + 1 < s.Length)
                {
                    i = ParseControl(i, state);
                }
                else
                {
                    AddText(state, c.ToString(), i, i + 1);
                    i++;
                }
            }
        }

        /// <summary>
        /// Reads the control word or symbol at iStart and returns the index past it.
        /// </summary>
        private int ParseControl(int iStart, CGroupState state)
        {
            string s = m_strRtf;
            char c = s[iStart + 1];
            if (!IsAsciiLetter(c))
            {
                switch (c)
                {
                    case '\'':
                        byte bCode = iStart + 3 < s.Length ? Convert.ToByte(s.Substring(iStart + 2, 2), 16) : (byte)'?';
                        AddText(state, m_encoding.GetString(new byte[] { bCode }), iStart, Math.Min(iStart + 4, s.Length));
                        return iStart + 4;
                    case '*':
                        state.Hidden = true;
                        break;
                    case '\\':
                    case '{':
                    case '}':
                        AddText(state, c.ToString(), iStart, iStart + 2);
                        break;
                    case '~':
                        AddText(state, "\u00A0", iStart, iStart + 2);
                        break;
                    case '_':
                        AddText(state, "-", iStart, iStart + 2);
                        break;
                    case '\r':
                    case '\n':
                        AddText(state, "\r\n", iStart, iStart + 2);
                        break;
                }
                return iStart + 2;
            }

            int i = iStart + 1;
            while (i < s.Length && IsAsciiLetter(s[i]))
            {
                i++;
            }
            string strWord = s.Substring(iStart + 1, i - iStart - 1);
            int iParamStart = i;
            if (i < s.Length && s[i] == '-')
            {
                i++;
            }
            while (i < s.Length && char.IsDigit(s[i]))
            {
                i++;
            }
            int iParam;
            bool bHasParam = int.TryParse(s.Substring(iParamStart, i - iParamStart), out iParam);
            if (i < s.Length && s[i] == ' ')
            {
                i++;
            }

            switch (strWord)
            {
                case "ansicpg":
                    m_encoding = Encoding.GetEncoding(iParam);
                    break;
                case "uc":
                    state.UnicodeSkip = iParam;
                    break;
                case "u":
                    int iEnd = SkipFallback(i, state.UnicodeSkip);
                    AddText(state, ((char)(iParam < 0 ? iParam + 65536 : iParam)).ToString(), iStart, iEnd);
                    return iEnd;
                case "bin":
                    return i + (bHasParam ? iParam : 0);
                case "par":
                case "line":
                case "row":
                    AddText(state, "\r\n", iStart, i);
                    break;
                case "tab":
                case "cell":
                    AddText(state, "\t", iStart, i);
                    break;
                case "emdash":
                    AddText(state, "\u2014", iStart, i);
                    break;
                case "endash":
                    AddText(state, "\u2013", iStart, i);
                    break;
                case "bullet":
                    AddText(state, "\u2022", iStart, i);
                    break;
                case "lquote":
                    AddText(state, "\u2018", iStart, i);
                    break;
                case "rquote":
                    AddText(state, "\u2019", iStart, i);
                    break;
                case "ldblquote":
                    AddText(state, "\u201C", iStart, i);
                    break;
                case "rdblquote":
                    AddText(state, "\u201D", iStart, i);
                    break;
                default:
                    if (s_hiddenDestinations.Contains(strWord))
                    {
                        state.Hidden = true;
                    }
                    break;
            }
            return i;
        }

        /// <summary>
        /// Index past the iCount characters (a plain character or a \'xx each) that stand in for
        /// a \u character in readers without Unicode.
        /// </summary>
        private int SkipFallback(int i, int iCount)
        {
            string s = m_strRtf;
            for (int iSkipped = 0; iSkipped < iCount && i < s.Length && s[i] != '{' && s[i] != '}'; iSkipped++)
            {
                if (s[i] == '\\')
                {
                    if (i + 1 < s.Length && s[i + 1] == '\'')
                    {
                        i += 4;
                        continue;
                    }
                    break;
                }
                i++;
            }
            return Math.Min(i, s.Length);
        }

        private void AddText(CGroupState state, string strText, int iStart, int iEnd)
        {
            if (state.Hidden)
            {
                return;
            }
            foreach (char c in strText)
            {
                m_sbText.Append(c);
                m_units.Add(new CTextUnit { Start = iStart, End = iEnd });
            }
        }

        /// <summary>
        /// The distinct document spans of the live text units in the range, in document order.
        /// </summary>
        private List<CTextUnit> GetSpans(int iStartIndex, int iLength)
        {
            List<CTextUnit> listSpans = new List<CTextUnit>();
            foreach (CTextUnit unit in m_units.Skip(iStartIndex).Take(iLength).Where(x => x.End > x.Start).OrderBy(x => x.Start))
            {
                CTextUnit last = listSpans.LastOrDefault();
                if (last != null && unit.Start < last.End)
                {
                    last.End = Math.Max(last.End, unit.End);
                }
                else
                {
                    listSpans.Add(new CTextUnit { Start = unit.Start, End = unit.End });
                }
            }
            return listSpans;
        }

        /// <summary>
        /// Replaces the spans (start, end, new RTF), last first, keeping every text unit on its
        /// characters.
        /// </summary>
        private void Apply(IEnumerable<Tuple<int, int, string>> edits)
        {
            foreach (Tuple<int, int, string> edit in edits.OrderByDescending(x => x.Item1).ToList())
            {
                int iStart = edit.Item1;
                int iEnd = edit.Item2;
                string strNew = edit.Item3;
                // A control word right before the span would swallow letters or digits that
                // follow: a space ends it and is no text.
                if (EndsControlWord(iStart))
                {
                    strNew = " " + strNew;
                }
                m_strRtf = m_strRtf.Remove(iStart, iEnd - iStart).Insert(iStart, strNew);
                int iDelta = strNew.Length - (iEnd - iStart);
                foreach (CTextUnit unit in m_units)
                {
                    unit.Start = MapAfterEdit(unit.Start, iStart, iEnd, iDelta);
                    unit.End = MapAfterEdit(unit.End, iStart, iEnd, iDelta);
                }
            }
        }

        private static int MapAfterEdit(int iIndex, int iStart, int iEnd, int iDelta)
        {
            if (iIndex <= iStart)
            {
                return iIndex;
            }
            return iIndex >= iEnd ? iIndex + iDelta : iStart;
        }

        /// <summary>
        /// True when a control word without its ending space stops right before iIndex.
        /// </summary>
        private bool EndsControlWord(int iIndex)
        {
            int i = iIndex - 1;
            while (i >= 0 && char.IsDigit(m_strRtf[i]))
            {
                i--;
            }
            if (i >= 0 && m_strRtf[i] == '-')
            {
                i--;
            }
            int iLetters = 0;
            while (i >= 0 && IsAsciiLetter(m_strRtf[i]))
            {
                i--;
                iLetters++;
            }
            if (iLetters == 0 || i < 0 || m_strRtf[i] != '\\')
            {
                return false;
            }
            int iBackslashes = 0;
            while (i >= 0 && m_strRtf[i] == '\\')
            {
                i--;
                iBackslashes++;
            }
            return iBackslashes % 2 == 1;
        }

        private static bool IsAsciiLetter(char c)
        {
            return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z');
        }

        /// <summary>
        /// Plain text as RTF: '\', '{' and '}' escaped, characters above ASCII as \u with '?' for
        /// readers without Unicode.
        /// </summary>
        private static string Escape(string strText)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in strText)
            {
                if (c == '\\' || c == '{' || c == '}')
                {
                    sb.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    sb.Append("\\u").Append((short)c).Append('?');
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
    }
}
