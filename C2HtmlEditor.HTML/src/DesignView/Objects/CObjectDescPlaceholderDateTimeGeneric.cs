/*
 * Works like the current date/time view, but the field name is read from the placeholder itself,
 * so one class serves any placeholder of this type. Format is edited through the date/time format
 * editor and saved to the element after each change.
 */
using System.ComponentModel;
using System.Drawing.Design;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    class CObjectDescPlaceholderDateTimeGeneric : CObjectDescPlaceholderTextual
    {
        private PlaceholderDateTimeGeneric m_placeholderDateTime;

		public CObjectDescPlaceholderDateTimeGeneric(IHTMLElement element, PlaceholderDateTimeGeneric placeholder)
			: base(element, placeholder)
		{
            m_placeholderDateTime = placeholder;
		}

		[Editor(typeof(C2HtmlEditor.Common.CTypeEditorDateTimeFormat), typeof(UITypeEditor))]
		[ReadOnly(false)]
		[DisplayName("Format")]
		[Category("Content")]
		public string Format
		{
            get { return m_placeholderDateTime.Format; }
			set
			{
                m_placeholderDateTime.Format = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
		[Category("Content")]
		[DisplayName("Field Name")]
		[ReadOnly(true)]
		[Description("Date/time stamp in the selected format.")]
		public override string DisplayName
		{
            // Read from the placeholder rather than fixed, unlike CObjectDescPlaceholderDateTime.
            get { return m_placeholderDateTime.DisplayName; }
		}
	}
}
