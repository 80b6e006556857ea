/*
 * Exposes an ordered list's numbering type and inline style to a property grid. Unlike the other
 * descriptions, it reads the style through the list interface itself, cast to IHTMLElement; the
 * element argument only goes to the base class. Setters store the value and send a change command
 * through the base class.
 */
using System;
using System.ComponentModel;
using mshtml;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;


namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescOrderedList : CObjectDescHtmlItemBase
    {
        private IHTMLOListElement m_ol   = null;
        private ListIconType      m_iconType;
        private string m_style;

        public CObjectDescOrderedList( IHTMLElement element, IHTMLOListElement ol ) : base( element )
        {
            m_ol = ol;
            this.Tag = "OL";

            if( ol != null )
            {
                // Enum.Parse ignores case; a digit string such as "1" is taken as an underlying
                // numeric value rather than a name, and text naming no member throws
                // ArgumentException.
                if( ol.type != null ) this.m_iconType = (ListIconType)Enum.Parse(typeof(ListIconType), ol.type, true );
                // On a COM object, the as-cast queries for the interface and yields null if it is
                // not supported; the style then stays null.
                IHTMLElement elem = ol as IHTMLElement;
                if (elem != null)
                {
                    m_style = new CHtmlStyle(elem.style).ToString();
                }
            }
        }


        [DisplayName("Tag")]
        [Category("General")]
        [ReadOnly(true)]
        public string Tag { get; private set; }

        [DisplayName("Type")]
        [Category("General")]
        [ReadOnly(false)]
        public ListIconType IconType
        {
            get { return this.m_iconType; }
            set
            {
                this.m_iconType = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("type", value));
            }
        }

        [DisplayName("Style")]
        [Category("General")]
        [Editor(typeof(CTypeEditorStyleEdit), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(false)]
        public string Style
        {
            get { return this.m_style; }
            set
            {
                this.m_style = value;
                ChangeHtmlElementProperty(new CChangeStyleList(new CHtmlStyle(value)));
            }
        }
    }
}
