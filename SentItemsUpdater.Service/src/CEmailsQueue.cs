/*
 * Holds queued mails under one lock and decides which are due. The dispatch thread calls
 * SearchItemsToProcess each cycle. It first purges stale mails, at most once per TimeStayItem
 * seconds, then claims every mail whose ProcessingTime has passed by setting IsWork. Workers later
 * call Remove on success, or clear IsWork after a failure, which makes the mail eligible again at
 * its new time. The queue size is passed to the statistics after each search.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using SentItemsUpdater.Service;

namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Thread queue for storing information about received mail
    /// </summary>
    public class CEmailsQueue
    {
        object m_sync;
        List<CEmail> m_items;
        DateTime m_dateTimeLastClear;
	
        public CEmailsQueue()
        { 
            m_sync = new object();
            m_items = new List<CEmail>();
            m_dateTimeLastClear = DateTime.Now;
        }

        public void Add(CEmail email)
        {
            lock (m_sync)
            {
                // IsFirst is true only when no mail with the same SearchKey is queued at this
                // moment; a later copy of the same message gets false.
                email.IsFirst = (m_items.Exists(delegate(CEmail item) { return item.SearchKey == email.SearchKey; }) == false);
                m_items.Add(email);
            }
        }

        public void Remove(CEmail email)
        {
            lock (m_sync)
            {
                m_items.Remove(email);
            }        
        }

        public List<CEmail> SearchItemsToProcess()
        {
            List<CEmail> processableEmails = new List<CEmail>();
            lock (m_sync)
            {
                // Clear queue from old items
                if ((DateTime.Now - m_dateTimeLastClear).TotalSeconds > CDefs.TimeStayItem)
                {
                    // With TimeStayItem 60, a mail queued at t=0 is dropped on a purge after t=60
                    // unless a worker holds it; each drop is counted and logged.
                    m_items.RemoveAll(delegate(CEmail eml)
                        {
                            DateTime dtNow = DateTime.Now;
                            if (dtNow.Subtract(eml.DateAdd).TotalSeconds > CDefs.TimeStayItem && (eml.IsWork == false))
                            {
                                GlobalObjects.Instance.Stat.OnMailRemoveFromQueue();

                                // write log
                                GlobalObjects.Instance.LogFile.LogInfo("#---- REMOVING REPORT -----#");
                                GlobalObjects.Instance.LogFile.LogInfo(String.Format("Removing email sent on {0}, From: '{1}', Subject: '{2}' for exceeding time: {3} sec.",eml.DateAdd.ToString("yyyy-MM-dd HH:mm:ss"),eml.EmailFrom,eml.Subject, CDefs.TimeStayItem));
                                GlobalObjects.Instance.LogFile.LogInfo("#--------------------------#");
                                return true;
                            }
                            return false;
                        }
                    );

                    m_dateTimeLastClear = DateTime.Now;
                }

                // Select items with expired time        
                for (int index = 0; index < m_items.Count; index++)
                {
                    if (m_items[index].ProcessingTime < DateTime.Now && m_items[index].IsWork == false)
                    {
                        // Setting IsWork inside the lock keeps the next cycle from handing the
                        // same mail to a second worker.
                        m_items[index].IsWork = true;
                        processableEmails.Add(m_items[index]);
                    }
                }

            }

            /// callback for Statistics
            GlobalObjects.Instance.Stat.OnCountQueue(m_items.Count);
            GlobalObjects.Instance.Stat.DumpShortToLog();

            return processableEmails;
        }
    }
}
