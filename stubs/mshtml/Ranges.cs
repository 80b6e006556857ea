// Stands in for IE's selection and ranges (mshtml: the selection object, text ranges over the document's
// nodes, and control ranges of whole elements); a range becomes the document's selection by select().
using System;
using System.Collections.Generic;
using AngleSharp.Dom;

namespace mshtml
{
    /// <summary>
    /// The document's selection; createRange gives a copy of the selected range.
    /// </summary>
    public class HTMLSelectionObject : IHTMLSelectionObject
    {
        private readonly HTMLDocument m_document;

        internal HTMLSelectionObject(HTMLDocument document)
        {
            m_document = document;
        }

        public string type
        {
            get
            {
                if (m_document.CurrentSelection is HTMLControlRange)
                {
                    return "Control";
                }
                return ((HTMLTxtRange)m_document.CurrentSelection).IsCollapsed ? "None" : "Text";
            }
        }

        public object createRange()
        {
            HTMLTxtRange range = m_document.CurrentSelection as HTMLTxtRange;
            return range != null ? range.Copy() : m_document.CurrentSelection;
        }

        public void empty()
        {
            m_document.CurrentSelection = HTMLTxtRange.Caret(m_document);
        }
    }

    /// <summary>
    /// A range of the document: the whole content of an element, or a caret between two children of
    /// an element.
    /// </summary>
    public class HTMLTxtRange : IHTMLTxtRange
    {
        private readonly HTMLDocument m_document;

        internal HTMLTxtRange(HTMLDocument document, IElement container, int index, bool bCoversContent)
        {
            m_document = document;
            Container = container;
            Index = index;
            CoversContent = bCoversContent;
        }

        internal IElement Container { get; private set; }

        internal int Index { get; private set; }

        internal bool CoversContent { get; private set; }

        internal bool IsCollapsed
        {
            get { return !CoversContent || Container.ChildNodes.Length == 0; }
        }

        public string text
        {
            get { return CoversContent ? Container.TextContent : string.Empty; }
        }

        public string htmlText
        {
            get { return CoversContent ? Container.InnerHtml : string.Empty; }
        }

        internal static HTMLTxtRange Caret(HTMLDocument document)
        {
            return new HTMLTxtRange(document, document.Document.Body, 0, false);
        }

        internal HTMLTxtRange Copy()
        {
            return new HTMLTxtRange(m_document, Container, Index, CoversContent);
        }

        internal void SelectContent(IElement element)
        {
            Container = element;
            Index = 0;
            CoversContent = true;
        }

        public void collapse(bool Start)
        {
            Index = Start ? 0 : Container.ChildNodes.Length;
            CoversContent = false;
        }

        public void moveToElementText(IHTMLElement element)
        {
            SelectContent(((HTMLElement)element).Element);
        }

        public IHTMLElement parentElement()
        {
            return m_document.Wrap(Container);
        }

        public void select()
        {
            m_document.CurrentSelection = this;
        }

        /// <summary>
        /// Puts the HTML in place of the range's content; the range ends up as a caret after it.
        /// </summary>
        public void pasteHTML(string html)
        {
            m_document.PushUndo();
            Paste(html);
            m_document.OnChanged();
        }

        internal void Paste(string html)
        {
            if (CoversContent)
            {
                Container.InnerHtml = string.Empty;
                Index = 0;
                CoversContent = false;
            }
            foreach (INode node in new List<INode>(m_document.ParseFragment(html, Container)))
            {
                INode reference = Index < Container.ChildNodes.Length ? Container.ChildNodes[Index] : null;
                Container.InsertBefore(node, reference);
                Index++;
            }
        }
    }

    /// <summary>
    /// A selection of whole elements, such as an image or a table.
    /// </summary>
    public class HTMLControlRange : IHTMLControlRange
    {
        private readonly HTMLDocument m_document;
        private static readonly string[] CONTROLS = { "IMG", "TABLE", "HR", "INPUT", "BUTTON", "SELECT", "TEXTAREA", "OBJECT" };

        private readonly List<IHTMLElement> m_items = new List<IHTMLElement>();

        internal HTMLControlRange(HTMLDocument document)
        {
            m_document = document;
        }

        public int length
        {
            get { return m_items.Count; }
        }

        /// <summary>
        /// Only elements that are selected whole (images, tables, lines, form controls) can be added,
        /// as in IE; any other throws.
        /// </summary>
        public void add(IHTMLControlElement item)
        {
            IHTMLElement element = (IHTMLElement)item;
            if (Array.IndexOf(CONTROLS, element.tagName) < 0)
            {
                throw new ArgumentException("Invalid argument.", "item");
            }
            m_items.Add(element);
        }

        public IHTMLElement item(int index)
        {
            return m_items[index];
        }

        public void select()
        {
            m_document.CurrentSelection = this;
        }
    }
}
