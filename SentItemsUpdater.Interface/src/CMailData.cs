/*
 * Serializable, read-only snapshot of one mail message: its raw MIME bytes plus search key,
 * charset, sender, subject and resend flag.
 */
using System;
namespace SentItemsUpdater.Interface
{
    [Serializable]
    public partial class CMailData
    {
        public readonly byte[] MimeData;

        public readonly string SearchKey;

        public readonly string CharsetName;

        public readonly string EmailFrom;

        public readonly DateTime DateTimeAdd;

        public readonly string Subject;

        public readonly bool IsResend;

        public CMailData()
        {
            // Uses local clock time, not UTC.
            DateTimeAdd = DateTime.Now;
        }
    }
}
