/*
 * Shows a sender-email-as-link placeholder in the property grid with its field name and a case
 * option. The case value lives on the typed placeholder, which is the same object handed to the
 * base class, and each change is written back by the base save call.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderEmailAsLink : CObjectDescPlaceholderTextual
	{
		private PlaceholderSenderEmailAsLink m_placeholderEmailAsLink;

		public CObjectDescPlaceholderEmailAsLink(IHTMLElement element, PlaceholderSenderEmailAsLink placeholder)
			: base(element, placeholder)
		{
            m_placeholderEmailAsLink = placeholder;
		}

		[DisplayName("Field Name")]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("Sender’s email displayed as link")]
		public override string DisplayName
		{
			get { return m_placeholderEmailAsLink.DisplayName; }
		}

        [ReadOnly(false)]
        [Category("Content")]
        [Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[TypeConverter(typeof (CEnumPropertyGridConverter))]
		[DisplayName("Change case")]
        public EnumTextualPlaceholderFormatting Formatting
		{	
			get { return m_placeholderEmailAsLink.Formatting;}
			set
			{
				// Assign before saving, so the save runs after the new case is in place.
				m_placeholderEmailAsLink.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
