namespace MigrationTool
{
	partial class CDlgMain
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button m_wndBrowseButton;
		private System.Windows.Forms.Button m_wndMigrateButton;
		private System.Windows.Forms.Button m_wndCloseButton;
		private System.Windows.Forms.TextBox m_wndConfigFilePathTextBox;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.LinkLabel m_wndLinkLabel;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button m_wndButtonFlood;

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CDlgMain));
			this.m_wndBrowseButton = new System.Windows.Forms.Button();
			this.m_wndMigrateButton = new System.Windows.Forms.Button();
			this.m_wndCloseButton = new System.Windows.Forms.Button();
			this.m_wndConfigFilePathTextBox = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.m_wndLinkLabel = new System.Windows.Forms.LinkLabel();
			this.m_wndButtonFlood = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.SuspendLayout();
			// 
			// m_wndBrowseButton
			// 
			this.m_wndBrowseButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_wndBrowseButton.Location = new System.Drawing.Point(302, 124);
			this.m_wndBrowseButton.Name = "m_wndBrowseButton";
			this.m_wndBrowseButton.Size = new System.Drawing.Size(93, 23);
			this.m_wndBrowseButton.TabIndex = 1;
			this.m_wndBrowseButton.Text = "&Browse...";
			this.m_wndBrowseButton.UseVisualStyleBackColor = true;
			this.m_wndBrowseButton.Click += new System.EventHandler(this.m_wndBrowseButton_Click);
			// 
			// m_wndMigrateButton
			// 
			this.m_wndMigrateButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_wndMigrateButton.Location = new System.Drawing.Point(302, 153);
			this.m_wndMigrateButton.Name = "m_wndMigrateButton";
			this.m_wndMigrateButton.Size = new System.Drawing.Size(93, 23);
			this.m_wndMigrateButton.TabIndex = 2;
			this.m_wndMigrateButton.Text = "&Copy settings";
			this.m_wndMigrateButton.UseVisualStyleBackColor = true;
			this.m_wndMigrateButton.Click += new System.EventHandler(this.m_wndMigrateButton_Click);
			// 
			// m_wndCloseButton
			// 
			this.m_wndCloseButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_wndCloseButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_wndCloseButton.Location = new System.Drawing.Point(320, 223);
			this.m_wndCloseButton.Name = "m_wndCloseButton";
			this.m_wndCloseButton.Size = new System.Drawing.Size(75, 23);
			this.m_wndCloseButton.TabIndex = 3;
			this.m_wndCloseButton.Text = "Close";
			this.m_wndCloseButton.UseVisualStyleBackColor = true;
			this.m_wndCloseButton.Click += new System.EventHandler(this.m_wndCloseButton_Click);
			// 
			// m_wndConfigFilePathTextBox
			// 
			this.m_wndConfigFilePathTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.m_wndConfigFilePathTextBox.Location = new System.Drawing.Point(12, 124);
			this.m_wndConfigFilePathTextBox.Name = "m_wndConfigFilePathTextBox";
			this.m_wndConfigFilePathTextBox.ReadOnly = true;
			this.m_wndConfigFilePathTextBox.Size = new System.Drawing.Size(284, 20);
			this.m_wndConfigFilePathTextBox.TabIndex = 5;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(407, 85);
			this.panel1.TabIndex = 0;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = global::MigrationTool.Properties.Resources.MigrationIcon;
			this.pictureBox1.InitialImage = null;
			this.pictureBox1.Location = new System.Drawing.Point(15, 18);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(48, 48);
			this.pictureBox1.TabIndex = 1;
			this.pictureBox1.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(73, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(318, 65);
			this.label1.TabIndex = 0;
			this.label1.Text = resources.GetString("label1.Text");
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 108);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(182, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = "&ExchangeRules.dat settings file path:";
			// 
			// label3
			// 
			this.label3.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label3.Location = new System.Drawing.Point(0, 213);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(407, 2);
			this.label3.TabIndex = 6;
			// 
			// label4
			// 
			this.label4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.label4.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label4.Location = new System.Drawing.Point(1, 83);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(407, 2);
			this.label4.TabIndex = 7;
			// 
			// m_wndLinkLabel
			// 
			this.m_wndLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.m_wndLinkLabel.AutoSize = true;
			this.m_wndLinkLabel.Location = new System.Drawing.Point(12, 228);
			this.m_wndLinkLabel.Name = "m_wndLinkLabel";
			this.m_wndLinkLabel.Size = new System.Drawing.Size(29, 13);
			this.m_wndLinkLabel.TabIndex = 8;
			this.m_wndLinkLabel.TabStop = true;
			this.m_wndLinkLabel.Text = "Help";
			this.m_wndLinkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
			this.m_wndLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_wndLinkLabel_LinkClicked);
			// 
			// m_wndButtonFlood
			// 
			this.m_wndButtonFlood.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.m_wndButtonFlood.Location = new System.Drawing.Point(12, 187);
			this.m_wndButtonFlood.Name = "m_wndButtonFlood";
			this.m_wndButtonFlood.Size = new System.Drawing.Size(23, 23);
			this.m_wndButtonFlood.TabIndex = 100;
			this.m_wndButtonFlood.Text = "L";
			this.m_wndButtonFlood.UseVisualStyleBackColor = true;
			this.m_wndButtonFlood.Visible = false;
			this.m_wndButtonFlood.Click += new System.EventHandler(this.OnButtonFlood_Click);
			// 
			// CDlgMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.m_wndCloseButton;
			this.ClientSize = new System.Drawing.Size(407, 258);
			this.Controls.Add(this.m_wndLinkLabel);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_wndConfigFilePathTextBox);
			this.Controls.Add(this.m_wndCloseButton);
			this.Controls.Add(this.m_wndButtonFlood);
			this.Controls.Add(this.m_wndMigrateButton);
			this.Controls.Add(this.m_wndBrowseButton);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 238);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDlgMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.This_Load);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
