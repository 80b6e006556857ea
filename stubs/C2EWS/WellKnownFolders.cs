// Stand-in for the maker's EWS proxy (C2EWS): the mailbox folders its callers use.
namespace C2EWS
{
    /// <summary>
    /// Well-known mailbox folder; in the stand-in store, a folder of that name in the mailbox's folder.
    /// </summary>
    public enum WellKnownFolders
    {
        SentItems
    }
}
