using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Common;

namespace Settings.Actions
{
    /// <summary>List of files paths aka list of strings.</summary>
    [CollectionDataContract(Namespace = "http://www.calnelia.com")]
    public class FilePathsList : List<string>, IDirtyIndicatorHost
    {
        /// <summary>Gets or sets dirty indicator object.</summary>
        public CDirtyIndicator DirtyIndicator
        {
            get { return m_dirtyIndicator; }
            set { m_dirtyIndicator = value; }
        }

        /// <summary>
        /// The method adds a new file path to a list.
        /// </summary>
        /// <param name="strPath">Path to a file that is going to be added to the list.</param>
        public new void Add(string strPath)
        {
            // Marked dirty before the change; the indicator may be null after deserialization.
            if (m_dirtyIndicator != null)
                m_dirtyIndicator.IsDirty = true;
            // The new modifier hides List.Add, so calls through a List<string> or IList reference
            // skip the dirty marking.
            base.Add(strPath);
        }

        /// <summary>The method removes a file path from a list/</summary>
        /// <param name="strPath">Path to a file that has to be removed.</param>
        public new void Remove(string strPath)
        {
            // Marked dirty even when the path is not in the list.
            if (m_dirtyIndicator != null)
                m_dirtyIndicator.IsDirty = true;
            base.Remove(strPath);
        }

        /// <summary>Converts all list items into a string.</summary>
        /// <returns>Converted string.</returns>
        public override string ToString()
        {
            StringBuilder strb = new StringBuilder();
            foreach (string strPath in this)
            {
                // Every entry is printed, empty ones included, joined with "; ".
                if (strb.Length > 0)
                    strb.Append("; ");
                strb.Append(strPath);
            }
            return strb.ToString();
        }

        /// <summary>Used to track list changes.</summary>
        protected CDirtyIndicator m_dirtyIndicator = new CDirtyIndicator();
    }
}
