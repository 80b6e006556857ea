using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	/// <summary>
	/// Property-grid view of a sender web page link placeholder; the field keeps the name
	/// m_placeholderEmailAsLink but holds the web page placeholder.
	/// </summary>
	class CObjectDescPlaceholderWebPageAsLink : CObjectDescPlaceholderTextual
	{
		private PlaceholderSenderWebPageAsLink m_placeholderEmailAsLink;

		public CObjectDescPlaceholderWebPageAsLink(IHTMLElement element, PlaceholderSenderWebPageAsLink placeholder)
			: base(element, placeholder)
		{
            m_placeholderEmailAsLink = placeholder;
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
			get { return m_placeholderEmailAsLink.Formatting; }
			set
			{
				m_placeholderEmailAsLink.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
