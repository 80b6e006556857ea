/*
 * Exposes an HTML anchor element to a property grid as a read-only tag plus an editable tooltip,
 * URL and inline style. The constructor copies the element's title, href and style into fields.
 * Each getter returns that copy or the last value set, and does not re-read the element. Each
 * setter stores the value and then passes a change command to the base class's
 * ChangeHtmlElementProperty, so the grid value and the element attribute change together.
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
    public class CObjectDescAnchor : CObjectDescHtmlItemBase
    {
        private IHTMLAnchorElement m_anchor = null;
        private string m_style;
        private string m_title = "";
        private string m_url = "";

        /// <summary>
        /// When anchor is null, title and URL keep their empty-string defaults and style stays
        /// null, because the element argument is read only inside the null check.
        /// </summary>
        public CObjectDescAnchor(IHTMLElement element, IHTMLAnchorElement anchor ) : base( element )
        {
            m_anchor = anchor;
            this.Tag = "A";

            if( anchor != null )
            {
                this.m_title = element.title;
                this.m_url = anchor.href;
                // A CHtmlStyle built from the element's inline style is turned back into text by
                // ToString; that text is what the grid shows and edits.
                this.m_style = new CHtmlStyle(element.style).ToString();
            }
        }

        [DisplayName("Tag")]
        [Category("General")]
        [ReadOnly(true)]
        public string Tag { get; private set; }

        [DisplayName("Tooltip")]
        [Category("General")]
        [ReadOnly(false)]
        public string Title
        {
            get { return this.m_title; }
            set {
                this.m_title = value;
                // The grid's Tooltip maps to the HTML title attribute.
                ChangeHtmlElementProperty(new CChangePropertyCommon("title", value));
            }
        }
        
        [DisplayName("Url")]
        [Category("General")]
        [ReadOnly(false)]
        public string Url
        {
            get { return this.m_url; }
            set {
                this.m_url = value;
                // Url maps to the HTML href attribute.
                ChangeHtmlElementProperty(new CChangePropertyCommon("href", value));
            }
        }
        
        [DisplayName("Style")]
        [Category("General")]
        [Editor(typeof(CTypeEditorStyleEdit), typeof(System.Drawing.Design.UITypeEditor))]
        [ReadOnly(false)]
        public string Style
        {
            get { return this.m_style; }
            set {
                this.m_style = value;
                ChangeHtmlElementProperty(new CChangeStyleList(new CHtmlStyle(value)));
            }
        }
    }
}
