/*
 * Property-grid descriptor for a TD cell, built like the image descriptor. The constructor reads
 * attributes from IHTMLTableCell into fields, and each exposed setter stores its value and then
 * applies a property-change command to the element. Alignment and colour use the shared
 * HorizontalAlign, VerticalAlign and Color types. The boolean noWrap is shown through the local
 * Wrap enum.
 */
using System.Drawing;
using System.Drawing.Design;
using System;
using System.ComponentModel;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.HTML.Style;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable]
    public class CObjectDescTableCell:CObjectDescHtmlItemBase
    {
        /// <summary>
        /// Lets the grid show noWrap as a two-value choice. The value yes corresponds to noWrap
        /// being true.
        /// </summary>
        public enum Wrap : int
        {
            no = 0,
            yes = 1
        }
        private IHTMLTableCell m_cell;
        private int m_width;
        private int m_height;
        private HorizontalAlign m_align;
        private VerticalAlign m_valign;
        private Color m_bgColor = Color.Empty;
        private string m_background;
        private Wrap m_noWrap;
        /// <summary>
        /// Spans start at 1 so that a descriptor built without a cell still holds valid HTML span
        /// values.
        /// </summary>
        private int m_colSpan = 1;
        private int m_rowSpan = 1;
        private string m_style;

        public CObjectDescTableCell(
            IHTMLElement element, 
            IHTMLTableCell cell):base(element)
        {
            m_cell = cell;
            Tag = "TD";

            // A null cell leaves sizes at 0, alignments at their defaults, the colour Empty, spans
            // 1 and the style null.
            if (cell == null)
                return;

            // A non-integer width such as "50%" is not read: the size stays 0.
            if (cell.width != null)
                int.TryParse(cell.width.ToString(), out m_width);
            if (cell.height != null)
                int.TryParse(cell.height.ToString(), out m_height);
            if (cell.align != null)
                m_align = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), cell.align, true);
            if (cell.vAlign != null)
                m_valign = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), cell.vAlign, true);

            // ColorTranslator.FromHtml accepts "#RRGGBB" and named colours; for example "#FF0000"
            // gives red. Unparseable text throws.
            if (cell.bgColor != null)
                m_bgColor = ColorTranslator.FromHtml(cell.bgColor.ToString());
            if(cell.background!=null)
                m_background = cell.background;

            m_rowSpan = cell.rowSpan;
            m_colSpan = cell.colSpan;

            // The comparison to true treats a false noWrap as Wrap.no.
            m_noWrap = cell.noWrap==true ? Wrap.yes : Wrap.no;

            m_style = new CHtmlStyle(element.style).ToString();
        }

        [ReadOnly(true)]
        [DisplayName(("Tag"))]
        [Category("General")]
        public string Tag { get; private set; }

        [DisplayName("Horizontal alignment")]
        [ReadOnly(false)]
        [Category("General")]
        public HorizontalAlign HAlign
        {
            get { return m_align; }
            set
            {
                m_align = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("align", value));
            }
        }

        [ReadOnly(false)]
        [Category("General")]
        [DisplayName("Vertical alignment")]
        public VerticalAlign VAlign
        {
            get { return m_valign; }
            set
            {
                m_valign = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("valign", value));
            }
        }

        [Category("General")]
        [ReadOnly(false)]
        [DisplayName("Background color")]
        public Color BgColor
        {
            get { return m_bgColor; }
            set
            {
                m_bgColor = value;
                // Colours go through CChangePropertyColor rather than CChangePropertyCommon, with
                // the attribute name "bgColor".
                ChangeHtmlElementProperty(new CChangePropertyColor("bgColor", value));
            }
        }

        [DisplayName("NoWrap")]
        [Category("General")]
        [ReadOnly(false)]
        public Wrap NoWrap
        {
            get { return m_noWrap; }
            set
            {
                m_noWrap = value;
                // Turns the enum back into the boolean that CSetPropertyNoWrap writes to the
                // cell's noWrap.
                ChangeHtmlElementProperty(new CSetPropertyNoWrap(value == Wrap.yes));
            }
        }

        [Editor(typeof(CTypeEditorStyleEdit), typeof (UITypeEditor))]
        [DisplayName("Style")]
        [Category("General")]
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
