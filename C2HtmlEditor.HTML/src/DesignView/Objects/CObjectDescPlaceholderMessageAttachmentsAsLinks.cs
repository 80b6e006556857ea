/*
 * Presents an attachments-as-links placeholder in the property grid. The field name comes through
 * the base Placeholder property, while the case option uses the typed field that holds the same
 * object given to the base constructor. Setting the case saves to the element right away.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderMessageAttachmentsAsLinks : CObjectDescPlaceholderTextual
	{
		private PlaceholderMessageAttachmentsFilenamesAsLinks m_placeholder;

		public CObjectDescPlaceholderMessageAttachmentsAsLinks(IHTMLElement element, ER.Shared.Placeholders.PlaceholderMessageAttachmentsFilenamesAsLinks placeholder)
			: base(element, placeholder)
		{
            m_placeholder = placeholder;
		}

		[DisplayName("AD Field Name")]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("Message attachment as link")]
		public override string DisplayName
		{
			get
			{
				// Read through the base Placeholder, not m_placeholder; both come from the
				// constructor's single argument.
				return Placeholder.DisplayName;
			}
		}

		[ReadOnly(false)]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[TypeConverter(typeof (CEnumPropertyGridConverter))]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholder.Formatting; }
			set
			{
				m_placeholder.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
