using Common;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Gives a placeholder's value; null when it does not know the placeholder.
    /// </summary>
    public interface IPlaceholderValueCalculator
    {
        CPlaceholderValue Proceed(IPlaceholderDesc placeholder);
    }
}
