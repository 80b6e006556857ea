/*
 * Stores an attribute name and a colour, and writes that colour as an HTML colour string onto the
 * element it is given.
 */
using System.Drawing;
using mshtml;

namespace C2HtmlEditor.HTML.Properties.Commands
{
    /// <summary>
    /// Sets a colour attribute on an HTML element.
    /// </summary>
    public class CChangePropertyColor : C2HtmlEditor.Common.IPropertyChangeAction
    {
        private string Property { get; set; }

        private Color Value { get; set; }

        public CChangePropertyColor(string property, Color color)
        {
            Property = property;
            Value = color;
        }

        public void Proceed(object element)
        {
            IHTMLElement htmlElement = element as IHTMLElement;
            if (htmlElement == null)
                return;

            // Named colours such as Color.Red are written by name and other colours as #RRGGBB;
            // non-element arguments were already skipped above.
            htmlElement.setAttribute(Property, ColorTranslator.ToHtml(Value), 0);
        }
    }
}
