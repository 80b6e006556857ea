/*
 * Builds a dialog's controls into a two-column table that fills the form. Each label goes in the
 * left column and its control in the right, row by row in call order. AddButtons puts OK and
 * Cancel in the next row and sizes the form to the table, so call it after the last field.
 */
using System.Drawing;
using System.Windows.Forms;

namespace C2HtmlEditor.UI
{
    /// <summary>
    /// Lays a dialog out as labelled fields above OK and Cancel.
    /// </summary>
    internal class CFormFields
    {
        private readonly Form m_form;
        private readonly TableLayoutPanel m_wndTable = new TableLayoutPanel();

        public CFormFields(Form form)
        {
            m_form = form;
            m_wndTable.ColumnCount = 2;
            m_wndTable.Dock = DockStyle.Fill;
            m_wndTable.AutoSize = true;
            m_wndTable.Padding = new Padding(8);
            form.Controls.Add(m_wndTable);
        }

        public T Add<T>(string strLabel, T control) where T : Control
        {
            Label label = new Label();
            label.Text = strLabel;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            // The control is named after its label, so a control added with an empty label gets an
            // empty name.
            control.Name = strLabel;
            control.Width = 220;
            m_wndTable.Controls.Add(label);
            m_wndTable.Controls.Add(control);
            return control;
        }

        public TextBox AddText(string strLabel, string strValue)
        {
            TextBox box = Add(strLabel, new TextBox());
            box.Text = strValue;
            return box;
        }

        /// <summary>
        /// Adds OK and Cancel; OK closes the dialog only while isValid says so.
        /// </summary>
        public void AddButtons(System.Func<bool> isValid)
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.Name = "OK";
            // OK has no DialogResult of its own. A click, or Enter through AcceptButton, closes
            // the modal form only when isValid returns true, and otherwise leaves it open.
            ok.Click += delegate
            {
                if (isValid())
                {
                    m_form.DialogResult = DialogResult.OK;
                }
            };
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.Name = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            m_wndTable.Controls.Add(ok);
            m_wndTable.Controls.Add(cancel);
            m_form.AcceptButton = ok;
            m_form.CancelButton = cancel;
            // The form grows and shrinks to fit the auto-sized table, and the user cannot resize
            // it.
            m_form.AutoSize = true;
            m_form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            m_form.StartPosition = FormStartPosition.CenterParent;
            m_form.FormBorderStyle = FormBorderStyle.FixedDialog;
            m_form.MinimizeBox = false;
            m_form.MaximizeBox = false;
        }

        public static Color ParseColor(string strColor)
        {
            try
            {
                // Takes text such as "#FF0000" or "red". Empty text, and any text FromHtml throws
                // on, gives Color.Empty.
                return string.IsNullOrEmpty(strColor) ? Color.Empty : ColorTranslator.FromHtml(strColor);
            }
            catch (System.Exception)
            {
                return Color.Empty;
            }
        }
    }
}
