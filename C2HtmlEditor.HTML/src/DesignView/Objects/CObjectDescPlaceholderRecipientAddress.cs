/*
 * Property-grid view of a recipient address placeholder. Its field name is read from the
 * placeholder, and its case option writes to the same placeholder the base class holds and then
 * saves it to the HTML element.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderRecipientAddress : CObjectDescPlaceholderTextual
	{
		private PlaceholderRecipientAddress m_placeholderRecipientAddress;

		public CObjectDescPlaceholderRecipientAddress(IHTMLElement element, PlaceholderRecipientAddress placeholder)
			: base(element, placeholder)
		{
			m_placeholderRecipientAddress = placeholder;
		}

		[Description("Recipient address")]
		[ReadOnly(false)]
		[DisplayName("Field Name")]
		[Category("Content")]
		public override string DisplayName
		{
		    get { return m_placeholderRecipientAddress.DisplayName; }
		}

		[DisplayName("Change case")]
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderRecipientAddress.Formatting; }
			set
			{
				// The save follows the assignment, so the stored element reflects the new case.
				m_placeholderRecipientAddress.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
