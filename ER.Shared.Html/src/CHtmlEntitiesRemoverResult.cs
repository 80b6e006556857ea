using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace ER.Shared.Html
{
    /// <summary>
    /// HTML text with its character entities decoded, and the map from decoded positions back to
    /// the source, where one entity of several characters became one character.
    /// </summary>
    public class CHtmlEntitiesRemoverResult
    {
        private static readonly Regex s_entity = new Regex("&(#[0-9]{1,7}|#[xX][0-9a-fA-F]{1,6}|[A-Za-z][A-Za-z0-9]{1,31});");

        private string m_strPureText;
        /// <summary>
        /// Source index of each decoded character, plus the source length at the end.
        /// </summary>
        private int[] m_arSourceIndex;

        internal CHtmlEntitiesRemoverResult(string strSource)
        {
            StringBuilder sb = new StringBuilder(strSource.Length);
            List<int> listIndex = new List<int>(strSource.Length + 1);
            int iPos = 0;
            foreach (Match match in s_entity.Matches(strSource))
            {
                string strDecoded = WebUtility.HtmlDecode(match.Value);
                if (strDecoded == match.Value)
                {
                    continue; // unknown entity: stays as written
                }
                for (; iPos < match.Index; iPos++)
                {
                    sb.Append(strSource[iPos]);
                    listIndex.Add(iPos);
                }
                for (int i = 0; i < strDecoded.Length; i++)
                {
                    sb.Append(strDecoded[i]);
                    listIndex.Add(match.Index + i);
                }
                iPos = match.Index + match.Length;
            }
            for (; iPos < strSource.Length; iPos++)
            {
                sb.Append(strSource[iPos]);
                listIndex.Add(iPos);
            }
            listIndex.Add(strSource.Length);
            m_strPureText = sb.ToString();
            m_arSourceIndex = listIndex.ToArray();
        }

        public string PureText
        {
            get { return m_strPureText; }
        }

        /// <summary>
        /// How many more source characters than decoded ones the decoded range holds: "a&amp;amp;b"
        /// gives 4 for (1, 1) and 0 for (0, 1).
        /// </summary>
        public int CompressedCharsInRange(int iStartIndex, int iLength)
        {
            return m_arSourceIndex[iStartIndex + iLength] - m_arSourceIndex[iStartIndex] - iLength;
        }
    }
}
