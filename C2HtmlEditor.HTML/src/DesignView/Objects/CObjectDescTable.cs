/*
 * Exposes a table's alignment, cell spacing, cell padding, border size and inline style to a
 * property grid. The constructor reads the table interface's attributes into integer and enum
 * fields. Width and height are read with TryParse, while spacing, padding and border use
 * int.Parse. Each setter updates its field and sends a change command for the matching HTML
 * attribute through the base class.
 */
using System;
using System.ComponentModel;
using C2HtmlEditor.Common;
using mshtml;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;


namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescTable : CObjectDescHtmlItemBase
    {
        private IHTMLTable      m_table;
        private HorizontalAlign m_align;
        private int             m_width;
        private int             m_height;
        private int             m_cellspacing;
        private int             m_cellpadding;
        private int             m_bordersize;
        private string          m_style;

        /// <summary>
        /// With a null table only Tag is set: every numeric field stays 0, Align keeps the enum
        /// default and Style stays null.
        /// </summary>
        public CObjectDescTable( IHTMLElement element, IHTMLTable table ) : base( element )
        {
            m_table = table;
            this.Tag = "TABLE";

            if( table != null )
            {
                // Case-insensitive Enum.Parse; text that names no HorizontalAlign member throws
                // ArgumentException.
                if( table.align != null ) this.m_align = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), table.align, true );
                // A percentage such as "100%" is not read: the size stays 0. This applies to height
                // too.
                if( table.width != null ) int.TryParse( table.width.ToString(), out this.m_width );
                if( table.height != null ) int.TryParse( table.height.ToString(), out this.m_height );
                // These three use int.Parse, so a value such as "2" gives 2, but any non-integer
                // text throws FormatException, unlike width and height above.
                if( table.cellSpacing != null ) this.m_cellspacing = int.Parse( table.cellSpacing.ToString() );
                if( table.cellPadding != null ) this.m_cellpadding = int.Parse( table.cellPadding.ToString() );
                if( table.border != null ) this.m_bordersize = int.Parse( table.border.ToString() );
                m_style = new CHtmlStyle(element.style).ToString();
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

        [DisplayName("Cell spacing")]
        [Category("General")]
        [ReadOnly(false)]
        public int CellSpacing
        {
            get { return this.m_cellspacing; }
            set
            {
                this.m_cellspacing = value;
                // Grid names map to lowercase HTML attribute names: CellSpacing to cellspacing and
                // CellPadding to cellpadding.
                ChangeHtmlElementProperty(new CChangePropertyCommon("cellspacing", value));
            }
        }

        [DisplayName("Cell padding")]
        [Category("General")]
        [ReadOnly(false)]
        public int CellPadding
        {
            get { return this.m_cellpadding; }
            set
            {
                this.m_cellpadding = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("cellpadding", value));
            }
        }

        [DisplayName("Border size")]
        [Category("General")]
        [ReadOnly(false)]
        public int BorderSize
        {
            get { return this.m_bordersize; }
            set
            {
                this.m_bordersize = value;
                // BorderSize is written to the HTML border attribute, the same attribute the
                // constructor reads into m_bordersize.
                ChangeHtmlElementProperty(new CChangePropertyCommon("border", value));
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
