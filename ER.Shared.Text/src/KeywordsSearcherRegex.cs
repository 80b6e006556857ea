using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ER.Shared.Text
{
    /// <summary>
    /// Searches keywords whose Value is a regular expression.
    /// </summary>
    public class KeywordsSearcherRegex : IKeywordsSearcher
    {
        private List<Tuple<CKeyword, Regex>> m_keywords;

        public KeywordsSearcherRegex(IEnumerable<CKeyword> keywords)
        {
            // Value goes in unescaped; an invalid expression makes the Regex constructor throw
            // ArgumentException here, not during search.
            m_keywords = keywords.Select(x => Tuple.Create(x, x.CreateRegex(x.Value))).ToList();
        }

        public IEnumerable<KeywordsSearcherResult> Proceed(string strText)
        {
            return Search(m_keywords, strText);
        }

        /// <summary>
        /// Every non-empty match of every keyword, ordered by start.
        /// </summary>
        internal static IEnumerable<KeywordsSearcherResult> Search(List<Tuple<CKeyword, Regex>> keywords, string strText)
        {
            List<KeywordsSearcherResult> listResults = new List<KeywordsSearcherResult>();
            if (string.IsNullOrEmpty(strText))
            {
                return listResults;
            }
            foreach (Tuple<CKeyword, Regex> keyword in keywords)
            {
                foreach (Match match in keyword.Item2.Matches(strText))
                {
                    // A pattern that can match nothing, such as \w*, would otherwise report an
                    // empty match at every position.
                    if (match.Length > 0)
                    {
                        listResults.Add(new KeywordsSearcherResult(keyword.Item1, match.Index, match.Length, match.Value));
                    }
                }
            }
            // OrderBy is stable: matches with the same start keep keyword order, then match order.
            // Matches of different keywords may overlap.
            return listResults.OrderBy(x => x.StartIndex).ToList();
        }
    }
}
