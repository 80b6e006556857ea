/*
 * Shows a CHtmlStyle in a property grid, with a read-only text box below it holding the style's
 * string form, and OK and Cancel at the bottom. Setting Style gives the grid a new style built
 * from the given one's text, and each value changed in the grid rewrites the preview from that
 * object. Set Style before showing the dialog, and read it back when ShowDialog returns OK, since
 * the getter returns the edited object whichever button closed the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C2HtmlEditor.HTML.Style
{
    /// <summary>
    /// Edits an inline style property by property. The grid edits a copy; OK gives it as Style.
    /// </summary>
    public class CDlgHtmlStyleEditor : Form
    {
        private readonly PropertyGrid m_wndProperties = new PropertyGrid();
        private readonly Button m_wndButtonOK = new Button();
        private readonly Button m_wndButtonCancel = new Button();
        private readonly TextBox m_wndText = new TextBox();
        private CHtmlStyle m_style = new CHtmlStyle();

        public CDlgHtmlStyleEditor()
        {
            Text = "Modify style";
            ClientSize = new Size(380, 460);
            m_wndProperties.Bounds = new Rectangle(8, 8, 364, 360);
            m_wndProperties.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Rebuilds the preview after every grid edit, so the text box keeps matching the
            // object the grid holds.
            m_wndProperties.PropertyValueChanged += delegate { m_wndText.Text = m_style.ToString(); };
            m_wndText.Bounds = new Rectangle(8, 374, 364, 44);
            m_wndText.Multiline = true;
            m_wndText.ReadOnly = true;
            // The grid stretches with the form while the preview and the buttons stay on the
            // bottom edge.
            m_wndText.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            m_wndButtonOK.Text = "OK";
            m_wndButtonOK.Name = "OK";
            m_wndButtonOK.DialogResult = DialogResult.OK;
            m_wndButtonOK.Bounds = new Rectangle(216, 428, 75, 24);
            m_wndButtonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            m_wndButtonCancel.Text = "Cancel";
            m_wndButtonCancel.DialogResult = DialogResult.Cancel;
            m_wndButtonCancel.Bounds = new Rectangle(297, 428, 75, 24);
            m_wndButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Controls.Add(m_wndProperties);
            Controls.Add(m_wndText);
            Controls.Add(m_wndButtonOK);
            Controls.Add(m_wndButtonCancel);
            AcceptButton = m_wndButtonOK;
            CancelButton = m_wndButtonCancel;
            StartPosition = FormStartPosition.CenterParent;
        }

        public CHtmlStyle Style
        {
            get { return m_style; }
            set
            {
                // A null value gives a style built from an empty string.
                m_style = new CHtmlStyle(value == null ? string.Empty : value.ToString());
                m_wndProperties.SelectedObject = m_style;
                m_wndText.Text = m_style.ToString();
            }
        }
    }
}
