/*
 * Binds a sender web page link placeholder to the property grid. The field name is fixed text, and
 * the case option updates the typed placeholder and then calls the base save so the HTML element
 * keeps the change.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	/// <summary>
	/// Property-grid view of a sender web page link placeholder.
	/// </summary>
	class CObjectDescPlaceholderWebPageAsLink : CObjectDescPlaceholderTextual
	{
		/// <summary>
		/// Same object the base constructor receives, kept typed for the Formatting property.
		/// </summary>
		private PlaceholderSenderWebPageAsLink m_placeholderWebPageAsLink;

		public CObjectDescPlaceholderWebPageAsLink(IHTMLElement element, PlaceholderSenderWebPageAsLink placeholder)
			: base(element, placeholder)
		{
            m_placeholderWebPageAsLink = placeholder;
		}

		[DisplayName("Field Name")]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("Sender’s web page displayed as link")]
		public override string DisplayName
		{
            get { return "Email as link"; }
		}

		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[ReadOnly(false)]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderWebPageAsLink.Formatting; }
			set
			{
				// Save only after assigning, so the element gets the new case.
				m_placeholderWebPageAsLink.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
