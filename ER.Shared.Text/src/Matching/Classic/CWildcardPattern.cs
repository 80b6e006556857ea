using System.Text;
using System.Text.RegularExpressions;

namespace ER.Shared.Text.Matching.Classic
{
    /// <summary>
    /// Turns a plain phrase into a regular expression: characters stand for themselves, any white
    /// space for any run of white space, and with wildcards '*' for any run of word characters.
    /// </summary>
    public static class CWildcardPattern
    {
        public static string ToRegexPattern(string strPhrase, bool bParseWildcards)
        {
            StringBuilder sb = new StringBuilder();
            bool bInWhiteSpace = false;
            foreach (char c in strPhrase.Trim())
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!bInWhiteSpace)
                    {
                        sb.Append(@"\s+");
                    }
                    bInWhiteSpace = true;
                    continue;
                }
                bInWhiteSpace = false;
                if (c == '*' && bParseWildcards)
                {
                    sb.Append(@"\w*");
                }
                else
                {
                    sb.Append(Regex.Escape(c.ToString()));
                }
            }
            return sb.ToString();
        }
    }
}
