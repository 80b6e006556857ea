/*
 * Base for property-grid descriptions of a placeholder shown as an HTML element. It pairs the
 * element with its placeholder description. Subclasses change the description, then call
 * SavePlaceholderDataInHtmlElement. That method serialises the whole description with
 * PlaceholderToBlob and writes the result into the element's alt attribute through a
 * CChangePropertyCommon action, so the element carries the placeholder's current data.
 */
using System.ComponentModel ;

using C2Html = ER.Shared.Placeholders ;
using PlaceholderPropertyChangeActions = C2HtmlEditor.HTML.Properties.Commands ;
using C2HtmlEditor.Common ;

using Common ;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderCommon : ISelectedObjectDesc
	{
		protected int m_iID ;
		protected mshtml.IHTMLElement m_element ;
		protected global::Common.IPlaceholderDesc m_placeholderDesc ;
		

		public CObjectDescPlaceholderCommon(mshtml.IHTMLElement element , global::Common.IPlaceholderDesc placeholder)
		{
			m_element = element ;
			m_placeholderDesc = placeholder ;

			// The ID is the element's sourceIndex at construction time, and it can be reassigned
			// through the ID setter.
			m_iID = element.sourceIndex ;
		}

        protected void SavePlaceholderDataInHtmlElement()
        {
            string sFormat = ER.Shared.Placeholders.Utils.CPlaceholderHelper.PlaceholderToBlob(m_placeholderDesc);

            // The blob replaces the whole alt value, so it is built from the full current
            // m_placeholderDesc rather than only the changed field.
            IPropertyChangeAction action = new PlaceholderPropertyChangeActions.CChangePropertyCommon("alt", sFormat);
            action.Proceed(m_element);
        }   
        [Browsable(false)]
        public global::Common.IPlaceholderDesc Placeholder
        {
            get { return m_placeholderDesc ; }
        }   
        [Browsable(false)]
        public mshtml.IHTMLElement HtmlElement
        {
            get { return m_element; }
        }
        [Browsable(false)]
        public int ID
        {
            get
            {
                return m_iID;
            }
            set
            {
                m_iID = value;
            }
        }

        [Browsable(false)]
        public ISelectedObjectDesc Parent
        {
            get;
            set;
        }
    }
}
