namespace Common
{
    /// <summary>
    /// The engine's and agents' log file.
    /// </summary>
    public interface IAgentLogFile : C2Common.LogFile.IC2LogFile2
    {
        /// <summary>
        /// Moves to a new file when the current one is outdated or full; false when the log
        /// cannot be written.
        /// </summary>
        bool ResetIfNecessary();
    }
}
