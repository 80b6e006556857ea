// Stands in for Internet Explorer's WebBrowser control (System.Windows.Forms.WebBrowser over IE), whose
// engine Mono lacks: the HTML set as DocumentText is parsed (HtmlAgilityPack) and shown read-only as
// formatted text. Scripts, styles and images are not run or drawn; an image shows its alt text.
using System;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Windows.Forms;
using HtmlAgilityPack;

namespace IEWebBrowser
{
    /// <summary>
    /// Shows a document's text with headings, bold, italic, underlined links, list bullets and line
    /// breaks, as RTF in a read-only RichTextBox.
    /// </summary>
    public partial class WebBrowser : RichTextBox
    {
        private string m_documentText = string.Empty;

        public WebBrowser()
        {
            ReadOnly = true;
            BorderStyle = BorderStyle.None;
            BackColor = Color.White;
            DetectUrls = false;
        }

        public bool AllowNavigation { get; set; }

        public bool AllowWebBrowserDrop { get; set; }

        public bool IsWebBrowserContextMenuEnabled { get; set; }

        public bool WebBrowserShortcutsEnabled { get; set; }

        public string DocumentText
        {
            get { return m_document != null ? m_document.Html : m_documentText; }
            set
            {
                m_documentText = value ?? string.Empty;
                Rtf = ToRtf(m_documentText);
                LoadDocument(m_documentText);
            }
        }

        /// <summary>
        /// The RTF of an HTML document: block elements start paragraphs, h1-h3 are larger and bold,
        /// b/strong bold, i/em italic, links blue and underlined, list items bulleted.
        /// </summary>
        public static string ToRtf(string strHtml)
        {
            HtmlAgilityPack.HtmlDocument document = new HtmlAgilityPack.HtmlDocument();
            document.LoadHtml(strHtml);
            StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0\fswiss Arial;}}{\colortbl;\red0\green0\blue0;\red0\green0\blue204;}\f0\fs20 ");
            Append(rtf, document.DocumentNode);
            rtf.Append('}');
            return rtf.ToString();
        }

        private static void Append(StringBuilder rtf, HtmlNode node)
        {
            switch (node.NodeType)
            {
                case HtmlNodeType.Text:
                    AppendText(rtf, WebUtility.HtmlDecode(node.InnerText));
                    return;
                case HtmlNodeType.Comment:
                    return;
            }
            string name = node.Name.ToLowerInvariant();
            switch (name)
            {
                case "script":
                case "style":
                case "head":
                case "title":
                    return;
                case "br":
                    rtf.Append(@"\line ");
                    return;
                case "img":
                    string alt = node.GetAttributeValue("alt", string.Empty);
                    if (alt.Length > 0)
                    {
                        AppendText(rtf, "[" + WebUtility.HtmlDecode(alt) + "]");
                    }
                    return;
            }
            bool bBlock = name == "p" || name == "div" || name == "li" || name == "tr" || name == "table" || name == "ul" || name == "ol" || name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1]);
            rtf.Append('{');
            if (name.Length == 2 && name[0] == 'h' && name[1] >= '1' && name[1] <= '3')
            {
                rtf.Append(@"\b\fs").Append((36 - (name[1] - '1') * 6).ToString(CultureInfo.InvariantCulture)).Append(' ');
            }
            else if (name == "b" || name == "strong")
            {
                rtf.Append(@"\b ");
            }
            else if (name == "i" || name == "em")
            {
                rtf.Append(@"\i ");
            }
            else if (name == "a")
            {
                rtf.Append(@"\cf2\ul ");
            }
            else if (name == "li")
            {
                rtf.Append(@"\u8226?  ");
            }
            foreach (HtmlNode child in node.ChildNodes)
            {
                Append(rtf, child);
            }
            rtf.Append('}');
            if (bBlock)
            {
                rtf.Append(@"\par ");
            }
        }

        /// <summary>
        /// Text with runs of white space made one space, as HTML shows it.
        /// </summary>
        private static void AppendText(StringBuilder rtf, string text)
        {
            bool bSpace = false;
            foreach (char c in text)
            {
                if (char.IsWhiteSpace(c))
                {
                    if (!bSpace)
                    {
                        rtf.Append(' ');
                    }
                    bSpace = true;
                    continue;
                }
                bSpace = false;
                if (c == '\\' || c == '{' || c == '}')
                {
                    rtf.Append('\\').Append(c);
                }
                else if (c > 127)
                {
                    rtf.Append(@"\u").Append(((short)c).ToString(CultureInfo.InvariantCulture)).Append('?');
                }
                else
                {
                    rtf.Append(c);
                }
            }
        }
    }
}
