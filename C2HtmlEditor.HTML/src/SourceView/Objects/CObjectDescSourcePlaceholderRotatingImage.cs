/*
 * Exposes a rotating-image placeholder embedded in a text field as a set of property-grid entries
 * under the Content category. Each editable property reads and writes straight through to the
 * placeholder given to the constructor. Every setter then calls
 * UpdateRtfFieldAfterPlaceholderPropertyChange, so the field is refreshed only after the
 * placeholder has changed. The attributes on each property supply the grid's label, category, help
 * text and read-only state, and the folder also gets a custom path editor.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C2HtmlEditor.Common;
using C2Common;
using ER.Shared.Placeholders;
using TXTextControl;

namespace C2HtmlEditor.HTML.SourceView.Objects
{
	internal class CObjectDescSourcePlaceholderRotatingImage : CObjectDescSourcePlaceholderCommon
		{
		#region private attributes
		/// <summary>
		/// The same placeholder instance handed to the base constructor, kept under its concrete
		/// type so the folder, mode, mask and subfolder settings can be reached without a cast.
		/// </summary>
		private PlaceholderRotatingImage m_placeholderImage;		
		#endregion	//private attributes
		
		
		#region ctors
		public CObjectDescSourcePlaceholderRotatingImage(TextField field,PlaceholderRotatingImage placeholder)
			:base(field,placeholder)
		{
			m_placeholderImage = placeholder;
		}
		#endregion//ctors
	
	
		#region public properties

		[ReadOnly(true)]
		[DisplayName("Rotating image")]
		[Category("Content")]
		[Description("Randomly or sequentially choosen image from a given folder.")]
		public string DisplayName
		{
			// A fixed label that is not read from the placeholder; it is marked read-only, so the
			// grid only displays it.
			get
			{
				return "Rotating image";
			}			
		}

		[DisplayName("Folder path")]
		[Editor(typeof(CTypeEditorPath),typeof(UITypeEditor))]
		[Description("Folder path from which the image will be loaded.  \n\r \n\rMake sure Network Service account has read and write access rights to this location.")]
		[Category("Content")]
		[ReadOnly(false)]
		public string FolderPath
		{
			get
			{
				return m_placeholderImage.FolderPath;
			}
			set
			{
				m_placeholderImage.FolderPath = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
				
		[Description("How the image will be loaded, randomly or sequentially.")]
		[DisplayName("Working mode")]
		[Category("Content")]
		[ReadOnly(false)]
		public PlaceholderRotatingImage.EnumWorkingMode WorkingMode
		{
			get
			{
				return m_placeholderImage.WorkingMode;
			}
			set
			{
				m_placeholderImage.WorkingMode = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}

		[DisplayName("Mask")]
		[Description("Which files from the directory will be taken for processing.")]
		[Category("Content")]
		[ReadOnly(false)]
		public string FileMask
		{
			get
			{
				return m_placeholderImage.FileMask;
			}
			set
			{
				m_placeholderImage.FileMask = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		
		[Description("Whether the files should be taken only from a root folder or also from all subfolders.")]
		[DisplayName("Search in subfolders")]
		[Category("Content")]
		[ReadOnly(false)]
		public bool SearchInSubfolders
		{
			get
			{
				return m_placeholderImage.SearchInSubfolders;
			}
			set
			{
				m_placeholderImage.SearchInSubfolders = value;
				UpdateRtfFieldAfterPlaceholderPropertyChange();
			}
		}
		#endregion
	}
}
