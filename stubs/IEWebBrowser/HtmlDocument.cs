// Stands in for the WebBrowser control's document (System.Windows.Forms.HtmlDocument over IE, and the
// control's DocumentCompleted): the page's DOM is the mshtml stand-in's HTMLDocument (DomDocument); the
// control shows it again after every change, and DocumentText gives its current HTML.
using System;
using System.Windows.Forms;

namespace IEWebBrowser
{
    /// <summary>
    /// The loaded page: its DOM.
    /// </summary>
    public class HtmlDocument
    {
        private readonly mshtml.HTMLDocument m_domDocument;

        internal HtmlDocument(mshtml.HTMLDocument domDocument)
        {
            m_domDocument = domDocument;
        }

        /// <summary>
        /// Raised before the page's context menu would show; the stand-in shows none, so it is never
        /// raised.
        /// </summary>
        public event HtmlElementEventHandler ContextMenuShowing;

        public object DomDocument
        {
            get { return m_domDocument; }
        }

        internal string Html
        {
            get { return ((mshtml.IHTMLDocument3)m_domDocument).documentElement.outerHTML; }
        }
    }

    public partial class WebBrowser
    {
        private HtmlDocument m_document;

        /// <summary>
        /// Raised when a page set as DocumentText is loaded.
        /// </summary>
        public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

        public HtmlDocument Document
        {
            get { return m_document; }
        }

        private void LoadDocument(string strHtml)
        {
            mshtml.HTMLDocument domDocument = new mshtml.HTMLDocument(strHtml);
            domDocument.Changed += delegate { Rtf = ToRtf(m_document.Html); };
            m_document = new HtmlDocument(domDocument);
            if (DocumentCompleted != null)
            {
                DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(new Uri("about:blank")));
            }
        }
    }
}
