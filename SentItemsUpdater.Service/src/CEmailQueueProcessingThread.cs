/*
 * Runs the dispatch loop on a dedicated thread. Each cycle resets the log if needed and asks the
 * queue for due mails, which the queue marks as in work. It then hands each mail to the thread
 * pool to be processed by CEWSSentItemsUpdater.Proceed. The loop sleeps CycleSleepTime ms after
 * every cycle, whether or not mails were found. Create must be called once to start the thread,
 * and Shutdown stops it by aborting it.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Thread for processing sent items.
    /// </summary>
    public class CEmailQueueProcessingThread
    {
        Thread m_threadSentItems;
        
        public CEmailQueueProcessingThread()
        {
            m_threadSentItems = new Thread(Proceed);
        }

        public void Create()
        {
            GlobalObjects.Instance.LogFile.LogInfo("CEmailQueueProcesingThread.Create");
            m_threadSentItems.Start();
        }

        public void Shutdown()
        {
            GlobalObjects.Instance.LogFile.LogInfo("CEmailQueueProcesingThread.Shutdown");
            m_threadSentItems.Abort();
        }

        private static void Proceed()
        {
            // An exception ends only the current cycle; the loop then continues.
            while (true)
            {
                try
                {
                    // reset log file if necessary
                    GlobalObjects.Instance.LogFile.ResetIfNecessary();

                    List<CEmail> emailsToProcess = GlobalObjects.Instance.CEmailsQueue.SearchItemsToProcess();
                    if (emailsToProcess.Count > 0)
                    {
                        GlobalObjects.Instance.LogFile.LogInfo(String.Format("Found '{0}' e-mails to be processed.", emailsToProcess.Count));
                        foreach (CEmail email in emailsToProcess)
                        {
                            GlobalObjects.Instance.LogFile.LogInfo(String.Format("Picking e-mail for processing,  From: '{0}', Subject: '{1}'.", email.EmailFrom, email.Subject));
                            // Dispatch does not wait for the work item; the mail is not picked
                            // again while IsWork remains set, until the worker clears it or
                            // removes the mail.
                            ThreadPool.QueueUserWorkItem(new WaitCallback(CEWSSentItemsUpdater.Proceed), email);
                        }
                    }

                    Thread.Sleep(CDefs.CycleSleepTime);
                }
                catch (Exception ex)
                {
                    GlobalObjects.Instance.LogFile.LogException(ex, "Error on CEmailQueueProcesingThread.Proceed function.");
                    // Sleeping after a failure as well keeps a persistent error from spinning the
                    // loop.
                    Thread.Sleep(CDefs.CycleSleepTime);
                }
            }
        }
    }
}
