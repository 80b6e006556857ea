/*
 * Declares a contract exposing one raw ILogFileShared pointer.
 */
namespace SELRANO.Shared.RulesProcessor.Support
{
	public interface IRulesProcessorLogFile
	{
		/// <summary>
		/// Callers must use an unsafe context to use this pointer.
		/// </summary>
		unsafe ILogFileShared* GetRulesProcessorLogFile();
	}
}
