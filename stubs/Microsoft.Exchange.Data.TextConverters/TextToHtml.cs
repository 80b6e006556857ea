// Stands in for Exchange's text converters (Microsoft.Exchange.Data.TextConverters), which can't be
// had outside Exchange: plain text to HTML.
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Exchange.Data.TextConverters
{
    /// <summary>
    /// Converts a plain text stream to an HTML document: the text HTML-encoded, each line break a
    /// &lt;br&gt;, inside a div whose style attribute carries the font.
    /// </summary>
    public class TextToHtml
    {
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
            string strText;
            using (StreamReader reader = new StreamReader(input, m_inputEncoding, true, 4096, true))
            {
                strText = reader.ReadToEnd();
            }
            string strBody = Regex.Replace(WebUtility.HtmlEncode(strText), "\r\n|\r|\n", "<br>\r\n");
            string strHtml = "<html><body><div style=\"font-size:11pt;font-family:Calibri,sans-serif\">" + strBody + "</div></body></html>";
            byte[] arHtml = m_outputEncoding.GetBytes(strHtml);
            output.Write(arHtml, 0, arHtml.Length);
        }
    }
}
