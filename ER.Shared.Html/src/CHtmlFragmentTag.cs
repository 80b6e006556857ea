namespace ER.Shared.Html
{
    /// <summary>
    /// Markup piece of an HTML document: a start or end tag, a comment, a doctype.
    /// </summary>
    public class CHtmlFragmentTag : IPositionedTextFragment
    {
        private string m_strValue;
        private string m_strTagName;
        private bool m_bIsClosing;

        internal CHtmlFragmentTag(string strValue, string strTagName, bool bIsClosing)
        {
            m_strValue = strValue;
            m_strTagName = strTagName;
            m_bIsClosing = bIsClosing;
        }

        public string Value
        {
            get { return m_strValue; }
            internal set { m_strValue = value; }
        }

        /// <summary>
        /// Lower-case name without '&lt;' and '/': "b" for both &lt;b&gt; and &lt;/b&gt;, "!--" for a comment.
        /// </summary>
        public string TagName
        {
            get { return m_strTagName; }
        }

        internal bool IsClosing
        {
            get { return m_bIsClosing; }
        }

        internal bool IsSelfClosing
        {
            get { return m_strValue.EndsWith("/>"); }
        }
    }
}
