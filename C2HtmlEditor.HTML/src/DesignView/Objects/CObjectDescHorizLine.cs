/*
 * Exposes a horizontal rule's alignment, width, size and inline style to a property grid.
 * Alignment, size and width come from the IHTMLHRElement argument; the style comes from the
 * IHTMLElement argument, which is also passed to the base class. Setters update a field and then
 * send a change command through the base class, so the element's attribute follows the grid.
 */
using System;
using System.ComponentModel;
using C2HtmlEditor.HTML.Style;
using mshtml;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Properties.Commands;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescHorizLine : CObjectDescHtmlItemBase
    {
        private IHTMLHRElement m_element    = null;
        private HorizontalAlign m_align;
        private int m_width;
        private int m_size;
        private string m_style;

        /// <summary>
        /// If element is null, every field keeps its default and Tag is still "HR".
        /// </summary>
        public CObjectDescHorizLine( IHTMLElement elementCommon, IHTMLHRElement element ) : base( elementCommon )
        {
            this.m_element = element;
            this.Tag = "HR";

            if( element != null )
            {
                // Enum.Parse ignores case here, so the attribute text only has to match a
                // HorizontalAlign member name; text that matches no member makes it throw
                // ArgumentException. Without an align attribute, the field keeps the enum's
                // default value.
                if( m_element.align != null ) this.m_align = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), m_element.align, true );
                // Unlike width, size goes through int.Parse, so a non-integer size throws
                // FormatException instead of leaving 0.
                if( m_element.size != null ) m_size = int.Parse( m_element.size.ToString() );
                // A percentage width such as "50%" is not read, because only plain integers parse:
                // the width stays 0.
                if( m_element.width != null ) int.TryParse( m_element.width.ToString(), out m_width );

                IHTMLStyle style = elementCommon.style;
                this.m_style = (new CHtmlStyle(style).ToString());
            }
        }


        [DisplayName("Tag")]
        [Category("General")]
        [ReadOnly(true)]
        public string Tag { get; private set; }

        [DisplayName("Align")]
        [Category("General")]
        [ReadOnly(false)]
        public HorizontalAlign Align
        {
            get { return this.m_align; }
            set
            {
                this.m_align = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("align", value));
            }
        }

        [DisplayName("Width")]
        [Category("General")]
        [ReadOnly(false)]
        public int Width
        {
            get { return this.m_width; }
            set
            {
                this.m_width = value;
                // The grid edits an int, so only a plain number can be entered here and written to
                // the width attribute.
                ChangeHtmlElementProperty(new CChangePropertyCommon("width", value));
            }
        }

        [DisplayName("Size")]
        [Category("General")]
        [ReadOnly(false)]
        public int Size
        {
            get { return this.m_size; }
            set
            {
                this.m_size = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("size", value));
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
