using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using mshtml;

namespace C2HtmlEditorSupport
{
    /// <summary>
    /// The font size in points at a design view's selection: the nearest inline font-size (pt or px)
    /// or FONT size (1 to 7) around it; 0 when none is set.
    /// </summary>
    public static class CControlHtmlDesignViewFontSupport
    {
        /// <summary>
        /// Point sizes for FONT size 1 to 7, read at index size - 1; for example, size 3 gives 12.
        /// </summary>
        private static readonly int[] FONT_POINTS = { 8, 10, 12, 14, 18, 24, 36 };

        /// <summary>
        /// pDocument must point to an IHTMLDocument2.
        /// </summary>
        public static int GetSelectedFontSize(IntPtr pDocument)
        {
            IHTMLDocument2 document = (IHTMLDocument2)Marshal.GetObjectForIUnknown(pDocument);
            object range = document.selection.createRange();
            // With a control selection, the search starts from its first item.
            IHTMLElement element = range is IHTMLTxtRange ? ((IHTMLTxtRange)range).parentElement() : ((IHTMLControlRange)range).item(0);
            for (; element != null; element = element.parentElement)
            {
                // Only pt and px values match. Units such as em or % fall through to the FONT
                // check and then to the parent.
                Match match = Regex.Match(Convert.ToString(element.style.fontSize) ?? string.Empty, @"^([\d.]+)(pt|px)$");
                if (match.Success)
                {
                    double size = double.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
                    // 96 px make 72 pt; for example, 16px gives 12. Math.Round rounds halves to
                    // even, so 14px (10.5) gives 10.
                    return (int)Math.Round(match.Groups[2].Value == "px" ? size * 72 / 96 : size);
                }
                IHTMLFontElement font = element as IHTMLFontElement;
                int index;
                if (font != null && int.TryParse(Convert.ToString(font.size), out index) && index >= 1 && index <= 7)
                {
                    return FONT_POINTS[index - 1];
                }
            }
            return 0;
        }
    }
}
