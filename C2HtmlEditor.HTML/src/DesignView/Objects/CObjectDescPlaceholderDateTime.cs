/*
 * Exposes a current date/time placeholder in the property grid. Format is read from and written to
 * the typed placeholder, and each write is followed by a save to the HTML element. The field name
 * shown is fixed text.
 */
using System.ComponentModel;
using System.Drawing.Design;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderDateTime : CObjectDescPlaceholderTextual
	{
		private PlaceholderDateTime m_placeholderDateTime;

		public CObjectDescPlaceholderDateTime(IHTMLElement element, PlaceholderDateTime placeholder)
			: base(element, placeholder)
		{
			m_placeholderDateTime = placeholder;
		}

		[DisplayName("Format")]
		[Category("Content")]
		[Editor(typeof (C2HtmlEditor.Common.CTypeEditorDateTimeFormat), typeof (UITypeEditor))]
		[ReadOnly(false)]
		public string Format
		{
			get { return m_placeholderDateTime.Format;}
			set
			{
				// Store the value first and then save, so the element receives the new format.
				m_placeholderDateTime.Format = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
		[DisplayName("Field Name")]
		[Category("Content")]
		[Description("Current date/time stamp in the selected format.")]

		[ReadOnly(true)]
		public override string DisplayName
		{
			get { return "Current Date/Time"; }
		}
	}
}
