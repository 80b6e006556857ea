using System;
using System.Runtime.InteropServices;
using mshtml;

namespace C2HtmlEditorSupport
{
    /// <summary>
    /// Puts HTML into a design view's document, given by its IUnknown pointer, and makes the markup of
    /// dynamic fields and remove-text tags: a SPAN whose id names the kind, whose alt holds the blob and
    /// that is selected whole.
    /// </summary>
    public class CControlHtmlDesignViewSupport
    {
        private const string SPAN_FORMAT = "<SPAN id={0} alt=\"{1}\" ATOMICSELECTION=\"true\">{2}</SPAN>";

        public void SetHtml(IntPtr pDocument, string strHtml)
        {
            IHTMLDocument2 document = (IHTMLDocument2)Marshal.GetObjectForIUnknown(pDocument);
            document.open();
            document.write(strHtml);
            document.close();
        }

        /// <summary>
        /// As SetHtml, with a base element so that relative addresses resolve against strBaseUrl.
        /// </summary>
        public void SetHtml(IntPtr pDocument, string strHtml, string strBaseUrl)
        {
            string strBase = string.Format("<base href=\"{0}\">", strBaseUrl);
            int head = strHtml.IndexOf("<head>", StringComparison.OrdinalIgnoreCase);
            SetHtml(pDocument, head >= 0 ? strHtml.Insert(head + 6, strBase) : strBase + strHtml);
        }

        public string GeneratePlaceholderHtmlCode(string strDisplayName, string strBlob)
        {
            return string.Format(SPAN_FORMAT, "C2Field", strBlob, "{" + strDisplayName + "}");
        }

        public string GenerateRtOpenTagHtmlCode(string strBlob)
        {
            return string.Format(SPAN_FORMAT, "C2RTOpen", strBlob, "{RT}");
        }

        public string GenerateRtCloseTagHtmlCode(string strBlob)
        {
            return string.Format(SPAN_FORMAT, "C2RTClose", strBlob, "{/RT}");
        }
    }
}
