/*
 * Holds the settings of a compress-attachments rule action: a size threshold and a set of file
 * extensions exempt from compression, seeded with four image extensions. The threshold setter
 * flags the shared CDirtyIndicator, and the DirtyIndicator setter passes that same indicator to
 * the exception set. Description renders the threshold as a formatted file size inside a link
 * bound to this instance.
 */
using System;
using System.Collections.Generic;
using Common;
using ER.Shared.Settings;

namespace Legacy
{
    [Serializable]
    public partial class CRuleActionCompressAttachments : IRuleActionDesc, IDirtyIndicatorHost
    {
        [Serializable]
        class CComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                // Compares using the current culture while ignoring case, so "JPG" against "jpg"
                // returns 0.
                return String.Compare(x, y, true);        
            }

            #endregion
        }

        public CRuleActionCompressAttachments()
        {
            m_strID = System.Guid.NewGuid().ToString();
            m_dirtyIndicator = new CDirtyIndicator();

            // 1 * 1024 * 1024 is 1,048,576 bytes.
            m_iCompressionTreshold = 1 * 1024 * 1024; //default set to 1Mb
            m_listExceptions = new CStringSet(new CComparer());

            #region Default exceptions list
            // Extensions are stored without a leading dot.
            m_listExceptions.Add("jpg");
            m_listExceptions.Add("gif");
            m_listExceptions.Add("png");
            m_listExceptions.Add("jpeg");
            #endregion
        }

        /// <summary>
        /// Gets the list of extensions that shouldn't be compressed.
        /// </summary>
        public CStringSet Exceptions
        {
            get
            {
                return m_listExceptions;
            }
        }

        /// <summary>
        /// Gets or sets the compression threshold.
        /// </summary>
        /// <value>The compression threshold.</value>
        public double CompressionTreshold
        {
            get
            {
                return m_iCompressionTreshold;
            }
            set
            {
                // There is no range check, so zero or negative values are stored as given.
                m_iCompressionTreshold = value;
                if(m_dirtyIndicator != null)
                    m_dirtyIndicator.IsDirty = true;
            }
        }
        #region IRuleActionDesc Members

        /// <summary>
        /// Gets display name of the rule action.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return "Compress attachments";
            }

        }

        public CDescription Description
        {
            get
            {
                CDescription description = new CDescription();
                description.Add(new CDescriptionPartText("Compress attachments bigger than"));
                // The custom provider formats the threshold as a file size through the "fs"
                // specifier. That text becomes the link label, so the description reads "Compress
                // attachments bigger than" followed by the size.
                string sAtachmentsTreshold = string.Format(new C2Common.CFileSizeFormatProvider(true), "{0:fs}", m_iCompressionTreshold);

                description.Add(new CDescriptionPartLink(sAtachmentsTreshold, this));
                return description;
            }
        }

        #endregion

        #region IDirtyIndicatorHost Members

        /// <summary>
        /// Gets or sets the dirty indicator.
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
                m_dirtyIndicator = value;
                // The exception set shares this action's indicator, so edits made to it can flag
                // the action dirty through that shared object.
                m_listExceptions.DirtyIndicator = value;
            }
        }

        #endregion

        /// <summary>
        /// Gets the ID of the rule action.
        /// </summary>
        public string ID
        {
            get
            {
                return m_strID;
            }
        }

        /// <summary>
        /// Updates the ID.
        /// </summary>
        /// <param name="newID">The new identifier.</param>
        public void SetNewIDAfterClone(string newID)
        {
            // This action has no data directory, so only the ID changes.
            m_strID = newID;
        }
    }

}
