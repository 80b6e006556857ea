using System;
using System.Configuration;

namespace SentItemsUpdater.Service
{
    /// <summary>
    /// Container for constants (configuration keys and their values).
    /// </summary>
    public class CDefs
    {
        /// <summary>
        /// GUID and name of the extended property that stores an EEmailStatus on Sent Items
        /// messages. Changing either makes messages marked earlier unrecognisable.
        /// </summary>
        public const string MailUpdateExtendedPropertyGuid = "{C11FF724-AA03-4555-9952-8FA248A11C3E}";
        public static string  MailUpdateExtendedPropertyName
        {
            get
            {
                return "C2UpdatePro";
            }
        }
        /// <summary>
        /// Time to wait before item will be updated
        /// </summary>
        public static int TimeWait
        {
            get
            {
                // On failure TryParse writes 0 to timeWait, so a non-numeric value gives 0. The
                // default of 5 seconds remains only when the key is missing or empty.
                int timeWait = 5;
                if (System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeWait"] != null                    
                    && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeWait"])
                    && Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeWait"], out timeWait))
                {
                    // Parses the same string TryParse already accepted, so the value does not
                    // change.
                    timeWait = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeWait"]);
                }
                return timeWait;
            }
        }
    /// <summary>
    /// Time to wait before delete items, which not sent from queue
    /// </summary>
        public static int TimeStayItem
        {
            get
            {
                // Same parsing rules as TimeWait: 60 when the key is missing or empty, 0 when it is
                // not an integer. The default outlasts the first three retries of a mail not yet in
                // Sent Items, due 7.5, 17.5 and 40 s after queueing with the default TimeWait.
                // Both the queue purge and the address cache purge use this value.
                int timeStay = 60;
                if (System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeItemStay"] != null
                    && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeItemStay"])
                    && Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeItemStay"], out timeStay))
                {
                    timeStay = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterTimeItemStay"]);
                }
                return timeStay;
            }        
        }

        /// <summary>
        /// Sleep time in ms between queue cycles, when no emails to process
        /// </summary>
        public static int CycleSleepTime
        {
            get
            {
                // Milliseconds. 1000 when the key is missing or empty, 0 when it is not an
                // integer.
                int sleepTime = 1000;
                if (System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterCycleSleepTime"] != null
                    && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterCycleSleepTime"])
                    && Int32.TryParse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterCycleSleepTime"], out sleepTime))
                {
                    sleepTime = Int32.Parse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterCycleSleepTime"]);
                }
                return sleepTime;
            }

        }
        /// <summary>
        /// SentItemsUpdaterStat (bool value)
        /// </summary>

        public static bool ActiveStat
        {
            get
            {
                // Stays false unless the value parses as a boolean; TryParse also leaves false on
                // failure.
                bool isActiveStat = false;
             
                if (System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterStat"] != null
                    && !String.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterStat"])
                    && Boolean.TryParse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterStat"], out isActiveStat))
                {
                    isActiveStat = Boolean.Parse(System.Configuration.ConfigurationManager.AppSettings["SentItemsUpdaterStat"]);
                }
                return isActiveStat;
            }

        }
    }
}
