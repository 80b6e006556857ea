using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Common;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.MessageComposition.Processor
{
    /// <summary>
    /// Lays an HTML body out in a table with the layout's top, left, right and bottom sections
    /// around the original message; the expand flags say which section takes each corner (and the
    /// sides of the message row), and a bottom section after the reply message goes into the body at
    /// the reply separator instead.
    /// </summary>
    public class CMessageCompositionExecutorHtml : CMessageCompositionExecutorBase
    {
        public CMessageCompositionExecutorHtml(string strBody, CompositionLayoutHtml layout, IAgentLogFile log)
            : base(log)
        {
            m_strBody = strBody ?? string.Empty;
            m_layout = layout;
        }

        public override CMessageCompositionExecutorResultBody Proceed()
        {
            string strHtml = m_strBody;
            string[] contents = new string[SectionsCount];
            contents[Top] = Render(m_layout.Top);
            contents[Left] = Render(m_layout.Left);
            contents[Right] = Render(m_layout.Right);
            contents[Bottom] = Render(m_layout.Bottom);

            if (contents[Bottom] != null)
            {
                int nPosition = FindAfterReplyPosition(m_layout.Bottom, strHtml);
                if (nPosition >= 0)
                {
                    strHtml = strHtml.Insert(nPosition, "<div>" + contents[Bottom] + "</div>");
                    contents[Bottom] = null;
                }
            }

            if (contents[Top] != null || contents[Left] != null || contents[Right] != null || contents[Bottom] != null)
            {
                strHtml = WrapBody(strHtml, contents);
            }
            return new CMessageCompositionExecutorResultBody(strHtml, Encoding.Unicode, EnumMailFormat.HighlyFormatted);
        }

        /// <summary>
        /// Puts the table in place of the body's content, which goes into the table's message cell.
        /// A fragment without a body element becomes a whole document.
        /// </summary>
        private string WrapBody(string strHtml, string[] contents)
        {
            Match open = s_regexBodyOpen.Match(strHtml);
            if (!open.Success)
            {
                contents[Message] = strHtml;
                return "<html><body>" + BuildTable(contents) + "</body></html>";
            }
            int nStart = open.Index + open.Length;
            Match close = s_regexBodyClose.Match(strHtml, nStart);
            int nEnd = close.Success ? close.Index : strHtml.Length;
            contents[Message] = strHtml.Substring(nStart, nEnd - nStart);
            return strHtml.Substring(0, nStart) + BuildTable(contents) + strHtml.Substring(nEnd);
        }

        /// <summary>
        /// A grid of up to three rows (top, message, bottom) and three columns (left, message,
        /// right), present as their sections are; each cell is owned by one section (or none), and
        /// a section's cells become one cell spanning them.
        /// </summary>
        private string BuildTable(string[] contents)
        {
            var rows = new List<int>();
            var columns = new List<int>();
            if (contents[Top] != null)
            {
                rows.Add(Top);
            }
            rows.Add(Message);
            if (contents[Bottom] != null)
            {
                rows.Add(Bottom);
            }
            if (contents[Left] != null)
            {
                columns.Add(Left);
            }
            columns.Add(Message);
            if (contents[Right] != null)
            {
                columns.Add(Right);
            }

            int[,] owners = new int[rows.Count, columns.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < columns.Count; c++)
                {
                    owners[r, c] = Owner(rows[r], columns[c]);
                }
            }
            for (int c = 0; c < columns.Count; c++)
            {
                if (columns[c] != Message)
                {
                    KeepFirstRun(owners, c, columns[c]);
                }
            }

            var builder = new StringBuilder("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\" width=\"100%\">");
            bool[,] done = new bool[rows.Count, columns.Count];
            for (int r = 0; r < rows.Count; r++)
            {
                builder.Append("<tr>");
                for (int c = 0; c < columns.Count; c++)
                {
                    if (done[r, c])
                    {
                        continue;
                    }
                    int nOwner = owners[r, c];
                    int nColSpan = 1;
                    while (nOwner != None && c + nColSpan < columns.Count && owners[r, c + nColSpan] == nOwner)
                    {
                        nColSpan++;
                    }
                    int nRowSpan = 1;
                    while (nOwner != None && r + nRowSpan < rows.Count && RowOwned(owners, r + nRowSpan, c, nColSpan, nOwner))
                    {
                        nRowSpan++;
                    }
                    for (int i = 0; i < nRowSpan; i++)
                    {
                        for (int j = 0; j < nColSpan; j++)
                        {
                            done[r + i, c + j] = true;
                        }
                    }

                    builder.Append("<td valign=\"top\"");
                    if (nColSpan > 1)
                    {
                        builder.Append(" colspan=\"").Append(nColSpan).Append('"');
                    }
                    if (nRowSpan > 1)
                    {
                        builder.Append(" rowspan=\"").Append(nRowSpan).Append('"');
                    }
                    builder.Append('>').Append(nOwner == None ? string.Empty : contents[nOwner]).Append("</td>");
                }
                builder.Append("</tr>");
            }
            builder.Append("</table>");
            return builder.ToString();
        }

        /// <summary>
        /// The section that owns a cell: the middle column belongs to the row's section (top,
        /// message, bottom), each side cell to its side section unless the row's section expands
        /// over it.
        /// </summary>
        private int Owner(int nRow, int nColumn)
        {
            if (nColumn == Message)
            {
                return nRow;
            }
            bool bLeft = nColumn == Left;
            bool bExpands;
            if (nRow == Top)
            {
                bExpands = bLeft ? m_layout.Top.ExpandLeft : m_layout.Top.ExpandRight;
            }
            else if (nRow == Bottom)
            {
                bExpands = bLeft ? m_layout.Bottom.ExpandLeft : m_layout.Bottom.ExpandRight;
            }
            else
            {
                bExpands = bLeft ? m_layout.OriginalMessage.ExpandLeft : m_layout.OriginalMessage.ExpandRight;
            }
            return bExpands ? nRow : nColumn;
        }

        /// <summary>
        /// A side section keeps only its first run of cells in its column (an expanded message row
        /// splits it); the cells of a later run stay empty.
        /// </summary>
        private static void KeepFirstRun(int[,] owners, int nColumn, int nSide)
        {
            bool bStarted = false;
            bool bEnded = false;
            for (int r = 0; r < owners.GetLength(0); r++)
            {
                bool bOwned = owners[r, nColumn] == nSide;
                if (bOwned && bEnded)
                {
                    owners[r, nColumn] = None;
                }
                bEnded |= bStarted && !bOwned;
                bStarted |= bOwned;
            }
        }

        private static bool RowOwned(int[,] owners, int nRow, int nColumn, int nColSpan, int nOwner)
        {
            for (int j = 0; j < nColSpan; j++)
            {
                if (owners[nRow, nColumn + j] != nOwner)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sections, also naming the grid's rows (Top, Message, Bottom) and columns (Left, Message,
        /// Right).
        /// </summary>
        private const int None = 0;
        private const int Top = 1;
        private const int Left = 2;
        private const int Message = 3;
        private const int Right = 4;
        private const int Bottom = 5;
        private const int SectionsCount = 6;

        private static readonly Regex s_regexBodyOpen = new Regex(@"<body\b[^>]*>", RegexOptions.IgnoreCase);
        private static readonly Regex s_regexBodyClose = new Regex(@"</body\s*>", RegexOptions.IgnoreCase);

        private readonly string m_strBody;
        private readonly CompositionLayoutHtml m_layout;
    }
}
