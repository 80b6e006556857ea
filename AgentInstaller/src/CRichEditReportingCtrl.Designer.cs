namespace AgentInstaller
{
    partial class CRichEditReportingCtrl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.m_wndEdit = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // m_wndEdit
            // 
            this.m_wndEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndEdit.Location = new System.Drawing.Point(0, 0);
            this.m_wndEdit.Name = "m_wndEdit";
            this.m_wndEdit.Size = new System.Drawing.Size(113, 83);
            this.m_wndEdit.TabIndex = 0;
            this.m_wndEdit.Text = "";
            this.m_wndEdit.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.OnLinkClicked);
            // 
            // CRichEditReportingCtrl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_wndEdit);
            this.Name = "CRichEditReportingCtrl";
            this.Size = new System.Drawing.Size(113, 83);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.RichTextBox m_wndEdit;
    }
}
