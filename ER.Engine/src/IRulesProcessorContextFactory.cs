using ER.Engine.Processor;

namespace ER.Engine
{
    /// <summary>
    /// Defines a factory for creating <see cref="CRulesProcessorContext"/>.
    /// </summary>
    public interface IRulesProcessorContextFactory
    {
        /// <summary>
        /// Returns new instance of <see cref="CRulesProcessorContext"/>.
        /// </summary>
        /// <returns>A new instance of <see cref="CRulesProcessorContext"/>.</returns>
        CRulesProcessorContext Create();
    }
}
