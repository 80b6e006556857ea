// Stands in for TX Text Control's small types (TXTextControl: BorderStyle, ViewMode, StringStreamType,
// PageMargins, Selection): the values the text control is set with.
namespace TXTextControl
{
    public enum BorderStyle
    {
        None,
        FixedSingle
    }

    public enum ViewMode
    {
        Normal,
        PageView,
        SimpleControl,
        HideCharacters
    }

    public enum StringStreamType
    {
        RichTextFormat,
        PlainText
    }

    /// <summary>
    /// The document's margins; a control that shows no pages keeps them for the document only.
    /// </summary>
    public class PageMargins
    {
        public double Left { get; set; }

        public double Top { get; set; }

        public double Right { get; set; }

        public double Bottom { get; set; }
    }

    /// <summary>
    /// The selected part of a text control's text, 0-based; setting Text replaces it.
    /// </summary>
    public partial class Selection
    {
        private readonly TextControl m_owner;

        internal Selection(TextControl owner)
        {
            m_owner = owner;
        }

        public int Start
        {
            get { return m_owner.SelectionStart; }
            set { m_owner.SelectionStart = value; }
        }

        public int Length
        {
            get { return m_owner.SelectionLength; }
            set { m_owner.SelectionLength = value; }
        }

        public string Text
        {
            get { return m_owner.SelectedText; }
            set { m_owner.SelectedText = value; }
        }
    }
}
