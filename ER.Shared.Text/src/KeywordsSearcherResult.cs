namespace ER.Shared.Text
{
    /// <summary>
    /// One match of a keyword: the half-open range [StartIndex, EndIndex) of the searched text.
    /// </summary>
    public class KeywordsSearcherResult
    {
        private CKeyword m_keyword;
        private int m_iStartIndex;
        private int m_iLength;
        private string m_strMatchedValue;

        /// <summary>
        /// No checks: the values are kept as given.
        /// </summary>
        public KeywordsSearcherResult(CKeyword keyword, int iStartIndex, int iLength, string strMatchedValue)
        {
            m_keyword = keyword;
            m_iStartIndex = iStartIndex;
            m_iLength = iLength;
            m_strMatchedValue = strMatchedValue;
        }

        public CKeyword Keyword
        {
            get { return m_keyword; }
        }

        public int StartIndex
        {
            get { return m_iStartIndex; }
        }

        public int Length
        {
            get { return m_iLength; }
        }

        public int EndIndex
        {
            // One past the last character: start 4 and length 3 give 7.
            get { return m_iStartIndex + m_iLength; }
        }

        public string MatchedValue
        {
            get { return m_strMatchedValue; }
        }
    }
}
