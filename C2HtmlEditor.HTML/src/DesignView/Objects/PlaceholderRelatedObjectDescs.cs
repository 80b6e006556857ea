/*
 * Property-grid descriptions for textual and counter placeholders. The textual description shows
 * the placeholder's display name under Content. The counter description adds an editable reset
 * mode and replaces the name with a fixed, read-only "Counter" label. Setting the reset mode
 * updates the placeholder object, then rewrites the element's alt data so the HTML reflects the
 * change.
 */
using System.ComponentModel ;
using mshtml;

using C2Html = ER.Shared.Placeholders ;
using ER.Shared.Placeholders ;
using C2HtmlEditor.Common ;
using PlaceholderPropertyChangeActions = C2HtmlEditor.HTML.Properties.Commands ;

using Common ;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    #region CObjectDescPlaceholder
    class CObjectDescPlaceholderTextual : CObjectDescPlaceholderCommon
    {
		public CObjectDescPlaceholderTextual(mshtml.IHTMLElement element , global::Common.IPlaceholderDesc placeholder)
			:base(element , placeholder)
		{
		}

		[   
			ReadOnly(false) ,
			Description("Name of the dynamic field."),
			Category("Content"),
			DisplayName("Field Name")
		]
		public virtual string DisplayName 
		{
			get
			{
				return m_placeholderDesc.DisplayName;
			}
		}
    }

	class CObjectDescPlaceholderCounter : CObjectDescPlaceholderTextual
    {	
        private C2Html.PlaceholderCounter m_placeholderCounter;
		public CObjectDescPlaceholderCounter(mshtml.IHTMLElement element , C2Html.PlaceholderCounter placeholder)
            :base(element,placeholder)
        {
			// The same object passed to the base is kept here typed as PlaceholderCounter, so
			// ResetMode can be read and set.
			m_placeholderCounter = placeholder;
		}

        [   
			Category("Content"),
			ReadOnly(false) ,
			Description("Choose how often the counter will reset."),
			DisplayName("Reset counter")
		]
        public PlaceholderCounter.EnumResetMode ResetMode
        {
			get
			{
                return m_placeholderCounter.ResetMode;
            }
            set
            {
                // The mode is stored before saving so the blob written next includes it; in the
                // reverse order the old mode would be saved.
                m_placeholderCounter.ResetMode = value;

                SavePlaceholderDataInHtmlElement();
			}
		}   

		/// <summary>
		/// The override, together with ReadOnly(true), shows a fixed name whatever the
		/// placeholder's own DisplayName holds.
		/// </summary>
		[   
			ReadOnly(true) ,
			DisplayName("Field Name") ,
			Category("Content") ,
			Description("Incremental counter.")
		]
		public override string DisplayName 
		{
			get
			{
				return "Counter";
			}
		}
    }
    #endregion
}
