/*
 * Selects the element in an MSHTML document whose sourceIndex equals the index given at
 * construction. Proceed walks document.all in order, stops at the first match, and then tries a
 * control-range selection. If that fails, it falls back to a text-range selection over the
 * element's text. Each selection helper returns false for a null element and swallows any
 * exception from the casts or COM calls, so a missing index or an unselectable element raises no
 * error.
 */
using System.Collections;
using mshtml;

namespace C2HtmlEditor.HTML.Controls
{
    public class CHtmlControlsSelector
    {
        private readonly IHTMLDocument2 m_document;
        private readonly int m_sourceIndex;

        public CHtmlControlsSelector(IHTMLDocument2 doc, int sourceIndex)
        {
            m_document = doc;
            m_sourceIndex = sourceIndex;
        }

        public void Proceed()
        {
            IHTMLElement found = null;
            IEnumerator enumer = m_document.all.GetEnumerator();
            try
            {
                while (enumer.MoveNext())
                {
                    IHTMLElement element = (IHTMLElement) enumer.Current;
                    if (element.sourceIndex == m_sourceIndex)
                    {
                        found = element;
                        break;
                    }
                }
            }
            finally
            {
                // The enumerator over the COM collection may be disposable. It is disposed even
                // when the cast to IHTMLElement throws.
                var disposable = enumer as System.IDisposable;
                if (disposable != null) disposable.Dispose();
            }
            // found is null when no element matched, and then both helpers return false. If the
            // element cannot be cast to IHTMLControlElement or added to a control range, the
            // text-range path is used instead.
            if (!SelectAsControlRange(found))
            {
                SelectAsTextRange(found);
            }
        }

        private bool SelectAsControlRange(IHTMLElement domHtmlElement)
        {
            if (domHtmlElement == null)
            {
                return (false);
            }
            try
            {
                // Control ranges are created from the body element through IHTMLElement2.
                IHTMLElement2 element = (IHTMLElement2) m_document.body;
                IHTMLControlRange range = (IHTMLControlRange) element.createControlRange();
                IHTMLControlElement element2 = (IHTMLControlElement) domHtmlElement;
                range.add(element2);
                range.select();
                return true;
            }
            catch
            {
            }
            // Reached only when the try block threw.
            return false;
        }

        private bool SelectAsTextRange(IHTMLElement domHtmlElement)
        {
            if (domHtmlElement == null)
            {
                return (false);
            }
            try
            {
                IHTMLSelectionObject selection = m_document.selection;
                IHTMLTxtRange range = (IHTMLTxtRange) selection.createRange();
                // The range comes from the current selection. It is collapsed and then moved onto
                // the element's text before it is selected.
                range.collapse(true);
                range.moveToElementText(domHtmlElement);
                range.select();
                return (true);
            }
            catch
            {
            }
            return (false);
        }
    }
}
