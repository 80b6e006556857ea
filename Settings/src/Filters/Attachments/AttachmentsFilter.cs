using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using C2Common;

namespace Settings.Filters.Attachments
{
    #region AttachmentsFilenamesCollection

    /// <summary>
    /// Represents a list of strings with name
    /// </summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class AttachmentsFilenamesCollection : List<string>
    {
        /// <summary>
        /// Name of the collection
        /// </summary>
        string m_name = string.Empty;

        public AttachmentsFilenamesCollection()
            : base()
        {
        }

        /// <summary>
        /// Creates the collection
        /// </summary>
        /// <param name="name">Name of the collection</param>
        public AttachmentsFilenamesCollection(string name)
            : base()
        {
            // A null name is kept as null; ToString treats it the same as empty.
            m_name = name;
        }

        /// <summary>
        /// Creates the collection
        /// </summary>
        /// <param name="name">Name of the collection</param>
        /// <param name="fileNamePatterns">Initial collection to add</param>
        public AttachmentsFilenamesCollection(string name, IEnumerable<string> fileNamePatterns)
            : base()
        {
            m_name = name;
            // Patterns are added as given, including null or empty ones, which Collection skips
            // when printing.
            AddRange(fileNamePatterns);
        }

        public override string ToString()
        {
            string strBefore = string.Empty;
            string strAfter = string.Empty;
            // The name and brackets are added only when a name is set, e.g. "Docs (doc; pdf;)" or
            // just "doc; pdf;".
            if (!string.IsNullOrEmpty(m_name))
            {
                strBefore = m_name + " (";
                strAfter = ")";
            }
            return string.Format("{0}{1}{2}", strBefore, this.Collection, strAfter);
        }

        /// <summary>
        /// Name of the collection (for example extension debt)
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// Strings of the collection (for example doc, pdf, xls) divided with semicolons
        /// </summary>
        public string Collection
        {
            get
            {
                StringBuilder collection = new StringBuilder();
                foreach (string pattern in this)
                {
                    // Each kept pattern is followed by "; ", and Trim drops only the last space,
                    // so the result ends in ";".
                    if (!String.IsNullOrEmpty(pattern))
                        collection.Append(pattern + "; ");
                }
                // Removes the trailing space from the last "; ".
                return collection.ToString().Trim();
            }
        }
    }

    /// <summary>
    /// Represents a list of filenames collections
    /// </summary>
    public class AttachmentsFilenamesCollectionsArray : IEnumerable<AttachmentsFilenamesCollection>
    {
        /// <summary>
        /// Inner list that is wrapped
        /// </summary>
        protected List<AttachmentsFilenamesCollection> m_data = new List<AttachmentsFilenamesCollection>();

        /// <summary>
        /// Number of items in the collection
        /// </summary>
        public int Count
        {
            get { return m_data.Count; }
        }

        /// <summary>
        /// Adds new item to the datasource
        /// </summary>
        /// <param name="item">Item to add</param>
        public void Add(AttachmentsFilenamesCollection item)
        {
            // No duplicate check; the same collection can be added twice.
            m_data.Add(item);
        }

        /// <summary>
        /// Creates a string from this object
        /// </summary>
        /// <returns>A string from this object</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            foreach (AttachmentsFilenamesCollection col in m_data)
            {
                // The separator is " ;" between collections.
                if (sb.Length > 0)
                    sb.Append(" ;");
                sb.Append(col.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// Gets IEnumerator
        /// </summary>
        /// <returns>IEnumerator</returns>
        public IEnumerator<AttachmentsFilenamesCollection> GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_data.GetEnumerator();
        }

        #endregion
    }

    #endregion

    #region AttachmentsSizeDesc

    /// <summary>
    /// Contains information about allowed and denied size of attachments
    /// </summary>
    [DataContract(Namespace = "http://www.calnelia.com")]
    public class AttachmentsSizeDesc
    {
        /// <summary>
        /// Options declaring what part of an outlook item to check
        /// </summary>
        public enum EnumWhatToCheck : int
        {
            /// <summary>
            /// Sum of all attachment sizes.
            /// </summary>
            TotalSize,
            /// <summary>
            /// Size of the single largest attachment.
            /// </summary>
            LargestSize
        }

