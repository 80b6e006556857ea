/*
 * Writes a System.Drawing color into one inline style attribute of an element, formatted as an
 * HTML color string.
 */
using System;
using mshtml;
using C2HtmlEditor.Common;
using System.Drawing;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CChangeStyleColor : IPropertyChangeAction
    {
        private string Attribute { get; set; }
        private Color Value { get; set; }

        public CChangeStyleColor(string attribute, Color color)
        {
            Attribute = attribute;
            Value = color;
        }

        #region IPropertyChangeAction Members

        public void Proceed(Object element)
        {
            // Only an element is accepted; a style object passed directly is ignored, unlike in
            // CChangeStyleCommon and CChangeStyleSet.
            IHTMLElement current = element as IHTMLElement;
            if (current == null)
            {
                return;
            }

            IHTMLStyle style = current.style;
            if (style == null)
            {
                return;
            }
            // ColorTranslator.ToHtml gives a name for named colors and "#RRGGBB" otherwise; for
            // example RGB 255,0,128 becomes "#FF0080", and alpha is dropped.
            string str = ColorTranslator.ToHtml(Value);
            style.setAttribute(Attribute, str, 0);
        }
        #endregion
    }
}
