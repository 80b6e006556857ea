using System.Text;
using HtmlAgilityPack;

namespace ER.Shared.Html
{
    /// <summary>
    /// Small HTML jobs: entity encoding of a document and taking out its body.
    /// </summary>
    public static class CHtmlHelpers
    {
        /// <summary>
        /// Writes every character above ASCII as an entity, leaving markup and ASCII as they are:
        /// by name where HTML has one and bUseNames is set, else as a decimal character reference.
        /// </summary>
        public static string EncodeHtmlEntities(string strHtml, bool bUseNames)
        {
            StringBuilder sb = new StringBuilder(strHtml.Length);
            for (int i = 0; i < strHtml.Length; i++)
            {
                char c = strHtml[i];
                if (c < 128)
                {
                    sb.Append(c);
                    continue;
                }
                int iCode = c;
                if (char.IsHighSurrogate(c) && i + 1 < strHtml.Length && char.IsLowSurrogate(strHtml[i + 1]))
                {
                    iCode = char.ConvertToUtf32(c, strHtml[i + 1]);
                    i++;
                }
                string strName;
                if (bUseNames && HtmlEntity.EntityName.TryGetValue(iCode, out strName))
                {
                    sb.Append('&').Append(strName).Append(';');
                }
                else
                {
                    sb.Append("&#").Append(iCode).Append(';');
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The inner HTML of the body element; the whole text when it has no body element.
        /// </summary>
        public static string ExtractHtmlBody(string strHtml)
        {
            HtmlDocument document = new HtmlDocument();
            document.LoadHtml(strHtml);
            HtmlNode body = document.DocumentNode.SelectSingleNode("//body");
            return body == null ? strHtml : body.InnerHtml;
        }
    }
}
