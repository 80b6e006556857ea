// Stands in for IE's document object (mshtml.HTMLDocument): an AngleSharp HTML document with IE's
// selection, the editing commands of execCommand and their states for queryCommandValue, write, and an
// undo history of the body's HTML.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using AngleSharp;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;

namespace mshtml
{
    /// <summary>
    /// An editable HTML document. Edits through its commands can be undone; Changed is raised after
    /// every change, so a view of it can show it again.
    /// </summary>
    public class HTMLDocument : IHTMLDocument2, IHTMLDocument3, IMarkupServices2
    {
        private static readonly string[] BLOCKS = { "p", "div", "li", "td", "th", "h1", "h2", "h3", "h4", "h5", "h6", "blockquote" };
        private static readonly string[] FORMATS = { "b", "strong", "i", "em", "u", "s", "strike", "font", "sub", "sup" };

        private readonly IBrowsingContext m_context = BrowsingContext.New(Configuration.Default.WithCss());
        private readonly Dictionary<IElement, HTMLElement> m_wrappers = new Dictionary<IElement, HTMLElement>();
        private readonly Stack<string> m_undo = new Stack<string>();
        private readonly Stack<string> m_redo = new Stack<string>();
        private IHtmlDocument m_document;
        private object m_selection;
        private StringBuilder m_written;
        private int m_undoUnitDepth;

        public event EventHandler Changed;

        public HTMLDocument(string strHtml)
        {
            Load(strHtml);
        }

        internal IHtmlDocument Document
        {
            get { return m_document; }
        }

        public IHTMLElementCollection all
        {
            get { return new HTMLElementCollection(this, m_document.All); }
        }

        public IHTMLElement body
        {
            get { return Wrap(m_document.Body); }
        }

        public IHTMLElement documentElement
        {
            get { return Wrap(m_document.DocumentElement); }
        }

        public IHTMLSelectionObject selection
        {
            get { return new HTMLSelectionObject(this); }
        }

        internal object CurrentSelection
        {
            get { return m_selection; }
            set { m_selection = value; }
        }

        public void open()
        {
            m_written = new StringBuilder();
        }

        public void write(params object[] psarray)
        {
            if (m_written == null)
            {
                open();
            }
            foreach (object item in psarray)
            {
                m_written.Append(item);
            }
        }

        /// <summary>
        /// Replaces the document with what was written since open; the undo history starts anew.
        /// </summary>
        public void close()
        {
            if (m_written == null)
            {
                return;
            }
            Load(m_written.ToString());
            m_written = null;
            m_undo.Clear();
            m_redo.Clear();
            OnChanged();
        }

        /// <summary>
        /// The title is ignored, while IE names the undo unit by it; the unit here is just the one
        /// snapshot of the body's HTML that PushUndo takes before the depth rises.
        /// </summary>
        public void BeginUndoUnit(ref ushort pchTitle)
        {
            PushUndo();
            m_undoUnitDepth++;
        }

        public void EndUndoUnit()
        {
            if (m_undoUnitDepth > 0)
            {
                m_undoUnitDepth--;
            }
        }

        public bool queryCommandEnabled(string cmdID)
        {
            switch (cmdID.ToLowerInvariant())
            {
                case "undo":
                    return m_undo.Count > 0;
                case "redo":
                    return m_redo.Count > 0;
                case "copy":
                case "cut":
                    HTMLTxtRange range = m_selection as HTMLTxtRange;
                    return m_selection is HTMLControlRange || (range != null && !range.IsCollapsed);
                default:
                    return true;
            }
        }

