using System.Text.RegularExpressions;
using ER.Shared.Text.Matching.Classic;

namespace ER.Shared.Text
{
    /// <summary>
    /// A phrase to look for in text, with the options of how it matches.
    /// </summary>
    public class CKeyword
    {
        private string m_strOriginalValue;
        private string m_strValue;
        private bool m_bIgnoreCase;
        private int m_iID;

        /// <param name="strValue">What is searched: a regular expression for KeywordsSearcherRegex,
        /// the phrase itself (with '*' wildcards when ParseWildcards is set) for KeywordsSearcherFa2.</param>
        public CKeyword(string strValue, bool bIgnoreCase, int iID)
        {
            m_strOriginalValue = strValue;
            m_strValue = strValue;
            m_bIgnoreCase = bIgnoreCase;
            m_iID = iID;
        }

        /// <summary>
        /// A whole-word, case-insensitive keyword for KeywordsSearcherRegex from a phrase where
        /// '*' stands for any run of word characters; OriginalValue stays the phrase as given.
        /// </summary>
        public static CKeyword CreateRegexWildcardKeyword(string strWildcardText, int iID)
        {
            CKeyword keyword = new CKeyword(CWildcardPattern.ToRegexPattern(strWildcardText, true), true, iID);
            keyword.m_strOriginalValue = strWildcardText;
            keyword.MatchWholeWord = true;
            return keyword;
        }

        public string OriginalValue
        {
            get { return m_strOriginalValue; }
        }

        public string Value
        {
            get { return m_strValue; }
        }

        public int ID
        {
            get { return m_iID; }
        }

        /// <summary>
        /// No letter, digit or '_' may stand right before or after the match.
        /// </summary>
        public bool MatchWholeWord { get; set; }

        /// <summary>
        /// '*' in Value stands for any run of word characters (KeywordsSearcherFa2 only).
        /// </summary>
        public bool ParseWildcards { get; set; }

        /// <summary>
        /// Spaces and tabs after the phrase belong to the match (not line breaks).
        /// </summary>
        public bool MatchFollowingWhitespaces { get; set; }

        /// <summary>
        /// The regular expression of this keyword's options around the given pattern.
        /// </summary>
        internal Regex CreateRegex(string strPattern)
        {
            if (MatchWholeWord)
            {
                strPattern = @"(?<!\w)(?:" + strPattern + @")(?!\w)";
            }
            else
            {
                strPattern = "(?:" + strPattern + ")";
            }
            if (MatchFollowingWhitespaces)
            {
                strPattern += @"[^\S\r\n]*";
            }
            return new Regex(strPattern, m_bIgnoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.CultureInvariant);
        }
    }
}
