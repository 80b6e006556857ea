namespace ER.Shared.Html
{
    /// <summary>
    /// Text piece of an HTML document, as it stands in the source (entities not decoded).
    /// </summary>
    public class CHtmlFragmentText : IPositionedTextFragment
    {
        private string m_strValue;
        private CHtmlEntitiesRemoverResult m_pureText;

        internal CHtmlFragmentText(string strValue)
        {
            m_strValue = strValue;
        }

        /// <summary>
        /// The source text; setting it leaves PureText as it was, so ranges of PureText taken
        /// before an edit still map onto the text before that range.
        /// </summary>
        public string Value
        {
            get { return m_strValue; }
            set { m_strValue = value; }
        }

        /// <summary>
        /// The text with entities decoded; null until GeneratePureTextRepresentation has run.
        /// </summary>
        public CHtmlEntitiesRemoverResult PureText
        {
            get { return m_pureText; }
        }

        public void GeneratePureTextRepresentation()
        {
            m_pureText = new CHtmlEntitiesRemoverResult(m_strValue);
        }
    }
}
