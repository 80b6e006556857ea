using System;

namespace SentItemsUpdaterSupport
{
    /// <summary>
    /// The Sent Items Update service's log.
    /// </summary>
    public interface IAgentLogFile
    {
        void LogInfo(string strMessage);

        void LogException(Exception ex, string strAdditionalInfo);

        void SetMaxLogsCount(int nMaxLogsCount);

        /// <summary>
        /// Moves to a new file when the current one is outdated or full; false when the log
        /// cannot be written.
        /// </summary>
        bool ResetIfNecessary();

        string GetLogFilesFolderPath();
    }
}
