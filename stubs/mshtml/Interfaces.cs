// Stands in for Internet Explorer's DOM interfaces (the mshtml interop assembly): the documents, ranges,
// elements and styles the editor's helpers call, with IE's member names and types. HTMLDocument
// implements them over AngleSharp.
using System.Collections;

namespace mshtml
{
    /// <summary>
    /// Declares only a few of IE's IHTMLDocument2 members; title, designMode, createElement and
    /// most others are missing.
    /// </summary>
    public interface IHTMLDocument2
    {
        IHTMLElementCollection all { get; }

        IHTMLElement body { get; }

        IHTMLSelectionObject selection { get; }

        object queryCommandValue(string cmdID);

        bool queryCommandEnabled(string cmdID);

        bool execCommand(string cmdID, bool showUI, object value);

        void open();

        void write(params object[] psarray);

        void close();
    }

    public interface IHTMLDocument3
    {
        IHTMLElement documentElement { get; }
    }

    public interface IMarkupServices2
    {
        void BeginUndoUnit(ref ushort pchTitle);

        void EndUndoUnit();
    }

    public interface IHTMLElementCollection : IEnumerable
    {
        int length { get; }

        object item(object name, object index);
    }

    public interface IHTMLSelectionObject
    {
        string type { get; }

        object createRange();

        void empty();
    }

    public interface IHTMLTxtRange
    {
        string text { get; }

        string htmlText { get; }

        void collapse(bool Start);

        void moveToElementText(IHTMLElement element);

        IHTMLElement parentElement();

        void select();

        void pasteHTML(string html);
    }

    public interface IHTMLControlRange
    {
        int length { get; }

        void add(IHTMLControlElement item);

        IHTMLElement item(int index);

        void select();
    }

    /// <summary>
    /// Empty here, whereas IE's interface carries tabIndex, accessKey, focus, blur and more.
    /// </summary>
    public interface IHTMLControlElement
    {
    }

    public interface IHTMLElement
    {
        object children { get; }

        string id { get; set; }

        IHTMLElement parentElement { get; }

        int sourceIndex { get; }

        IHTMLStyle style { get; }

        string tagName { get; }

        string title { get; set; }

        string innerHTML { get; set; }

        string outerHTML { get; }

        string innerText { get; }

        object getAttribute(string strAttributeName, int lFlags);

        void setAttribute(string strAttributeName, object AttributeValue, int lFlags);

        bool removeAttribute(string strAttributeName, int lFlags);
    }

    public interface IHTMLElement2
    {
        object createControlRange();
    }

    public interface IHTMLSpanElement
    {
    }

    public interface IHTMLImgElement
    {
        string src { get; set; }

        int width { get; set; }

        int height { get; set; }

        string align { get; set; }

        object border { get; set; }

        int hspace { get; set; }

        int vspace { get; set; }

        string alt { get; set; }
    }

    public interface IHTMLTable
    {
        string align { get; set; }

        object width { get; set; }

        object height { get; set; }

        object cellSpacing { get; set; }

        object cellPadding { get; set; }

        object border { get; set; }
    }

    public interface IHTMLTableCell
    {
        object width { get; set; }

        object height { get; set; }

        string align { get; set; }

        string vAlign { get; set; }

        object bgColor { get; set; }

        string background { get; set; }

        int rowSpan { get; set; }

        int colSpan { get; set; }

        bool noWrap { get; set; }
    }

    public interface IHTMLTableRow
    {
        string align { get; set; }

        string vAlign { get; set; }

        object bgColor { get; set; }
    }

    public interface IHTMLHRElement
    {
        string align { get; set; }

        object size { get; set; }

        object width { get; set; }
    }

    public interface IHTMLFontElement
    {
        object color { get; set; }

        object size { get; set; }

        string face { get; set; }
    }

    public interface IHTMLAnchorElement
    {
        string href { get; set; }
    }

    public interface IHTMLParaElement
    {
        string align { get; set; }
    }

    public interface IHTMLOListElement
    {
        string type { get; set; }
    }

    public interface IHTMLUListElement
    {
        string type { get; set; }
    }

    public interface IHTMLLIElement
    {
        string type { get; set; }
    }
}
