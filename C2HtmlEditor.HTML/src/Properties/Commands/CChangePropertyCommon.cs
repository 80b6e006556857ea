/*
 * Sets one named HTML attribute on an element to a stored string value. The value is converted
 * with ToString at construction, so a null value leaves Value null; Proceed ignores any object
 * that is not an IHTMLElement.
 */
using mshtml;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    public class CChangePropertyCommon : IPropertyChangeAction
    {
        public string Property { get; set; }
        public string Value { get; set; }
        public CChangePropertyCommon(string property, object value)
        {
            Property = property;
            if (value != null)
            {
                Value = value.ToString();
            }
        }

        #region IPropertyChangeAction Members

        public void Proceed(object element)
        {
            IHTMLElement current = element as IHTMLElement;
            if (current == null)
            {
                return;
            }

            current.setAttribute(Property, Value, 0);
        }
        #endregion
    }
}
