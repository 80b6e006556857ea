// Stand-in for the maker's EWS proxy (C2EWS): an item's identity.
namespace C2EWS
{
    /// <summary>
    /// Id and change key of a mailbox item; an update needs the item's current change key.
    /// </summary>
    public class CItem
    {
        public CItem(string strItemId, string strChangeKey)
        {
            ItemId = strItemId;
            ChangeKey = strChangeKey;
        }

        public string ItemId { get; private set; }

        public string ChangeKey { get; private set; }
    }
}
