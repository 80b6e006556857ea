/*
 * Declares a preprocessor action that is identified by a read-only string ID.
 */
namespace ER.Engine.Processor.Preprocessor
{
    internal interface IPreprocessorAction
    {
        string ID { get; }
    }
}
