/*
 * Composes a plain-text body: the bottom section goes at the position FindAfterReplyPosition
 * reports, or at the end, and the top section is then prefixed. The bottom goes in first because
 * its position is measured in the unchanged body, and prepending the top would shift it.
 */
using System.Text;
using Common;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.MessageComposition.Processor
{
    /// <summary>
    /// Puts a plain-text layout's top and bottom sections around a plain-text body, each on lines
    /// of its own.
    /// </summary>
    public class CMessageCompositionExecutorPureText : CMessageCompositionExecutorBase
    {
        public CMessageCompositionExecutorPureText(string strBody, CompositionLayoutPureText layout, IAgentLogFile log)
            : base(log)
        {
            m_strBody = strBody ?? string.Empty;
            m_layout = layout;
        }

        public override CMessageCompositionExecutorResultBody Proceed()
        {
            string strText = m_strBody;

            string strBottom = Render(m_layout.Bottom);
            if (strBottom != null)
            {
                int nPosition = FindAfterReplyPosition(m_layout.Bottom, strText);
                // A negative position means the bottom is appended. For body "Hi" and bottom "B"
                // the result is "Hi\r\nB"; a body already ending in "\n" gets no extra break.
                if (nPosition < 0)
                {
                    strText = strText + LineBreakBefore(strText, strText.Length) + strBottom;
                }
                else
                {
                    // The trailing CRLF keeps the text after the insertion point on a line of its
                    // own.
                    strText = strText.Insert(nPosition, LineBreakBefore(strText, nPosition) + strBottom + NewLine);
                }
            }

            string strTop = Render(m_layout.Top);
            if (strTop != null)
            {
                strText = strTop + NewLine + strText;
            }

            return new CMessageCompositionExecutorResultBody(strText, Encoding.Unicode, EnumMailFormat.PlainText);
        }

        /// <summary>
        /// A line break when the text at the position does not start a line.
        /// </summary>
        private static string LineBreakBefore(string strText, int nPosition)
        {
            // Position 0 counts as a line start, which also covers an empty body and avoids
            // reading index -1.
            return nPosition == 0 || strText[nPosition - 1] == '\n' ? string.Empty : NewLine;
        }

        private const string NewLine = "\r\n";

        private readonly string m_strBody;
        private readonly CompositionLayoutPureText m_layout;
    }
}
