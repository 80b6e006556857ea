/*
 * Tracks a list of sync items against their downloaded state so that changes can be returned as
 * one snapshot. Each entry is wrapped in a CItem typed downloaded or created, and IDs of removed
 * entries collect in a deleted list. CalculateSnapshot finds modified items by comparing each
 * downloaded item's stored ContentHash with a freshly computed one. One Common.CDirtyIndicator is
 * shared with every item and flagged by the add, remove and move calls. MarkNewItemssAsUploaded
 * turns created items into downloaded ones so that later snapshots stop reporting them as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Settings
{
    /// <summary>
    /// Contract for items held in SyncContainer: an ID used for lookup and deletion, a dirty
    /// indicator that the container assigns, and a stored hash that is compared with the result of
    /// CalculateContentHash.
    /// </summary>
    public interface ISyncItem
    {
        [DataMember]string ID {get;set;}
        Common.CDirtyIndicator DirtyIndicator {get; set;}
        [DataMember]string ContentHash {get;set;}

        /// <summary>
        /// Returns a hash of the item's current content; the container compares it with ContentHash
        /// as a plain string, and for created items it discards the result.
        /// </summary>
        string CalculateContentHash();
    }

    public abstract class SyncContainer<T> : Common.IDirtyIndicatorHost, IEnumerable<T> where T: class, ISyncItem
    {

        /// <summary>
        /// created items are returned whole in a snapshot; downloaded items are returned only when
        /// their hash has changed.
        /// </summary>
        public enum EnumItemType
        {
            downloaded,
            created
        }

        public class CItem
        {
             public CItem(T item, EnumItemType type)
            {
                ItemDesc = item;
                Type = type;
            }

            public T ItemDesc {get; private set;}
            public EnumItemType Type {get; set;}

            /// <summary>
            /// Once a created item becomes downloaded, later snapshots compare its hash instead of
            /// listing it as created.
            /// </summary>
            public void MarkAsUploaded()
            {
                Type = EnumItemType.downloaded;
            }
        }

        /// <summary>
        /// The order of this list is the order used by the indexer, enumeration, Move and
        /// InsertNew.
        /// </summary>
        protected List<CItem> m_items = new List<CItem>();

        /// <summary>
        /// Add, AddNew and InsertNew take an ID back out of this list. List.Remove drops only the
        /// first occurrence, so an ID removed twice is still listed after one re-add.
        /// </summary>
        protected List<string> m_itemsDeleted = new List<string>();
        
        /// <summary>
        /// Keeps the indicator created by the field initializer and starts with no items.
        /// </summary>
        public SyncContainer()
        {}

        /// <summary>
        /// Every given item counts as downloaded and receives the given indicator, which is not
        /// flagged. The items sequence and each item must be non-null.
        /// </summary>
        public SyncContainer(Common.CDirtyIndicator dirtyIndicator, IEnumerable<T> items)
        {
            m_dirtyIndicator = dirtyIndicator;
            foreach(var item in items)
            {
                item.DirtyIndicator = dirtyIndicator;
                m_items.Add(new CItem(item, EnumItemType.downloaded));
            }
        }

        /// <summary>
        /// Created items have their hashes computed and are returned whole. Each downloaded item
        /// whose stored hash differs from the recomputed one is first passed to the optional
        /// callback and then added to the modified list. Example: an item stored with hash A that
        /// now computes B is reported; one that still computes A is not.
        /// </summary>
        public virtual ItemsSnapshotT<T> CalculateSnapshot(Action<T> BeforeItemAddToModifiedCollection = null)
        {
            // These queries are deferred: allIds and createdItems are only turned into arrays at
            // the return, after both hashing loops have run, and allIds includes created items.
            var allIds = m_items.Select(x => x.ItemDesc.ID);
            IEnumerable<T> createdItems = m_items.Where(x => x.Type == EnumItemType.created).Select(x => x.ItemDesc);
            IEnumerable<T> downloadedItems = m_items.Where(x => x.Type == EnumItemType.downloaded).Select(x => x.ItemDesc);
            
            foreach(var item in createdItems)
            {
                item.CalculateContentHash();
            }

            List<T> modifiedItems = new List<T>();
            foreach (var item in downloadedItems)
            {
                // The stored hash is read before the recompute call; equal strings mean the item
                // is unchanged.
                string strDownloadedItemHash = item.ContentHash;
                string strCalculatedHash = item.CalculateContentHash();
                if (strDownloadedItemHash != strCalculatedHash)
                {
                    if (BeforeItemAddToModifiedCollection != null)
                    {
                        BeforeItemAddToModifiedCollection(item);
                    }
                    modifiedItems.Add(item);
                }
            }
            
            return new ItemsSnapshotT<T>(allIds.ToArray(), m_itemsDeleted.ToArray(), createdItems.ToArray(), modifiedItems.ToArray());
        }

        #region add/delete update

        /// <summary>
        /// For derived containers only: the item counts as downloaded, so a snapshot reports it
        /// only if its hash later changes, never as created.
        /// </summary>
        protected void Add(T item)
        {
            if(m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            item.DirtyIndicator = m_dirtyIndicator;
            m_items.Add(new CItem(item, EnumItemType.downloaded));
            m_itemsDeleted.Remove(item.ID);
        }

        /// <summary>
        /// Appends the item as created so the next snapshot lists it among created items; nothing
        /// checks for an existing item with the same ID.
        /// </summary>
        public void AddNew(T item)
        {
            if(m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            item.DirtyIndicator = m_dirtyIndicator;
            m_items.Add(new CItem(item, EnumItemType.created));
            m_itemsDeleted.Remove(item.ID);
        }

        public void InsertNew(int index, T item)
        {
            if(m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            item.DirtyIndicator = m_dirtyIndicator;
            // An index outside 0..Count appends instead of throwing, and Count itself also
            // appends. Example: with 3 items, both index 3 and index 7 place the item last.
            if(index < 0 || index > m_items.Count)
            {
                m_items.Add(new CItem(item, EnumItemType.created));
            }
            else
            {
                m_items.Insert(index, new CItem(item, EnumItemType.created));
            }
            
            m_itemsDeleted.Remove(item.ID);
        }

        /// <summary>
        /// Removes every entry with this ID and records the ID as deleted even when nothing
        /// matched, so unknown IDs still appear in the snapshot's deleted list.
        /// </summary>
        public void Remove(string strItemID)
        {
            if(m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            m_items.RemoveAll(x =>
                {var item = x.ItemDesc;
                 return item.ID == strItemID;
            });
            m_itemsDeleted.Add(strItemID);   
        }

        /// <summary>
        /// Records every current ID as deleted, including created items never uploaded, and does
        /// not flag the indicator.
        /// </summary>
        public void RemoveAll()
        {
            m_itemsDeleted.AddRange(m_items.Select(x => { var item = x.ItemDesc; return item.ID; }));
            m_items.Clear();
        }

        /// <summary>
        /// Returns the first item with a matching ID, or null when there is none.
        /// </summary>
        public T FindByID(string strItemID)
        {
            var item = m_items.FirstOrDefault(x => { var desc = x.ItemDesc; return desc.ID == strItemID; });
            return item == null ? null : item.ItemDesc;
        }

        /// <summary>
        /// Call this after created items have been uploaded; from then on they count as downloaded
        /// and are compared by hash.
        /// </summary>
        public void MarkNewItemssAsUploaded()
        {
            foreach(var item in m_items.Where(x => x.Type == EnumItemType.created))
            {
                item.MarkAsUploaded();
            }
        }

        /// <summary>
        /// Out-of-range or equal indexes return with no change and no dirty flag. The destination
        /// may equal Count and is clamped after the removal. Example: with A,B,C, Move(0,3) removes
        /// A and inserts it at min(3,2)=2, giving B,C,A.
        /// </summary>
        public void Move(int indexSource, int indexDestination)
        {
            if(indexSource < 0 || indexSource >= m_items.Count || 
                indexDestination < 0 || indexDestination > m_items.Count || indexSource == indexDestination)
                return;
            CItem item = m_items[indexSource];
            m_items.RemoveAt(indexSource);
            m_items.Insert(Math.Min(indexDestination, m_items.Count), item);
            if (m_dirtyIndicator != null)
                m_dirtyIndicator.IsDirty = true;
        }

        #endregion

        public int Count
        {
            get{return m_items.Count;}
        }

        /// <summary>
        /// An out-of-range index throws from the underlying list.
        /// </summary>
        public T this [int iIndex]
        {
            get{return m_items[iIndex].ItemDesc;}
        }

        #region IDirtyIndicatorHost

        /// <summary>
        /// Replaces the indicator and pushes it into every current item; items added later receive
        /// it from the add methods.
        /// </summary>
        public Common.CDirtyIndicator DirtyIndicator
        {
            get{return m_dirtyIndicator;}
            set 
            { 
                m_dirtyIndicator = value;
                foreach(var item in this)
                {
                    item.DirtyIndicator = m_dirtyIndicator;
                }
            }
        }

        /// <summary>
        /// Initialized before any constructor body runs, so the parameterless constructor gets a
        /// fresh indicator.
        /// </summary>
        private Common.CDirtyIndicator m_dirtyIndicator = new Common.CDirtyIndicator();

        #endregion

        #region IEnumerable

        /// <summary>
        /// Lazily enumerates the live list, so adding, removing or moving items during enumeration
        /// makes the list enumerator throw.
        /// </summary>
        public IEnumerator<T> GetEnumerator() 
        {
            return m_items.Select( x => x.ItemDesc).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
        {
            return ((IEnumerable<T>)this).GetEnumerator();
        }
        #endregion
    }
}
