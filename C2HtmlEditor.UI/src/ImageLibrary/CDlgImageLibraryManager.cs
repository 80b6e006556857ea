/*
 * Lists the picture files of a per-product folder, each with a check box, and lets the user copy
 * more pictures in. The list is rebuilt from the folder at construction and after each Add, so it
 * shows the folder's current pictures and loses any checks. SelectedPicturePath turns the checked
 * names back into full paths in that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace C2HtmlEditor.UI.ImageLibrary
{
    /// <summary>
    /// The image library: the pictures kept in the product's Library\Images folder under the common
    /// application data; Add copies pictures in, OK gives the checked ones.
    /// </summary>
    public class CDlgImageLibraryManager : Form
    {
        /// <summary>
        /// Extensions are compared in lowercase, so ".PNG" matches too.
        /// </summary>
        private static readonly string[] EXTENSIONS = { ".png", ".jpg", ".jpeg", ".gif", ".bmp" };

        private readonly string m_folder;
        private readonly CheckedListBox m_wndImages = new CheckedListBox();

        public CDlgImageLibraryManager(string strProductName)
        {
            // For product "X" this is <common application data>\X\Library\Images.
            m_folder = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strProductName), Path.Combine("Library", "Images"));
            Text = "Image Library";
            CFormFields fields = new CFormFields(this);
            m_wndImages.Height = 160;
            fields.Add("Pictures", m_wndImages);
            // An empty label puts the Add button alone in the right column, under the list.
            Button add = fields.Add("", new Button());
            add.Text = "Add...";
            add.Click += OnButtonAdd_Click;
            fields.AddButtons(delegate { return true; });
            Fill();
        }

        /// <summary>
        /// The paths of the checked pictures, in list order.
        /// </summary>
        public IEnumerable<string> SelectedPicturePath
        {
            get
            {
                List<string> paths = new List<string>();
                foreach (string name in m_wndImages.CheckedItems)
                {
                    paths.Add(Path.Combine(m_folder, name));
                }
                return paths;
            }
        }

        private void Fill()
        {
            m_wndImages.Items.Clear();
            if (!Directory.Exists(m_folder))
            {
                return;
            }
            // Only the folder itself is read, not its subfolders, and a missing folder leaves the
            // list empty.
            foreach (string file in Directory.GetFiles(m_folder))
            {
                if (Array.IndexOf(EXTENSIONS, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                {
                    m_wndImages.Items.Add(Path.GetFileName(file));
                }
            }
        }

        private void OnButtonAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.Filter = "Pictures|*.png;*.jpg;*.jpeg;*.gif;*.bmp";
                if (dialog.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                // Creates the folder on the first Add, and does nothing when the folder already
                // exists.
                Directory.CreateDirectory(m_folder);
                foreach (string file in dialog.FileNames)
                {
                    // Each copy keeps its file name, and overwrite set to true replaces a library
                    // picture of the same name.
                    File.Copy(file, Path.Combine(m_folder, Path.GetFileName(file)), true);
                }
                Fill();
            }
        }
    }
}
