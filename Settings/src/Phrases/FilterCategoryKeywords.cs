using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Common;
using C2Common;

namespace Settings.Phrases
{
    /// <summary>
    /// Defines a category of phrases that are criteria couterparts
    /// for rule actions. An instance of a category can be individually
    /// referenced by each Criterion and/or Action object
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class ContentCategoryDesc : IComparable
    {
        /// <summary>Indicates whether the filter is active or not.</summary>
        bool m_bActive;

        /// <summary>Category name.</summary>
        string m_strCategoryName;

        /// <summary>Minimal score.</summary>
        int m_iMinimalScore;

        /// <summary>Search location.</summary>
        EnumTextSearchLocation m_searchLocation;

        /// <summary>Dirty indicator.</summary>
        [NonSerialized]
        protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentCategoryDesc"/> class.
        /// </summary>
        public ContentCategoryDesc()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContentCategoryDesc"/> class.
        /// </summary>
        public ContentCategoryDesc(string strCategoryName, int iMinimalScore, bool bActive, EnumTextSearchLocation searchLocation)
        {
            // Fields are set directly, so this constructor never marks anything dirty.
            m_strCategoryName = strCategoryName;
            m_iMinimalScore = iMinimalScore;
            m_searchLocation = searchLocation;
            m_bActive = bActive;
        }

        #region Properties

        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        /// <value>The category name.</value>
        [DataMember]
        public string CategoryName
        {
            get { return m_strCategoryName; }
            set
            {
                // The indicator may be null after deserialization, because field initializers do
                // not run then.
                if (m_dirtyIndicator != null)
                {
                    // Marked dirty on every set, even when the value is unchanged.
                    m_dirtyIndicator.IsDirty = true;
                }
                m_strCategoryName = value;
            }
        }

        /// <summary>
        /// Gets or sets the minimal score.
        /// </summary>
        /// <value>The minimal score.</value>
        [DataMember]
        public int MinimalScore
        {
            get { return m_iMinimalScore; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }
                m_iMinimalScore = value;
            }
        }

        /// <summary>
        /// Gets or sets the search location.
        /// </summary>
        /// <value>The search location.</value>
        [DataMember]
        public EnumTextSearchLocation SearchLocation
        {
            get { return m_searchLocation; }
            set
            {
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }
                m_searchLocation = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ContentCategoryDesc"/> is active.
        /// </summary>
        /// <value><c>true</c> if active; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool Active
        {
            get { return m_bActive; }
            set
            {
                // Unlike the other setters, this one skips unchanged values, so setting the same
                // state never marks the item dirty.
                if (value == m_bActive)
                {
                    return;
                }
                if (m_dirtyIndicator != null)
                {
                    m_dirtyIndicator.IsDirty = true;
                }
                m_bActive = value;
            }
        }

        /// <summary>
        /// Gets or sets the dirty indicator.
        /// </summary>
        /// <value>The dirty indicator.</value>
        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            // Containers replace this with their shared indicator, so editing any category marks
            // the whole container dirty.
            set { m_dirtyIndicator = value; }
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException for other types, and a null argument makes
            // desc.CategoryName throw.
            ContentCategoryDesc desc = (ContentCategoryDesc)obj;
            // A culture-aware, case-sensitive comparison of names; a null name sorts first.
            return String.Compare(this.CategoryName, desc.CategoryName);
        }

