/*
 * Appends prefixed log lines to dated files chosen through a CLogFileManager. Write and
 * ResetIfNecessary both take m_syncRoot and call SelectFile to pick the current file. They prune
 * old files once after each switch to a new one. File errors are caught there, reported through
 * Trace and turned into a false result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace C2Common.LogFile
{
    /// <summary>
    /// Log written to files in a folder: one timestamped line per message line. Info messages are
    /// written when their level is at most LogLevel, errors always. A new file is started each day
    /// and whenever the current one reaches the manager's MaxLogFileSize; the oldest files beyond
    /// MaxLogsCount are then deleted. Writing never throws.
    /// </summary>
    public class CLogFile : IC2LogFile2
    {
        /// <summary>
        /// 4 MiB, that is 4 × 1024 × 1024 bytes.
        /// </summary>
        public const long DefaultMaxLogFileSize = 4194304L;
        public const int DefaultMaxLogsCount = 20;

        /// <summary>
        /// Guards the file state below and the append, so concurrent writers neither interleave
        /// their lines nor race on the suffix.
        /// </summary>
        private readonly object m_syncRoot = new object();
        private readonly CLogFileManager m_manager;
        private readonly EnumC2LogFileLevel m_logLevel;
        private string m_strFilePath;
        private DateTime m_dtFileDate;
        private long m_nSuffix;
        /// <summary>
        /// Set whenever SelectFile switches files and cleared when pruning runs, so old files are
        /// pruned once per switch rather than on every write.
        /// </summary>
        private bool m_bNewFile;

        public CLogFile(string strPathLogFolder, EnumC2LogFileLevel logLevel,
            long nMaxLogFileSize = DefaultMaxLogFileSize, int nMaxLogsCount = DefaultMaxLogsCount)
        {
            m_manager = new CLogFileManager(strPathLogFolder, nMaxLogFileSize, nMaxLogsCount);
            m_logLevel = logLevel;
        }

        public IC2LogFileManager LogFileManager
        {
            get { return m_manager; }
        }

        public EnumC2LogFileLevel LogLevel
        {
            get { return m_logLevel; }
        }

        public bool LogErrorMessage(string strMessage)
        {
            return Write("ERROR", strMessage);
        }

        public void LogException(Exception ex)
        {
            LogException(ex, null);
        }

        public void LogException(Exception ex, string strAdditionalInfo)
        {
            string strText = string.IsNullOrEmpty(strAdditionalInfo) ? ex.ToString() : strAdditionalInfo + Environment.NewLine + ex;
            Write("ERROR", strText);
        }

        public void LogInfoMessage(string strMessage)
        {
            LogInfoMessage(strMessage, EnumC2LogFileLevel.Normal);
        }

        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level)
        {
            // Levels compare by number: with LogLevel Normal (1), Min and Normal messages are
            // written and Detailed (2) and above are dropped.
            if (level <= m_logLevel)
            {
                Write("INFO", strInfo);
            }
        }

        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level = EnumC2LogFileLevel.Min)
        {
            LogInfoMessage(strInfo, level);
        }

        /// <summary>
        /// Moves to a new file if the day changed or the current file is full, and then deletes
        /// the files beyond MaxLogsCount. Returns false when the folder cannot be used.
        /// </summary>
        public bool ResetIfNecessary()
        {
            lock (m_syncRoot)
            {
                try
                {
                    SelectFile();
                    DeleteOldFilesIfNewFile();
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Log file '{0}' cannot be used: {1}", m_manager.PathLogFolder, ex.Message);
                    return false;
                }
            }
        }

        private bool Write(string strKind, string strText)
        {
            // Every line of the message gets the same prefix, so each line of a stack trace
            // carries its time, thread and kind. Null text gives one bare prefixed line.
            string strPrefix = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2} ", C2DateTime.Now, Thread.CurrentThread.ManagedThreadId, strKind);
            var builder = new StringBuilder();
            foreach (string strLine in (strText ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                builder.Append(strPrefix).Append(strLine).Append(Environment.NewLine);
            }

            // The text is built before the lock, so the lock only covers the file work.
            lock (m_syncRoot)
            {
                try
                {
                    SelectFile();
                    File.AppendAllText(m_strFilePath, builder.ToString(), Encoding.UTF8);
                    // Pruning after the append means the new file already exists and counts among
                    // the MaxLogsCount kept files.
                    DeleteOldFilesIfNewFile();
                    return true;
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Error writing to log file '{0}': {1}", m_strFilePath, ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets m_strFilePath to today's last file, or to the next one if that is full.
        /// </summary>
        private void SelectFile()
        {
            Directory.CreateDirectory(m_manager.PathLogFolder);

            DateTime dtToday = C2DateTime.Now.Date;
            // On the first call or on a new day, the folder is scanned for today's highest suffix,
            // so a restarted process keeps appending to the day's last file instead of starting
            // over at _000.
            if (m_strFilePath == null || m_dtFileDate != dtToday)
            {
                m_dtFileDate = dtToday;
                m_nSuffix = FindLastSuffix(dtToday);
                m_strFilePath = Path.Combine(m_manager.PathLogFolder, m_manager.GenerateFileName(dtToday, m_nSuffix));
                m_bNewFile = true;
            }

            // Size is checked only before a write, so a file can pass the limit by one message.
            // Example: with _000 and _001 both at the limit and no _002, the loop stops at _002.
            while (File.Exists(m_strFilePath) && new FileInfo(m_strFilePath).Length >= m_manager.MaxLogFileSize)
            {
                ++m_nSuffix;
                m_strFilePath = Path.Combine(m_manager.PathLogFolder, m_manager.GenerateFileName(dtToday, m_nSuffix));
                m_bNewFile = true;
            }
        }

        private void DeleteOldFilesIfNewFile()
        {
            if (m_bNewFile)
            {
                m_bNewFile = false;
                m_manager.DeleteOldFiles();
            }
        }

        private long FindLastSuffix(DateTime dtDay)
        {
            // Starting at 0 makes the first file of a day _000 when none exists.
            long nLast = 0;
            foreach (string strPath in Directory.GetFiles(m_manager.PathLogFolder))
            {
                int nYear = 0, nMonth = 0, nDay = 0, nSuffix = 0;
                if (m_manager.ParseFileName(strPath, ref nYear, ref nMonth, ref nDay, ref nSuffix)
                    && nYear == dtDay.Year && nMonth == dtDay.Month && nDay == dtDay.Day)
                {
                    nLast = Math.Max(nLast, nSuffix);
                }
            }
            return nLast;
        }
    }
}
