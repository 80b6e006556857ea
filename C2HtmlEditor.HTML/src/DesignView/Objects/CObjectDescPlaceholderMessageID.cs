/*
 * Property-grid view of a message ID placeholder. The field name is read from the placeholder, and
 * the case option updates the typed placeholder and then saves it to the HTML element through the
 * base class.
 */
using C2Common;
using System.ComponentModel;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderMessageID : CObjectDescPlaceholderTextual
	{
		private PlaceholderMessageID m_placeholderMessageID;

		public CObjectDescPlaceholderMessageID(IHTMLElement element, PlaceholderMessageID placeholder)
			: base(element, placeholder)
		{
			m_placeholderMessageID = placeholder;
		}

		[DisplayName("Field Name")]
		[Description("Message ID")]
		[ReadOnly(false)]
		[Category("Content")]
		public override string DisplayName
		{
			get { return m_placeholderMessageID.DisplayName; }
		}

		[ReadOnly(false)]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderMessageID.Formatting; }
			set
			{
				// The value must be on the placeholder before the save call runs.
				m_placeholderMessageID.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
