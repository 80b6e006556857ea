using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace C2Common.LogFile
{
    /// <summary>
    /// Names the files of a log folder by date and suffix ("2024-01-31_000.log", "_001" for the
    /// next file of that day) and deletes the oldest of them beyond MaxLogsCount.
    /// </summary>
    public class CLogFileManager : IC2LogFileManager
    {
        private static readonly Regex m_regexFileName = new Regex(@"^(\d{4})-(\d{2})-(\d{2})_(\d+)\.log$", RegexOptions.IgnoreCase);

        private readonly string m_strPathLogFolder;
        private readonly long m_nMaxLogFileSize;

        public CLogFileManager(string strPathLogFolder, long nMaxLogFileSize, int nMaxLogsCount)
        {
            m_strPathLogFolder = strPathLogFolder;
            m_nMaxLogFileSize = nMaxLogFileSize;
            MaxLogsCount = nMaxLogsCount;
        }

        public string PathLogFolder
        {
            get { return m_strPathLogFolder; }
        }

        public long MaxLogFileSize
        {
            get { return m_nMaxLogFileSize; }
        }

        /// <summary>
        /// How many log files the folder keeps; zero or less keeps all.
        /// </summary>
        public int MaxLogsCount { get; set; }

        public string GenerateFileName(DateTime dtToday, long nSuffix)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd}_{1:000}.log", dtToday, nSuffix);
        }

        public bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix)
        {
            Match match = m_regexFileName.Match(Path.GetFileName(strFileName));
            int nParsedSuffix;
            if (!match.Success || !int.TryParse(match.Groups[4].Value, NumberStyles.None, CultureInfo.InvariantCulture, out nParsedSuffix))
            {
                return false;
            }

            nYear = int.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            nMonth = int.Parse(match.Groups[2].Value, CultureInfo.InvariantCulture);
            nDay = int.Parse(match.Groups[3].Value, CultureInfo.InvariantCulture);
            nSuffix = nParsedSuffix;
            return true;
        }

        /// <summary>
        /// Deletes the oldest log files (by date, then suffix) while more than MaxLogsCount remain.
        /// Other files in the folder are left alone; a file that cannot be deleted is skipped.
        /// </summary>
        public void DeleteOldFiles()
        {
            if (MaxLogsCount <= 0 || !Directory.Exists(m_strPathLogFolder))
            {
                return;
            }

            var files = new List<KeyValuePair<long, string>>();
            foreach (string strPath in Directory.GetFiles(m_strPathLogFolder))
            {
                int nYear = 0, nMonth = 0, nDay = 0, nSuffix = 0;
                if (ParseFileName(strPath, ref nYear, ref nMonth, ref nDay, ref nSuffix))
                {
                    long nOrder = ((nYear * 100L + nMonth) * 100L + nDay) * 1000000000L + nSuffix;
                    files.Add(new KeyValuePair<long, string>(nOrder, strPath));
                }
            }

            files.Sort((a, b) => a.Key.CompareTo(b.Key));
            for (int i = 0; i < files.Count - MaxLogsCount; ++i)
            {
                try
                {
                    File.Delete(files[i].Value);
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }
}
