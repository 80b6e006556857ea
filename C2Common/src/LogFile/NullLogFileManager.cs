/*
 * Manager for a log without files: each query yields an empty string, zero or false, and
 * DeleteOldFiles does nothing.
 */
using System;

namespace C2Common.LogFile
{
    /// <summary>
    /// Log file manager of a log that writes no files: no folder, no names, nothing to delete.
    /// </summary>
    public class NullLogFileManager : IC2LogFileManager
    {
        /// <summary>
        /// One shared instance; the private constructor stops others from being made.
        /// </summary>
        private static readonly NullLogFileManager m_instance = new NullLogFileManager();

        private NullLogFileManager()
        {
        }

        public static NullLogFileManager Instance
        {
            get { return m_instance; }
        }

        public string PathLogFolder
        {
            get { return string.Empty; }
        }

        public long MaxLogFileSize
        {
            get { return 0; }
        }

        /// <summary>
        /// Keeps whatever is set, but no member here reads it.
        /// </summary>
        public int MaxLogsCount { get; set; }

        public string GenerateFileName(DateTime dtToday, long nSuffix)
        {
            return string.Empty;
        }

        public bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix)
        {
            // Recognizes no file name and leaves the ref arguments unchanged.
            return false;
        }

        public void DeleteOldFiles()
        {
        }
    }
}
