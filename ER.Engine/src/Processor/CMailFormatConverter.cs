/*
 * Converts message bodies between HTML and plain text using the Exchange TextConverters classes
 * HtmlToText and TextToHtml. The source is read through the body's content stream with the body's
 * encoding. Results are new CBody objects that carry the converter's output encoding. Text-to-HTML
 * conversion can also force one font on the result by rewriting style, size and face attributes
 * with regular expressions.
 */
using System;
using System.Text;
//
using System.IO;
using ER.Engine.MessageModel;
using ER.Shared.Settings.Actions;
using System.Text.RegularExpressions;
using Microsoft.Exchange.Data.TextConverters;
using Common;
namespace ER.Engine.Processor
{
    internal class CMailFormatConverter
    {
        public CBody ConvertFromHtmlToTxt(CBody body)
        {
            using (MemoryStream msConverted = new MemoryStream())
            {
                HtmlToText conv = new HtmlToText();
                conv.InputEncoding = body.EncodingFormat;

                using (System.IO.Stream msOrg = body.GetContentReadStream())
                {
                    conv.Convert(msOrg, msConverted);
                }

                return new CBody(msConverted, conv.OutputEncoding, EnumMailFormat.PlainText);
            }
        }

        internal CBody ConvertFromTxtToHtml(CBody body, Font targetHtmlFont)
        {
            using (MemoryStream msConverted = new MemoryStream())
            {
                TextToHtml converter = new TextToHtml();
                converter.InputEncoding = body.EncodingFormat;

                using (System.IO.Stream msOrg = body.GetContentReadStream())
                {
                    converter.Convert(msOrg, msConverted);
                }

                // With a font, the converted bytes are decoded to a string so the regex rewrite
                // can run, and the result is stored as text. Without a font, the converted stream
                // is used as it is.
                if (targetHtmlFont != null)
                {
                    string strHtmlBody = converter.OutputEncoding.GetString(msConverted.ToArray());
                    strHtmlBody = ChangeFontNameAndSize(strHtmlBody, targetHtmlFont);
                    return new CBody(strHtmlBody, EnumMailFormat.HighlyFormatted, converter.OutputEncoding);
                }
                else
                {
                    return new CBody(msConverted, converter.OutputEncoding, EnumMailFormat.HighlyFormatted);
                }
            }
        }

        internal string ChangeFontNameAndSize(string strHtml, Font targetHtmlFont)
        {
            // Every non-empty quoted style attribute is replaced as a whole, so any other
            // properties in it are dropped. Example: style="color:red" with 10pt Arial becomes
            // style="font-size:10pt;font-family:Arial".
            string strStyleAttributeValue = string.Format("style=\"font-size:{0}pt;font-family:{1}\"", targetHtmlFont.Size, targetHtmlFont.FamilyName);

            strHtml = Regex.Replace(strHtml,
                                    /// Pattern
                                    "style\\s*=\\s*((\"[^\"]+\")|('[^']+'))",
                                    /// Replacement
                                    strStyleAttributeValue,
                                    /// Options
                                    RegexOptions.IgnoreCase);

            // A run of adjacent size and face attributes, in either order, collapses into one
            // pair; only numeric sizes match the size part. Example: face="Courier" size="2"
            // becomes size="10" face="Arial".
            string strFontTagAttributesValues = string.Format("size=\"{0}\" face=\"{1}\"", targetHtmlFont.Size, targetHtmlFont.FamilyName);
            strHtml = Regex.Replace(strHtml,
                        /// Pattern
                                    "((size\\s*=\\s*((\"[0-9]+\")|('[0-9]+'))\\s*)|(face\\s*=\\s*((\"[^\"]+\")|('[^\"]+'))\\s*))+",
                        /// Replacement
                                    strFontTagAttributesValues,
                        /// Options
                                    RegexOptions.IgnoreCase);

            return strHtml;
        }
    }
}
