/*
 * Supplies a log-file object that meets IAgentLogFile but discards every message, because each
 * logging call funnels into WriteMessage, whose body is empty. Calls that report success return
 * true, and the paths and file names it reports are empty strings. The nested CLogFileManagerFake
 * plays the same role for the log-file manager interface, with fixed size and count settings.
 */
using System;
//
using ER.Engine.Common;
using Common;
using C2Common.LogFile;

namespace ER.Engine
{
    internal class CLogFileFake : IAgentLogFile
    {
        /// <summary>
        /// This is the single sink for all logging members. Text is still assembled (for
        /// exceptions, the message plus the extra info) and then dropped.
        /// </summary>
        protected void WriteMessage(string strMessage)
        {
        }
        #region IAgentLogFile Members

        public string LogsDirPath
        {
            get { return ""; }
        }

        public bool ResetIfNecessary()
        {
            return true;
        }

        public void SystemEventLogError(string strErrorMessage)
        {
            WriteMessage(strErrorMessage);
        }

        public void SystemEventLogWarning(string strErrorMessage)
        {
            WriteMessage(strErrorMessage);
        }

        #endregion

        #region IC2LogFile Members

        public C2Common.IC2LogFileManager LogFileManager
        {
            get { return m_manager; }
        }

        public void LogException(Exception ex, string strAdditionalInfo)
        {
            WriteMessage(ex.Message + " " + strAdditionalInfo);
        }

        public void LogException(Exception ex)
        {
            WriteMessage(ex.Message);
        }

        public void LogInfoMessage(string strInfo, EnumC2LogFileLevel level)
        {
            WriteMessage(strInfo);
            // The level argument is ignored, so every level goes to the same sink.
            return;
        }

        public void LogInfoMulitiline(string strInfo, EnumC2LogFileLevel level)
        {
            WriteMessage(strInfo);
        }

        /// <summary>
        /// The level is fixed at Normal, and with no setter it cannot be changed here.
        /// </summary>
        public EnumC2LogFileLevel LogLevel
        {
            get { return EnumC2LogFileLevel.Normal; }
        }

        public bool LogErrorMessage(string strMessage)
        {
            WriteMessage(strMessage);
            return true;
        }

        public void LogInfoMessage(string strMessage)
        {
            WriteMessage(strMessage);
        }

        #endregion

        CLogFileManagerFake m_manager = new CLogFileManagerFake();

        class CLogFileManagerFake : C2Common.IC2LogFileManager
        {
            public CLogFileManagerFake()
            {
                // MaxLogsCount starts at 20 but can still be changed through the auto-property.
                MaxLogsCount = 20;
            }

            #region IC2LogFileManager Members

            public string GenerateFileName(DateTime dtToday, long nSuffix)
            {
                return string.Empty;
            }

            public long MaxLogFileSize
            {
                get { return 4194304L; }
            }

            public int MaxLogsCount
            {
                get;
                set;
            }

            /// <summary>
            /// Returns true without assigning any ref argument, so callers see the same values they
            /// passed in.
            /// </summary>
            public bool ParseFileName(string strFileName, ref int nYear, ref int nMonth, ref int nDay, ref int nSuffix)
            {
                return true;
            }

            public string PathLogFolder
            {
                get { return string.Empty; }
            }

            public void DeleteOldFiles()
            {
            }

            #endregion
        };
    }
}
