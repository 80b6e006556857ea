/*
 * Exposes a sender-web-page-as-link placeholder in a property grid as a read-only field name taken
 * from the placeholder and an editable case setting. Both read the placeholder kept from the
 * constructor. Changing the case writes it to the placeholder and then calls
 * UpdateRtfFieldAfterPlaceholderPropertyChange to refresh the field.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderSenderWebPageAsLink:CObjectDescSourcePlaceholderTextual
	{
		#region private attributes
		private PlaceholderSenderWebPageAsLink m_placeholderWebPageAsLink;	
		#endregion	//private attributes
		
		
		#region ctors
		public CObjectDescSourcePlaceholderSenderWebPageAsLink(TextField field,PlaceholderSenderWebPageAsLink placeholder)
			:base(field,placeholder)
		{
			m_placeholderWebPageAsLink = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties
		[Description("Sender’s web page displayed as link")]
		[DisplayName("Field Name")]
		[ReadOnly(true)]
		[Category("Content")]
		public override string DisplayName
		{
			get
			{
				return m_placeholderWebPageAsLink.DisplayName;
			}						
		}
		
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[ReadOnly(false)]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get
			{
				return m_placeholderWebPageAsLink.Formatting;
			}
			set
			{
				m_placeholderWebPageAsLink.Formatting = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
