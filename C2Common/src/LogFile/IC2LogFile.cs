using System;

namespace C2Common.LogFile
{
    /// <summary>
    /// The product's log file: info messages at a level, errors and exceptions.
    /// </summary>
    public interface IC2LogFile
    {
        C2Common.IC2LogFileManager LogFileManager { get; }

        EnumC2LogFileLevel LogLevel { get; }

        bool LogErrorMessage(string strMessage);

        void LogException(Exception ex);

        void LogException(Exception ex, string strAdditionalInfo);

        void LogInfoMessage(string strMessage);

        void LogInfoMessage(string strInfo, EnumC2LogFileLevel level);

        /// <summary>
        /// Writes a text of several lines; without a level it is written at every file level.
        /// </summary>
        void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level = EnumC2LogFileLevel.Min);
    }
}
