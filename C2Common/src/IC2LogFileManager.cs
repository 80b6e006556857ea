using System;

namespace C2Common
{
    /// <summary>
    /// Names, sizes and rotates the files of a log folder.
    /// </summary>
    public interface IC2LogFileManager
    {
        string PathLogFolder { get; }

        long MaxLogFileSize { get; }

        int MaxLogsCount { get; set; }

        string GenerateFileName(DateTime dtToday, long nSuffix);

        bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix);

        void DeleteOldFiles();
    }
}
