/*
 * Collects the text, URL, tooltip and color of a hyperlink in a modal dialog. The constructor
 * builds the controls and then resizes the two tab headers. The OK handler validates the input,
 * copies trimmed values into the read-only properties, sets DialogResult.OK and closes. Cancel is
 * the form's CancelButton, so it closes with DialogResult.Cancel and leaves the properties unset.
 * A help button opens a URL taken from the injected configuration.
 */
using System;
using C2HtmlEditor.UI.Properties;
using Telerik.WinControls;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.UI;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.UI
{
    public class CFormInsertHyperlink : RadForm
    {
        /// <summary>
        /// Only the OK handler writes these, so the strings stay null and Color stays empty until
        /// OK succeeds.
        /// </summary>
        public string HyperlinkText { get; private set; }
        public string Url { get; private set; }
        public string Tooltip { get; private set; }
        public Color Color { get; private set; }
        private IEditorStartupConfigUrls m_urls;

        private System.ComponentModel.IContainer components = null;
        private Telerik.WinControls.UI.RadTabStrip radTabStrip1;
        private Telerik.WinControls.UI.RadLabel m_wndLabelText;
        private Telerik.WinControls.UI.TabItem m_wndTabProperties;
        private Telerik.WinControls.UI.RadTextBox m_wndUrl;
        private Telerik.WinControls.UI.RadTextBox m_wndText;
        private Telerik.WinControls.UI.RadLabel m_wndLabelTooltip;
        private Telerik.WinControls.UI.RadTextBox m_wndTooltip;
        private Telerik.WinControls.UI.RadLabel m_wndLabelURL;
        private Telerik.WinControls.UI.TabItem m_wndTabColor;
        private Telerik.WinControls.UI.RadButton m_wndButtonCancel;
        private Telerik.WinControls.UI.RadButton m_wndButtonOK;
        private Telerik.WinControls.UI.RadLabel m_wndLabelColorColor;
        private ControlComboBoxColor m_wndHyperlinkColor;
        private Telerik.WinControls.UI.RadButton radButton4;
        private Telerik.WinControls.UI.RadPanel radPanel1;
        private C2TelControls.CCtlTitleBar m_wndTitleBarColor;
        private C2TelControls.CCtlTitleBar m_wndTitleBarProperties;

        /// <summary>
        /// InitializeComponent must run first because the tab items and their header panels exist
        /// only after it. The ItemsOffset of 15 set here replaces the designer's 20.
        /// </summary>
        public CFormInsertHyperlink(IEditorStartupConfigUrls urls)
        {
            InitializeComponent();
            m_urls = urls;
            radTabStrip1.ItemsOffset = 15;
            int nSideMargin = 40;
			int nVMargin = 7;
            // Each header's side padding is a target half-width minus half the text panel's width,
            // which centres the text. For example, a 60-pixel panel gives 40 - 30 = 10 pixels per
            // side. Children[2] must be an ImageAndTextLayoutPanel, or panel is null and reading
            // its Size throws.
            TabItem item = radTabStrip1.Items[0] as TabItem;
			ImageAndTextLayoutPanel panel = item.Children[2] as ImageAndTextLayoutPanel;
			item.Padding = new Padding( nSideMargin - panel.Size.Width / 2, nVMargin, nSideMargin - panel.Size.Width / 2, nVMargin 
				);
            // The Color tab uses a wider target half-width of 50.
            nSideMargin = 50;
			nVMargin = 7;
            item = radTabStrip1.Items[1] as TabItem;
			panel = item.Children[2] as ImageAndTextLayoutPanel;
			item.Padding = new Padding( nSideMargin - panel.Size.Width / 2, nVMargin, nSideMargin - panel.Size.Width / 2, nVMargin
				);
        }
        #region On Event Handlers
        private void m_wndButtonOK_Click( object sender, EventArgs e )
        {
            try
            {
                if (m_wndText.Text.Trim().Length == 0 ||
                    m_wndUrl.Text.Replace("http://", "").Trim().Length == 0)
                {
                    MessageBox.Show("Enter value for 'Text' and 'Url'.", Properties.Resources.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                HyperlinkText = m_wndText.Text.Trim();
                Url           = m_wndUrl.Text.Trim();
                Tooltip       = m_wndTooltip.Text.Trim();
                Color         = m_wndHyperlinkColor.SelectedColor;
                
                // ShowDialog returns this value to the caller.
                DialogResult  = DialogResult.OK;
                Close();
            }
            catch (Exception ex){
                MessageBox.Show(ex.Message, "Signature Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// These three handlers swap the help button's image for its pressed, normal and hover
        /// states.
        /// </summary>
        private void radButton4_MouseDown(object sender, MouseEventArgs e)
        {
            radButton4.Image = Resources.help_click35x28;
        }

        private void radButton4_MouseLeave(object sender, EventArgs e)
        {
            radButton4.Image = Resources.help35x28;
        }

        private void radButton4_MouseMove(object sender, MouseEventArgs e)
        {
            radButton4.Image = Resources.help_hoover35x28;
        }

        private void OnButtonHelp_Click(object sender, EventArgs e)
        {
            // If the help URL fails to launch, the exception is discarded and the dialog stays
            // open.
            try { Process.Start(m_urls.UrlHelpTemplateEditorInsertHyperlink); }
            catch { }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CFormInsertHyperlink));
            this.m_wndButtonCancel = new Telerik.WinControls.UI.RadButton();
            this.m_wndButtonOK = new Telerik.WinControls.UI.RadButton();
            this.radPanel1 = new Telerik.WinControls.UI.RadPanel();
            this.radTabStrip1 = new Telerik.WinControls.UI.RadTabStrip();
            this.m_wndTabProperties = new Telerik.WinControls.UI.TabItem();
            this.m_wndTitleBarProperties = new C2TelControls.CCtlTitleBar();
            this.m_wndLabelText = new Telerik.WinControls.UI.RadLabel();
            this.m_wndUrl = new Telerik.WinControls.UI.RadTextBox();
            this.m_wndText = new Telerik.WinControls.UI.RadTextBox();
            this.m_wndLabelTooltip = new Telerik.WinControls.UI.RadLabel();
            this.m_wndTooltip = new Telerik.WinControls.UI.RadTextBox();
            this.m_wndLabelURL = new Telerik.WinControls.UI.RadLabel();
            this.m_wndTabColor = new Telerik.WinControls.UI.TabItem();
            this.m_wndTitleBarColor = new C2TelControls.CCtlTitleBar();
            this.m_wndHyperlinkColor = new ControlComboBoxColor();
            this.m_wndLabelColorColor = new Telerik.WinControls.UI.RadLabel();
            this.radButton4 = new Telerik.WinControls.UI.RadButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).BeginInit();
            this.radPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.radTabStrip1)).BeginInit();
            this.radTabStrip1.SuspendLayout();
            this.m_wndTabProperties.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndUrl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndTooltip)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelURL)).BeginInit();
            this.m_wndTabColor.ContentPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHyperlinkColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelColorColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // m_wndButtonCancel
            // 
            this.m_wndButtonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndButtonCancel.Location = new System.Drawing.Point(279, 229);
            this.m_wndButtonCancel.Name = "m_wndButtonCancel";
            this.m_wndButtonCancel.Size = new System.Drawing.Size(75, 24);
            this.m_wndButtonCancel.TabIndex = 2;
            this.m_wndButtonCancel.Text = "Cancel";
            this.m_wndButtonCancel.ThemeName = "C2Theme4";
            // 
            // m_wndButtonOK
            // 
            this.m_wndButtonOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndButtonOK.Location = new System.Drawing.Point(198, 229);
            this.m_wndButtonOK.Name = "m_wndButtonOK";
            this.m_wndButtonOK.Size = new System.Drawing.Size(75, 24);
            this.m_wndButtonOK.TabIndex = 1;
            this.m_wndButtonOK.Text = "OK";
            this.m_wndButtonOK.ThemeName = "C2Theme4";
            this.m_wndButtonOK.Click += new System.EventHandler(this.m_wndButtonOK_Click);
            // 
            // radPanel1
            // 
            this.radPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radPanel1.BackgroundImage = global::C2HtmlEditor.UI.Properties.Resources.stripe_419x45;
            this.radPanel1.Controls.Add(this.radTabStrip1);
            this.radPanel1.Location = new System.Drawing.Point(7, 0);
            this.radPanel1.Name = "radPanel1";
            this.radPanel1.Size = new System.Drawing.Size(349, 215);
            this.radPanel1.TabIndex = 25;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).BoxStyle = Telerik.WinControls.BorderBoxStyle.FourBorders;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).Width = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).LeftWidth = 2F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).TopWidth = 0F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).RightWidth = 2F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).BottomWidth = 2F;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).LeftColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).TopColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).RightColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).BottomColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).LeftShadowColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).TopShadowColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).RightShadowColor = System.Drawing.Color.White;
            ((Telerik.WinControls.Primitives.BorderPrimitive)(this.radPanel1.GetChildAt(0).GetChildAt(1))).BottomShadowColor = System.Drawing.Color.White;
            // 
            // radTabStrip1
            // 
            this.radTabStrip1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.radTabStrip1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.radTabStrip1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.radTabStrip1.BackColor = System.Drawing.Color.Transparent;
            this.radTabStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.radTabStrip1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndTabProperties,
            this.m_wndTabColor});
            this.radTabStrip1.ItemsOffset = 20;
            this.radTabStrip1.Location = new System.Drawing.Point(2, 12);
            this.radTabStrip1.Name = "radTabStrip1";
            this.radTabStrip1.ScrollOffsetStep = 5;
            this.radTabStrip1.Size = new System.Drawing.Size(345, 201);
            this.radTabStrip1.TabIndex = 0;
            this.radTabStrip1.TabScrollButtonsPosition = Telerik.WinControls.UI.TabScrollButtonsPosition.BothSides;
            this.radTabStrip1.Text = "radTabStrip1";
            this.radTabStrip1.ThemeName = "C2Theme4";
            // 
            // m_wndTabProperties
            // 
            this.m_wndTabProperties.Alignment = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_wndTabProperties.ContentPanel
            // 
            this.m_wndTabProperties.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.m_wndTabProperties.ContentPanel.CausesValidation = true;
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndTitleBarProperties);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndLabelText);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndUrl);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndText);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndLabelTooltip);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndTooltip);
            this.m_wndTabProperties.ContentPanel.Controls.Add(this.m_wndLabelURL);
            this.m_wndTabProperties.ContentPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndTabProperties.ContentPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_wndTabProperties.ContentPanel.Location = new System.Drawing.Point(1, 23);
            this.m_wndTabProperties.ContentPanel.Size = new System.Drawing.Size(343, 177);
            this.m_wndTabProperties.IsSelected = true;
            this.m_wndTabProperties.Margin = new System.Windows.Forms.Padding(-30, 0, 0, 0);
            this.m_wndTabProperties.Name = "m_wndTabProperties";
            this.m_wndTabProperties.StretchHorizontally = false;
            this.m_wndTabProperties.Text = "Properties";
            // 
            // m_wndTitleBarProperties
            // 
            this.m_wndTitleBarProperties.BackColor = System.Drawing.Color.White;
            this.m_wndTitleBarProperties.Caption = "Hyperlink Properties Description";
            this.m_wndTitleBarProperties.DrawLine = true;
            this.m_wndTitleBarProperties.Location = new System.Drawing.Point(0, 0);
            this.m_wndTitleBarProperties.Name = "m_wndTitleBarProperties";
            this.m_wndTitleBarProperties.Picture = global::C2HtmlEditor.UI.Properties.Resources.properties_37x47;
            this.m_wndTitleBarProperties.Size = new System.Drawing.Size(345, 70);
            this.m_wndTitleBarProperties.TabIndex = 6;
            // 
            // m_wndLabelText
            // 
            this.m_wndLabelText.BackColor = System.Drawing.Color.Transparent;
            this.m_wndLabelText.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndLabelText.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelText.Location = new System.Drawing.Point(17, 85);
            this.m_wndLabelText.Name = "m_wndLabelText";
            this.m_wndLabelText.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelText.Size = new System.Drawing.Size(30, 18);
            this.m_wndLabelText.TabIndex = 0;
            this.m_wndLabelText.Text = "Text:";
            this.m_wndLabelText.ThemeName = "C2Theme4";
            // 
            // m_wndUrl
            // 
            this.m_wndUrl.Location = new System.Drawing.Point(82, 109);
            this.m_wndUrl.Name = "m_wndUrl";
            this.m_wndUrl.Size = new System.Drawing.Size(251, 20);
            this.m_wndUrl.TabIndex = 3;
            this.m_wndUrl.TabStop = false;
            this.m_wndUrl.Text = "http://";
            this.m_wndUrl.ThemeName = "C2Theme4";
            // 
            // m_wndText
            // 
            this.m_wndText.Location = new System.Drawing.Point(82, 83);
            this.m_wndText.Name = "m_wndText";
            this.m_wndText.Size = new System.Drawing.Size(251, 20);
            this.m_wndText.TabIndex = 1;
            this.m_wndText.TabStop = false;
            this.m_wndText.ThemeName = "C2Theme4";
            // 
            // m_wndLabelTooltip
            // 
            this.m_wndLabelTooltip.BackColor = System.Drawing.Color.Transparent;
            this.m_wndLabelTooltip.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndLabelTooltip.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelTooltip.Location = new System.Drawing.Point(17, 137);
            this.m_wndLabelTooltip.Name = "m_wndLabelTooltip";
            this.m_wndLabelTooltip.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelTooltip.Size = new System.Drawing.Size(44, 18);
            this.m_wndLabelTooltip.TabIndex = 4;
            this.m_wndLabelTooltip.Text = "Tooltip:";
            this.m_wndLabelTooltip.ThemeName = "C2Theme4";
            // 
            // m_wndTooltip
            // 
            this.m_wndTooltip.Location = new System.Drawing.Point(82, 135);
            this.m_wndTooltip.Name = "m_wndTooltip";
            this.m_wndTooltip.Size = new System.Drawing.Size(251, 20);
            this.m_wndTooltip.TabIndex = 5;
            this.m_wndTooltip.TabStop = false;
            this.m_wndTooltip.ThemeName = "C2Theme4";
            // 
            // m_wndLabelURL
            // 
            this.m_wndLabelURL.BackColor = System.Drawing.Color.Transparent;
            this.m_wndLabelURL.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndLabelURL.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelURL.Location = new System.Drawing.Point(17, 111);
            this.m_wndLabelURL.Name = "m_wndLabelURL";
            this.m_wndLabelURL.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelURL.Size = new System.Drawing.Size(29, 18);
            this.m_wndLabelURL.TabIndex = 2;
            this.m_wndLabelURL.Text = "URL:";
            this.m_wndLabelURL.ThemeName = "C2Theme4";
            // 
            // m_wndTabColor
            // 
            this.m_wndTabColor.Alignment = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // m_wndTabColor.ContentPanel
            // 
            this.m_wndTabColor.ContentPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(231)))), ((int)(((byte)(239)))), ((int)(((byte)(249)))));
            this.m_wndTabColor.ContentPanel.CausesValidation = true;
            this.m_wndTabColor.ContentPanel.Controls.Add(this.m_wndTitleBarColor);
            this.m_wndTabColor.ContentPanel.Controls.Add(this.m_wndHyperlinkColor);
            this.m_wndTabColor.ContentPanel.Controls.Add(this.m_wndLabelColorColor);
            this.m_wndTabColor.ContentPanel.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndTabColor.ContentPanel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_wndTabColor.ContentPanel.Location = new System.Drawing.Point(1, 23);
            this.m_wndTabColor.ContentPanel.Size = new System.Drawing.Size(343, 177);
            this.m_wndTabColor.Margin = new System.Windows.Forms.Padding(-30, 0, 0, 0);
            this.m_wndTabColor.Name = "m_wndTabColor";
            this.m_wndTabColor.StretchHorizontally = false;
            this.m_wndTabColor.Text = "Color";
            // 
            // m_wndTitleBarColor
            // 
            this.m_wndTitleBarColor.BackColor = System.Drawing.Color.White;
            this.m_wndTitleBarColor.Caption = "Hyperlink Color Description";
            this.m_wndTitleBarColor.DrawLine = true;
            this.m_wndTitleBarColor.Location = new System.Drawing.Point(0, 0);
            this.m_wndTitleBarColor.Name = "m_wndTitleBarColor";
            this.m_wndTitleBarColor.Picture = global::C2HtmlEditor.UI.Properties.Resources.color_48x48;
            this.m_wndTitleBarColor.Size = new System.Drawing.Size(345, 70);
            this.m_wndTitleBarColor.TabIndex = 2;
            // 
            // m_wndHyperlinkColor
            // 
            this.m_wndHyperlinkColor.DropDownStyle = Telerik.WinControls.RadDropDownStyle.DropDownList;
            this.m_wndHyperlinkColor.DropDownWidth = 95;
            this.m_wndHyperlinkColor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_wndHyperlinkColor.Location = new System.Drawing.Point(78, 92);
            this.m_wndHyperlinkColor.Name = "m_wndHyperlinkColor";
            this.m_wndHyperlinkColor.RootElement.AutoSizeMode = Telerik.WinControls.RadAutoSizeMode.WrapAroundChildren;
            this.m_wndHyperlinkColor.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(66)))), ((int)(((byte)(139)))));
            this.m_wndHyperlinkColor.SelectedColor = System.Drawing.Color.Empty;
            this.m_wndHyperlinkColor.Size = new System.Drawing.Size(96, 22);
            this.m_wndHyperlinkColor.TabIndex = 1;
            this.m_wndHyperlinkColor.TabStop = false;
            this.m_wndHyperlinkColor.Text = "  No Color";
            this.m_wndHyperlinkColor.ThemeName = "C2Theme4";
            // 
            // m_wndLabelColorColor
            // 
            this.m_wndLabelColorColor.BackColor = System.Drawing.Color.Transparent;
            this.m_wndLabelColorColor.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.m_wndLabelColorColor.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelColorColor.Location = new System.Drawing.Point(24, 95);
            this.m_wndLabelColorColor.Name = "m_wndLabelColorColor";
            this.m_wndLabelColorColor.RootElement.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(48)))), ((int)(((byte)(88)))), ((int)(((byte)(139)))));
            this.m_wndLabelColorColor.Size = new System.Drawing.Size(36, 18);
            this.m_wndLabelColorColor.TabIndex = 0;
            this.m_wndLabelColorColor.Text = "Color:";
            this.m_wndLabelColorColor.ThemeName = "C2Theme4";
            // 
            // radButton4
            // 
            this.radButton4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.radButton4.BackgroundImage = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
            this.radButton4.DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            this.radButton4.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.radButton4.Location = new System.Drawing.Point(7, 222);
            this.radButton4.Name = "radButton4";
            this.radButton4.Size = new System.Drawing.Size(35, 38);
            this.radButton4.TabIndex = 24;
            this.radButton4.Text = "Save";
            this.radButton4.ThemeName = "C2Theme";
            this.radButton4.Visible = false;
            this.radButton4.MouseLeave += new System.EventHandler(this.radButton4_MouseLeave);
            this.radButton4.MouseMove += new System.Windows.Forms.MouseEventHandler(this.radButton4_MouseMove);
            this.radButton4.Click += new System.EventHandler(this.OnButtonHelp_Click);
            this.radButton4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radButton4_MouseDown);
            ((Telerik.WinControls.UI.RadButtonElement)(this.radButton4.GetChildAt(0))).ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ((Telerik.WinControls.UI.RadButtonElement)(this.radButton4.GetChildAt(0))).DisplayStyle = Telerik.WinControls.DisplayStyle.Image;
            ((Telerik.WinControls.UI.RadButtonElement)(this.radButton4.GetChildAt(0))).Text = "Save";
            // 
            // CFormInsertHyperlink
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_wndButtonCancel;
            this.ClientSize = new System.Drawing.Size(364, 267);
            this.Controls.Add(this.radPanel1);
            this.Controls.Add(this.radButton4);
            this.Controls.Add(this.m_wndButtonOK);
            this.Controls.Add(this.m_wndButtonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CFormInsertHyperlink";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Insert Hyperlink";
            this.ThemeName = "C2Theme4";
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonCancel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonOK)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel1)).EndInit();
            this.radPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.radTabStrip1)).EndInit();
            this.radTabStrip1.ResumeLayout(false);
            this.m_wndTabProperties.ContentPanel.ResumeLayout(false);
            this.m_wndTabProperties.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndUrl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelTooltip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndTooltip)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelURL)).EndInit();
            this.m_wndTabColor.ContentPanel.ResumeLayout(false);
            this.m_wndTabColor.ContentPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndHyperlinkColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndLabelColorColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radButton4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
