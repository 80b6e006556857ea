/*
 * Checks the keyword searchers. The regex searcher is tried with wildcard and plain keywords,
 * KeywordsSearcherFa2 with per-keyword whole-word and wildcard flags, and the credit-card searcher
 * on digit groups. Each test reads the offsets, matched text or keyword of the results from
 * Proceed.
 */
using System.Linq;
using ER.Shared.Text;
using Xunit;

namespace TextLibraries.Tests
{
    public class KeywordsSearcherTests
    {
        [Fact]
        public void WildcardKeywordMatchesWholeWordsOnlyIgnoringCase()
        {
            var searcher = new KeywordsSearcherRegex(new[] { CKeyword.CreateRegexWildcardKeyword("confiden*", 0) });

            // "unconfidential" contains the stem but is not a whole word, so only "CONFIDENTIAL"
            // matches, despite its different case.
            var results = searcher.Proceed("Strictly CONFIDENTIAL, not unconfidential.").ToList();

            Assert.Single(results);
            // "Strictly " is 9 characters and "CONFIDENTIAL" 12, so the range is 9 to 21, with
            // EndIndex one past the last matched character.
            Assert.Equal(9, results[0].StartIndex);
            Assert.Equal(21, results[0].EndIndex);
            Assert.Equal("confiden*", results[0].Keyword.OriginalValue);
        }

        [Fact]
        public void FollowingSpacesBelongToTheMatchButLineBreaksDoNot()
        {
            CKeyword keyword = CKeyword.CreateRegexWildcardKeyword("secret", 0);
            keyword.MatchFollowingWhitespaces = true;

            var results = new KeywordsSearcherRegex(new[] { keyword }).Proceed("a secret  word secret\r\nx").ToList();

            // The first match takes its two trailing spaces. The second is followed by CRLF and
            // takes nothing.
            Assert.Equal(new[] { "secret  ", "secret" }, results.Select(x => x.MatchedValue));
        }

        [Fact]
        public void PlainKeywordIsARegularExpressionForTheRegexSearcher()
        {
            // A keyword built directly rather than through CreateRegexWildcardKeyword is used as a
            // pattern, so the digit classes match.
            var results = new KeywordsSearcherRegex(new[] { new CKeyword(@"\d{3}-\d{2}-\d{4}", true, 0) }).Proceed("SSN 123-45-6789.").ToList();

            Assert.Equal("123-45-6789", Assert.Single(results).MatchedValue);
        }

        [Fact]
        public void PhraseSearcherTakesWildcardsOnlyWhereAsked()
        {
            var wildcard = new CKeyword("pass*", true, 0) { MatchWholeWord = true, ParseWildcards = true };
            var exact = new CKeyword("credit card", true, 1) { MatchWholeWord = true, ParseWildcards = false };
            var literal = new CKeyword("a.b*", true, 2) { MatchWholeWord = false, ParseWildcards = false };

            // "Password" matches pass* ignoring case, "Credit\r\n card" matches across a line
            // break, and "a.b*" is taken literally, so "axbc" is not reported.
            var results = new KeywordsSearcherFa2(new[] { wildcard, exact, literal }).Proceed("Password of the Credit\r\n card: a.b* axbc").ToList();

            Assert.Equal(new[] { "Password", "Credit\r\n card", "a.b*" }, results.Select(x => x.MatchedValue));
        }

        [Fact]
        public void CreditCardSearcherReportsOnlyNumbersPassingLuhn()
        {
            var keyword = new CKeyword("Credit card number", true, 0);
            var searcher = new KeywordsSearcherCreditCard(keyword);

            // The third number differs from the first only in its last digit and fails the Luhn
            // check. The 20-digit run is not reported.
            var results = searcher.Proceed("Pay 4111 1111 1111 1111 or 4012-8888-8888-1881, not 4111 1111 1111 1112 nor 12345678901234567890.").ToList();

            Assert.Equal(new[] { "4111 1111 1111 1111", "4012-8888-8888-1881" }, results.Select(x => x.MatchedValue));
            // "Pay " is 4 characters, and the result carries the very keyword instance passed in.
            Assert.Equal(4, results[0].StartIndex);
            Assert.Same(keyword, results[0].Keyword);
        }
    }
}
