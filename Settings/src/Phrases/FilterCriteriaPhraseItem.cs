using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common;

namespace Settings.Phrases
{
    /// <summary>
    /// Only the container's Add and Remove mark dirty; setters here change values silently.
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class KeywordDesc
    {
        /// <summary>
        /// <see cref="CDirtyIndicator"/> object that marks that item was changed.
        /// </summary>
        [NonSerialized]
        protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
        /// <summary>
        /// Keyword to search.
        /// </summary>
        string m_strKeyword = "";

        /// <summary>
        /// Should the item be trimmed before match.
        /// </summary>
        bool m_bTrim = true;

        /// <summary>
        /// Location of the keyword
        /// </summary>
        EnumTextSearchLocation m_searchLocation = EnumTextSearchLocation.locationBody | EnumTextSearchLocation.locationSubject;

        /// <summary>
        /// Creates the object.
        /// </summary>
        public KeywordDesc()
        {
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="strKeyword">Keyword to search.</param>
        public KeywordDesc(string strKeyword)
        {
            m_strKeyword = strKeyword;
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="strKeyword">Keyword</param>
        /// <param name="bTrim">Should keyword be trimmed</param>
        public KeywordDesc(string strKeyword, bool bTrim)
        {
            m_strKeyword = strKeyword;
            m_bTrim = bTrim;
        }

        /// <summary>
        /// Gets or sets forbidden keyword
        /// </summary>
        [DataMember]
        public string Keyword
        {
            get { return m_strKeyword; }
            set { m_strKeyword = value; }
        }

        [DataMember]
        public bool Trim
        {
            get { return m_bTrim; }
            set { m_bTrim = value; }
        }

        /// <summary>
        /// Gets or sets search location
        /// </summary>
        [DataMember]
        public EnumTextSearchLocation SearchLocation
        {
            get { return m_searchLocation; }
            set { m_searchLocation = value; }
        }

        /// <summary>
        /// <see cref="CDirtyIndicator"/> object that marks that item was changed.
        /// </summary>
        public CDirtyIndicator DirtyIndicator
        {
            get
            {
                return m_dirtyIndicator;
            }
            set
            {
                m_dirtyIndicator = value;
            }
        }
    }

    /// <summary>
    /// Keywords are unique within the container, compared by exact, case-sensitive text.
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class KeywordDescContainer : List<KeywordDesc>, IDirtyIndicatorHost
    {
        /// <summary>
        /// <see cref="CDirtyIndicator"/> object that marks that object was changed.
        /// </summary>
        [NonSerialized]
        protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();

        /// <summary>
        /// Creates the object.
        /// </summary>
        public KeywordDescContainer() :
            base()
        {
        }

        /// <summary>
        /// Adds new description to the container.
        /// </summary>
        /// <param name="desc">Description to add.</param>
        /// <returns><c>true</c> if description was added, <c>false</c> if a description with the same keyword already exists.</returns>
        public bool Add(KeywordDesc desc)
        {
            // A duplicate is rejected without marking dirty or changing the item's indicator.
            if (Exists(item => item.Keyword == desc.Keyword))
            {
                return false;
            }
            // The item takes the shared indicator before it is added.
            desc.DirtyIndicator = m_dirtyIndicator;
            base.Add(desc);
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
            return true;
        }

        /// <summary>
        /// Removes specified desc from the container.
        /// </summary>
        /// <param name="desc">Description to remove.</param>
        public void Remove(KeywordDesc desc)
        {
            // Removal is by reference, since KeywordDesc does not override Equals; marked dirty
            // even if nothing was removed.
            base.Remove(desc);
            if (m_dirtyIndicator != null)
            {
                m_dirtyIndicator.IsDirty = true;
            }
        }

        /// <summary>
        /// Checks if the container has subject keywords.
        /// </summary>
        /// <returns><c>true</c> if container has subject keywords; <c>false</c> if it doesn't.</returns>
        public bool HasSubjectKeywords()
        {
            foreach (KeywordDesc desc in this)
            {
                // SearchLocation is a flag set, so one keyword can count for both subject and
                // body.
                if (0 != (desc.SearchLocation & EnumTextSearchLocation.locationSubject))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if the container has body keywords.
        /// </summary>
        /// <returns><c>true</c> if container has body keywords; <c>false</c> if it doesn't.</returns>
        public bool HasBodyKeywords()
        {
            foreach (KeywordDesc desc in this)
            {
                if (0 != (desc.SearchLocation & EnumTextSearchLocation.locationBody))
                {
                    return true;
                }
            }
            return false;
        }

        #region IDirtyIndicatorHost Members

        /// <summary>
        /// Gets the dirty indicator.
        /// </summary>
        /// <value>The dirty indicator.</value>
        public CDirtyIndicator DirtyIndicator
        {
            get
            {
                return m_dirtyIndicator;
            }
            set
            {
                // Propagated so every item keeps sharing the container's indicator.
                m_dirtyIndicator = value;
                foreach (KeywordDesc desc in this)
                {
                    desc.DirtyIndicator = value;
                }
            }
        }

        #endregion
    }
}
