/*
 * Collects what is needed to insert a picture, as text fields laid out by CFormFields. The
 * parameterless constructor only loads the form's icon from its resources and sets the title. The
 * constructor taking urls chains to it and then adds the nine fields and the buttons, so the
 * fields exist only when that constructor is used. The properties return the fields' text as
 * typed, with only Url trimmed, so callers parse numbers and sizes themselves.
 */
using System.Windows.Forms;
using C2HtmlEditor.Common;
using Telerik.WinControls.UI;

namespace C2HtmlEditor.UI
{
    /// <summary>
    /// The insert-picture dialog: the picture's address (a file or a web address), tooltip, link,
    /// border, spaces, alignment and size. Its icon (its resources) is also the colour picker's.
    /// </summary>
    public class CFormInsertPicture : RadForm
    {
        public CFormInsertPicture()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFormInsertPicture));
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Text = "Insert Picture";
        }

        private TextBox m_wndUrl;
        private TextBox m_wndTooltip;
        private TextBox m_wndHyperlink;
        private TextBox m_wndBorder;
        private TextBox m_wndHSpace;
        private TextBox m_wndVSpace;
        private ComboBox m_wndAlign;
        private TextBox m_wndWidth;
        private TextBox m_wndHeight;

        /// <summary>
        /// OK needs an address.
        /// </summary>
        public CFormInsertPicture(IEditorStartupConfigUrls urls)
            : this()
        {
            CFormFields fields = new CFormFields(this);
            m_wndUrl = fields.AddText("Picture", "");
            m_wndTooltip = fields.AddText("Tooltip", "");
            m_wndHyperlink = fields.AddText("Hyperlink", "");
            m_wndBorder = fields.AddText("Border", "0");
            m_wndHSpace = fields.AddText("Horizontal space", "");
            m_wndVSpace = fields.AddText("Vertical space", "");
            // A ComboBox left in its default drop-down style also accepts typed text, and Align
            // returns that text. The empty first item stands for no alignment.
            m_wndAlign = fields.Add("Align", new ComboBox());
            m_wndAlign.Items.AddRange(new object[] { "", "left", "right", "top", "middle", "bottom" });
            m_wndWidth = fields.AddText("Width", "");
            m_wndHeight = fields.AddText("Height", "");
            // The address is trimmed before the check, so blank or all-space text keeps the dialog
            // open.
            fields.AddButtons(delegate { return m_wndUrl.Text.Trim().Length > 0; });
        }

        /// <summary>
        /// Trimmed as in the OK check, so an accepted dialog never gives an empty Url.
        /// </summary>
        public string Url { get { return m_wndUrl.Text.Trim(); } }

        public string Tooltip { get { return m_wndTooltip.Text; } }

        public string Hyperlink { get { return m_wndHyperlink.Text; } }

        public string Border { get { return m_wndBorder.Text; } }

        public string HSpace { get { return m_wndHSpace.Text; } }

        public string VSpace { get { return m_wndVSpace.Text; } }

        public string Align { get { return m_wndAlign.Text; } }

        public string PictureWidth { get { return m_wndWidth.Text; } }

        public string PictureHeight { get { return m_wndHeight.Text; } }
    }
}
