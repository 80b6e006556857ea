using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common;
using C2Common;

namespace Settings
{
    /// <summary>Contains info about predefined content categories.</summary>
    public class PredefinedCategoriesBuilder
    {
        /// <summary>Builds list of predefined categories for Pro.</summary>
        /// <returns>List of predefined categories for Pro.</returns>
        public static CategoryList BuildCategoriesPRO()
        {
            // Fixed IDs keep the predefined categories stable across installs; Add in CategoryList
            // matches on ID, so re-adding one replaces it.
            CategoryList predefinedCategories = new CategoryList()
            {
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_AUTORESPONDER, -8597906, "B066E15B-30B8-4CA8-833A-57FE8542DEDD"),
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_ATTACHMENT_CONTROL, -9135647, "51500856-DF0B-4FEB-9623-6F4A6D596F20"),
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_FORWARDER, -7111727, "F7FEA91C-8AE4-43BC-8864-0916B3853844"),
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_SENSITIVE_CONTENT_CONTROL, -5522547, "A2B24D84-57F9-4BF5-AB59-E146A07D1525")
            };

            // A new list is built on every call, so callers may change it freely.
            return predefinedCategories;
        }

        /// <summary>Builds list of predefined categories for ER/DA/RD.</summary>
        /// <returns>List of predefined categories for ER/DA/RD.</returns>
        public static CategoryList BuildCategoriesERFamily()
        {
            // Same pattern as the Pro list but with a separate set of fixed IDs.
            CategoryList predefinedCategories = new CategoryList()
            {
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_SIGNATURE, -2520951, "9DE65835-1903-4239-9A9B-6AFE82162868"),
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_DISCLAIMER, -942758, "882EF463-4561-4A9E-855B-C22F690E16F8"),
                new Category(Properties.Resources.IDS_PREDEFINED_ROLE_MARKETING_CAMPAIGN, -1324441, "9467B1FF-9D6E-438F-8BF4-B55E13537B09")
            };

            return predefinedCategories;
        }
    }

    /// <summary>
    /// Basic category descriptor, content roles may derive from it.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class Category : ISyncItem
    {
        /// <summary>
        /// Id of a category (normally a GUID).
        /// </summary>
        [DataMember]
        public string ID { get; set; }

        /// <summary>
        /// Display name of a category.
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Color used to visually distinguish the category.
        /// </summary>
        [DataMember]
        public int Color { get; set; }

        /// <summary>
        /// Hash of almost all category data.
        /// </summary>
        [DataMember]
        public string ContentHash { get; set; }

        /// <summary>
        /// Inits the object
        /// </summary>
        public Category()
        {
            // Each new category gets a fresh GUID unless a constructor or deserialization replaces
            // it.
            ID = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// Inits the object
        /// </summary>
        public Category(string strName, int nColor)
            : this()
        {
            // Throws on a null or empty name before any field is set.
            C2Common.Ensure.ParamNotNullOrEmpty(strName, "strName");

            Name = strName;
            Color = nColor;
            // The hash here covers the random GUID and is recomputed after the ID is replaced.
            CalculateContentHash();
        }

        /// <summary>
        /// Inits the object
        /// </summary>
        public Category(string strName, int nColor, string strID)
            : this(strName, nColor)
        {
            // Replaces the generated GUID, so the earlier hash is stale until the next line.
            ID = strID;

            // Recalculated so the hash reflects the fixed ID and not the discarded GUID.
            CalculateContentHash();
        }

        #region ISyncItem

        /// <summary>
        /// Used to track changes of the object
        /// </summary>
        public CDirtyIndicator DirtyIndicator { get; set; }

        #endregion

        /// <summary>
        /// Calculates hash from rule
        /// </summary>
        /// <returns>Calculated hash</returns>
        public string CalculateContentHash()
        {
            // ContentHash is cleared first so the hash never covers the previous hash value; a
            // stale one would change every result.
            ContentHash = String.Empty;

            using (var strm = new System.IO.MemoryStream())
            {
                // Serializes the whole data contract, so ID, Name and Color all feed the hash, and
                // any new DataMember changes it.
                var dcs = new System.Runtime.Serialization.DataContractSerializer(typeof(Category));

                // The writer must be disposed, which flushes it, before the stream is rewound;
                // otherwise the hash may miss buffered bytes.
                using (var w = System.Xml.XmlWriter.Create(strm))
                {
                    dcs.WriteObject(w, this);
                }

                // Rewinds to the start so ComputeHash reads the full serialized XML.
                strm.Seek(0, System.IO.SeekOrigin.Begin);
                using (var cryptoServiceProvider = new System.Security.Cryptography.MD5CryptoServiceProvider())
                {
                    byte[] result = cryptoServiceProvider.ComputeHash(strm);
                    // MD5 gives 16 bytes, which Base64 turns into a 24-character string.
                    ContentHash = System.Convert.ToBase64String(result);

                    return ContentHash;
                }
            }
        }
    }

    /// <summary>
    /// List of content roles.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class CategoryList : IEnumerable<Category>
    {
        /// <summary>
        /// List of content roles.
        /// </summary>
        private List<Category> m_categories = new List<Category>();

        /// <summary>
        /// Inits the object
        /// </summary>
        public CategoryList()
        {
        }

        /// <summary>
        /// Inits the object
        /// </summary>
        /// <param name="categories">Categories to insert into the list.</param>
        public CategoryList(IEnumerable<Category> categories)
        {
            // Copies the items into a new list; duplicate IDs in the input are kept, unlike with
            // Add.
            this.m_categories = new List<Category>(categories);
        }

        /// <summary>
        /// Adds a category to the list.  If category already exists, overwrites.
        /// </summary>
        /// <param name="category">Category to add to the list.</param>
        public void Add(Category category)
        {
            // Matching is by ID, not by reference, so a second category with the same ID replaces
            // the first in place and keeps its position.
            int nIndex = m_categories.FindIndex(x => { return x.ID == category.ID; });
            if (nIndex >= 0)
            {
                m_categories[nIndex] = category;
            }
            else
            {
                m_categories.Add(category);
            }
        }

        /// <summary>
        /// Removes a category from the list.
        /// </summary>
        /// <param name="category">Category to remove.</param>
        public void Remove(Category category)
        {
            // Removal uses reference equality, since Category does not override Equals; removing
            // null or a non-member does nothing.
            this.m_categories.Remove(category);
        }

        /// <summary>Removes element with the given Id from the list. Do nothing if the element doesn't exists.</summary>
        /// <param name="strId">Id of the element that should be removed.</param>
        public void Remove(string strId)
        {
            C2Common.Ensure.ParamNotNull(strId, "strId");
            // FirstOrDefault yields null when no ID matches, and List.Remove(null) then does
            // nothing.
            Remove(m_categories.Where(x => x.ID == strId).FirstOrDefault());
        }

        /// <summary>
        /// Checks if the category exists in the list.
        /// </summary>
        /// <param name="category">Category to check for.</param>
        /// <returns><c>true</c> if category is in the list, <c>false</c> if not.</returns>
        public bool Contains(Category category)
        {
            // Checks the reference, not the ID; use Find to look up by ID.
            return m_categories.Contains(category);
        }

        #region IEnumerable Members

        /// <summary>
        /// Gets an enumerator to the <see cref="CategoryList"/>.
        /// </summary>
        /// <returns>IEnumerator instance.</returns>
        public IEnumerator<Category> GetEnumerator()
        {
            return this.m_categories.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Gets the number of contained categories.
        /// </summary>
        public int Count
        {
            get
            {
                return m_categories.Count;
            }
        }

        /// <summary>Returns element with the given Id (or <c>null</c> if element with such Id doesn't exists).</summary>
        /// <param name="strId">Id of the searched element.</param>
        /// <returns>Found element (or <c>null</c>).</returns>
        public Category Find(string strId)
        {
            // Returns the first match or null.
            return m_categories.Find(cat => cat.ID == strId);
        }

        /// <summary>
        /// Removes all categories.
        /// </summary>
        public void Clear()
        {
            m_categories.Clear();
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.m_categories.GetEnumerator();
        }

        #endregion

    }
}
