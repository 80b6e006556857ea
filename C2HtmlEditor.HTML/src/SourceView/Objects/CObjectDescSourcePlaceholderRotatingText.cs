/*
 * Exposes a rotating-text placeholder embedded in a text field as property-grid entries under the
 * Content category, like the rotating-image object but with an added case-formatting option. Every
 * editable property passes its value through to the placeholder given to the constructor. Each
 * setter changes the placeholder first and only then calls
 * UpdateRtfFieldAfterPlaceholderPropertyChange, so the refresh runs against the new value. The
 * folder path uses a custom path editor, and the formatting enum is shown through
 * CEnumPropertyGridConverter.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C2HtmlEditor.Common;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderRotatingText : CObjectDescSourcePlaceholderCommon
		{
		#region private attributes
		/// <summary>
		/// The same instance passed to the base constructor, held under its concrete type so the
		/// rotating-text settings can be read and written without casting.
		/// </summary>
		private PlaceholderRotatingText m_placeholderRotatingText;		
		#endregion	//private attributes
		
		
		#region ctors
		public CObjectDescSourcePlaceholderRotatingText(TextField field,PlaceholderRotatingText placeholder)
			:base(field,placeholder)
		{
			m_placeholderRotatingText = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties
		[Category("Content")]
		[DisplayName("Field Name")]
		[ReadOnly(true)]
		[Description("Randomly or sequentially choosen text file from a given folder.")]
		public string DisplayName
		{
			// Constant text that does not depend on the placeholder's state; the grid labels it
			// "Field Name" and does not let it be edited.
			get
			{
				return "Rotating text";
			}			
		}

		[DisplayName("Folder path")]
		[Editor(typeof(CTypeEditorPath),typeof(UITypeEditor))]
		[Description("Folder path from which the text file.  \n\r \n\rMake sure Network Service account has read and write access rights to this location.")]
		[Category("Content")]
		[ReadOnly(false)]
		public string FolderPath
		{
			get
			{
				return m_placeholderRotatingText.FolderPath;
			}
			set
			{
				m_placeholderRotatingText.FolderPath = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		
		[Description("How the text file be loaded, randomly or sequentially.")]
		[DisplayName("Working mode")]
		[Category("Content")]
		[ReadOnly(false)]
		public PlaceholderRotatingText.EnumWorkingMode WorkingMode
		{
			get
			{
				return m_placeholderRotatingText.WorkingMode;
			}
			set
			{
				m_placeholderRotatingText.WorkingMode = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		
		[Category("Content")]
		[Description("Which files from the directory will be taken for processing.")]
		[DisplayName("Mask")]
		[ReadOnly(false)]
		public string FileMask
		{
			get
			{
				return m_placeholderRotatingText.FileMask;
			}
			set
			{
				m_placeholderRotatingText.FileMask = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		
		[Category("Content")]
		[DisplayName("Search in subfolders")]
		[Description("Whether the files should be taken only from a root folder or also from all subfolders.")]
		[ReadOnly(false)]
		public bool SearchInSubfolders
		{
			get
			{
				return m_placeholderRotatingText.SearchInSubfolders;
			}
			set
			{
				m_placeholderRotatingText.SearchInSubfolders = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[ReadOnly(false)]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
		public EnumTextualPlaceholderFormatting Formatting
		{
			// Formatting is stored on the placeholder itself, so a changed case setting travels
			// with it in the same way as the folder and mask settings.
			get
			{
				return m_placeholderRotatingText.Formatting;
			}
			set
			{
				m_placeholderRotatingText.Formatting = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
