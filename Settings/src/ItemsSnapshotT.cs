using System.Linq;
using System.Runtime.Serialization; 

namespace Settings
{
    /// <summary>
    /// IDs of items currently present in SyncHub and details of those that are new
    /// (created since the last check), or changed (since the last check)
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    [KnownType(typeof(Settings.Security.SecurityRole))] //server side doesn't know about its existance unless it
    //is referenced explicitly
    [KnownType(typeof(Category))] //same
    [KnownType(typeof(RuleDesc))] //same
    public class ItemsSnapshotT<T>
    {
        /// <summary>
        /// Parameterless constructor for the data contract serializer; all arrays stay null until
        /// set.
        /// </summary>
        public ItemsSnapshotT()
        {
        }

        public ItemsSnapshotT(string[] allItemsIds, string[] deletedItemsIds, T[] newItems, T[] changedItems)
        {
            // The arrays are stored by reference and not copied, so later changes to them show
            // through.
            this.AllItemsIds = allItemsIds;
            this.DeletedItemsIds = deletedItemsIds;
            this.NewItems = newItems;
            this.ChangedItems = changedItems;
        }

        /// <summary>
        /// All Item IDs (like IDs of rules or objects) present on the server side.
        /// </summary>
        [DataMember]
        public string[] AllItemsIds { get; set; }
        /// <summary>
        /// IDs of checked items that have been deleted from SyncHub
        /// </summary>
        [DataMember]
        public string[] DeletedItemsIds { get; set; }
        /// <summary>
        /// Full details of item(s) that have been created
        /// </summary>
        [DataMember]
        public T[] NewItems { get; set; }
        /// <summary>
        /// Full details of item(s) that have been changed
        /// </summary>
        [DataMember]
        public T[] ChangedItems { get; set; }
    }
}
