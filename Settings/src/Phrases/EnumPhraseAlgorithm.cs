/*
 * Enum with a single algorithm member that carries a display text through EnumDescription.
 */
using C2Common.EnumExtensions;

namespace Settings.Phrases
{
    public enum EnumPhraseAlgorithm
    {
        [EnumDescription("Credit card number")]creditCardNumber
    }
}
