/*
 * Shows an advertisement page inside an embedded browser and remembers, for each Windows user,
 * whether to show it again. The page's HTML comes from an embedded resource. On load, two
 * placeholders in it are replaced with the application's data folder and with a URL taken from the
 * startup configuration passed to the constructor. A caller is expected to check
 * IsShowAdvertEnabled before showing the dialog. The Close button writes the checkbox state under
 * HKEY_CURRENT_USER, and that method reads it back.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using System.Reflection;
using System.IO;
using Microsoft.Win32;

using C2HtmlEditor;
using C2HtmlEditor.Common;
using C2HtmlEditor.UI;

namespace C2HtmlEditor.UI
{
	/// <summary>
	/// Dialog showing the AD Photos advertisement.
	/// </summary>
	public class CDlgADPhotosAdvert : Telerik.WinControls.UI.RadForm
	{
		private IEditorStartupConfigUrls m_configUrls;

		private System.ComponentModel.IContainer components;
		private C2WinControls.Controls.C2Button m_wndButtonClose;
		private C2WinControls.Controls.C2CheckBox m_wndCheckBoxDoNotShow;
		private IEWebBrowser.WebBrowser m_wndAdvert;

		private string m_strRegistryValueName = "DontShowAdPhotosAdvert";
		private string m_strRegistryPath = @"Software\CalneLia\CalneLia Template Editor";

		public CDlgADPhotosAdvert(IEditorStartupConfigUrls configUrls)
		{
			// The InitializeComponent() call is required for Windows Forms designer support.
			InitializeComponent();

			m_configUrls = configUrls;
		}

		/// <summary>
		/// Returns true when the key or the value is absent, because the default passed to GetValue
		/// is false. A stored DWORD of 1, as written on Close, converts to true and suppresses the
		/// advert.
		/// </summary>
		public bool IsShowAdvertEnabled()
		{
			RegistryKey rUserBase = Registry.CurrentUser.OpenSubKey(m_strRegistryPath);

			if (rUserBase == null)
			{
				return true;
			}

			object value = rUserBase.GetValue(m_strRegistryValueName, false);

			if (Convert.ToBoolean(value))
			{
				return false;
			}

			return true;
		}

		void M_wndButtonClose_Click(object sender, EventArgs e)
		{
			try
			{
				RegistryKey rUserBase = Registry.CurrentUser.OpenSubKey(m_strRegistryPath, true);

				if (rUserBase == null)
				{
					rUserBase = Registry.CurrentUser.CreateSubKey(m_strRegistryPath);
				}

				// The bool is stored as a DWORD of 1 or 0. Any registry error is ignored, and the
				// dialog still closes through the button's OK DialogResult.
				rUserBase.SetValue(m_strRegistryValueName, m_wndCheckBoxDoNotShow.Checked, RegistryValueKind.DWord);
			}
			catch
			{
			}
		}

		void This_Load(object sender, EventArgs e)
		{
			try
			{
				string strADPhotosAdvert = Properties.Resources.ADPhotosAdvert;

				// Prepare working directory
				string strWorkDirPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
				// The data path keeps its trailing backslash, and that backslash is part of the
				// text substituted into the HTML.
				string strAdAppDataPath = System.IO.Path.Combine(strWorkDirPath, "Data\\AD Photos Advert\\");

				strADPhotosAdvert = strADPhotosAdvert.Replace("{WORKING_DIR_PLACEHOLDER}", strAdAppDataPath);
				strADPhotosAdvert = strADPhotosAdvert.Replace("{ADPHOTOS_URL_PLACEHOLDER}", m_configUrls.UrlADPhotosWithSTS);

				// The finished HTML string is loaded directly. The designer turns off navigation,
				// drag-and-drop and context menus on this browser.
				m_wndAdvert.DocumentText = strADPhotosAdvert;
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.m_wndButtonClose = new C2WinControls.Controls.C2Button();
			this.m_wndCheckBoxDoNotShow = new C2WinControls.Controls.C2CheckBox();
			this.m_wndAdvert = new IEWebBrowser.WebBrowser();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			//
			// m_wndButtonClose
			//
			this.m_wndButtonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndButtonClose.Border = true;
			this.m_wndButtonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_wndButtonClose.FlatAppearance.BorderSize = 0;
			this.m_wndButtonClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
			this.m_wndButtonClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
			this.m_wndButtonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_wndButtonClose.Location = new System.Drawing.Point(594, 383);
			this.m_wndButtonClose.Name = "m_wndButtonClose";
			this.m_wndButtonClose.Size = new System.Drawing.Size(75, 23);
			this.m_wndButtonClose.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
			this.m_wndButtonClose.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
			this.m_wndButtonClose.TabIndex = 0;
			this.m_wndButtonClose.Text = "Close";
			this.m_wndButtonClose.UseVisualStyleBackColor = true;
			this.m_wndButtonClose.Click += new System.EventHandler(this.M_wndButtonClose_Click);
			//
			// m_wndCheckBoxDoNotShow
			//
			this.m_wndCheckBoxDoNotShow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.m_wndCheckBoxDoNotShow.AutoSize = true;
			this.m_wndCheckBoxDoNotShow.BackColor = System.Drawing.SystemColors.Control;
			this.m_wndCheckBoxDoNotShow.FlatAppearance.BorderSize = 0;
			this.m_wndCheckBoxDoNotShow.Location = new System.Drawing.Point(13, 387);
			this.m_wndCheckBoxDoNotShow.Name = "m_wndCheckBoxDoNotShow";
			this.m_wndCheckBoxDoNotShow.Size = new System.Drawing.Size(192, 17);
			this.m_wndCheckBoxDoNotShow.State = C2WinControls.Controls.EnumProCheckState.Unchecked;
			this.m_wndCheckBoxDoNotShow.TabIndex = 1;
			this.m_wndCheckBoxDoNotShow.Text = "Do not show this window again";
			this.m_wndCheckBoxDoNotShow.UseVisualStyleBackColor = true;
			//
			// m_wndAdvert
			//
			this.m_wndAdvert.AllowNavigation = false;
			this.m_wndAdvert.AllowWebBrowserDrop = false;
			this.m_wndAdvert.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.m_wndAdvert.IsWebBrowserContextMenuEnabled = false;
			this.m_wndAdvert.Location = new System.Drawing.Point(12, 12);
			this.m_wndAdvert.MinimumSize = new System.Drawing.Size(20, 20);
			this.m_wndAdvert.Name = "m_wndAdvert";
			this.m_wndAdvert.Size = new System.Drawing.Size(657, 365);
			this.m_wndAdvert.TabIndex = 5;
			this.m_wndAdvert.WebBrowserShortcutsEnabled = false;
			//
			// CDlgADPhotosAdvert
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(681, 420);
			this.Controls.Add(this.m_wndAdvert);
			this.Controls.Add(this.m_wndCheckBoxDoNotShow);
			this.Controls.Add(this.m_wndButtonClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CDlgADPhotosAdvert";
			this.RootElement.ApplyShapeToControl = true;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "CalneLia Active Directory Photos";
			this.ThemeName = "C2Theme4";
			this.Load += new System.EventHandler(this.This_Load);
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
