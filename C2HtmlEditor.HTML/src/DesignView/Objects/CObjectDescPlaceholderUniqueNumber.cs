/*
 * Exposes a unique number placeholder in the property grid. The field name is read from the
 * placeholder, and changing the case stores it on the typed placeholder and then saves to the HTML
 * element through the base class.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    class CObjectDescPlaceholderUniqueNumber : CObjectDescPlaceholderTextual
    {
        private PlaceholderUniqueNumber m_placeholderUniqueNumber;

		public CObjectDescPlaceholderUniqueNumber(IHTMLElement element, PlaceholderUniqueNumber placeholder)
			: base(element, placeholder)
		{
            m_placeholderUniqueNumber = placeholder;
		}

		[ReadOnly(false)]
		[DisplayName("Field Name")]
		[Category("Content")]
		[Description("Unique number.")]
		public override string DisplayName
		{
			get { return m_placeholderUniqueNumber.DisplayName;}
		}
	
		[Category("Content")]
		[Browsable(true)]
		[DisplayName("Change case")]
		[ReadOnly(false)]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderUniqueNumber.Formatting; }
			set
			{
				// Store before saving, so the save sees the new case.
				m_placeholderUniqueNumber.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
	}
}
