/*
 * Two WinForms pieces. The first is a header-bar user control that shows its background image on
 * an inner panel docked at the top, and hides that panel whenever no image is set. The second is a
 * fixed dialog telling the user their trial has expired. It takes its title and link text from an
 * injected IConfig, opens the purchase URL when the link is clicked, and hands off to the
 * licensing module from its activate button.
 */
namespace C2WinControls.Theme2007 {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Windows.Forms.VisualStyles;
    using C2WinControls.Controls;

    public class CCltrDialogHeaderBar : UserControl {
        private IContainer components;

        /// <summary>
        /// Holds the header image; its Visible state follows whether BackgroundImage is non-null.
        /// </summary>
        private C2Panel m_wndInnerPanel;

        public CCltrDialogHeaderBar() {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e) {
            base.OnLoad(e);
            // Re-applies the visibility rule once loaded, so an image assigned before load (or
            // none) is reflected.
            this.UpdateImagePanelVisibility();
        }

        /// <summary>
        /// Redirects the control's background image to the inner panel, so reads and writes both go
        /// through m_wndInnerPanel.
        /// </summary>
        public override Image BackgroundImage {
            get {
                return this.m_wndInnerPanel.BackgroundImage;
            }

            set {
                this.m_wndInnerPanel.BackgroundImage = value;
                this.UpdateImagePanelVisibility();
            }
        }

        private void UpdateImagePanelVisibility() {
            // A null image hides the panel, leaving only the transparent back color of the bar.
            this.m_wndInnerPanel.Visible = (null != this.m_wndInnerPanel.BackgroundImage);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.m_wndInnerPanel = new C2Panel();
            base.SuspendLayout();
            this.m_wndInnerPanel.Dock = DockStyle.Top;
            this.m_wndInnerPanel.Location = new Point(0, 0);
            this.m_wndInnerPanel.Name = "m_wndInnerPanel";
            this.m_wndInnerPanel.Size = new Size(0x131, 0x12);
            this.m_wndInnerPanel.TabIndex = 0;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.BackColor = Color.Transparent;
            base.Controls.Add(this.m_wndInnerPanel);
            base.Name = "CCltrDialogHeaderBar";
            base.Size = new Size(0x131, 0x12);
            base.ResumeLayout(false);
        }
    }
}
 
namespace C2WinControls {
    using System;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using C2Common.Testing;

    using C2WinControls.Controls;
    using System.Windows.Forms.VisualStyles;

    using C2WinControls.Theme2007;

    public class CDlgDemoExpired : Form {
        [UrlClass]
        public interface IConfig {
            string ProductName {
                get;
            }

            [Url]
            string UrlDemoExpiredPurchaseFullVersion {
                get;
            }

            void LaunchLicensingModule();
        }

        /// <summary>
        /// Kept for the click handlers, which call into it after construction.
        /// </summary>
        private IConfig m_config;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_wndOK;

        private System.Windows.Forms.PictureBox m_wndPicture;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel m_wndLink;
        private System.Windows.Forms.Button m_wndButtonActivate;

        public CDlgDemoExpired(IConfig config) {
            m_config = config;
            this.InitializeComponent();
            // With a null config the designer's default title and link text stay in place.
            if(config != null) {
                this.Text = config.ProductName;
                this.m_wndLink.Text = config.UrlDemoExpiredPurchaseFullVersion;
            }
        }

        private void m_wndLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            try {
                // Process.Start opens the URL string through the shell; any exception it throws is
                // shown via the error report dialog.
                Process.Start(m_config.UrlDemoExpiredPurchaseFullVersion);
            }
            catch(Exception exc) {
                CDlgErrorReport.Show(exc, this);
            }
        }

        private void m_wndButtonActivate_Click(object sender, EventArgs e) {
            // The form is closed first, then the licensing module is launched.
            this.Close();
            m_config.LaunchLicensingModule();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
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
            this.m_wndOK = new System.Windows.Forms.Button();
            this.m_wndPicture = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_wndLink = new System.Windows.Forms.LinkLabel();
            this.m_wndButtonActivate = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // m_wndOK
            // 
            this.m_wndOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndOK.FlatAppearance.BorderSize = 0;
            this.m_wndOK.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndOK.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndOK.Location = new System.Drawing.Point(197, 93);
            this.m_wndOK.Name = "m_wndOK";
            this.m_wndOK.Size = new System.Drawing.Size(75, 23);
            this.m_wndOK.TabIndex = 0;
            this.m_wndOK.Text = "Close";
            this.m_wndOK.UseVisualStyleBackColor = true;
            // 
            // m_wndPicture
            // 
            this.m_wndPicture.ErrorImage = global::C2WinControls.Properties.Resources.warning_icon;
            this.m_wndPicture.Image = global::C2WinControls.Properties.Resources.warning_icon;
            this.m_wndPicture.Location = new System.Drawing.Point(13, 13);
            this.m_wndPicture.Name = "m_wndPicture";
            this.m_wndPicture.Size = new System.Drawing.Size(37, 50);
            this.m_wndPicture.TabIndex = 1;
            this.m_wndPicture.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(74, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(269, 44);
            this.label1.TabIndex = 2;
            this.label1.Text = "Your trial period has expired!\r\n\r\nTo order a full version, and to get a license k" +
                "ey, go to:\r\n";
            // 
            // m_wndLink
            // 
            this.m_wndLink.AutoSize = true;
            this.m_wndLink.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(200)))));
            this.m_wndLink.Location = new System.Drawing.Point(76, 58);
            this.m_wndLink.Name = "m_wndLink";
            this.m_wndLink.Size = new System.Drawing.Size(129, 13);
            this.m_wndLink.TabIndex = 3;
            this.m_wndLink.TabStop = true;
            this.m_wndLink.Text = "http://www.vendorsite.example";
            this.m_wndLink.VisitedLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(200)))));
            this.m_wndLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.m_wndLink_LinkClicked);
            // 
            // m_wndButtonActivate
            // 
            this.m_wndButtonActivate.Location = new System.Drawing.Point(91, 93);
            this.m_wndButtonActivate.Name = "m_wndButtonActivate";
            this.m_wndButtonActivate.Size = new System.Drawing.Size(100, 23);
            this.m_wndButtonActivate.TabIndex = 5;
            this.m_wndButtonActivate.Text = "Enter license key";
            this.m_wndButtonActivate.UseVisualStyleBackColor = true;
            this.m_wndButtonActivate.Click += new System.EventHandler(this.m_wndButtonActivate_Click);
            // 
            // CDlgDemoExpired
            // 
            this.AcceptButton = this.m_wndOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(363, 128);
            this.Controls.Add(this.m_wndButtonActivate);
            this.Controls.Add(this.m_wndLink);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_wndPicture);
            this.Controls.Add(this.m_wndOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CDlgDemoExpired";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trial version expired";
            ((System.ComponentModel.ISupportInitialize)(this.m_wndPicture)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
