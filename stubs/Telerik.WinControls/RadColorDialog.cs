// Stands in for Telerik's colour dialog (Telerik.WinControls.UI.RadColorDialog and its form): red, green
// and blue chosen by number, with a preview of the colour.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Shows its form modally; SelectedColor is the colour chosen there.
    /// </summary>
    public class RadColorDialog : IDisposable
    {
        private readonly RadColorDialogForm m_form = new RadColorDialogForm();

        public RadColorDialogForm ColorDialogForm
        {
            get { return m_form; }
        }

        public Color SelectedColor
        {
            get { return m_form.SelectedColor; }
            set { m_form.SelectedColor = value; }
        }

        public DialogResult ShowDialog()
        {
            return m_form.ShowDialog();
        }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            return m_form.ShowDialog(owner);
        }

        public void Dispose()
        {
            m_form.Dispose();
        }
    }

    /// <summary>
    /// The colour form: one number box per channel, a preview, OK and Cancel.
    /// </summary>
    public class RadColorDialogForm : Form
    {
        private readonly NumericUpDown[] m_channels = new NumericUpDown[3];
        private readonly Panel m_preview = new Panel();

        /// <summary>
        /// Unlike Telerik's colour dialog form, with its palette tabs and colour editors, this stub
        /// offers just one number box for each of red, green and blue, with a preview.
        /// </summary>
        public RadColorDialogForm()
        {
            string[] names = { "Red:", "Green:", "Blue:" };
            for (int i = 0; i < 3; i++)
            {
                Label label = new Label();
                label.Text = names[i];
                label.Bounds = new Rectangle(12, 15 + i * 28, 50, 20);
                m_channels[i] = new NumericUpDown();
                m_channels[i].Name = "m_wnd" + names[i].TrimEnd(':');
                m_channels[i].Maximum = 255;
                m_channels[i].Bounds = new Rectangle(65, 12 + i * 28, 60, 20);
                m_channels[i].ValueChanged += delegate { m_preview.BackColor = SelectedColor; };
                Controls.Add(label);
                Controls.Add(m_channels[i]);
            }
            m_preview.BorderStyle = BorderStyle.FixedSingle;
            m_preview.Bounds = new Rectangle(140, 12, 76, 76);
            Controls.Add(m_preview);

            Button ok = new Button();
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            ok.Bounds = new Rectangle(60, 100, 75, 23);
            Button cancel = new Button();
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            cancel.Bounds = new Rectangle(141, 100, 75, 23);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;

            ClientSize = new Size(228, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            SelectedColor = Color.White;
        }

        public Color SelectedColor
        {
            get { return Color.FromArgb((int)m_channels[0].Value, (int)m_channels[1].Value, (int)m_channels[2].Value); }
            set
            {
                m_channels[0].Value = value.R;
                m_channels[1].Value = value.G;
                m_channels[2].Value = value.B;
            }
        }
    }
}