        /// <summary>
        /// The state of a command at the selection: a bool for formats, alignments and lists, the font
        /// name, or a colour as an OLE colour (null when none is set).
        /// </summary>
        public object queryCommandValue(string cmdID)
        {
            IElement start = SelectionElement();
            switch (cmdID.ToLowerInvariant())
            {
                case "bold":
                    return FindUp(start, e => IsTag(e, "b", "strong") || StyleOf(e, "font-weight") == "bold" || StyleOf(e, "font-weight") == "700") != null;
                case "italic":
                    return FindUp(start, e => IsTag(e, "i", "em") || StyleOf(e, "font-style") == "italic") != null;
                case "underline":
                    return FindUp(start, e => IsTag(e, "u") || (StyleOf(e, "text-decoration") ?? string.Empty).Contains("underline")) != null;
                case "strikethrough":
                    return FindUp(start, e => IsTag(e, "s", "strike", "del") || (StyleOf(e, "text-decoration") ?? string.Empty).Contains("line-through")) != null;
                case "justifyleft":
                    return Alignment(start) == "left";
                case "justifycenter":
                    return Alignment(start) == "center";
                case "justifyright":
                    return Alignment(start) == "right";
                case "justifyfull":
                    return Alignment(start) == "justify";
                case "insertunorderedlist":
                    return IsTag(FindUp(start, e => IsTag(e, "ul", "ol")), "ul");
                case "insertorderedlist":
                    return IsTag(FindUp(start, e => IsTag(e, "ul", "ol")), "ol");
                case "fontname":
                    IElement font = FindUp(start, e => IsTag(e, "font") && e.HasAttribute("face") || StyleOf(e, "font-family") != null);
                    // With no font face or font-family found below the body, this gives a fixed
                    // "Times New Roman", while IE reports the font the text is actually rendered
                    // in.
                    return font == null ? "Times New Roman" : (font.GetAttribute("face") ?? StyleOf(font, "font-family"));
                case "forecolor":
                    IElement fore = FindUp(start, e => IsTag(e, "font") && e.HasAttribute("color") || StyleOf(e, "color") != null);
                    return fore == null ? (object)0 : ToOle(fore.GetAttribute("color") ?? StyleOf(fore, "color"));
                case "backcolor":
                    IElement back = FindUp(start, e => StyleOf(e, "background-color") != null);
                    return back == null ? null : ToOle(StyleOf(back, "background-color"));
                case "fontsize":
                    IElement size = FindUp(start, e => IsTag(e, "font") && e.HasAttribute("size"));
                    // Only a font element's size attribute counts here, so CSS font sizes and
                    // unformatted text give null, while IE reports a size for them too.
                    return size == null ? (object)null : int.Parse(size.GetAttribute("size"), CultureInfo.InvariantCulture);
            }
            return null;
        }

