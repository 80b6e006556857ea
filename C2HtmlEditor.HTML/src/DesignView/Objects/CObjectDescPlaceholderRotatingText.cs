/*
 * Property-grid view of a rotating text placeholder: a fixed field name and five settings (folder,
 * mode, mask, subfolder search, case). Every setter writes to the typed placeholder, the same
 * object the base class was built with, and then calls the base save so the HTML element follows
 * each edit.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C2HtmlEditor.Common;
using ER.Shared.Placeholders;
using mshtml;
using C2Common;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
	class CObjectDescPlaceholderRotatingText : CObjectDescPlaceholderCommon
	{
		/// <summary>
		/// Typed reference kept beside the base one, so the rotating-text settings are reachable
		/// without casts.
		/// </summary>
		private PlaceholderRotatingText m_placeholderRotatingText;

		public CObjectDescPlaceholderRotatingText(IHTMLElement element, PlaceholderRotatingText placeholder)
			: base(element, placeholder)
		{
			m_placeholderRotatingText = placeholder;
		}

		[ReadOnly(true)]
		[Category("Content")]
		[Description("Randomly or sequentially choosen text file from a given folder.")]
		[DisplayName("Field Name")]
		public string DisplayName
		{
			get { return "Rotating text";}
		}

		/// <summary>
		/// The folder is chosen through CTypeEditorPath, and the value is passed through unchanged.
		/// </summary>
		[Category("Content")]
		[DisplayName("Folder path")]
		[Description("Folder path from which the text file.  \n\r \n\rMake sure Network Service account has read and write access rights to this location.")]
		[Editor(typeof(CTypeEditorPath), typeof(UITypeEditor))]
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
				// The save comes after the assignment, so it runs with the new folder in place.
				SavePlaceholderDataInHtmlElement();
			}
		}
		/// <summary>
		/// WorkingMode uses the default enum converter, while Formatting below uses
		/// CEnumPropertyGridConverter.
		/// </summary>
		[DisplayName("Working mode")]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("How the text file be loaded, randomly or sequentially.")]
		public PlaceholderRotatingText.EnumWorkingMode WorkingMode
		{
			get
			{
				return m_placeholderRotatingText.WorkingMode;
			}
			set
			{
				m_placeholderRotatingText.WorkingMode = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
		[DisplayName("Mask")]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("Which files from the directory will be taken for processing.")]
		public string FileMask
		{
			get
			{
				return m_placeholderRotatingText.FileMask;
			}
			set
			{
				m_placeholderRotatingText.FileMask = value;
				SavePlaceholderDataInHtmlElement();
			}
		}

		/// <summary>
		/// Shown as True/False and saved on each toggle.
		/// </summary>
		[DisplayName("Search in subfolders")]
		[Description("Whether the files should be taken only from a root folder or also from all subfolders.")]
		[Category("Content")]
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
				SavePlaceholderDataInHtmlElement();
			}
		}
		[ReadOnly(false)]
		[TypeConverter(typeof(CEnumPropertyGridConverter))]
		[DisplayName("Change case")]
		[Category("Content")]
		[Description("Change text to UPPERCASE, lowercase or other common capitalizations.")]
        public EnumTextualPlaceholderFormatting Formatting
		{
			get { return m_placeholderRotatingText.Formatting; }
			set
			{
				// Assign before the save, so the element gets the new case.
				m_placeholderRotatingText.Formatting = value;
				SavePlaceholderDataInHtmlElement();
			}
		}
	}
}
