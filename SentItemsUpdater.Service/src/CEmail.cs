/*
 * Holds one queued mail and its retry schedule. ProcessingTime starts TimeWait seconds after
 * creation, and the queue dispatches the mail once that time passes while IsWork is false. IsWork
 * stays true while a worker handles the mail. Each failed attempt calls SetProcessingTime to push
 * the next try later.
 */
using System;
using SentItemsUpdater.Interface;
namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Helper class  for storing information about received mail
    /// </summary>
    public class CEmail
    {
        public readonly byte[] MimeData;
        public readonly string Subject;
        public readonly string SearchKey;
        public readonly string CharsetName;
        public readonly bool IsResend;
        public readonly DateTime DateAdd;
        public DateTime ProcessingTime;
        public bool IsWork { get; set; }
        public readonly string EmailFrom;
        public bool IsFirst { get; set; }
        public int FailCounter{ get; set; }
        public readonly CUpdaterSettings UpdaterSettings;

        public CEmail()
        {
            ProcessingTime = DateTime.Now.AddSeconds(CDefs.TimeWait);
            DateAdd = DateTime.Now;
        }
        public CEmail(CMailData data, CUpdaterSettings updaterSettings)
        {
            MimeData = data.MimeData;
            SearchKey = data.SearchKey;
            CharsetName = data.CharsetName;
            EmailFrom = data.EmailFrom;
            ProcessingTime = DateTime.Now.AddSeconds(CDefs.TimeWait);
            DateAdd = DateTime.Now;
            FailCounter = 0;
            Subject = data.Subject;
            IsWork = false;
            UpdaterSettings = updaterSettings;
            IsResend = data.IsResend;
        }

        public override string ToString()
        {
            return "From: '" + EmailFrom + "', Subject: '" + Subject + "', Fail Counter: " + FailCounter.ToString() + ", Next Update: " + ProcessingTime.ToString("HH:mm:ss");
        }
        public void SetProcessingTime()
        {
            FailCounter += 1;
            // The delay grows with the square of the fail count and adds to the previous due time,
            // not to now: with TimeWait 5, the mail is due at 5 s, then 7.5, 17.5 and 40 s after
            // queueing.
            ProcessingTime = ProcessingTime.AddSeconds(0.5 * Math.Pow(FailCounter, 2) * CDefs.TimeWait);
        }
    }
}
