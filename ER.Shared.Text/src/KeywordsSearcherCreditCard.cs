using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ER.Shared.Text
{
    /// <summary>
    /// Finds payment card numbers: 13 to 19 digits, optionally grouped by single spaces or
    /// hyphens, that pass the Luhn check; every match reports the given keyword.
    /// </summary>
    public class KeywordsSearcherCreditCard : IKeywordsSearcher
    {
        private static readonly Regex s_candidate = new Regex(@"(?<![\d-])\d(?:[ -]?\d){12,18}(?![\d])");

        private CKeyword m_keyword;

        public KeywordsSearcherCreditCard(CKeyword keyword)
        {
            m_keyword = keyword;
        }

        public IEnumerable<KeywordsSearcherResult> Proceed(string strText)
        {
            List<KeywordsSearcherResult> listResults = new List<KeywordsSearcherResult>();
            if (string.IsNullOrEmpty(strText))
            {
                return listResults;
            }
            foreach (Match match in s_candidate.Matches(strText))
            {
                if (PassesLuhn(match.Value.Where(char.IsDigit).Select(x => x - '0').ToArray()))
                {
                    listResults.Add(new KeywordsSearcherResult(m_keyword, match.Index, match.Length, match.Value));
                }
            }
            return listResults;
        }

        /// <summary>
        /// Doubling every second digit from the right (less 9 above 9), the sum ends in 0.
        /// </summary>
        private static bool PassesLuhn(int[] arDigits)
        {
            int iSum = 0;
            for (int i = 0; i < arDigits.Length; i++)
            {
                int iDigit = arDigits[arDigits.Length - 1 - i];
                if (i % 2 == 1)
                {
                    iDigit *= 2;
                    if (iDigit > 9)
                    {
                        iDigit -= 9;
                    }
                }
                iSum += iDigit;
            }
            return iSum % 10 == 0;
        }
    }
}
