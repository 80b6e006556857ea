using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Fills an RTF template (its source, where a tag's braces are escaped): text values escaped,
    /// HTML values as their text, links as HYPERLINK fields and images as PNG pictures.
    /// </summary>
    public class CParserRtf : CParserBase
    {
        protected override string EncodeTag(string strTag)
        {
            return Escape(strTag);
        }

        protected override string Render(CPlaceholderValue value)
        {
            CPlaceholderValueString text = value as CPlaceholderValueString;
            if (text != null)
            {
                return Escape(text.Format == EnumPlaceholderValueFormat.Html ? WebUtility.HtmlDecode(Regex.Replace(text.Value, "<[^>]*>", string.Empty)) : text.Value);
            }
            CPlaceholderValueLinks links = value as CPlaceholderValueLinks;
            if (links != null)
            {
                return string.Join(", ", links.Links.Select(x => @"{\field{\*\fldinst{HYPERLINK """ + Escape(x.Key) + @"""}}{\fldrslt{\ul " + Escape(x.Value) + "}}}"));
            }
            CPlaceholderValueImage image = value as CPlaceholderValueImage;
            if (image == null || image.IsEmpty)
            {
                return string.Empty;
            }
            using (MemoryStream input = new MemoryStream(image.Payload))
            using (Image picture = Image.FromStream(input))
            using (MemoryStream png = new MemoryStream())
            {
                picture.Save(png, ImageFormat.Png);
                int nWidth = image.Width > 0 ? image.Width : picture.Width;
                int nHeight = picture.Height * nWidth / picture.Width;
                // Goals are in twips, 15 a pixel at 96 dpi.
                return string.Format(@"{{\pict\pngblip\picw{0}\pich{1}\picwgoal{2}\pichgoal{3} {4}}}", picture.Width, picture.Height, nWidth * 15, nHeight * 15,
                    BitConverter.ToString(png.ToArray()).Replace("-", string.Empty).ToLowerInvariant());
            }
        }

        /// <summary>
        /// Text as RTF: specials escaped, line breaks as \line, tabs as \tab, other characters
        /// past ASCII as \u with '?' for readers without Unicode.
        /// </summary>
        private static string Escape(string strText)
        {
            StringBuilder builder = new StringBuilder();
            foreach (char ch in strText.Replace("\r\n", "\n"))
            {
                if (ch == '\\' || ch == '{' || ch == '}')
                {
                    builder.Append('\\').Append(ch);
                }
                else if (ch == '\n')
                {
                    builder.Append(@"\line ");
                }
                else if (ch == '\t')
                {
                    builder.Append(@"\tab ");
                }
                else if (ch > 127)
                {
                    builder.Append(@"\u").Append((short)ch).Append('?');
                }
                else
                {
                    builder.Append(ch);
                }
            }
            return builder.ToString();
        }
    }
}
