using C2Common.LogFile;

namespace Common
{
    /// <summary>
    /// The file-backed C2Common log (CLogFile) offered as an IAgentLogFile.
    /// </summary>
    public class CAgentLogFile : CLogFile, IAgentLogFile
    {
        public CAgentLogFile(string strPathLogFolder, EnumC2LogFileLevel logLevel,
            long nMaxLogFileSize = DefaultMaxLogFileSize, int nMaxLogsCount = DefaultMaxLogsCount)
            : base(strPathLogFolder, logLevel, nMaxLogFileSize, nMaxLogsCount)
        {
        }
    }
}
