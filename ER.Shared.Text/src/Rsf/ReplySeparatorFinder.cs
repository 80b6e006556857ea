using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using C2Common.LogFile;
using Common;
using ER.Shared.Html;
using ER.Shared.Text.Rtf;

namespace ER.Shared.Text.Rsf
{
    /// <summary>
    /// Finds where a reply's quoted earlier message starts, in a plain text, HTML or RTF body,
    /// as a position in that body as given.
    /// </summary>
    public class ReplySeparatorFinder
    {
        private List<Regex> m_separators;
        private IC2LogFile2 m_logFile;

        public ReplySeparatorFinder(ReplySeparatorFinderConfig config, IC2LogFile2 logFile)
        {
            m_separators = config.Separators.Select(x => new Regex(x, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant)).ToList();
            m_logFile = logFile;
        }

        /// <summary>
        /// The earliest separator: for HTML moved back before the start tags that open right
        /// before it, for RTF its index in the RTF source (one character per byte).
        /// </summary>
        public ReplySeparatorFinderResult Proceed(string strText, EnumMailFormat format)
        {
            int iPosition;
            switch (format)
            {
                case EnumMailFormat.HighlyFormatted:
                    CHtmlProcessor html = new CHtmlProcessor();
                    html.PutHtml(strText, true);
                    iPosition = FindInText(html.GetText());
                    if (iPosition >= 0)
                    {
                        iPosition = html.GetHtmlPosition(iPosition);
                    }
                    break;
                case EnumMailFormat.RichText:
                    CRtfProcessor rtf = new CRtfProcessor(Encoding.GetEncoding(28591).GetBytes(strText));
                    iPosition = FindInText(rtf.GetText());
                    if (iPosition >= 0)
                    {
                        iPosition = rtf.GetRtfPosition(iPosition);
                    }
                    break;
                default:
                    iPosition = FindInText(strText);
                    break;
            }
            m_logFile.LogInfoMessage(string.Format("RSF: reply separator in {0} body at {1}.", format, iPosition), EnumC2LogFileLevel.Detailed);
            return new ReplySeparatorFinderResult(iPosition);
        }

        private int FindInText(string strText)
        {
            int iFound = -1;
            foreach (Regex separator in m_separators)
            {
                Match match = separator.Match(strText);
                if (match.Success && (iFound < 0 || match.Index < iFound))
                {
                    iFound = match.Index;
                }
            }
            return iFound;
        }
    }
}
