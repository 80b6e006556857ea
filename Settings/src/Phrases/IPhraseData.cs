/*
 * Contract for phrase data: a string value, a text form and a copy.
 */
namespace Settings.Phrases
{
    public interface IPhraseData
    {
        string Value { get; }
        string ToString();
        IPhraseData Clone();
    }
}
