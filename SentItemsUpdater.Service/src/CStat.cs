/*
 * Collects optional service statistics: average processing time, current and peak queue size, and
 * the number of mails the queue removes for age. Every hook reads the SentItemsUpdaterStat setting
 * on each call and does nothing unless it is true. Each hook also catches and logs its own
 * exceptions, so callers are never interrupted. DumpShortToLog writes the summary at most once
 * every 30 seconds.
 */
using System;

namespace SentItemsUpdater.Service
{
    public class CStat
    {
        decimal m_totalEmaiCount  = 0;
        decimal m_totalTimeWorkEmails = 0;
        decimal m_maxEmails = 0;
        decimal m_countEmail = 0;
        decimal m_countEmailRemove = 0;
        DateTime m_nextTimeSendLog;

        public CStat()
        {
              
        }

        public override string ToString()
        { 
            // The average stays 0 until at least one mail has finished; for example, mails taking
            // 2, 4 and 9 seconds give 15 / 3 = 5.
            decimal averageTimeWork = 0;
            if(m_totalEmaiCount > 0 && m_totalTimeWorkEmails > 0)
                averageTimeWork = m_totalTimeWorkEmails/m_totalEmaiCount;

            return string.Format("Stat, Max emails : {0},Currently number in the queue {1}  Average time update {2}, Number of deleted items {3}", 
                m_maxEmails, m_countEmail, averageTimeWork,  m_countEmailRemove);
        }

        public void OnMailRemoveFromQueue()
        {
            try
            {
                if (CDefs.ActiveStat == false)
                    return;

                m_countEmailRemove += 1;
            }
            catch (Exception ex)
            {
                GlobalObjects.Instance.LogFile.LogException(ex, null);
            }
        }

        public void OnMailProcessingFinished(double timeUpdate)
        {
            try
            {
                if (CDefs.ActiveStat == false)
                    return;

                m_totalTimeWorkEmails += (decimal)timeUpdate;
                m_totalEmaiCount += 1;
            }
            catch (Exception ex)
            {
                GlobalObjects.Instance.LogFile.LogException(ex, null);
            }
        }

        public void OnCountQueue(int queueCount)
        {
            try
            {
                if (CDefs.ActiveStat == false)
                    return;

                // m_maxEmails keeps the largest queue size seen since start and is only ever
                // raised.
                m_countEmail = queueCount;
                if (m_countEmail > m_maxEmails)
                    m_maxEmails = m_countEmail;
            }
            catch (Exception ex)
            {
                GlobalObjects.Instance.LogFile.LogException(ex, null);
            }
       
        }

        public void DumpShortToLog()
        {
            try
            {
                if (CDefs.ActiveStat == false)
                    return;

                // m_nextTimeSendLog starts at DateTime's minimum, so the first enabled call logs
                // at once.
                if (DateTime.Now > m_nextTimeSendLog)
                {
                    m_nextTimeSendLog = DateTime.Now.AddSeconds(30);
                    GlobalObjects.Instance.LogFile.LogInfo(this.ToString());
                }
            }
            catch (Exception ex)
            {
                GlobalObjects.Instance.LogFile.LogException(ex, null);
            }
        }
    }
}
