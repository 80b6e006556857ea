using System.Windows.Forms;
using ER.Configuration;
using IDS = PhrasesEditor.Properties.Resources;

namespace PhrasesEditor
{
    /// <summary>
    /// Asks for one score to give every selected phrase. OK is refused unless the score is a
    /// whole number from 0 to 100, the range the phrase grid takes.
    /// </summary>
    public class CDlgMultiplePhrasesEdit : Form
    {
        public CDlgMultiplePhrasesEdit()
        {
            InitializeComponent();
        }

        public int Score
        {
            // Truncates toward zero. The close check makes it a whole number from 0 to 100 once OK
            // has closed the dialog.
            get { return decimal.ToInt32(m_wndNumericScore.Value); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            decimal score = m_wndNumericScore.Value;
            // Range and wholeness are both checked: 100.5 fails and 100 passes.
            if (DialogResult.OK == DialogResult && (score < 0 || score > 100 || score != decimal.Truncate(score)))
            {
                e.Cancel = true;
                MessageBox.Show(this, IDS.IDS_ERR_SCORE_OUT_OF_RANGE, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_wndNumericScore.Select();
                // Skipping the base call means FormClosing handlers never see a refused close.
                return;
            }

            base.OnFormClosing(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && null != components)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_wndHeaderBar = new C2WinControls.Theme2007.CCltrDialogHeaderBar();
            this.m_wndLabelHeader = new System.Windows.Forms.Label();
            this.m_wndSeparatorHorizontal = new C2WinUI.Controls.C2SeparatorHorizontal();
            this.m_wndLabelScore = new System.Windows.Forms.Label();
            this.m_wndNumericScore = new C2WinUI.Controls.C2NumericTextBox();
            System.Windows.Forms.Button m_wndButtonOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Button m_wndButtonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_wndHeaderBar
            // 
            this.m_wndHeaderBar.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.m_wndHeaderBar.BackColor = System.Drawing.Color.Transparent;
            this.m_wndHeaderBar.BackgroundImage = global::PhrasesEditor.Properties.Resources.dialog_bg;
            this.m_wndHeaderBar.Location = new System.Drawing.Point(0, -1);
            this.m_wndHeaderBar.Name = "m_wndHeaderBar";
            this.m_wndHeaderBar.Size = new System.Drawing.Size(300, 18);
            this.m_wndHeaderBar.TabStop = false;
            // 
            // m_wndLabelHeader
            // 
            this.m_wndLabelHeader.Location = new System.Drawing.Point(12, 29);
            this.m_wndLabelHeader.Name = "m_wndLabelHeader";
            this.m_wndLabelHeader.Size = new System.Drawing.Size(276, 30);
            this.m_wndLabelHeader.Text = "Enter the score to give all the selected phrases.";
            // 
            // m_wndSeparatorHorizontal
            // 
            this.m_wndSeparatorHorizontal.BrushColor = System.Drawing.Color.FromArgb(206, 209, 211);
            this.m_wndSeparatorHorizontal.Location = new System.Drawing.Point(13, 62);
            this.m_wndSeparatorHorizontal.Name = "m_wndSeparatorHorizontal";
            this.m_wndSeparatorHorizontal.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.m_wndSeparatorHorizontal.Size = new System.Drawing.Size(274, 2);
            // 
            // m_wndLabelScore
            // 
            this.m_wndLabelScore.AutoSize = true;
            this.m_wndLabelScore.Location = new System.Drawing.Point(12, 80);
            this.m_wndLabelScore.Name = "m_wndLabelScore";
            this.m_wndLabelScore.Text = "&Score:";
            // 
            // m_wndNumericScore
            // 
            this.m_wndNumericScore.AcceptIntegerOnly = true;
            this.m_wndNumericScore.Location = new System.Drawing.Point(69, 77);
            this.m_wndNumericScore.Name = "m_wndNumericScore";
            this.m_wndNumericScore.Size = new System.Drawing.Size(45, 20);
            this.m_wndNumericScore.TabIndex = 0;
            this.m_wndNumericScore.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.m_wndNumericScore.Value = 0M;
            // 
            // m_wndButtonOK
            // 
            m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_wndButtonOK.Location = new System.Drawing.Point(131, 115);
            m_wndButtonOK.Name = "m_wndButtonOK";
            m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            m_wndButtonOK.TabIndex = 1;
            m_wndButtonOK.Text = "OK";
            // 
            // m_wndButtonCancel
            // 
            m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_wndButtonCancel.Location = new System.Drawing.Point(212, 115);
            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            m_wndButtonCancel.TabIndex = 2;
            m_wndButtonCancel.Text = "Cancel";
            // 
            // CDlgMultiplePhrasesEdit
            // 
            this.AcceptButton = m_wndButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(300, 150);
            this.Controls.Add(this.m_wndHeaderBar);
            this.Controls.Add(this.m_wndLabelHeader);
            this.Controls.Add(this.m_wndSeparatorHorizontal);
            this.Controls.Add(this.m_wndLabelScore);
            this.Controls.Add(this.m_wndNumericScore);
            this.Controls.Add(m_wndButtonOK);
            this.Controls.Add(m_wndButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgMultiplePhrasesEdit";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit phrases";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private C2WinControls.Theme2007.CCltrDialogHeaderBar m_wndHeaderBar;
        private System.Windows.Forms.Label m_wndLabelHeader;
        private C2WinUI.Controls.C2SeparatorHorizontal m_wndSeparatorHorizontal;
        private System.Windows.Forms.Label m_wndLabelScore;
        private C2WinUI.Controls.C2NumericTextBox m_wndNumericScore;
    }
}
