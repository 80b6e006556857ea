/*
 * Base for property-grid descriptions of a selected HTML element. It keeps the element, takes its
 * sourceIndex as the ID, and lets subclasses apply an IPropertyChangeAction to that element.
 */
using System.ComponentModel ;
using System.Windows.Forms ;

using C2HtmlEditor.Common ;
using PlaceholderPropertyChangeActions = C2HtmlEditor.HTML.Properties.Commands ;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    public class CObjectDescHtmlItemBase : ISelectedObjectDesc 
    {
        private mshtml.IHTMLElement m_elementCommon;

        public CObjectDescHtmlItemBase( mshtml.IHTMLElement elementCommon )
        {
            // The ID starts as the element's position in document source order, and the setter
            // lets it be replaced later.
            ID = elementCommon.sourceIndex;
            m_elementCommon = elementCommon;
        }

        protected void ChangeHtmlElementProperty( IPropertyChangeAction action )
        {
            action.Proceed(m_elementCommon);
        }

        /// <summary>
        /// Browsable(false) keeps ID and Parent out of the property grid.
        /// </summary>
        [Browsable(false)]
        public int ID
        {
            get;
            set;
        }

        [Browsable(false)]
        public ISelectedObjectDesc Parent
        {
            get;
            set;
        }
    }
}
