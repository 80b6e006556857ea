/*
 * Shows HTML in a browser control, holding back content given before the first document load
 * completes and writing it into the DOM once that load finishes. Initialize sets an empty
 * DocumentText. SetHtmlContent either stores the HTML for OnDocumentCompleted or, once loading has
 * completed, writes it at once. Both paths wrap the DOM document in a CMarshalUnknown and pass its
 * pointer to the support object's SetHtml, adding BaseUrl only when it is non-empty. On the first
 * completion the handler also unhooks itself and blocks the page's context menu.
 */
using System;
using System.Windows.Forms;
using C2Common;
using C2HtmlEditor.Common;
using C2HtmlEditorSupport;
using mshtml;

namespace C2HtmlEditor.HTML
{
    public class CControlHtmlViewer : IEWebBrowser.WebBrowser
    {
        /// <summary>
        /// HTML waiting for the first load to finish. When SetHtmlContent is called several times
        /// before completion, only the last value is written.
        /// </summary>
        private string m_strBufferedHtml;
        /// <summary>
        /// Set by the first DocumentCompleted. Until then SetHtmlContent only buffers.
        /// </summary>
        private bool m_bDocumentCompleted;
        private CControlHtmlDesignViewSupport m_support = new CControlHtmlDesignViewSupport();
        private string m_strBaseUrl = "";

        public CControlHtmlViewer()
            : base()
        {
            DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);
        }

        /// <summary>
        /// The Base URL is used to anchor relative images and other content.
        /// </summary>
        public string BaseUrl
        {
            get { return m_strBaseUrl; }
        }

        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            try
            {
                m_bDocumentCompleted = true;
                // Unhooks the handler so a later completion neither replays the buffered HTML nor
                // attaches a second context-menu handler.
                DocumentCompleted -= new WebBrowserDocumentCompletedEventHandler(OnDocumentCompleted);

                if (!string.IsNullOrEmpty(m_strBufferedHtml))
                {
                    using (CMarshalUnknown oUnknown = new CMarshalUnknown(Document.DomDocument))
                    {
                        if (!string.IsNullOrEmpty(BaseUrl))
                        {
                            m_support.SetHtml(oUnknown.UnknownPtr, m_strBufferedHtml, BaseUrl);
                        }
                        else
                        {
                            m_support.SetHtml(oUnknown.UnknownPtr, m_strBufferedHtml);
                        }
                    }
                }

                Document.ContextMenuShowing += new HtmlElementEventHandler(OnContextMenuShowing);
            }
            catch (Exception ex)
            {
                // Any failure, including from the DOM write, is reported in a message box instead
                // of leaving the event. The flag is already set and the handler removed by then,
                // so the buffered HTML is not tried again.
                MessageBox.Show(ex.Message, "Template Editor", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void OnContextMenuShowing(object sender, HtmlElementEventArgs e)
        {
            // A false ReturnValue cancels the browser's own context menu.
            e.ReturnValue = false;
        }

        public void Initialize()
        {
            DocumentText = "";
        }

        public string Html
        {
            get { return DocumentText; }
        }

        public void SetHtmlContent(string strHtml, string strBaseUrl)
        {
            // Stored even while buffering, so that OnDocumentCompleted later pairs this base URL
            // with the buffered HTML.
            m_strBaseUrl = strBaseUrl;

            if (!m_bDocumentCompleted)
            {
                m_strBufferedHtml = strHtml;
            }
            else
            {
                using (CMarshalUnknown oUnknown = new CMarshalUnknown(Document.DomDocument))
                {
                    if (!string.IsNullOrEmpty(BaseUrl))
                    {
                        m_support.SetHtml(oUnknown.UnknownPtr, strHtml, BaseUrl);
                    }
                    else
                    {
                        m_support.SetHtml(oUnknown.UnknownPtr, strHtml);
                    }
                }
            }
        }
    }
}
