/*
 * Sets one boolean property of an MSHTML style object, found by reflection on IHTMLStyle through a
 * case-insensitive name match. It accepts an element, whose style is used, or a style object
 * directly; an empty name, an unknown name or any failure leaves the style unchanged.
 */
using System;
using mshtml;
using C2HtmlEditor.Common;
using System.Reflection;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CChangeStyleSet : IPropertyChangeAction
    {
        private String PropertyName { get; set; }
        private bool Value { get; set; }

        public CChangeStyleSet(String propertyName, bool value)
        {
            PropertyName = propertyName;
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


            if (PropertyName == null || PropertyName.Trim().Length == 0)
            {
                return;
            }


            // Exceptions from reflection or from the COM call are swallowed, so a failed write is
            // silent.
            try
            {
                Type type = typeof(IHTMLStyle);

                PropertyInfo[] properties = type.GetProperties();
                foreach (PropertyInfo property in properties)
                {
                    // Example: "TEXTDECORATIONUNDERLINE" and "textDecorationUnderline" both match;
                    // the first match is set and the search ends.
                    if (property.Name.ToLower() == PropertyName.ToLower())
                    {
                        property.SetValue(style, Value, null);
                        return;
                    }
                }
            }
            catch { }
        }

        #endregion
    }
}
