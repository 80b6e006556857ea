using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ER.Configuration;
using IDS = PhrasesEditor.Properties.Resources;

namespace PhrasesEditor
{
    /// <summary>
    /// Asks for a new category's name, or a category's new name. OK is refused while the name is
    /// empty or another category already has it (letter case aside).
    /// </summary>
    public class CDlgCategoryNameEditor : Form
    {
        private readonly List<string> m_existingNames;

        /// <summary>
        /// The list is kept by reference and checked only at close. If it includes this category's
        /// current name, a rename that keeps that name is refused.
        /// </summary>
        public CDlgCategoryNameEditor(List<string> existingNames)
        {
            InitializeComponent();
            m_existingNames = existingNames;
            m_wndButtonHelp.NavigationUrl = CHelpConfigLoader.Load().PhrasesEditorNewCategoryHelp;
        }

        public CDlgCategoryNameEditor(string currentName, List<string> existingNames) : this(existingNames)
        {
            Text = IDS.IDS_CAPTION_RENAME_CATEGORY;
            m_wndName.Text = currentName;
        }

        public string CategoryName
        {
            // Trimmed, so "  Work " is checked and returned as "Work".
            get { return m_wndName.Text.Trim(); }
        }

        /// <summary>
        /// Why the entered name cannot be taken, or null when it can.
        /// </summary>
        internal string CheckName()
        {
            if (string.IsNullOrEmpty(CategoryName))
            {
                return IDS.IDS_ERR_CATEGORY_NAME_IS_EMPTY;
            }

            // The comparison follows the current culture and ignores case, so "Work" clashes with
            // "WORK".
            if (m_existingNames.Exists(name => string.Equals(name, CategoryName, StringComparison.CurrentCultureIgnoreCase)))
            {
                return string.Format(IDS.IDS_ERR_CATEGORY_NAME_EXISTS, CategoryName);
            }

            return null;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Only OK is checked. Cancel, Esc and the close box close without it.
            string strError = DialogResult.OK == DialogResult ? CheckName() : null;
            if (null != strError)
            {
                // Keeps the dialog open until the name can be taken.
                e.Cancel = true;
                MessageBox.Show(this, strError, CProductConfig.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_wndName.Select();
                // Returning before the base call keeps the FormClosing event from being raised for
                // a refused close.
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
            this.m_wndLabelName = new System.Windows.Forms.Label();
            this.m_wndName = new System.Windows.Forms.TextBox();
            this.m_wndButtonHelp = new C2WinUI.Controls.C2ButtonHelp();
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
            this.m_wndHeaderBar.Size = new System.Drawing.Size(380, 18);
            this.m_wndHeaderBar.TabStop = false;
            // 
            // m_wndLabelHeader
            // 
            this.m_wndLabelHeader.Location = new System.Drawing.Point(12, 29);
            this.m_wndLabelHeader.Name = "m_wndLabelHeader";
            this.m_wndLabelHeader.Size = new System.Drawing.Size(356, 30);
            this.m_wndLabelHeader.Text = "Enter a name for the category. Each category needs its own name.";
            // 
            // m_wndSeparatorHorizontal
            // 
            this.m_wndSeparatorHorizontal.BrushColor = System.Drawing.Color.FromArgb(206, 209, 211);
            this.m_wndSeparatorHorizontal.Location = new System.Drawing.Point(13, 62);
            this.m_wndSeparatorHorizontal.Name = "m_wndSeparatorHorizontal";
            this.m_wndSeparatorHorizontal.PenDashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.m_wndSeparatorHorizontal.Size = new System.Drawing.Size(354, 2);
            // 
            // m_wndLabelName
            // 
            this.m_wndLabelName.AutoSize = true;
            this.m_wndLabelName.Location = new System.Drawing.Point(12, 80);
            this.m_wndLabelName.Name = "m_wndLabelName";
            this.m_wndLabelName.Text = "&Name:";
            // 
            // m_wndName
            // 
            this.m_wndName.Location = new System.Drawing.Point(69, 77);
            this.m_wndName.Name = "m_wndName";
            this.m_wndName.Size = new System.Drawing.Size(298, 20);
            this.m_wndName.TabIndex = 0;
            // 
            // m_wndButtonHelp
            // 
            this.m_wndButtonHelp.Border = true;
            this.m_wndButtonHelp.DisplayFocuseCues = true;
            this.m_wndButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndButtonHelp.Location = new System.Drawing.Point(13, 115);
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.Size = new System.Drawing.Size(50, 23);
            this.m_wndButtonHelp.TabIndex = 3;
            this.m_wndButtonHelp.Text = "Help";
            // 
            // m_wndButtonOK
            // 
            m_wndButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            m_wndButtonOK.Location = new System.Drawing.Point(211, 115);
            m_wndButtonOK.Name = "m_wndButtonOK";
            m_wndButtonOK.Size = new System.Drawing.Size(75, 23);
            m_wndButtonOK.TabIndex = 1;
            m_wndButtonOK.Text = "OK";
            // 
            // m_wndButtonCancel
            // 
            m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            m_wndButtonCancel.Location = new System.Drawing.Point(292, 115);
            m_wndButtonCancel.Name = "m_wndButtonCancel";
            m_wndButtonCancel.Size = new System.Drawing.Size(75, 23);
            m_wndButtonCancel.TabIndex = 2;
            m_wndButtonCancel.Text = "Cancel";
            // 
            // CDlgCategoryNameEditor
            // 
            this.AcceptButton = m_wndButtonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.CancelButton = m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(380, 150);
            this.Controls.Add(this.m_wndHeaderBar);
            this.Controls.Add(this.m_wndLabelHeader);
            this.Controls.Add(this.m_wndSeparatorHorizontal);
            this.Controls.Add(this.m_wndLabelName);
            this.Controls.Add(this.m_wndName);
            this.Controls.Add(this.m_wndButtonHelp);
            this.Controls.Add(m_wndButtonOK);
            this.Controls.Add(m_wndButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgCategoryNameEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "New category";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.ComponentModel.IContainer components = null;
        private C2WinControls.Theme2007.CCltrDialogHeaderBar m_wndHeaderBar;
        private System.Windows.Forms.Label m_wndLabelHeader;
        private C2WinUI.Controls.C2SeparatorHorizontal m_wndSeparatorHorizontal;
        private System.Windows.Forms.Label m_wndLabelName;
        private System.Windows.Forms.TextBox m_wndName;
        private C2WinUI.Controls.C2ButtonHelp m_wndButtonHelp;
    }
}
