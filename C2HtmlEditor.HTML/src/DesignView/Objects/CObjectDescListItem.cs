/*
 * Exposes a list item's marker type and inline style to a property grid. Both are read from the
 * element at construction, and changes are written back through the base class's change commands.
 */
using System;
using System.ComponentModel;
using mshtml;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;


namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescListItem : CObjectDescHtmlItemBase
    {
        private IHTMLLIElement m_li   = null;
        private ListIconType m_iconType;
        private string m_style;

        public CObjectDescListItem( IHTMLElement element, IHTMLLIElement li ) : base( element )
        {
            m_li = li;
            this.Tag = "LI";

            if( li != null )
            {
                // Parsed ignoring case. Enum.Parse also accepts a digit string and returns the
                // member with that underlying value, and it throws ArgumentException for text that
                // names no member. When the type attribute is absent, the field keeps the enum's
                // default.
                if( li.type != null ) this.m_iconType = (ListIconType)Enum.Parse(typeof(ListIconType), li.type, true);
                m_style = new CHtmlStyle(element.style).ToString();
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
                // The enum value goes to the HTML type attribute; the grid labels it "Type" while
                // the property is named IconType.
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
