/*
 * Property-grid descriptor for a UL element. It exposes the list's type attribute as ListIconType
 * and its inline style as an editable string. Each setter stores the value and then applies a
 * property-change command to the element.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.HTML.Style;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable]
    public class CObjectDescUnorderedList:CObjectDescHtmlItemBase
    {
        private ListIconType m_iconType;
        private string m_style;

        public CObjectDescUnorderedList(
            IHTMLElement element, 
            IHTMLUListElement ul):base(element)
        {
            Tag = "UL";
            // Tag is set before this check, so a descriptor without a list still reports "UL"
            // while IconType stays at its default and Style is null.
            if (ul == null)
                return;
            // The parse ignores case. A type value naming no ListIconType member throws
            // ArgumentException.
            if (ul.type != null)
                m_iconType = (ListIconType)Enum.Parse(typeof(ListIconType), ul.type, true);

            m_style = new CHtmlStyle(element.style).ToString();
        }

        [DisplayName("Tag")]
        [ReadOnly(true)]
        [Category("General")]
        public string Tag { get; private set; }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Type")]
        public ListIconType IconType
        {
            get { return m_iconType; }
            set
            {
                m_iconType = value;
                // The enum value goes to CChangePropertyCommon under the attribute name "type".
                ChangeHtmlElementProperty(new CChangePropertyCommon("type", value));
            }
        }

        [DisplayName("Style")]
        [Category("General")]
        [Editor(typeof (CTypeEditorStyleEdit), typeof (UITypeEditor))]
        [ReadOnly(false)]
        public string Style
        {
            get { return m_style; }
            set
            {
                m_style = value;
                ChangeHtmlElementProperty(new CChangeStyleList(new CHtmlStyle(value)));
            }
        }
    }
}