        #endregion
    }

    /// <summary>
    /// Contains information about categories and their scores
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com", ItemName = "Category")]
    public class ContentCategoryDescContainer : Dictionary<string, ContentCategoryDesc>, IDirtyIndicatorHost
    {
        /// <summary>
        /// <see cref="CDirtyIndicator"/> object that marks that object was changed.
        /// </summary>
        [NonSerialized]
        protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        /// <summary>
        /// Creates empty object.
        /// </summary>
        public ContentCategoryDescContainer()
            : base()
        {

        }

        /// <summary>
        /// Used for binary serialization
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        public ContentCategoryDescContainer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Goes through Add, so the container ends up dirty and every item shares its indicator; a
        /// duplicate name throws.
        /// </summary>
        public ContentCategoryDescContainer(IEnumerable<ContentCategoryDesc> categories)
            : base()
        {
            foreach (ContentCategoryDesc desc in categories)
            {
                Add(desc);
            }
        }

        /// <summary>
        /// Synchronizes categories state with the database.
        /// </summary>
        /// <param name="database">Database to sync categiries with.</param>
        public void SynchronizeWithDatabase(PhrasesDatabase database, bool bSetIsDirty)
        {
            // Containers in the database decide which categories exist; names are compared
            // exactly.
            HashSet<string> containersNames = new HashSet<string>(database.GetContainersNames());
            HashSet<string> categoriesNames = new HashSet<string>(Keys);

            {//Add missing categories
                HashSet<string> addedCategories = new HashSet<string>(containersNames);
                // Names that are in the database but not yet here.
                addedCategories.ExceptWith(categoriesNames);
                foreach (string category in addedCategories)
                {
                    // New categories start inactive, with minimal score 10, searching body and
                    // subject.
                    ContentCategoryDesc desc = new ContentCategoryDesc(category, 10, false, EnumTextSearchLocation.locationBody | EnumTextSearchLocation.locationSubject);
                    // Shares the container's indicator so later edits to it mark the container
                    // dirty.
                    desc.DirtyIndicator = m_dirtyIndicator;
                    // base.Add skips the dirty marking of the overload below, so dirtiness here
                    // depends only on bSetIsDirty.
                    base.Add(desc.CategoryName, desc);
                }

                if (bSetIsDirty)
                {
                    if (m_dirtyIndicator != null && addedCategories.Count > 0)
                    {
                        m_dirtyIndicator.IsDirty = true;
                    }
                }
            }

            {//Remove unneded categories
                HashSet<string> removedCategories = new HashSet<string>(categoriesNames);
                // Names that are here but no longer in the database.
                removedCategories.ExceptWith(containersNames);
                foreach (string category in removedCategories)
                {
                    // Removing while looping is fine, because the loop walks a separate set and
                    // not the dictionary.
                    base.Remove(category);
                }

                if (bSetIsDirty)
                {
                    if (m_dirtyIndicator != null && removedCategories.Count > 0)
                    {
                        m_dirtyIndicator.IsDirty = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the all category names.
        /// </summary>
        /// <returns>Array of all categories contained</returns>
        public IEnumerable<string> GetAllCategoryNames()
        {
            // A live view of the keys, which changes when the container does.
            return Keys;
        }

        /// <summary>
        /// Gets active categories (i.e. that must be summed to decide whether
        /// a condition is met)
        /// </summary>
        /// <returns>Names of all active categories, each followed by a semicolon</returns>
        public string ActiveCategoriesNames
        {
            get
            {
                // Each active name is followed by ";", e.g. "A;B;"; the result is empty when none
                // are active.
                StringBuilder sb = new StringBuilder();

                foreach (ContentCategoryDesc category in this.Values)
                {
                    if (category.Active)
                    {
                        sb.Append(category.CategoryName);
                        sb.Append(";");
                    }
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Checks if the given category is active and participates in filtering.
        /// </summary>
        /// <param name="strCategoryName">Name of the category to check.</param>
        /// <returns><c>true</c> if category is active; <c>false</c> if it isn't.</returns>
        public bool IsActiveCategory(string strCategoryName)
        {
            ContentCategoryDesc desc = null;
            // A missing name or a null entry both count as inactive.
            if (!TryGetValue(strCategoryName, out desc) || desc == null)
            {
                //The requested category doesn't exist
                return false;
            }
            return desc.Active;
        }

        #region Add & Remove

        /// <summary>
        /// Add the specified desc to the database.
        /// </summary>
        /// <param name="desc">The desc.</param>
        public void Add(ContentCategoryDesc desc)
        {
            if (m_dirtyIndicator != null)
            {
                // Marked dirty before the key check, so a duplicate name throws yet still leaves
                // the container dirty.
                m_dirtyIndicator.IsDirty = true;
            }
            // The added item shares the container's indicator, replacing its own.
            desc.DirtyIndicator = m_dirtyIndicator;
            // Keyed by the current name; renaming the item later leaves the key as it was.
            Add(desc.CategoryName, desc);
        }

        /// <summary>
        /// Removes the specified desc from the database.
        /// </summary>
        /// <param name="desc">The desc.</param>
        public void Remove(ContentCategoryDesc desc)
        {
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }

            // Removes by name, so whatever entry holds that name goes, even if it is another
            // object; marked dirty even if nothing was removed.
            Remove(desc.CategoryName);
        }

        #endregion

        #region IDirtyIndicatorHost Members

        public CDirtyIndicator DirtyIndicator
        {
            get
            {
                return m_dirtyIndicator;
            }
            set
            {
                // Pushed to every current item so the container and items keep sharing one
                // indicator.
                m_dirtyIndicator = value;
                foreach (ContentCategoryDesc desc in this.Values)
                {
                    desc.DirtyIndicator = value;
                }
            }
        }

        #endregion
    }

}
