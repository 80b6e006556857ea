/*
 * Property-grid view of a sending server name placeholder. The field name comes from the
 * placeholder, and the case option writes to the typed placeholder and is then saved to the HTML
 * element by the base class.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderSendingServerName : CObjectDescPlaceholderTextual
	{
		private PlaceholderSendingServerName m_placeholderServerName;

		public CObjectDescPlaceholderSendingServerName(IHTMLElement element, PlaceholderSendingServerName placeholder)
			: base(element, placeholder)
		{
			m_placeholderServerName = placeholder;
		}

		[ReadOnly(false)]
		[DisplayName("Field Name")]
		[Category("Content")]
		[Description("Sending server name.")]
		public override string DisplayName
		{
			get { return m_placeholderServerName.DisplayName; }
		}
		
		/// <summary>
		/// Browsable(true) keeps the option visible, and its values are listed through
		/// CEnumPropertyGridConverter.
		/// </summary>
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Browsable(true)]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderServerName.Formatting; }
			set
			{
				m_placeholderServerName.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
