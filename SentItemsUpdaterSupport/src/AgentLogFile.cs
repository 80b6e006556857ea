using System;
using System.IO;
using C2Common.LogFile;
using Common;
using ER.Configuration;

namespace SentItemsUpdaterSupport
{
    /// <summary>
    /// The file log of the Sent Items Update service in "(common application data)/(product)/Logs/
    /// SentItemsUpdate", the folder the attendant service lists; also the log of its EWS proxies.
    /// </summary>
    public class AgentLogFile : CAgentLogFile, IAgentLogFile, C2EWS.IEWSProxyLogFile
    {
        public AgentLogFile()
            : base(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CProductConfig.ProductDirectoryName, "Logs", "SentItemsUpdate"), EnumC2LogFileLevel.Normal)
        {
        }

        public void LogInfo(string strMessage)
        {
            LogInfoMessage(strMessage);
        }

        public void SetMaxLogsCount(int nMaxLogsCount)
        {
            LogFileManager.MaxLogsCount = nMaxLogsCount;
        }

        public string GetLogFilesFolderPath()
        {
            return LogFileManager.PathLogFolder;
        }
    }
}
