using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ER.Shared.Text.Matching.Classic;

namespace ER.Shared.Text
{
    /// <summary>
    /// Searches plain phrases: each keyword's Value stands for itself, with '*' wildcards where
    /// the keyword's ParseWildcards is set.
    /// </summary>
    public class KeywordsSearcherFa2 : IKeywordsSearcher
    {
        private List<Tuple<CKeyword, Regex>> m_keywords;

        public KeywordsSearcherFa2(IEnumerable<CKeyword> keywords)
        {
            m_keywords = keywords.Select(x => Tuple.Create(x, x.CreateRegex(CWildcardPattern.ToRegexPattern(x.Value, x.ParseWildcards)))).ToList();
        }

        public IEnumerable<KeywordsSearcherResult> Proceed(string strText)
        {
            return KeywordsSearcherRegex.Search(m_keywords, strText);
        }
    }
}
