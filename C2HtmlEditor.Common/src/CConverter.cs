using TXTextControl;

namespace C2HtmlEditor.Common
{
    /// <summary>
    /// Conversions of the editor's RTF: to the editor's own form (its text and fields only, without
    /// formatting) and to plain text (fields as their shown text).
    /// </summary>
    public static class CConverter
    {
        public static string ConvertFromRtfToPureTextFormat(string strRtf)
        {
            using (TextControl textControl = new TextControl())
            {
                textControl.Load(strRtf, StringStreamType.RichTextFormat);
                string strResult;
                textControl.Save(out strResult, StringStreamType.RichTextFormat);
                return strResult;
            }
        }

        public static string ConvertFromRtfToRawPlainText(string strRtf)
        {
            using (TextControl textControl = new TextControl())
            {
                textControl.Load(strRtf, StringStreamType.RichTextFormat);
                return textControl.Text;
            }
        }
    }
}
