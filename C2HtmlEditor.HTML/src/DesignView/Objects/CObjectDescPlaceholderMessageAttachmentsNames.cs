/*
 * Property-grid view of the attachment filenames placeholder, built on the common base rather than
 * the textual one. It offers a fixed field name, a mode and a case option. The mode and case
 * setters each update the typed placeholder and then call the base save, so the HTML element
 * follows every edit made in the grid.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    class CObjectDescPlaceholderMessageAttachmentsNames : CObjectDescPlaceholderCommon
	{
		/// <summary>
		/// Readonly: set once from the constructor argument, which is the same object the base
		/// receives.
		/// </summary>
		private readonly PlaceholderMessageAttachmentsFilenames m_placeholderAttachments;

		public CObjectDescPlaceholderMessageAttachmentsNames(IHTMLElement element, ER.Shared.Placeholders.PlaceholderMessageAttachmentsFilenames placeholder)
			: base(element, placeholder)
		{
            m_placeholderAttachments = placeholder;
		}

		[DisplayName("Field Name")]
		[Description("Comma-separated list of attachment filenames.")]
		[ReadOnly(true)]
		[Category("Content")]
		public string DisplayName
		{
			get { return "Attachment filenames"; }
		}

		[Description("How attachment names are inserted to the template")]
		[DisplayName("Mode")]
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Category("Content")]
		public PlaceholderMessageAttachmentsFilenames.EnumMode WorkingMode
		{
			get { return m_placeholderAttachments.Mode; }
			set
			{
				// Each mode change is saved on each set, not batched.
				m_placeholderAttachments.Mode = value;
				SavePlaceholderDataInHtmlElement();
			}
		}

		[Category("Content")]
		[DisplayName("Change case")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderAttachments.Formatting; }
			set
			{
				m_placeholderAttachments.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
