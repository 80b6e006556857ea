/*
 * Builds a description of one HTML element and chains descriptions of its ancestors through the
 * Parent property, up to the root. The element is either passed in or looked up by sourceIndex in
 * document.all. Each element's description type comes from trying a fixed sequence of interface
 * checks and taking the first non-null result, with a generic description as the fallback.
 */
using mshtml;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Objects;
using ER.Shared.Placeholders.Utils;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    /// <summary>
    /// Creates descriptions of selected HTML elements together with their parent chain.
    /// </summary>
    public class CObjectDescFactory
    {
        /// <summary>
        /// Returns null when the document is null or no element has this sourceIndex; otherwise
        /// only the first match is described.
        /// </summary>
        public static ISelectedObjectDesc Create(IHTMLDocument2 document, int sourceIndex)
        {
            if (document == null)
                return null;

            foreach (IHTMLElement element in document.all)
            {
                if (element.sourceIndex == sourceIndex)
                    return Proceed(document, element);
            }

            return null;
        }

        /// <summary>
        /// A null element still reaches Proceed, which returns null because every creator,
        /// including the generic fallback, rejects null.
        /// </summary>
        public static ISelectedObjectDesc Create(IHTMLDocument2 document, IHTMLElement element)
        {
            if (document == null)
                return null;

            return Proceed(document, element);
        }

        private static ISelectedObjectDesc Proceed(IHTMLDocument2 document, IHTMLElement element)
        {
            ISelectedObjectDesc result = CreateHtmlObject(element);
            ISelectedObjectDesc current = result;

            // Stops here for a null element so the parent walk below never dereferences it.
            if (element == null)
                return result;

            // For example, selecting a TD inside TR, TBODY, TABLE, BODY and HTML gives td → tr →
            // tbody → table → body → html, with tbody, body and html getting generic descriptions.
            while ((element = element.parentElement) != null)
            {
                current.Parent = CreateHtmlObject(element);
                current = current.Parent;
            }

            return result;
        }

        private static ISelectedObjectDesc CreateHtmlObject(IHTMLElement selectedHtmlElement)
        {
            // Order decides which description an element gets when more than one check would
            // accept it. A creator that returns null passes the element to the next, and
            // CreateCommonElement catches every remaining non-null element.
            return CreateImageElement(selectedHtmlElement)
                ?? CreatePlaceholderElement(selectedHtmlElement)
                ?? CreateAnchorElement(selectedHtmlElement)
                ?? CreateHorizLine(selectedHtmlElement)
                ?? CreateTable(selectedHtmlElement)
                ?? CreateTableCell(selectedHtmlElement)
                ?? CreateTableRow(selectedHtmlElement)
                ?? CreateParagraph(selectedHtmlElement)
                ?? CreateOrderedList(selectedHtmlElement)
                ?? CreateUnorderedList(selectedHtmlElement)
                ?? CreateListItem(selectedHtmlElement)
                ?? CreateFont(selectedHtmlElement)
                ?? CreateCommonElement(selectedHtmlElement);
        }

        private static ISelectedObjectDesc CreateImageElement(IHTMLElement parent)
        {
            IHTMLImgElement image = parent as IHTMLImgElement;
            if (image == null)
                return null;

            return new CObjectDescImage(parent, image);
        }

        private static ISelectedObjectDesc CreatePlaceholderElement(IHTMLElement parent)
        {
            // Only span elements with a non-empty id are considered here; anything else falls
            // through to the later creators.
            IHTMLSpanElement span = parent as IHTMLSpanElement;
            if (span == null)
                return null;

            string id = parent.id;
            if (string.IsNullOrEmpty(id))
                return null;

            // Flag 0 reads the alt attribute; a missing or non-string value becomes null through
            // the as cast.
            string blob = parent.getAttribute("alt", 0) as string;

            // The id tests are substring matches. An id containing C2Field without an alt blob can
            // still match the C2RTOpen or C2RTClose checks below.
            if (id.Contains("C2Field") && !string.IsNullOrEmpty(blob))
            {
                global::Common.IPlaceholderDesc placeholder = CPlaceholderHelper.PlaceholderFromBlob(blob);
                CObjectDescFactoryPlaceholders factory = new CObjectDescFactoryPlaceholders();
                factory.Proceed(placeholder, parent);
                // If the placeholder factory leaves Result null, CreateHtmlObject moves on to the
                // later creators.
                return factory.Result;
            }

            if (id.Contains("C2RTOpen"))
                return new CObjectDescRtOpenTag();

            if (id.Contains("C2RTClose"))
                return new CObjectDescRtCloseTag();

            // A span whose id matches no marker is left for a later creator, ending at the generic
            // description.
            return null;
        }

        private static ISelectedObjectDesc CreateAnchorElement(IHTMLElement parent)
        {
            IHTMLAnchorElement anchor = parent as IHTMLAnchorElement;
            if (anchor == null)
                return null;

            return new CObjectDescAnchor(parent, anchor);
        }

        private static ISelectedObjectDesc CreateTable(IHTMLElement parent)
        {
            IHTMLTable table = parent as IHTMLTable;
            if (table == null)
                return null;

            return new CObjectDescTable(parent, table);
        }

        private static ISelectedObjectDesc CreateTableCell(IHTMLElement parent)
        {
            IHTMLTableCell cell = parent as IHTMLTableCell;
            if (cell == null)
                return null;

            return new CObjectDescTableCell(parent, cell);
        }

        private static ISelectedObjectDesc CreateTableRow(IHTMLElement parent)
        {
            IHTMLTableRow row = parent as IHTMLTableRow;
            if (row == null)
                return null;

            return new CObjectDescTableRow(parent, row);
        }

        private static ISelectedObjectDesc CreateCommonElement(IHTMLElement parent)
        {
            if (parent == null)
                return null;

            return new CObjectDescCommon(parent);
        }

        private static ISelectedObjectDesc CreateHorizLine(IHTMLElement parent)
        {
            IHTMLHRElement line = parent as IHTMLHRElement;
            if (line == null)
                return null;

            return new CObjectDescHorizLine(parent, line);
        }

        private static ISelectedObjectDesc CreateParagraph(IHTMLElement parent)
        {
            IHTMLParaElement paragraph = parent as IHTMLParaElement;
            if (paragraph == null)
                return null;

            return new CObjectDescParagraph(parent, paragraph);
        }

        private static ISelectedObjectDesc CreateUnorderedList(IHTMLElement parent)
        {
            IHTMLUListElement list = parent as IHTMLUListElement;
            if (list == null)
                return null;

            return new CObjectDescUnorderedList(parent, list);
        }

        private static ISelectedObjectDesc CreateOrderedList(IHTMLElement parent)
        {
            IHTMLOListElement list = parent as IHTMLOListElement;
            if (list == null)
                return null;

            return new CObjectDescOrderedList(parent, list);
        }

        private static ISelectedObjectDesc CreateListItem(IHTMLElement parent)
        {
            IHTMLLIElement item = parent as IHTMLLIElement;
            if (item == null)
                return null;

            return new CObjectDescListItem(parent, item);
        }

        private static ISelectedObjectDesc CreateFont(IHTMLElement parent)
        {
            IHTMLFontElement font = parent as IHTMLFontElement;
            if (font == null)
                return null;

            return new CObjectDescFont(parent, font);
        }
    }
}
