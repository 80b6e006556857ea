/*
 * Logging callback: a message and whether to show it as an error.
 */
namespace AgentInstaller.Common
{
	internal delegate void DelegateLogInfoOrError(
		// parameters
		string strMessage,
		bool bLogAsError);
}
