/*
 * Serializable pair of boolean switches passed to the updater with the mail data; both start
 * false.
 */
using System;
namespace SentItemsUpdater.Interface
{
    [Serializable]
    public class CUpdaterSettings
    {
        public CUpdaterSettings()
        {
        }

        public bool ReplaceOutlookCopy
        {
            get;
            set;
        }

        public bool CreateAllCopies
        {
            get;
            set;
        }
    }
}
