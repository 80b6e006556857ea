/*
 * Shows a message subject placeholder in the property grid with its field name and case option.
 * Case edits go to the typed placeholder and are then saved to the element by the base class.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderMessageSubject : CObjectDescPlaceholderTextual
	{
		private PlaceholderMessageSubject m_placeholderMessageSubject;

		public CObjectDescPlaceholderMessageSubject(IHTMLElement element, PlaceholderMessageSubject placeholder)
			: base(element, placeholder)
		{
            m_placeholderMessageSubject = placeholder;
		}

		[Description("Message subject")]
		[DisplayName("Field Name")]
		[Category("Content")]
		[ReadOnly(false)]
		public override string DisplayName
		{
            // Reads from the base field m_placeholderDesc, not from m_placeholderMessageSubject.
            get { return m_placeholderDesc.DisplayName; }
		}
		/// <summary>
		/// Browsable(true) keeps Change case listed in the grid.
		/// </summary>
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Category("Content")]
		[ReadOnly(false)]
		[Browsable(true)]
		[DisplayName("Change case")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderMessageSubject.Formatting; }
			set
			{
				m_placeholderMessageSubject.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
