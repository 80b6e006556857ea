/*
 * A named library entry that bundles three disclaimer template sets (HTML, plain text and RTF),
 * each created with the item and exposed read-only, and that sorts by display name without regard
 * to case.
 */
using System;
using ER.Shared.Settings;

namespace C2HtmlEditor.Settings
{
    [Serializable]
    public class CLibraryItem : IComparable<CLibraryItem>, IComparable
    {
        private string m_strDisplayName;
        private CDisclaimerTemplatesHtml m_htmlTemplates = new CDisclaimerTemplatesHtml();
        private CDisclaimerTemplatesPureText m_textTemplates = new CDisclaimerTemplatesPureText();
        private CDisclaimerTemplatesRTF m_rtfTemplates = new CDisclaimerTemplatesRTF();

        public CLibraryItem()
        { }

        /// <summary>
        /// The parameterless constructor leaves the display name null, and String.Compare ranks a
        /// null name before any non-null name.
        /// </summary>
        public CLibraryItem(string strDisplayName)
        {
            m_strDisplayName = strDisplayName;
        }

        public string DisplayName
        {
            get { return m_strDisplayName; }
            set { m_strDisplayName = value; }
        }

        public CDisclaimerTemplatesHtml HtmlTemplates { get { return m_htmlTemplates; } }

        public CDisclaimerTemplatesPureText TextTemplates { get { return m_textTemplates; } }

        public CDisclaimerTemplatesRTF RtfTemplates { get { return m_rtfTemplates; } }

        #region IComparable<CLibraryItem> Members

        public int CompareTo(CLibraryItem other)
        {
            // A null other ranks this item after it by returning 1.
            return other == null ? 1 : String.Compare(m_strDisplayName, other.m_strDisplayName, true);
        }

        #endregion

        #region IComparable Members

        public int CompareTo(object obj)
        {
            // Any object that is not a CLibraryItem becomes null through the as cast, so it
            // compares the same as null and returns 1.
            return CompareTo(obj as CLibraryItem);
        }

        #endregion
    }
}