        /// <summary>
        /// Runs an editing command on the selection. Formats, fonts and colours wrap the selected
        /// text (a format already on removes it); alignments, lists and indents act on the block
        /// around the selection.
        /// </summary>
        public bool execCommand(string cmdID, bool showUI, object value)
        {
            // showUI is ignored here; in IE, true makes commands such as CreateLink show their
            // dialog.
            string command = cmdID.ToLowerInvariant();
            if (command == "undo" || command == "redo")
            {
                return UndoRedo(command == "undo" ? m_undo : m_redo, command == "undo" ? m_redo : m_undo);
            }
            HTMLTxtRange range = m_selection as HTMLTxtRange;
            if (range == null)
            {
                return false;
            }
            PushUndo();
            HTMLTxtRange r = range;
            string text = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
            switch (command)
            {
                case "bold":
                    Toggle(r, "bold", "b", "b", "strong");
                    break;
                case "italic":
                    Toggle(r, "italic", "i", "i", "em");
                    break;
                case "underline":
                    Toggle(r, "underline", "u", "u");
                    break;
                case "strikethrough":
                    Toggle(r, "strikethrough", "strike", "s", "strike", "del");
                    break;
                case "fontname":
                    Wrap(r, "font").SetAttribute("face", text);
                    break;
                case "forecolor":
                    Wrap(r, "font").SetAttribute("color", text);
                    break;
                case "backcolor":
                    Wrap(r, "span").SetAttribute("style", "background-color: " + text);
                    break;
                case "fontsize":
                    Wrap(r, "font").SetAttribute("size", text);
                    break;
                case "justifyleft":
                case "justifycenter":
                case "justifyright":
                case "justifyfull":
                    Block(r).SetAttribute("align", command == "justifyfull" ? "justify" : command.Substring(7));
                    break;
                case "insertunorderedlist":
                case "insertorderedlist":
                    List(r, command == "insertorderedlist" ? "ol" : "ul");
                    break;
                case "indent":
                    IElement block = Block(r);
                    IElement quote = m_document.CreateElement("blockquote");
                    quote.SetAttribute("style", "margin: 0px 0px 0px 40px");
                    block.Parent.ReplaceChild(quote, block);
                    quote.AppendChild(block);
                    break;
                case "outdent":
                    IElement indent = FindUp(r.Container, e => IsTag(e, "blockquote"));
                    if (indent != null)
                    {
                        Unwrap(indent);
                    }
                    break;
                case "removeformat":
                    foreach (IElement element in new List<IElement>(r.Container.QuerySelectorAll(string.Join(",", FORMATS))))
                    {
                        Unwrap(element);
                    }
                    for (IElement format = FindUp(r.Container, e => IsTag(e, FORMATS)); format != null; format = FindUp(r.Container, e => IsTag(e, FORMATS)))
                    {
                        Unwrap(format);
                    }
                    break;
                case "inserthorizontalrule":
                    // The value is ignored here; IE gives the new rule that value as its id.
                    range.Paste("<hr>");
                    break;
                default:
                    m_undo.Pop();
                    return false;
            }
            OnChanged();
            return true;
        }

        internal HTMLElement Wrap(IElement element)
        {
            if (element == null)
            {
                return null;
            }
            HTMLElement wrapper;
            if (!m_wrappers.TryGetValue(element, out wrapper))
            {
                wrapper = Create(element);
                m_wrappers.Add(element, wrapper);
            }
            return wrapper;
        }

        internal INodeList ParseFragment(string strHtml, IElement context)
        {
            return m_context.GetService<IHtmlParser>().ParseFragment(strHtml, context);
        }

        internal void PushUndo()
        {
            if (m_undoUnitDepth > 0)
            {
                return;
            }
            m_undo.Push(m_document.Body.InnerHtml);
            m_redo.Clear();
        }

