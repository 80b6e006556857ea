/*
 * Temporarily recolours a design-view element and all of its descendants, then puts the saved
 * inline styles back. On and Off each find the element by scanning the document for a matching
 * sourceIndex. Applying a highlight saves the current values into an item keyed by that index
 * before overwriting them, and removing takes the item out of the shared container and writes it
 * back. Only the selected element gets the border, and the call order inside On and Off depends on
 * the container keeping the first item per index and handing each one out once.
 */
using System;
using System.Drawing;
using mshtml;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Controls
{
    /// <summary>
    /// Highlights a selected element and its children in the design view and restores the original styles.
    /// </summary>
    public class CHtmlControlsHighlighter : IDisposable
    {
        private const int BORDER_SIZE = 1;
        private const string BORDER_STYLE = "solid";

        private IHTMLDocument2 m_document;
        /// <summary>
        /// ColorTranslator.ToHtml turns these unnamed ARGB colours into hex strings: #F89635 for
        /// the border and #FAD382 for the background.
        /// </summary>
        private Color BORDER_COLOR = Color.FromArgb(248, 150, 53);
        private Color BACKGROUND_COLOR = Color.FromArgb(250, 211, 130);
        private CHtmlControlsHighlighterItemsContainer m_items = new CHtmlControlsHighlighterItemsContainer();

        public CHtmlControlsHighlighter(IHTMLDocument2 doc)
        {
            m_document = doc;
        }

        public void On(ISelectedObjectDesc iSelectedObjectDesc)
        {
            // Returns silently when no element has this index, so an unknown or stale ID is
            // ignored.
            IHTMLElement element = FindHtmlElement(iSelectedObjectDesc.ID);
            if (element == null)
                return;

            // ApplyHighlightForChildren visits the selected element again with selectedElement
            // false and reads the already highlighted background, but the container drops that
            // second item because the index is stored, so the bordered original survives.
            ApplyHighlight(element, true);
            ApplyHighlightForChildren(element);
        }

        public void Off(ISelectedObjectDesc iSelectedObjectDesc)
        {
            IHTMLElement element = FindHtmlElement(iSelectedObjectDesc.ID);
            if (element == null)
                return;

            // Must run before the children pass: Get removes the item, so when
            // RemoveHighlightForChildren revisits this element it finds nothing and leaves the
            // restored styles alone.
            RemoveHighlight(element, true);
            RemoveHighlightForChildren(element);
        }

        private void ApplyHighlight(IHTMLElement domHtmlElement, bool selectedElement)
        {
            IHTMLStyle style = domHtmlElement.style;
            CHtmlControlsHighlighterItem item = new CHtmlControlsHighlighterItem();

            // Border values are saved per side, with a null width stored as an empty string, then
            // replaced by the shorthand properties that set all four sides to a 1 px solid border.
            if (selectedElement)
            {
                item.BorderTop = style.borderTop;
                item.BorderTopColor = (string)style.borderTopColor;
                item.BorderTopStyle = style.borderTopStyle;
                item.BorderTopWidth = style.borderTopWidth == null ? "" : (string)style.borderTopWidth;
                item.BorderRight = style.borderRight;
                item.BorderRightColor = (string)style.borderRightColor;
                item.BorderRightStyle = style.borderRightStyle;
                item.BorderRightWidth = style.borderRightWidth == null ? "" : (string)style.borderRightWidth;
                item.BorderBottom = style.borderBottom;
                item.BorderBottomColor = (string)style.borderBottomColor;
                item.BorderBottomStyle = style.borderBottomStyle;
                item.BorderBottomWidth = style.borderBottomWidth == null ? "" : (string)style.borderBottomWidth;
                item.BorderLeft = style.borderLeft;
                item.BorderLeftColor = (string)style.borderLeftColor;
                item.BorderLeftStyle = style.borderLeftStyle;
                item.BorderLeftWidth = style.borderLeftWidth == null ? "" : (string)style.borderLeftWidth;

                style.borderColor = ColorTranslator.ToHtml(BORDER_COLOR);
                style.borderWidth = BORDER_SIZE.ToString();
                style.borderStyle = BORDER_STYLE;
            }

            item.BackgroundColor = (string)style.backgroundColor;
            style.backgroundColor = ColorTranslator.ToHtml(BACKGROUND_COLOR);

            // If this index is already stored, for example after On is called twice without Off,
            // the new item is dropped and the first saved values are kept.
            m_items.Add(domHtmlElement.sourceIndex, item);
        }

        private void ApplyHighlightForChildren(IHTMLElement element)
        {
            ApplyHighlight(element, false);

            IHTMLElementCollection children = element.children as IHTMLElementCollection;
            if (children == null || children.length <= 0)
                return;

            foreach (IHTMLElement child in children)
            {
                ApplyHighlightForChildren(child);
            }
        }

        private void RemoveHighlight(IHTMLElement domHtmlElement, bool selectedElement)
        {
            IHTMLStyle style = domHtmlElement.style;
            // Get also removes the entry, so repeating Off without a new highlight finds null and
            // changes nothing.
            CHtmlControlsHighlighterItem item = m_items.Get(domHtmlElement.sourceIndex);
            if (item == null)
                return;

            if (selectedElement)
            {
                style.borderTop = item.BorderTop;
                style.borderTopColor = item.BorderTopColor;
                style.borderTopStyle = item.BorderTopStyle;
                style.borderTopWidth = item.BorderTopWidth;
                style.borderRight = item.BorderRight;
                style.borderRightColor = item.BorderRightColor;
                style.borderRightStyle = item.BorderRightStyle;
                style.borderRightWidth = item.BorderRightWidth;
                style.borderBottom = item.BorderBottom;
                style.borderBottomColor = item.BorderBottomColor;
                style.borderBottomStyle = item.BorderBottomStyle;
                style.borderBottomWidth = item.BorderBottomWidth;
                style.borderLeft = item.BorderLeft;
                style.borderLeftColor = item.BorderLeftColor;
                style.borderLeftStyle = item.BorderLeftStyle;
                style.borderLeftWidth = item.BorderLeftWidth;
            }

            // A null or empty saved background becomes the empty string that
            // ColorTranslator.ToHtml returns for Color.Empty, which clears the inline value.
            style.backgroundColor = string.IsNullOrEmpty(item.BackgroundColor)
                ? ColorTranslator.ToHtml(Color.Empty)
                : item.BackgroundColor;
        }

        private void RemoveHighlightForChildren(IHTMLElement element)
        {
            RemoveHighlight(element, false);

            IHTMLElementCollection children = element.children as IHTMLElementCollection;
            if (children == null || children.length <= 0)
                return;

            foreach (IHTMLElement child in children)
            {
                RemoveHighlightForChildren(child);
            }
        }

        private IHTMLElement FindHtmlElement(int id)
        {
            IHTMLElement found = null;

            // Linear scan of document.all: the first element whose sourceIndex equals id wins, and
            // null is returned if none match.
            foreach (IHTMLElement element in m_document.all)
            {
                if (element.sourceIndex == id)
                {
                    found = element;
                    break;
                }
            }

            return found;
        }

        public void Dispose()
        {
            // Only drops the document reference; saved items are not written back.
            m_document = null;
        }
    }
}
