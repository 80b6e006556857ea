// Stands in for IE's element objects (mshtml's HTMLElement classes): one wrapper per AngleSharp element,
// with the interfaces of its tag; attributes are read and written by IE's names, in any case.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using AngleSharp.Dom;

namespace mshtml
{
    /// <summary>
    /// An element of an HTMLDocument.
    /// </summary>
    public class HTMLElement : IHTMLElement, IHTMLElement2, IHTMLControlElement
    {
        private readonly HTMLDocument m_document;
        private readonly IElement m_element;

        internal HTMLElement(HTMLDocument document, IElement element)
        {
            m_document = document;
            m_element = element;
        }

        internal IElement Element
        {
            get { return m_element; }
        }

        public object children
        {
            get { return new HTMLElementCollection(m_document, m_element.Children); }
        }

        public string id
        {
            get { return Attr("id"); }
            set { SetAttr("id", value); }
        }

        public IHTMLElement parentElement
        {
            get { return m_document.Wrap(m_element.ParentElement); }
        }

        /// <summary>
        /// The element's place in document order, counting every element from the root.
        /// </summary>
        public int sourceIndex
        {
            get
            {
                int index = 0;
                foreach (IElement element in m_element.Owner.All)
                {
                    if (element == m_element)
                    {
                        return index;
                    }
                    index++;
                }
                return -1;
            }
        }

        public IHTMLStyle style
        {
            get { return new HTMLStyle(m_element); }
        }

        public string tagName
        {
            get { return m_element.LocalName.ToUpperInvariant(); }
        }

        public string title
        {
            get { return Attr("title"); }
            set { SetAttr("title", value); }
        }

        public string innerHTML
        {
            get { return m_element.InnerHtml; }
            set
            {
                m_element.InnerHtml = value;
                m_document.OnChanged();
            }
        }

        public string outerHTML
        {
            // Read-only here, while IE's outerHTML can also be set to replace the element.
            get { return m_element.OuterHtml; }
        }

        public string innerText
        {
            // TextContent joins the text nodes as they stand, so a br gives no line break, unlike
            // IE's innerText; it also cannot be set here, as it can in IE.
            get { return m_element.TextContent; }
        }

        public object getAttribute(string strAttributeName, int lFlags)
        {
            // lFlags is ignored: names always match in any case, so IE's flag 1, which asks for a
            // case-sensitive match, has no effect here.
            return Attr(strAttributeName);
        }

        public void setAttribute(string strAttributeName, object AttributeValue, int lFlags)
        {
            SetAttr(strAttributeName, AttributeValue == null ? null : System.Convert.ToString(AttributeValue, CultureInfo.InvariantCulture));
        }

        public bool removeAttribute(string strAttributeName, int lFlags)
        {
            bool bHad = m_element.HasAttribute(strAttributeName.ToLowerInvariant());
            SetAttr(strAttributeName, null);
            return bHad;
        }

        public object createControlRange()
        {
            return new HTMLControlRange(m_document);
        }

        protected string Attr(string strName)
        {
            return m_element.GetAttribute(strName.ToLowerInvariant());
        }

