/*
 * Describes any HTML element by two values: its upper-cased tag name, which is read-only, and its
 * inline style, which can be edited and is written back through a style-change command.
 */
using System;
using System.ComponentModel;
using mshtml;
using C2HtmlEditor.HTML.Style;
using C2HtmlEditor.HTML.Properties.Commands;


namespace C2HtmlEditor.HTML.DesignView.Objects
{
    [Serializable()]
    public class CObjectDescCommon : CObjectDescHtmlItemBase
    {
        private string   m_tag;
        private string   m_style;

        /// <summary>
        /// With a null element, both Tag and Style stay null.
        /// </summary>
        public CObjectDescCommon( IHTMLElement element ) : base( element )
        {
            if( element != null )
            {
                // Upper-casing means "div" is shown as "DIV", in the same form as the fixed tags
                // such as "A" and "P" set by the other descriptions.
                this.Tag   = element.tagName.ToUpper();
                this.m_style = new CHtmlStyle(element.style).ToString(); 
            }
        }


        [DisplayName("Tag")]
        [Category("General")]
        [ReadOnly(true)]
        public string Tag
        {
            get { return this.m_tag; }
            private set { this.m_tag = value; }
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
