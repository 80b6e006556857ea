/*
 * Property-grid descriptor for a TR row. It reads horizontal and vertical alignment, background
 * colour and inline style from IHTMLTableRow. The setters update their field and apply a
 * property-change command to the element. Unlike the cell and image descriptors, the constructor
 * sets Style through its property setter. Building the descriptor therefore already runs
 * ChangeHtmlElementProperty with a CChangeStyleList made from the element's own style.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.HTML.Style;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable]
    public class CObjectDescTableRow:CObjectDescHtmlItemBase
    {
        private IHTMLTableRow m_row;
        private HorizontalAlign m_align;
        private VerticalAlign m_valign;
        private Color m_bgColor=Color.Empty;
        private string m_style;

        public CObjectDescTableRow(
            IHTMLElement element, 
            IHTMLTableRow row):base(element)
        {
            m_row = row;
            Tag = "TR";
            // A null row leaves the alignments at their defaults, the colour Empty and the style
            // null, and no setter runs.
            if (row == null)
                return;

            // Alignment text is parsed ignoring case. Text naming no member of the enum throws
            // ArgumentException.
            if (row.align != null)
                m_align = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), row.align, true);
            if (row.vAlign != null)
                m_valign = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), row.vAlign, true);
            if (row.bgColor != null)
                m_bgColor = ColorTranslator.FromHtml(row.bgColor.ToString());

            // The property setter is used, not m_style, so a CChangeStyleList is applied to the
            // element during construction. It runs only when row is non-null.
            Style = new CHtmlStyle(element.style).ToString();
        }

        [DisplayName("Tag")]
        [ReadOnly(true)]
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
        [DisplayName("Vertical alignment")]
        [Category("General")]
        public VerticalAlign VAlign
        {
            get { return m_valign; }
            set
            {
                m_valign = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("valign", value));
            }
        }

        [DisplayName("Background color")]
        [ReadOnly(false)]
        [Category("General")]
        public Color BgColor
        {
            get { return m_bgColor; }
            set
            {
                m_bgColor = value;
                ChangeHtmlElementProperty(new CChangePropertyColor("bgColor", value));
            }
        }

        [DisplayName("Style")]
        [Editor(typeof (CTypeEditorStyleEdit), typeof (UITypeEditor))]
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
