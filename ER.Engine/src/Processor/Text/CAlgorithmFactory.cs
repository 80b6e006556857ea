/*
 * Maps a phrase to a keyword searcher by its algorithm. Only credit-card-number phrases produce a
 * searcher, built around the given keyword; anything else gives null, including a null phrase and
 * data that is not algorithm data.
 */
using ER.Shared.Text;
using Settings.Phrases;

namespace ER.Engine.Processor.Text
{
    internal class CAlgorithmFactory
    {
        public static IKeywordsSearcher Proceed(Phrase phrase, CKeyword keyword)
        {
            if (phrase == null || phrase.Data == null || false == phrase.Data is CPhraseDataAlgorithm)
                return null;

            EnumPhraseAlgorithm phraseAlgorithm = (phrase.Data as CPhraseDataAlgorithm).PhraseAlgorithm;
            if (phraseAlgorithm == EnumPhraseAlgorithm.creditCardNumber)
                return new KeywordsSearcherCreditCard(keyword);

            return null;
        }
    }
}
