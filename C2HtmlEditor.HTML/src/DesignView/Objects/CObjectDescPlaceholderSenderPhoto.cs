/*
 * Shows a sender photo placeholder in the property grid with only its field name, read through the
 * base Placeholder property; no typed field is kept.
 */
using System.ComponentModel;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderSenderPhoto : CObjectDescPlaceholderCommon
	{
		public CObjectDescPlaceholderSenderPhoto(IHTMLElement element, ER.Shared.Placeholders.PlaceholderSenderPhoto placeholder)
			: base(element, placeholder)
		{
		}

		[Category("Content")]
		[DisplayName("AD Field Name")]
		[ReadOnly(false)]
		[Description("An ActiveDirectory property of the message sender.")]
		public string DisplayName
		{
			get
			{
				return Placeholder.DisplayName;
			}
		}
    }
}
