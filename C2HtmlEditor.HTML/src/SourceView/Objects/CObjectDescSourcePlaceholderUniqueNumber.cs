/*
 * Exposes a unique-number placeholder in a property grid as its own DisplayName, shown as a
 * read-only field name, and a case setting. Once the case is written to the placeholder,
 * UpdateRtfFieldAfterPlaceholderPropertyChange is called so the field is refreshed.
 */
using System.ComponentModel;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderUniqueNumber:CObjectDescSourcePlaceholderTextual
	{
		#region private attributes
		/// <summary>
		/// Holds the constructor's placeholder under its concrete type, so Formatting and
		/// DisplayName can be reached without casting.
		/// </summary>
		private PlaceholderUniqueNumber m_placeholderUniqueNumber;	
		#endregion	//private attributes
		
		
		#region ctors
		public CObjectDescSourcePlaceholderUniqueNumber(TextField field,PlaceholderUniqueNumber placeholder)
			:base(field,placeholder)
		{
			m_placeholderUniqueNumber = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties
		[ReadOnly(true)]
		[Description("Unique number")]
		[Category("Content")]
		[DisplayName("Field Name")]
		public override string DisplayName
		{
			get
			{
				return m_placeholderUniqueNumber.DisplayName;
			}						
		}
		
		[Browsable(true)]
		[Category("Content")]
		[DisplayName("Change case")]
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		public EnumTextualPlaceholderFormatting Formatting
		{
			get
			{
				return m_placeholderUniqueNumber.Formatting;
			}
			set
			{
				// The placeholder is changed first, so the refresh that follows works from the new
				// case setting.
				m_placeholderUniqueNumber.Formatting = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