        protected int IntAttr(string strName, int defaultValue)
        {
            int value;
            return int.TryParse(Attr(strName), NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : defaultValue;
        }

        protected void SetAttr(string strName, object value)
        {
            string name = strName.ToLowerInvariant();
            if (value == null)
            {
                m_element.RemoveAttribute(name);
            }
            else
            {
                m_element.SetAttribute(name, System.Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            m_document.OnChanged();
        }
    }

    /// <summary>
    /// Elements in document order.
    /// </summary>
    public class HTMLElementCollection : IHTMLElementCollection
    {
        /// <summary>
        /// The wrappers are copied once, when the collection is made, so later changes to the
        /// document don't show in it, unlike IE's live collections.
        /// </summary>
        private readonly List<IHTMLElement> m_items = new List<IHTMLElement>();

        internal HTMLElementCollection(HTMLDocument document, IEnumerable<IElement> elements)
        {
            foreach (IElement element in elements)
            {
                m_items.Add(document.Wrap(element));
            }
        }

        public int length
        {
            get { return m_items.Count; }
        }

        /// <summary>
        /// By index, or the first element whose id is the name.
        /// </summary>
        public object item(object name, object index)
        {
            // An index out of range throws here, where IE gives null; a name matches only an id,
            // the first match is returned and index is ignored, while IE also matches name
            // attributes and returns a collection when several elements match.
            if (name is int)
            {
                return m_items[(int)name];
            }
            foreach (IHTMLElement element in m_items)
            {
                if (element.id == System.Convert.ToString(name, CultureInfo.InvariantCulture))
                {
                    return element;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            return m_items.GetEnumerator();
        }
    }

    public class HTMLSpanElement : HTMLElement, IHTMLSpanElement
    {
        internal HTMLSpanElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }
    }

    public class HTMLImg : HTMLElement, IHTMLImgElement
    {
        internal HTMLImg(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string src { get { return Attr("src"); } set { SetAttr("src", value); } }

        /// <summary>
        /// With no width attribute this gives 0, while IE gives the image's displayed width; the
        /// same holds for height.
        /// </summary>
        public int width { get { return IntAttr("width", 0); } set { SetAttr("width", value); } }

        public int height { get { return IntAttr("height", 0); } set { SetAttr("height", value); } }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }

        public object border { get { return Attr("border"); } set { SetAttr("border", value); } }

        public int hspace { get { return IntAttr("hspace", 0); } set { SetAttr("hspace", value); } }

        public int vspace { get { return IntAttr("vspace", 0); } set { SetAttr("vspace", value); } }

        public string alt { get { return Attr("alt"); } set { SetAttr("alt", value); } }
    }

    public class HTMLTable : HTMLElement, IHTMLTable
    {
        internal HTMLTable(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }

        public object width { get { return Attr("width"); } set { SetAttr("width", value); } }

        public object height { get { return Attr("height"); } set { SetAttr("height", value); } }

        public object cellSpacing { get { return Attr("cellspacing"); } set { SetAttr("cellspacing", value); } }

        public object cellPadding { get { return Attr("cellpadding"); } set { SetAttr("cellpadding", value); } }

        public object border { get { return Attr("border"); } set { SetAttr("border", value); } }
    }

    public class HTMLTableCell : HTMLElement, IHTMLTableCell
    {
        internal HTMLTableCell(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public object width { get { return Attr("width"); } set { SetAttr("width", value); } }

        public object height { get { return Attr("height"); } set { SetAttr("height", value); } }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }

        public string vAlign { get { return Attr("valign"); } set { SetAttr("valign", value); } }

        public object bgColor { get { return Attr("bgcolor"); } set { SetAttr("bgcolor", value); } }

        public string background { get { return Attr("background"); } set { SetAttr("background", value); } }

        public int rowSpan { get { return IntAttr("rowspan", 1); } set { SetAttr("rowspan", value); } }

        public int colSpan { get { return IntAttr("colspan", 1); } set { SetAttr("colspan", value); } }

        public bool noWrap { get { return Attr("nowrap") != null; } set { SetAttr("nowrap", value ? string.Empty : null); } }
    }

    public class HTMLTableRow : HTMLElement, IHTMLTableRow
    {
        internal HTMLTableRow(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }

        public string vAlign { get { return Attr("valign"); } set { SetAttr("valign", value); } }

        public object bgColor { get { return Attr("bgcolor"); } set { SetAttr("bgcolor", value); } }
    }

    public class HTMLHRElement : HTMLElement, IHTMLHRElement
    {
        internal HTMLHRElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }

        public object size { get { return Attr("size"); } set { SetAttr("size", value); } }

        public object width { get { return Attr("width"); } set { SetAttr("width", value); } }
    }

    public class HTMLFontElement : HTMLElement, IHTMLFontElement
    {
        internal HTMLFontElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public object color { get { return Attr("color"); } set { SetAttr("color", value); } }

        public object size { get { return Attr("size"); } set { SetAttr("size", value); } }

        public string face { get { return Attr("face"); } set { SetAttr("face", value); } }
    }

    public class HTMLAnchorElement : HTMLElement, IHTMLAnchorElement
    {
        internal HTMLAnchorElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string href { get { return Attr("href"); } set { SetAttr("href", value); } }
    }

    public class HTMLParaElement : HTMLElement, IHTMLParaElement
    {
        internal HTMLParaElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string align { get { return Attr("align"); } set { SetAttr("align", value); } }
    }

    public class HTMLOListElement : HTMLElement, IHTMLOListElement
    {
        internal HTMLOListElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string type { get { return Attr("type"); } set { SetAttr("type", value); } }
    }

    public class HTMLUListElement : HTMLElement, IHTMLUListElement
    {
        internal HTMLUListElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string type { get { return Attr("type"); } set { SetAttr("type", value); } }
    }

    public class HTMLLIElement : HTMLElement, IHTMLLIElement
    {
        internal HTMLLIElement(HTMLDocument document, IElement element) : base(document, element)
        {
        }

        public string type { get { return Attr("type"); } set { SetAttr("type", value); } }
    }
}
