using System.Collections.Generic;
using System.Text;
using C2Common.LogFile;
using Common;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.MessageComposition.Processor
{
    /// <summary>
    /// Puts an RTF layout's top and bottom sections into an RTF body as paragraphs of escaped text,
    /// whose placeholders the replacer fills with RTF:
    /// the top before the document's first text, the bottom before its closing brace or, after the
    /// reply message, at the reply separator. Each insertion is a group of its own, so the body's
    /// formatting state is kept.
    /// </summary>
    public class CMessageCompositionExecutorRtf : CMessageCompositionExecutorBase
    {
        public CMessageCompositionExecutorRtf(byte[] payload, CompositionLayoutRtf layout, IAgentLogFile log)
            : base(log)
        {
            m_payload = payload;
            m_layout = layout;
        }

        /// <summary>
        /// The body is read and written byte for byte (Latin-1), as RTF keeps non-ASCII text in
        /// escapes; PositionFinder gets the RTF source.
        /// </summary>
        public override CMessageCompositionExecutorResultBody Proceed()
        {
            string strRtf = s_encodingBytes.GetString(m_payload);
            string strTop = Render(m_layout.Top, Escape);
            string strBottom = Render(m_layout.Bottom, Escape);
            int nTop = strTop == null ? -1 : FindFirstText(strRtf);
            int nBottom = -1;
            string strBottomRtf = null;
            if (strBottom != null)
            {
                nBottom = FindAfterReplyPosition(m_layout.Bottom, strRtf);
                strBottomRtf = nBottom < 0 ? @"{\uc1\par " + strBottom + "}" : @"{\uc1 " + strBottom + @"\par }";
                if (nBottom < 0)
                {
                    nBottom = strRtf.LastIndexOf('}');
                }
            }

            // The later insertion goes in first, so the earlier position stays valid; at the same
            // position the top goes before the bottom.
            if (strBottom != null && nBottom >= nTop)
            {
                strRtf = strRtf.Insert(nBottom, strBottomRtf);
            }
            if (strTop != null)
            {
                m_log.LogInfoMessage(string.Format("Message composition: RTF top section placed at {0}.", nTop), EnumC2LogFileLevel.Detailed);
                strRtf = strRtf.Insert(nTop, @"{\uc1 " + strTop + @"\par }");
            }
            if (strBottom != null && nBottom < nTop)
            {
                strRtf = strRtf.Insert(nBottom, strBottomRtf);
            }

            return new CMessageCompositionExecutorResultBody(strRtf, s_encodingBytes, EnumMailFormat.RichText);
        }

        /// <summary>
        /// Plain text as RTF text: the RTF specials escaped, line breaks as \par, tabs as \tab and
        /// every non-ASCII character as \u with '?' for readers without Unicode.
        /// </summary>
        private static string Escape(string strText)
        {
            var builder = new StringBuilder();
            for (int i = 0; i < strText.Length; i++)
            {
                char ch = strText[i];
                switch (ch)
                {
                case '\\':
                case '{':
                case '}':
                    builder.Append('\\').Append(ch);
                    break;
                case '\t':
                    builder.Append(@"\tab ");
                    break;
                case '\r':
                    if (i + 1 < strText.Length && strText[i + 1] == '\n')
                    {
                        i++;
                    }
                    builder.Append(@"\par ");
                    break;
                case '\n':
                    builder.Append(@"\par ");
                    break;
                default:
                    if (ch > 127)
                    {
                        builder.Append(@"\u").Append(unchecked((short)ch)).Append('?');
                    }
                    else
                    {
                        builder.Append(ch);
                    }
                    break;
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// The position of the document's first text character, outside the header's destination
        /// groups (font and colour tables, style sheet, info, pictures and every \* group); the final
        /// brace when there is no text.
        /// </summary>
        private static int FindFirstText(string strRtf)
        {
            int nDepth = 0;
            int i = 0;
            while (i < strRtf.Length)
            {
                char ch = strRtf[i];
                if (ch == '{')
                {
                    if (IsDestination(strRtf, i + 1))
                    {
                        i = SkipGroup(strRtf, i);
                        continue;
                    }
                    nDepth++;
                    i++;
                }
                else if (ch == '}')
                {
                    nDepth--;
                    i++;
                }
                else if (ch == '\\')
                {
                    int nEnd = SkipControl(strRtf, i);
                    char chNext = i + 1 < strRtf.Length ? strRtf[i + 1] : ' ';
                    bool bText = chNext == '\'' || chNext == '\\' || chNext == '{' || chNext == '}' || chNext == '~'
                        || ControlWord(strRtf, i) == "u";
                    if (bText && nDepth > 0)
                    {
                        return i;
                    }
                    i = nEnd;
                }
                else if (ch == '\r' || ch == '\n' || nDepth == 0)
                {
                    i++;
                }
                else
                {
                    return i;
                }
            }
            return strRtf.LastIndexOf('}');
        }

        private static bool IsDestination(string strRtf, int nPosition)
        {
            if (nPosition + 1 >= strRtf.Length || strRtf[nPosition] != '\\')
            {
                return false;
            }
            return strRtf[nPosition + 1] == '*' || s_destinations.Contains(ControlWord(strRtf, nPosition));
        }

        /// <summary>
        /// The letters of the control word at the position (a backslash), empty for a control symbol.
        /// </summary>
        private static string ControlWord(string strRtf, int nPosition)
        {
            int nEnd = nPosition + 1;
            while (nEnd < strRtf.Length && char.IsLetter(strRtf[nEnd]) && strRtf[nEnd] < 128)
            {
                nEnd++;
            }
            return strRtf.Substring(nPosition + 1, nEnd - nPosition - 1);
        }

        /// <summary>
        /// The position after the control word or symbol at the position: its letters, numeric
        /// parameter and one delimiting space; a \bin's data and a \' escape's two hex digits.
        /// </summary>
        private static int SkipControl(string strRtf, int nPosition)
        {
            string strWord = ControlWord(strRtf, nPosition);
            int i = nPosition + 1;
            if (strWord.Length == 0)
            {
                return i < strRtf.Length && strRtf[i] == '\'' ? i + 3 : i + 1;
            }
            i += strWord.Length;
            int nParamStart = i;
            if (i < strRtf.Length && strRtf[i] == '-')
            {
                i++;
            }
            while (i < strRtf.Length && char.IsDigit(strRtf[i]))
            {
                i++;
            }
            int nParam;
            if (strWord == "bin" && int.TryParse(strRtf.Substring(nParamStart, i - nParamStart), out nParam))
            {
                return i + 1 + nParam;
            }
            return i < strRtf.Length && strRtf[i] == ' ' ? i + 1 : i;
        }

        /// <summary>
        /// The position after the group that opens at the position.
        /// </summary>
        private static int SkipGroup(string strRtf, int nPosition)
        {
            int nDepth = 0;
            int i = nPosition;
            while (i < strRtf.Length)
            {
                char ch = strRtf[i];
                if (ch == '\\')
                {
                    i = SkipControl(strRtf, i);
                    continue;
                }
                if (ch == '{')
                {
                    nDepth++;
                }
                else if (ch == '}' && --nDepth == 0)
                {
                    return i + 1;
                }
                i++;
            }
            return i;
        }

        private static readonly Encoding s_encodingBytes = Encoding.GetEncoding(28591);

        private static readonly HashSet<string> s_destinations = new HashSet<string>
        {
            "fonttbl", "colortbl", "stylesheet", "info", "pict", "object", "header", "headerl", "headerr",
            "headerf", "footer", "footerl", "footerr", "footerf", "listtable", "listoverridetable",
            "filetbl", "revtbl", "rsidtbl", "generator", "xmlnstbl", "themedata", "colorschememapping",
            "latentstyles", "datastore", "fldinst"
        };

        private readonly byte[] m_payload;
        private readonly CompositionLayoutRtf m_layout;
    }
}
