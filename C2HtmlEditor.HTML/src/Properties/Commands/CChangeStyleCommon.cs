/*
 * Sets or clears one inline style attribute and accepts either an element or its style object. The
 * attribute name is upper-cased and the value trimmed and lower-cased before writing; an empty
 * value removes the attribute instead of setting it.
 */
using System;
using mshtml;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CChangeStyleCommon : IPropertyChangeAction
    {
        private String Attribute { get; set; }
        private String Value { get; set; }

        public CChangeStyleCommon(String attribute, String value)
        {
            Attribute = attribute;
            Value = value;
        }

        #region IPropertyChangeAction Members

        public void Proceed(Object element)
        {
            IHTMLStyle style = null;
            if (element is IHTMLElement)
            {
                style = ((IHTMLElement)element).style;
            }
            else if (element is IHTMLStyle)
            {
                style = element as IHTMLStyle;
            }

            if (style == null)
            {
                return;
            }

            // A null or whitespace-only value clears the property, so an unset value removes an
            // existing inline setting.
            if (Value == null || Value.Trim().Length == 0)
            {
                style.removeAttribute(Attribute.ToUpper(), 0);
                return;
            }

            // Example: ("fontSize", " 12PX ") writes FONTSIZE with the value "12px".
            style.setAttribute(Attribute.ToUpper(), Value.Trim().ToLower(), 0);
        }

        /// <summary>
        /// Gives "" for a value that Proceed would remove; otherwise the value is lower-cased but
        /// not trimmed, so " 12PX " gives "FONTSIZE:  12px ".
        /// </summary>
        public override string ToString()
        {
            if (Value == null || Value.Trim().Length == 0)
            {
                return string.Empty;
            }
            return string.Format("{0}: {1}", Attribute.ToUpper(), Value.ToLower());
        }
        #endregion
    }
}
