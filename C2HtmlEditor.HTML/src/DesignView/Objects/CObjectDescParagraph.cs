/*
 * Exposes a paragraph's alignment and inline style to a property grid. The constructor reads both
 * from the element, and each setter stores the value and pushes an attribute or style change
 * through the base class.
 */
using System;
using System.ComponentModel;
using mshtml;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;
using C2HtmlEditor.Common;


namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescParagraph : CObjectDescHtmlItemBase
    {
        private IHTMLParaElement m_para   = null;
        private ParagraphHorizontalAlign m_align;
        private string m_style;

        public CObjectDescParagraph( IHTMLElement element, IHTMLParaElement para ) : base( element )
        {
            m_para = para;
            this.Tag = "P";

            if( para != null )
            {
                // Uses ParagraphHorizontalAlign, a separate enum from the HorizontalAlign used for
                // rules and tables. Parsing ignores case and throws ArgumentException for text
                // that names no member; without an align attribute, the grid shows the enum's
                // default value.
                if( para.align != null ) m_align = (ParagraphHorizontalAlign)Enum.Parse(typeof(ParagraphHorizontalAlign), para.align, true );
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
        public ParagraphHorizontalAlign Align
        {
            get { return this.m_align; }
            set
            {
                this.m_align = value;
                // The enum value is written to the align attribute through the common property
                // command, as for rules and tables.
                ChangeHtmlElementProperty(new CChangePropertyCommon("align", value));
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
