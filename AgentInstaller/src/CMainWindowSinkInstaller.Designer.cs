namespace AgentInstaller
{
    partial class CMainWindowSinkInstaller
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_timer = new System.Windows.Forms.Timer(this.components);
			this.m_wndButtonClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.m_wndDescription = new System.Windows.Forms.Label();
			this.m_wndOutput = new AgentInstaller.CRichEditReportingCtrl();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_timer
			// 
			this.m_timer.Tick += new System.EventHandler(this.OnTimer);
			// 
			// m_wndButtonClose
			// 
			this.m_wndButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndButtonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_wndButtonClose.Location = new System.Drawing.Point(559, 285);
			this.m_wndButtonClose.Name = "m_wndButtonClose";
			this.m_wndButtonClose.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonClose.TabIndex = 5;
			this.m_wndButtonClose.Text = "Close";
			this.m_wndButtonClose.UseVisualStyleBackColor = true;
			this.m_wndButtonClose.Visible = false;
			this.m_wndButtonClose.Click += new System.EventHandler(this.OnCloseButtonClicked);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.m_wndDescription);
			this.panel1.Location = new System.Drawing.Point(2, 3);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(644, 59);
			this.panel1.TabIndex = 6;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Right;
			this.pictureBox1.Image = global::AgentInstaller.Properties.Resources.Program_Icon_48x48;
			this.pictureBox1.Location = new System.Drawing.Point(574, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Padding = new System.Windows.Forms.Padding(10, 5, 10, 10);
			this.pictureBox1.Size = new System.Drawing.Size(70, 59);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// m_wndDescription
			// 
			this.m_wndDescription.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_wndDescription.Location = new System.Drawing.Point(0, 0);
			this.m_wndDescription.Name = "m_wndDescription";
			this.m_wndDescription.Padding = new System.Windows.Forms.Padding(10);
			this.m_wndDescription.Size = new System.Drawing.Size(568, 59);
			this.m_wndDescription.TabIndex = 0;
			this.m_wndDescription.Text = "Description";
			// 
			// m_wndOutput
			// 
			this.m_wndOutput.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndOutput.Location = new System.Drawing.Point(12, 78);
			this.m_wndOutput.Name = "m_wndOutput";
			this.m_wndOutput.Size = new System.Drawing.Size(622, 197);
			this.m_wndOutput.TabIndex = 8;
			// 
			// label1
			// 
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label1.Location = new System.Drawing.Point(2, 63);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(643, 2);
			this.label1.TabIndex = 7;
			// 
			// CMainWindowSinkInstaller
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(646, 316);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_wndOutput);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_wndButtonClose);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = global::AgentInstaller.Properties.Resources.Program_Icon;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CMainWindowSinkInstaller";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CalneLia Exchange Rules Pro Installer";
			this.TopMost = true;
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Timer m_timer;
		private System.Windows.Forms.Button m_wndButtonClose;
        private System.Windows.Forms.Panel panel1;
        private CRichEditReportingCtrl m_wndOutput;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label m_wndDescription;
        private System.Windows.Forms.Label label1;
    }
}
