using System;
using System.Collections.Generic;
//
using ER.Shared.Text;
using Settings.Phrases;
using ER.Shared.Text.Matching.Classic;
using ER.Shared.RulesProcessor.Filters;

namespace ER.Engine.Processor.Text
{
    /// <summary>
    /// Container encapsulating both CKeyword and Phrases collections. It allows to find a CPhrase object by CKeyword that was found during text analysis. 
    /// </summary>
    internal class CKeywordsContainer : IEnumerable<CKeyword>
    {
        public CKeywordsContainer() { }

        /// <summary>
        /// Add object to the container
        /// </summary>
        /// <param name="phrase">Object to be stored in the container. Both original value (stored in CPhrase.Data.Value) and transformed one (stored in CPhrase.Value) are taken into account.</param>
        /// <param name="bMatchWholeWord">True if phrase should be matched as a whole word i.e. surrounded by white spaces on thje both sides.</param>
        /// <param name="bIsWildcard">True when phrase is a wildcard</param>
        public void Add(Phrase phrase, bool bMatchWholeWord, bool bIsWildcard)
        {
            Add(phrase, bMatchWholeWord, bIsWildcard, KeywordCreatorDefault);
        }

        public void AddRegexWildcard(Phrase phrase)
        {
            Add(phrase, true, false, KeywordCreatorRegex);
        }

        protected CKeyword KeywordCreatorDefault(string strText, int iID)
        {
            return new CKeyword(strText, true, iID);
        }

        protected CKeyword KeywordCreatorRegex(string strText, int iID)
        {
            return CKeyword.CreateRegexWildcardKeyword(strText, iID);
        }

        /// <summary>
        /// Phrases sharing the same value (ignoring case) share one CKeyword; only the first one
        /// creates a keyword and uses up an id, later ones are only appended to that value's list.
        /// </summary>
        protected void Add(Phrase phrase, bool bMatchWholeWord, bool bIsWildcard, Func<string, int, CKeyword> funcKeywordCreator)
        {
            /// Add mapping between the string value (Ok if data phrase.Data.Value is not transformed lLike if appended with '*')
            List<Phrase> listPhrases = null;

            // The transformed value takes precedence; the raw Data.Value is the key only when no
            // transformed value exists.
            string value = phrase.Value != null ? phrase.Value : phrase.Data.Value;

            /// Is keyword already registered by value?
            if (!m_phrases.TryGetValue(value, out listPhrases) || null == listPhrases)
            {
                listPhrases = new List<Phrase>();

                m_phrases.Add(value, listPhrases);

                // Ids are handed out in insertion order starting at 0. The flags of the first
                // phrase for a value apply to all later duplicates.
                CKeyword keyword = funcKeywordCreator(value, m_iKeywordsCounter++);
                keyword.MatchWholeWord = bMatchWholeWord;
                keyword.ParseWildcards = bIsWildcard;
                m_keywords.Add(keyword);
            }

            listPhrases.Add(phrase);
        }

        /// <summary>
        /// Lookup uses the keyword's OriginalValue, which must equal the key it was registered
        /// under; returns null when nothing matches.
        /// </summary>
        public IEnumerable<Phrase> FindFoundPhrases(CKeyword keywordFound)
        {
            List<Phrase> listPhrases = null;
            m_phrases.TryGetValue(keywordFound.OriginalValue, out listPhrases);
            return listPhrases;
        }

        /// By default keywords are case insensitive.
        private Dictionary<string, List<Phrase>> m_phrases = new Dictionary<string, List<Phrase>>(StringComparer.InvariantCultureIgnoreCase);
        private List<CKeyword> m_keywords = new List<CKeyword>();
        private int m_iKeywordsCounter = 0;

        #region IEnumerable<CKeyword> Members

        public IEnumerator<CKeyword> GetEnumerator()
        {
            return m_keywords.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return m_keywords.GetEnumerator();
        }

        #endregion
    }
}
