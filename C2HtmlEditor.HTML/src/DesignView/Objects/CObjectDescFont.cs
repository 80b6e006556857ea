/*
 * Exposes a FONT element's color, face, size and inline style to a property grid. The constructor
 * converts the element's attribute values into typed fields. Each setter stores the new value and
 * sends a change command through the base class, so the element's attribute follows the grid.
 * Getters return the stored field and do not re-read the element.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using mshtml;
using C2HtmlEditor.Common;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescFont : CObjectDescHtmlItemBase
    {
        private IHTMLFontElement m_font           = null;
        private int              m_size;
        private string           m_style;
        private Color            m_color          = Color.Empty;
        private string           m_face          = "";

        public CObjectDescFont( IHTMLElement element, IHTMLFontElement font ) : base( element )
        {
            m_font = font;
            // Tag is fixed to "FONT" even when font is null; in that case size stays 0, color
            // stays Color.Empty, face stays empty and style stays null.
            this.Tag = "FONT";
            
            if( font != null )
            {
                // font.color comes back as an object from the COM interface. Its string form, for
                // example "#ff0000", is converted by ColorTranslator.FromHtml into a Color with R
                // 255, G 0, B 0. Without a color attribute the field keeps Color.Empty.
                if( font.color != null )
                {
                    string strColor = font.color.ToString();
                    this.m_color = System.Drawing.ColorTranslator.FromHtml(strColor);
                }
                // Size must be a plain integer string: "3" parses to 3, and non-numeric text makes
                // int.Parse throw FormatException.
                if( font.size != null ) m_size = int.Parse( font.size.ToString() );
                m_face = font.face;
                m_style = (new CHtmlStyle(element.style)).ToString();
            }
        }


        [DisplayName("Tag")]
        [Category("General")]
        [ReadOnly(true)]
        public string Tag { get; private set; }

        [DisplayName("Color")]
        [Category("General")]
        [ReadOnly(false)]
        public Color Color
        {
            get { return this.m_color; }
            set
            {
                this.m_color = value;
                // Color uses its own command type, CChangePropertyColor, which takes a Color value
                // instead of text.
                ChangeHtmlElementProperty(new CChangePropertyColor("color", value));
            }
        }

        /// <summary>
        /// The grid opens CTypeEditorSelectFontName for this value instead of a plain text box.
        /// </summary>
        [DisplayName("Face")]
        [Category("General")]
        [Editor(typeof(CTypeEditorSelectFontName), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(false)]
        public string Face
        {
            get { return this.m_face; }
            set
            {
                this.m_face = value;
                ChangeHtmlElementProperty(new CChangePropertyCommon("face", value));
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
