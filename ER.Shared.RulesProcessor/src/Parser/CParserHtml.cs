using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using C2Common;
using ER.Shared.Settings.Disclaimers;

namespace ER.Shared.RulesProcessor.Parser
{
    /// <summary>
    /// Fills an HTML template: tags are looked for in its text, not in its markup, and the
    /// editor's placeholder spans around them go; text values are encoded, HTML values put as they
    /// are, links as anchors and images as img elements.
    /// </summary>
    public class CParserHtml : CParserBase
    {
        /// <summary>
        /// What the HTML is for. Its images become parts of the message (cid: references, added to
        /// the composition images) where the caller sends those images with the body
        /// (FilteringPlaceholders, Image); otherwise they are written into the HTML as data.
        /// </summary>
        public enum ParserWorkingMode
        {
            FilteringPlaceholders,
            MessageComposition,
            Html,
            Text,
            Image,
            DesignTime
        }

        private static readonly Regex s_placeholderSpans = new Regex(@"<span\b[^>]*\bid\s*=\s*[""']?C2(?:Field|RTOpen|RTClose)\b[^>]*>([^<]*)</span\s*>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly ParserWorkingMode m_mode;
        private readonly CompositionImages m_images;

        public CParserHtml(ParserWorkingMode mode, CompositionImages images)
        {
            m_mode = mode;
            m_images = images;
        }

        protected override string Prepare(string strTemplate)
        {
            return s_placeholderSpans.Replace(strTemplate, "$1");
        }

        protected override string SkippedPattern
        {
            get { return @"<!--.*?-->|<[^>]*>"; }
        }

        protected override string EncodeTag(string strTag)
        {
            return WebUtility.HtmlEncode(strTag);
        }

        protected override string Render(CPlaceholderValue value)
        {
            CPlaceholderValueString text = value as CPlaceholderValueString;
            if (text != null)
            {
                return text.Format == EnumPlaceholderValueFormat.Html ? text.Value : Encode(text.Value);
            }
            CPlaceholderValueLinks links = value as CPlaceholderValueLinks;
            if (links != null)
            {
                return string.Join(", ", links.Links.Select(x => "<a href=\"" + WebUtility.HtmlEncode(x.Key) + "\">" + Encode(x.Value) + "</a>"));
            }
            CPlaceholderValueImage image = value as CPlaceholderValueImage;
            if (image == null || image.IsEmpty)
            {
                return string.Empty;
            }
            string strExtension = Path.GetExtension(image.FileName).ToLowerInvariant();
            string strSource;
            if (m_images != null && (m_mode == ParserWorkingMode.FilteringPlaceholders || m_mode == ParserWorkingMode.Image))
            {
                // The image's name is its content ID, so it must be unique in the message and plain.
                string strName = Regex.Replace(Path.GetFileNameWithoutExtension(image.FileName), "[^A-Za-z0-9_-]", string.Empty) + "_"
                    + CUniqueCounterGenerator.Proceed(new Random((int)C2DateTime.Now.Ticks).Next()) + strExtension;
                m_images.Add(new CompositionImage(strName, image.Payload));
                strSource = "cid:" + strName;
            }
            else
            {
                string strType = strExtension == ".png" ? "png" : strExtension == ".gif" ? "gif" : strExtension == ".bmp" ? "bmp" : "jpeg";
                strSource = "data:image/" + strType + ";base64," + Convert.ToBase64String(image.Payload);
            }
            return "<img src=\"" + strSource + "\" alt=\"\" border=\"0\"" + (image.Width > 0 ? " width=\"" + image.Width + "\"" : string.Empty) + ">";
        }

        private static string Encode(string strText)
        {
            return WebUtility.HtmlEncode(strText).Replace("\r\n", "<br>").Replace("\n", "<br>");
        }
    }
}
