// Stands in for Exchange's text converters (Microsoft.Exchange.Data.TextConverters), which can't be
// had outside Exchange: HTML to plain text, done with HtmlAgilityPack.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace Microsoft.Exchange.Data.TextConverters
{
    /// <summary>
    /// Converts an HTML stream to its readable text: block elements and &lt;br&gt; become line
    /// breaks, white space runs one space, head, script and style content is dropped.
    /// </summary>
    public class HtmlToText
    {
        private static readonly string[] s_hiddenTags = new string[] { "head", "script", "style", "title" };
        private static readonly string[] s_blockTags = new string[] { "address", "blockquote", "center", "dd", "div", "dl", "dt", "form", "h1", "h2", "h3", "h4", "h5", "h6", "hr", "li", "ol", "p", "pre", "table", "tr", "ul" };

        private Encoding m_inputEncoding = Encoding.UTF8;
        private Encoding m_outputEncoding = Encoding.UTF8;

        public Encoding InputEncoding
        {
            get { return m_inputEncoding; }
            set { m_inputEncoding = value; }
        }

        public Encoding OutputEncoding
        {
            get { return m_outputEncoding; }
            set { m_outputEncoding = value; }
        }

        public void Convert(Stream input, Stream output)
        {
            HtmlDocument document = new HtmlDocument();
            document.Load(input, m_inputEncoding);
            StringBuilder sb = new StringBuilder();
            AppendText(document.DocumentNode, sb);
            byte[] arText = m_outputEncoding.GetBytes(sb.ToString().TrimEnd());
            output.Write(arText, 0, arText.Length);
        }

        private static void AppendText(HtmlNode node, StringBuilder sb)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                string strText = Regex.Replace(WebUtility.HtmlDecode(((HtmlTextNode)node).Text), "[ \t\r\n\f]+", " ");
                if (sb.Length == 0 || char.IsWhiteSpace(sb[sb.Length - 1]))
                {
                    strText = strText.TrimStart(' ');
                }
                sb.Append(strText);
                return;
            }
            if (node.NodeType != HtmlNodeType.Element && node.NodeType != HtmlNodeType.Document)
            {
                return;
            }
            string strName = node.Name.ToLowerInvariant();
            if (s_hiddenTags.Contains(strName))
            {
                return;
            }
            if (strName == "br")
            {
                sb.Append("\r\n");
                return;
            }
            bool bBlock = s_blockTags.Contains(strName);
            if (bBlock)
            {
                StartLine(sb);
            }
            foreach (HtmlNode child in node.ChildNodes)
            {
                AppendText(child, sb);
            }
            if (bBlock)
            {
                StartLine(sb);
            }
        }

        private static void StartLine(StringBuilder sb)
        {
            if (sb.Length > 0 && sb[sb.Length - 1] != '\n')
            {
                sb.Append("\r\n");
            }
        }
    }
}
