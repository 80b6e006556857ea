/*
 * Binds a message-time placeholder to the property grid. Format passes through to the typed
 * placeholder and is saved to the HTML element after each set, and the read-only field name is
 * taken from the placeholder.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C2HtmlEditor.Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	/// <summary>
	/// Property-grid view of the message sent time; its Format is edited with the date and time
	/// format editor.
	/// </summary>
	class CObjectDescPlaceholderMessageTime : CObjectDescPlaceholderTextual
	{
		private PlaceholderMessageTime m_placeholderMessageTime;

		public CObjectDescPlaceholderMessageTime(IHTMLElement element, PlaceholderMessageTime placeholder)
			: base(element, placeholder)
		{
			m_placeholderMessageTime = placeholder;
		}

		[Editor(typeof(CTypeEditorDateTimeFormat), typeof(UITypeEditor))]
		[Category("Content")]
		[ReadOnly(false)]
		[DisplayName("Format")]
		public string Format
		{
			get { return m_placeholderMessageTime.Format; }
			set
			{
				// Save after the assignment, so the element carries the newly chosen format
				// string.
				m_placeholderMessageTime.Format = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
		[Category("Content")]
		[DisplayName("Field Name")]
		[Description("Date when the message was sent")]
		[ReadOnly(true)]
		public override string DisplayName
		{
			get { return m_placeholderMessageTime.DisplayName; }
		}
	}
}
