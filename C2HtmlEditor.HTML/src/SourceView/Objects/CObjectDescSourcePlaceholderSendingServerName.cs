/*
 * Exposes a sending-server-name placeholder in a property grid as a read-only field name and an
 * editable case setting, both backed by the placeholder passed to the constructor. A case change
 * is stored on the placeholder before UpdateRtfFieldAfterPlaceholderPropertyChange refreshes the
 * field.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderSendingServerName:CObjectDescSourcePlaceholderTextual
	{

		#region private attributes
		/// <summary>
		/// A typed copy of the constructor argument, used by both properties.
		/// </summary>
		private PlaceholderSendingServerName m_placeholderServerName;	
		#endregion	//private attributes
		
		
		#region ctors
		public CObjectDescSourcePlaceholderSendingServerName(TextField field,PlaceholderSendingServerName placeholder)
			:base(field,placeholder)
		{
			m_placeholderServerName = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties
		[Category("Content")]
		[Description("Sending server name")]
		[ReadOnly(true)]
		[DisplayName("Field Name")]
		public override string DisplayName
		{
			get
			{
				return m_placeholderServerName.DisplayName;
			}						
		}
		
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		[Category("Content")]
		[DisplayName("Change case")]
		[Browsable(true)]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get
			{
				return m_placeholderServerName.Formatting;
			}
			set
			{
				m_placeholderServerName.Formatting = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