        /// <summary>
        /// Constants defining units for the attachments if their size is expressed in Kilobytes or Megabytes.
        /// </summary>
        public enum EnumAttachmentSizeUnit : int
        {
            KB,
            MB
        }

        /// <summary>
        /// Minimum and maximum allowed size for attachment
        /// </summary>
        [DataContract(Namespace = "http://www.calnelia.com")]
        public class SizeDesc
        {
            /// <summary>
            /// Value of the allowed or denied size
            /// </summary>
            [DataMember]
            public decimal Value { get; set; }

            /// <summary>
            /// Unit of the allowed or denied attachment size
            /// </summary>
            [DataMember]
            public EnumAttachmentSizeUnit Unit { get; set; }

            /// <summary>
            /// Value tells whether this conditions parts is used or not.
            /// </summary>
            [DataMember]
            public bool Enabled { get; set; }

            /// <summary>
            /// Constructs the object
            /// </summary>
            public SizeDesc()
            {
                // A default bound is disabled, so its value and unit are ignored.
                this.Value = 0;
                this.Unit = EnumAttachmentSizeUnit.KB;
                this.Enabled = false;
            }

            /// <summary>
            /// Constructs the object and enables the "From" or "To" condition 
            /// </summary>
            /// <param name="iSize">Minimum and maximum allowed size</param>
            public SizeDesc(decimal iSize)
            {
                Value = iSize;
                // Giving a size enables this bound; the unit is always KB here.
                Enabled = true;
                Unit = EnumAttachmentSizeUnit.KB;
            }

            public override string ToString()
            {
                // Prints e.g. "500 KB".
                return string.Format("{0} {1}", Value, Unit);
            }
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        public AttachmentsSizeDesc()
        {
            // Both bounds start disabled, so ToString returns empty until one is enabled.
            this.WhatToCheck = EnumWhatToCheck.LargestSize;
            this.From = new SizeDesc();
            this.To = new SizeDesc();
        }

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="whatToCheck">Option declaring what part of an outlook item to check</param>
        /// <param name="sizeFrom">Minimum allowed attachments size</param>
        /// <param name="sizeTo">Maximum allowed attachments size</param>
        public AttachmentsSizeDesc(EnumWhatToCheck whatToCheck, SizeDesc sizeFrom, SizeDesc sizeTo)
        {
            this.WhatToCheck = whatToCheck;
            // From and To are stored as given; ToString reads Enabled on both, so neither may be
            // null.
            this.From = sizeFrom;
            this.To = sizeTo;
        }

        /// <summary>
        /// Option declaring what part of an outlook item to check
        /// </summary>
        [DataMember]
        public EnumWhatToCheck WhatToCheck { get; set; }

        /// <summary>
        /// Minimum allowed attachments size
        /// </summary>
        [DataMember]
        public SizeDesc From { get; set; }

        /// <summary>
        /// Maximum allowed attachments size
        /// </summary>
        [DataMember]
        public SizeDesc To { get; set; }

        /// <summary>
        /// Creates string from the object
        /// </summary>
        public override string ToString()
        {
            string strResult = string.Empty;
            if (this.WhatToCheck == EnumWhatToCheck.TotalSize)
            {
                strResult += "Total size of attachments is";
            }
            else
            {
                strResult += "Single attachment size is";
            }

            // Both enabled gives "between", From alone gives "bigger than", To alone gives
            // "smaller than"; the order matters.
            if (this.From.Enabled && this.To.Enabled)
            {
                // e.g. "Total size of attachments is between 10 KB and 5 MB".
                strResult += string.Format(" between {0} and {1}", this.From, this.To);
                return strResult;
            }
            else if (this.From.Enabled)
            {
                strResult += string.Format(" bigger than {0}", this.From);
                return strResult;
            }
            else if (this.To.Enabled)
            {
                strResult += string.Format(" smaller than {0}", this.To);
                return strResult;
            }
            // With no bound enabled the whole text is dropped, including the prefix built above.
            return string.Empty;
        }
    }
    #endregion
}