        internal void OnChanged()
        {
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        private void Load(string strHtml)
        {
            m_document = m_context.GetService<IHtmlParser>().ParseDocument(strHtml ?? string.Empty);
            m_wrappers.Clear();
            m_selection = HTMLTxtRange.Caret(this);
        }

        private HTMLElement Create(IElement element)
        {
            switch (element.LocalName)
            {
                case "img":
                    return new HTMLImg(this, element);
                case "table":
                    return new HTMLTable(this, element);
                case "td":
                case "th":
                    return new HTMLTableCell(this, element);
                case "tr":
                    return new HTMLTableRow(this, element);
                case "hr":
                    return new HTMLHRElement(this, element);
                case "font":
                    return new HTMLFontElement(this, element);
                case "a":
                    return new HTMLAnchorElement(this, element);
                case "p":
                    return new HTMLParaElement(this, element);
                case "ol":
                    return new HTMLOListElement(this, element);
                case "ul":
                    return new HTMLUListElement(this, element);
                case "li":
                    return new HTMLLIElement(this, element);
                case "span":
                    return new HTMLSpanElement(this, element);
                default:
                    return new HTMLElement(this, element);
            }
        }

        private bool UndoRedo(Stack<string> from, Stack<string> to)
        {
            if (from.Count == 0)
            {
                return false;
            }
            to.Push(m_document.Body.InnerHtml);
            m_document.Body.InnerHtml = from.Pop();
            m_wrappers.Clear();
            m_selection = HTMLTxtRange.Caret(this);
            OnChanged();
            return true;
        }

        private IElement SelectionElement()
        {
            HTMLControlRange control = m_selection as HTMLControlRange;
            if (control != null)
            {
                return control.length > 0 ? ((HTMLElement)control.item(0)).Element : m_document.Body;
            }
            return ((HTMLTxtRange)m_selection).Container;
        }

        private static IElement FindUp(IElement element, Func<IElement, bool> match)
        {
            for (IElement current = element; current != null && current.LocalName != "body"; current = current.ParentElement)
            {
                if (match(current))
                {
                    return current;
                }
            }
            return null;
        }

        private static bool IsTag(IElement element, params string[] tags)
        {
            return element != null && Array.IndexOf(tags, element.LocalName) >= 0;
        }

        private static string StyleOf(IElement element, string strProperty)
        {
            string value = new HTMLStyle(element).getAttribute(strProperty, 0) as string;
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static string Alignment(IElement element)
        {
            IElement aligned = FindUp(element, e => e.HasAttribute("align") || StyleOf(e, "text-align") != null);
            return aligned == null ? "left" : (aligned.GetAttribute("align") ?? StyleOf(aligned, "text-align")).ToLowerInvariant();
        }

        private static object ToOle(string strColor)
        {
            try
            {
                return System.Drawing.ColorTranslator.ToOle(System.Drawing.ColorTranslator.FromHtml(strColor));
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void Toggle(HTMLTxtRange range, string strCommand, string strTag, params string[] tags)
        {
            IElement on = FindUp(range.Container, e => IsTag(e, tags));
            if (on != null && (bool)queryCommandValue(strCommand))
            {
                Unwrap(on);
                return;
            }
            Wrap(range, strTag);
        }

        /// <summary>
        /// Puts the selected content in a new element and selects its content.
        /// </summary>
        private IElement Wrap(HTMLTxtRange range, string strTag)
        {
            IElement element = m_document.CreateElement(strTag);
            IElement container = range.Container;
            if (range.CoversContent)
            {
                while (container.FirstChild != null)
                {
                    element.AppendChild(container.FirstChild);
                }
                container.AppendChild(element);
            }
            else
            {
                container.InsertBefore(element, range.Index < container.ChildNodes.Length ? container.ChildNodes[range.Index] : null);
            }
            range.SelectContent(element);
            return element;
        }

        private void Unwrap(IElement element)
        {
            INode parent = element.Parent;
            while (element.FirstChild != null)
            {
                parent.InsertBefore(element.FirstChild, element);
            }
            parent.RemoveChild(element);
            m_wrappers.Remove(element);
            m_selection = HTMLTxtRange.Caret(this);
        }

        /// <summary>
        /// The block around the selection; selected text outside any block is put in a new paragraph.
        /// </summary>
        private IElement Block(HTMLTxtRange range)
        {
            IElement block = FindUp(range.Container, e => IsTag(e, BLOCKS));
            return block ?? Wrap(range, "p");
        }

        private void List(HTMLTxtRange range, string strTag)
        {
            IElement list = FindUp(range.Container, e => IsTag(e, "ul", "ol"));
            if (list != null)
            {
                foreach (IElement item in new List<IElement>(list.Children))
                {
                    item.AppendChild(m_document.CreateElement("br"));
                    Unwrap(item);
                }
                if (list.LocalName == strTag)
                {
                    Unwrap(list);
                    return;
                }
            }
            IElement block = Block(range);
            IElement newList = m_document.CreateElement(strTag);
            IElement listItem = m_document.CreateElement("li");
            newList.AppendChild(listItem);
            while (block.FirstChild != null)
            {
                listItem.AppendChild(block.FirstChild);
            }
            block.Parent.ReplaceChild(newList, block);
            range.SelectContent(listItem);
        }
    }
}
