/*
 * Holds one element's inline style values as strings, saved by the highlighter before it recolours
 * the element and used to restore them afterwards. Border fields are filled only for the selected
 * element itself, while its descendants carry just BackgroundColor and leave the border properties
 * null.
 */
namespace C2HtmlEditor.HTML.Controls
{
    /// <summary>
    /// The original style values of a highlighted element.
    /// </summary>
    public class CHtmlControlsHighlighterItem
    {
        public string BackgroundColor { get; set; }

        public string BorderTop { get; set; }
        public string BorderTopColor { get; set; }
        public string BorderTopStyle { get; set; }
        public string BorderTopWidth { get; set; }

        public string BorderRight { get; set; }
        public string BorderRightColor { get; set; }
        public string BorderRightStyle { get; set; }
        public string BorderRightWidth { get; set; }

        public string BorderBottom { get; set; }
        public string BorderBottomColor { get; set; }
        public string BorderBottomStyle { get; set; }
        public string BorderBottomWidth { get; set; }

        public string BorderLeft { get; set; }
        public string BorderLeftColor { get; set; }
        public string BorderLeftStyle { get; set; }
        public string BorderLeftWidth { get; set; }
    }
}
