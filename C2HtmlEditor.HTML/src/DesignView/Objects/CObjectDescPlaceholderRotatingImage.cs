/*
 * Shows a rotating image placeholder in the property grid: a fixed field name plus folder, mode,
 * file mask and subfolder settings. Each setter stores its value on the typed placeholder and at
 * once calls the base save, so the HTML element keeps up with every single edit rather than a
 * batch.
 */
using System.ComponentModel;
using System.Drawing.Design;
using C2HtmlEditor.Common;
using ER.Shared.Placeholders;
using mshtml;

namespace C2HtmlEditor.HTML.DesignView.Objects
{
    class CObjectDescPlaceholderRotatingImage : CObjectDescPlaceholderCommon
    {
        /// <summary>
        /// Names the four editable settings, matching the properties below.
        /// </summary>
        public enum Props { FolderPath, WorkingMode, FileMask, SearchInSubfolders };

        /// <summary>
        /// Readonly reference to the constructor argument; the base class receives the same object.
        /// </summary>
        private readonly PlaceholderRotatingImage m_placeholderImage;

		public CObjectDescPlaceholderRotatingImage(IHTMLElement element, PlaceholderRotatingImage placeholder)
			: base(element, placeholder)
		{
            m_placeholderImage = placeholder;
		}

		[Description("Randomly or sequentially choosen image from a given folder.")]
		[DisplayName("Field Name")]
		[Category("Content")]
		[ReadOnly(true)]
		public string DisplayName
		{
            get { return "Rotating image"; }
		}

		/// <summary>
		/// The folder path is picked with CTypeEditorPath; its getter and setter pass straight
		/// through to the placeholder.
		/// </summary>
		[DisplayName("Folder path")]
		[Editor(typeof (CTypeEditorPath), typeof (UITypeEditor))]
		[Category("Content")]
		[ReadOnly(false)]
		[Description("Folder path from which the image will be loaded.  \n\r \n\rMake sure Network Service account has read and write access rights to this location.")]
		public string FolderPath
		{
			get
			{
                return m_placeholderImage.FolderPath;
			}
			set
			{
                m_placeholderImage.FolderPath = value;
                SavePlaceholderDataInHtmlElement();
			}
		}
		/// <summary>
		/// No TypeConverter here, so the grid shows the enum with its default converter.
		/// </summary>
		[ReadOnly(false)]
		[DisplayName("Working mode")]
		[Category("Content")]
		[Description("How the image will be loaded, randomly or sequentially.")]
		public PlaceholderRotatingImage.EnumWorkingMode WorkingMode
		{
			get
			{
                return m_placeholderImage.WorkingMode;
			}
			set
			{
                m_placeholderImage.WorkingMode = value;
                SavePlaceholderDataInHtmlElement();
			}
		}
		[Category("Content")]
		[DisplayName("Mask")]
		[Description("Which files from the directory will be taken for processing.")]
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
                SavePlaceholderDataInHtmlElement();
			}
		}

		/// <summary>
		/// A plain bool, so the grid offers True/False, and each toggle is saved.
		/// </summary>
		[DisplayName("Search in subfolders")]
		[Description("Whether the files should be taken only from a root folder or also from all subfolders.")]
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
                SavePlaceholderDataInHtmlElement();
			}
		}
    }
}
