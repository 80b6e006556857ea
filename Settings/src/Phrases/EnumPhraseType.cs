/*
 * Enum of four phrase-matching kinds, numbered 0 to 3 by default.
 */
namespace Settings.Phrases
{
    public enum EnumPhraseType
    {
        phraseWildcard,
        phraseRegex,
        phraseExact,
        phraseAlgorithm
    }
}
