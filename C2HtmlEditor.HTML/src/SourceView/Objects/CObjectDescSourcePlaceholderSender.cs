/*
 * Shows a sender-property placeholder in a property grid, adding an editable case setting to what
 * the textual base class exposes. Setting the case writes it to the placeholder kept from the
 * constructor and then calls UpdateRtfFieldAfterPlaceholderPropertyChange to refresh the field.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderSender:CObjectDescSourcePlaceholderTextual
	{
		
		#region private attributes
		/// <summary>
		/// A typed reference to the constructor's placeholder, needed to reach Formatting.
		/// </summary>
		private PlaceholderSenderProperty m_placeholderSender;
		#endregion	//private attributes
	
	
		#region ctors
		public CObjectDescSourcePlaceholderSender(TextField field,PlaceholderSenderProperty placeholder)
			:base(field,placeholder)
		{
			m_placeholderSender = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties
		[Category("Content")]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[DisplayName("Change case")]
		[ReadOnly(false)]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get
			{
				return m_placeholderSender.Formatting;
			}
			set
			{
				m_placeholderSender.Formatting = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
