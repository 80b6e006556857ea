namespace C2HtmlEditor.UI.QRCode
{
    partial class CDlgInsertQRCode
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
            global::Common.CDirtyIndicator cDirtyIndicator1 = new global::Common.CDirtyIndicator();
            this.m_wndDialogPanel = new C2WinControls.Controls.C2DialogPanel();
            this.m_wndCancelButton = new C2WinControls.Controls.C2Button();
            this.m_wndOKButton = new C2WinControls.Controls.C2Button();
            this.m_wndInfoLabel = new System.Windows.Forms.Label();
            this.m_wndAddPlaceholderButton = new C2WinControls.Controls.C2Button();
            this.m_wndCharsLeftLabel = new C2WinControls.Controls.C2Label();
            this.m_wndPictureBoxScrollPanel = new System.Windows.Forms.Panel();
            this.m_wndStartInfoLabel = new System.Windows.Forms.Label();
            this.m_wndExceededTextLabel = new System.Windows.Forms.Label();
            this.m_wndQRCodePictureBox = new System.Windows.Forms.PictureBox();
            this.m_wndTextToEncodeTXControll = new C2HtmlEditor.PureText.CControlPureTextDesignView();
            this.m_wndMaxCharsComboBox = new C2WinControls.Controls.C2ComboBox();
            this.m_wndPreviewLabel = new C2WinControls.Controls.C2Label();
            this.m_wndTextLabel = new C2WinControls.Controls.C2Label();
            this.m_wndSizeOfPictureLabel = new C2WinControls.Controls.C2Label();
            this.m_wndPlaceholderPropertiesButton = new C2WinControls.Controls.C2Button();
            this.m_wndAddPlaceholderContextMenu = new C2WinControls.Controls.C2ContextMenu(this.components);
            this.m_wndButtonHelp = new Telerik.WinControls.UI.RadButton();
            this.m_wndDialogPanel.SuspendLayout();
            this.m_wndPictureBoxScrollPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndQRCodePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // m_wndDialogPanel
            // 
            this.m_wndDialogPanel.Controls.Add(this.m_wndCancelButton);
            this.m_wndDialogPanel.Controls.Add(this.m_wndOKButton);
            this.m_wndDialogPanel.Controls.Add(this.m_wndInfoLabel);
            this.m_wndDialogPanel.Controls.Add(this.m_wndAddPlaceholderButton);
            this.m_wndDialogPanel.Controls.Add(this.m_wndCharsLeftLabel);
            this.m_wndDialogPanel.Controls.Add(this.m_wndPictureBoxScrollPanel);
            this.m_wndDialogPanel.Controls.Add(this.m_wndTextToEncodeTXControll);
            this.m_wndDialogPanel.Controls.Add(this.m_wndMaxCharsComboBox);
            this.m_wndDialogPanel.Controls.Add(this.m_wndPreviewLabel);
            this.m_wndDialogPanel.Controls.Add(this.m_wndTextLabel);
            this.m_wndDialogPanel.Controls.Add(this.m_wndSizeOfPictureLabel);
            this.m_wndDialogPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_wndDialogPanel.FromTop = true;
            this.m_wndDialogPanel.HelpButtonToolTip = "";
            this.m_wndDialogPanel.HelpHyperlink = "";
            this.m_wndDialogPanel.ImageOnHover = null;
            this.m_wndDialogPanel.ImageOnNormal = null;
            this.m_wndDialogPanel.ImageOnPressed = null;
            this.m_wndDialogPanel.Location = new System.Drawing.Point( 0, 0 );
            this.m_wndDialogPanel.Name = "m_wndDialogPanel";
            this.m_wndDialogPanel.Size = new System.Drawing.Size( 442, 620 );
            this.m_wndDialogPanel.TabIndex = 0;
            this.m_wndDialogPanel.TitleBarHeight = 80;
            this.m_wndDialogPanel.TitleBarImage = global::C2HtmlEditor.UI.Properties.Resources.general_59x55;
            this.m_wndDialogPanel.TitleBarText = "Allows you to generate a QR Code image using only a text value or combining it w" +
                "ith Active Directory dynamic fields.";
            // 
            // m_wndCancelButton
            // 
            this.m_wndCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndCancelButton.Border = true;
            this.m_wndCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_wndCancelButton.FlatAppearance.BorderSize = 0;
            this.m_wndCancelButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndCancelButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndCancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndCancelButton.HotKey = false;
            this.m_wndCancelButton.Location = new System.Drawing.Point( 356, 585 );
            this.m_wndCancelButton.Name = "m_wndCancelButton";
            this.m_wndCancelButton.Size = new System.Drawing.Size( 75, 23 );
            this.m_wndCancelButton.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndCancelButton.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
            this.m_wndCancelButton.TabIndex = 10;
            this.m_wndCancelButton.Text = "Cancel";
            this.m_wndCancelButton.UseVisualStyleBackColor = true;
            // 
            // m_wndOKButton
            // 
            this.m_wndOKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndOKButton.Border = true;
            this.m_wndOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_wndOKButton.FlatAppearance.BorderSize = 0;
            this.m_wndOKButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndOKButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndOKButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndOKButton.HotKey = false;
            this.m_wndOKButton.Location = new System.Drawing.Point( 274, 585 );
            this.m_wndOKButton.Name = "m_wndOKButton";
            this.m_wndOKButton.Size = new System.Drawing.Size( 75, 23 );
            this.m_wndOKButton.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndOKButton.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
            this.m_wndOKButton.TabIndex = 9;
            this.m_wndOKButton.Text = "OK";
            this.m_wndOKButton.UseVisualStyleBackColor = true;
            // 
            // m_wndInfoLabel
            // 
            this.m_wndInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndInfoLabel.BackColor = System.Drawing.Color.Transparent;
            this.m_wndInfoLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_wndInfoLabel.ForeColor = System.Drawing.Color.FromArgb(40, 67, 117);
            this.m_wndInfoLabel.Location = new System.Drawing.Point( 26, 526 );
            this.m_wndInfoLabel.Name = "m_wndInfoLabel";
            this.m_wndInfoLabel.Size = new System.Drawing.Size( 388, 37 );
            this.m_wndInfoLabel.TabIndex = 8;
            this.m_wndInfoLabel.Text = "Please note, that if the resolved text will exceed the defined maximum number of" +
                " characters it will be trimmed to the selected value.";
            // 
            // m_wndAddPlaceholderButton
            // 
            this.m_wndAddPlaceholderButton.Border = true;
            this.m_wndAddPlaceholderButton.FlatAppearance.BorderSize = 0;
            this.m_wndAddPlaceholderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndAddPlaceholderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndAddPlaceholderButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndAddPlaceholderButton.HotKey = false;
            this.m_wndAddPlaceholderButton.Location = new System.Drawing.Point( 23, 145 );
            this.m_wndAddPlaceholderButton.Name = "m_wndAddPlaceholderButton";
            this.m_wndAddPlaceholderButton.Size = new System.Drawing.Size( 130, 23 );
            this.m_wndAddPlaceholderButton.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndAddPlaceholderButton.Style = C2WinControls.Controls.EnumButtonStyle.DropDown;
            this.m_wndAddPlaceholderButton.TabIndex = 3;
            this.m_wndAddPlaceholderButton.Text = "Add dynamic field";
            this.m_wndAddPlaceholderButton.UseVisualStyleBackColor = true;
            this.m_wndAddPlaceholderButton.Click += new System.EventHandler(this.m_wndAddPlaceholderButton_Click);
            // 
            // m_wndCharsLeftLabel
            // 
            this.m_wndCharsLeftLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndCharsLeftLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_wndCharsLeftLabel.Location = new System.Drawing.Point( 316, 175 );
            this.m_wndCharsLeftLabel.Name = "m_wndCharsLeftLabel";
            this.m_wndCharsLeftLabel.Size = new System.Drawing.Size( 98, 13 );
            this.m_wndCharsLeftLabel.TabIndex = 7;
            this.m_wndCharsLeftLabel.Text = "XX Chars Left";
            this.m_wndCharsLeftLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_wndPictureBoxScrollPanel
            // 
            this.m_wndPictureBoxScrollPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.m_wndPictureBoxScrollPanel.AutoScroll = true;
            this.m_wndPictureBoxScrollPanel.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_wndPictureBoxScrollPanel.Controls.Add(this.m_wndStartInfoLabel);
            this.m_wndPictureBoxScrollPanel.Controls.Add(this.m_wndExceededTextLabel);
            this.m_wndPictureBoxScrollPanel.Controls.Add(this.m_wndQRCodePictureBox);
            this.m_wndPictureBoxScrollPanel.Location = new System.Drawing.Point( 23, 286 );
            this.m_wndPictureBoxScrollPanel.Name = "m_wndPictureBoxScrollPanel";
            this.m_wndPictureBoxScrollPanel.Size = new System.Drawing.Size( 391, 237 );
            this.m_wndPictureBoxScrollPanel.TabIndex = 2;
            // 
            // m_wndStartInfoLabel
            // 
            this.m_wndStartInfoLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndStartInfoLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndStartInfoLabel.Location = new System.Drawing.Point( 0, 0 );
            this.m_wndStartInfoLabel.Name = "m_wndStartInfoLabel";
            this.m_wndStartInfoLabel.Size = new System.Drawing.Size( 391, 237 );
            this.m_wndStartInfoLabel.TabIndex = 3;
            this.m_wndStartInfoLabel.Text = "Please provide some input to generate a QR Code image.";
            this.m_wndStartInfoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_wndStartInfoLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnStartInfoLabel_Paint);
            // 
            // m_wndExceededTextLabel
            // 
            this.m_wndExceededTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndExceededTextLabel.Font = new System.Drawing.Font("Segoe UI Semibold", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.m_wndExceededTextLabel.ForeColor = System.Drawing.Color.Red;
            this.m_wndExceededTextLabel.Location = new System.Drawing.Point( 0, 0 );
            this.m_wndExceededTextLabel.Name = "m_wndExceededTextLabel";
            this.m_wndExceededTextLabel.Size = new System.Drawing.Size( 391, 237 );
            this.m_wndExceededTextLabel.TabIndex = 2;
            this.m_wndExceededTextLabel.Text = "Text value exceeded the maximum number of characters.";
            this.m_wndExceededTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_wndExceededTextLabel.Visible = false;
            this.m_wndExceededTextLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.OnExceededTextLabel_Paint);
            // 
            // m_wndQRCodePictureBox
            // 
            this.m_wndQRCodePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndQRCodePictureBox.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.m_wndQRCodePictureBox.Location = new System.Drawing.Point( 0, 0 );
            this.m_wndQRCodePictureBox.Name = "m_wndQRCodePictureBox";
            this.m_wndQRCodePictureBox.Size = new System.Drawing.Size( 391, 237 );
            this.m_wndQRCodePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.m_wndQRCodePictureBox.TabIndex = 1;
            this.m_wndQRCodePictureBox.TabStop = false;
            this.m_wndQRCodePictureBox.Paint += new System.Windows.Forms.PaintEventHandler(this.OnQRCodePictureBox_Paint);
            // 
            // m_wndTextToEncodeTXControll
            // 
            this.m_wndTextToEncodeTXControll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndTextToEncodeTXControll.CommandDispatcherType = "4EF0A2AA-F4D8-4932-BC3F-293BDD7059FF";
            this.m_wndTextToEncodeTXControll.ContextMenuActive = true;
            cDirtyIndicator1.IsDirty = false;
            this.m_wndTextToEncodeTXControll.DirtyIndicator = cDirtyIndicator1;
            this.m_wndTextToEncodeTXControll.Font = new System.Drawing.Font("Arial", 10F);
            this.m_wndTextToEncodeTXControll.Location = new System.Drawing.Point( 23, 194 );
            this.m_wndTextToEncodeTXControll.Name = "m_wndTextToEncodeTXControll";
            this.m_wndTextToEncodeTXControll.PageMargins.Bottom = 79;
            this.m_wndTextToEncodeTXControll.PageMargins.Left = 79;
            this.m_wndTextToEncodeTXControll.PageMargins.Right = 79;
            this.m_wndTextToEncodeTXControll.PageMargins.Top = 79;
            this.m_wndTextToEncodeTXControll.Placement = C2HtmlEditor.Common.SignaturePart.Auto;
            this.m_wndTextToEncodeTXControll.PlainText = "";
            this.m_wndTextToEncodeTXControll.RTF = "{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fswiss\\fcharset204 Arial;}}\r\n{\\*\\gen" +
                "erator TextControl 20.0.1500.500;}\\par\r\n\r\n\r\n\\par\r\n}";
            this.m_wndTextToEncodeTXControll.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.m_wndTextToEncodeTXControll.Size = new System.Drawing.Size( 391, 57 );
            this.m_wndTextToEncodeTXControll.TabIndex = 1;
            this.m_wndTextToEncodeTXControll.InputPositionChanged += new System.EventHandler(this.m_wndTextToEncodeTXControll_InputPositionChanged);
            this.m_wndTextToEncodeTXControll.KeyUp += new System.Windows.Forms.KeyEventHandler(this.m_wndTextToEncodeTXControll_KeyUp);
            this.m_wndTextToEncodeTXControll.Paint += new System.Windows.Forms.PaintEventHandler(this.OnTextToEncodeTXControll_Paint);
            // 
            // m_wndMaxCharsComboBox
            // 
            this.m_wndMaxCharsComboBox.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
            this.m_wndMaxCharsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_wndMaxCharsComboBox.ArrowButton = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.m_wndMaxCharsComboBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.m_wndMaxCharsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_wndMaxCharsComboBox.FormattingEnabled = true;
            this.m_wndMaxCharsComboBox.Location = new System.Drawing.Point( 209, 113 );
            this.m_wndMaxCharsComboBox.Name = "m_wndMaxCharsComboBox";
            this.m_wndMaxCharsComboBox.Selected = -1;
            this.m_wndMaxCharsComboBox.Size = new System.Drawing.Size( 205, 21 );
            this.m_wndMaxCharsComboBox.State = System.Windows.Forms.VisualStyles.ComboBoxState.Normal;
            this.m_wndMaxCharsComboBox.TabIndex = 5;
            this.m_wndMaxCharsComboBox.TextBounds = new System.Drawing.Rectangle(0, 0, 100, 21);
            this.m_wndMaxCharsComboBox.SelectedIndexChanged += new System.EventHandler(this.m_wndMaxCharsComboBox_SelectedIndexChanged);
            // 
            // m_wndPreviewLabel
            // 
            this.m_wndPreviewLabel.AutoSize = true;
            this.m_wndPreviewLabel.Location = new System.Drawing.Point( 24, 267 );
            this.m_wndPreviewLabel.Name = "m_wndPreviewLabel";
            this.m_wndPreviewLabel.Size = new System.Drawing.Size( 49, 13 );
            this.m_wndPreviewLabel.TabIndex = 2;
            this.m_wndPreviewLabel.Text = "Preview:";
            // 
            // m_wndTextLabel
            // 
            this.m_wndTextLabel.AutoSize = true;
            this.m_wndTextLabel.Location = new System.Drawing.Point( 23, 175 );
            this.m_wndTextLabel.Name = "m_wndTextLabel";
            this.m_wndTextLabel.Size = new System.Drawing.Size( 30, 13 );
            this.m_wndTextLabel.TabIndex = 4;
            this.m_wndTextLabel.Text = "Text:";
            // 
            // m_wndSizeOfPictureLabel
            // 
            this.m_wndSizeOfPictureLabel.Location = new System.Drawing.Point( 24, 116 );
            this.m_wndSizeOfPictureLabel.Name = "m_wndSizeOfPictureLabel";
            this.m_wndSizeOfPictureLabel.Size = new System.Drawing.Size( 177, 13 );
            this.m_wndSizeOfPictureLabel.TabIndex = 6;
            this.m_wndSizeOfPictureLabel.Text = "Size of image:";
            // 
            // m_wndPlaceholderPropertiesButton
            // 
            this.m_wndPlaceholderPropertiesButton.Border = true;
            this.m_wndPlaceholderPropertiesButton.FlatAppearance.BorderSize = 0;
            this.m_wndPlaceholderPropertiesButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.m_wndPlaceholderPropertiesButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.m_wndPlaceholderPropertiesButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_wndPlaceholderPropertiesButton.HotKey = false;
            this.m_wndPlaceholderPropertiesButton.Location = new System.Drawing.Point( 160, 145 );
            this.m_wndPlaceholderPropertiesButton.Name = "m_wndPlaceholderPropertiesButton";
            this.m_wndPlaceholderPropertiesButton.Size = new System.Drawing.Size( 80, 23 );
            this.m_wndPlaceholderPropertiesButton.State = System.Windows.Forms.VisualStyles.PushButtonState.Normal;
            this.m_wndPlaceholderPropertiesButton.Style = C2WinControls.Controls.EnumButtonStyle.Normal;
            this.m_wndPlaceholderPropertiesButton.TabIndex = 3;
            this.m_wndPlaceholderPropertiesButton.Text = "Properties...";
            this.m_wndPlaceholderPropertiesButton.UseVisualStyleBackColor = true;
            this.m_wndPlaceholderPropertiesButton.Click += new System.EventHandler(this.m_wndPlaceholderPropertiesButton_Click);
            // 
            // m_wndAddPlaceholderContextMenu
            // 
            this.m_wndAddPlaceholderContextMenu.Name = "m_wndAddPlaceholderContextMenu";
            this.m_wndAddPlaceholderContextMenu.Size = new System.Drawing.Size( 61, 4 );
            // 
            // m_wndButtonHelp
            // 
            this.m_wndButtonHelp.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.m_wndButtonHelp.BackgroundImage = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
            this.m_wndButtonHelp.DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
            this.m_wndButtonHelp.Image = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
            this.m_wndButtonHelp.ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.m_wndButtonHelp.Location = new System.Drawing.Point( 8, 575 );
            this.m_wndButtonHelp.Name = "m_wndButtonHelp";
            this.m_wndButtonHelp.Size = new System.Drawing.Size( 35, 38 );
            this.m_wndButtonHelp.TabIndex = 24;
            this.m_wndButtonHelp.Text = "Save";
            this.m_wndButtonHelp.ThemeName = "C2Theme";
            this.m_wndButtonHelp.MouseLeave += new System.EventHandler(this.OnButtonHelp_MouseLeave);
            this.m_wndButtonHelp.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnButtonHelp_MouseMove);
            this.m_wndButtonHelp.Click += new System.EventHandler(this.OnButtonHelp_Click);
            this.m_wndButtonHelp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonHelp_MouseDown);
            // 
            // m_wndButtonHelp.RadButtonElement
            // 
            ((Telerik.WinControls.UI.RadButtonItem)(this.m_wndButtonHelp.GetChildAt( 0 ))).Image = global::C2HtmlEditor.UI.Properties.Resources.help35x28;
            ((Telerik.WinControls.UI.RadButtonItem)(this.m_wndButtonHelp.GetChildAt( 0 ))).ImageAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            ((Telerik.WinControls.UI.RadButtonItem)(this.m_wndButtonHelp.GetChildAt( 0 ))).DisplayStyle = Telerik.WinControls.DisplayStyle.Text;
            ((Telerik.WinControls.RadItem)(this.m_wndButtonHelp.GetChildAt( 0 ))).Text = "Save";
            // 
            // CDlgInsertQRCode
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 442, 620 );
            this.Controls.Add( this.m_wndButtonHelp );
            this.Controls.Add( this.m_wndPlaceholderPropertiesButton );
            this.Controls.Add( this.m_wndDialogPanel );
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 450, 525 );
            this.Name = "CDlgInsertQRCode";
            this.RootElement.ApplyShapeToControl = true;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "QR Code image";
            this.ThemeName = "C2Theme4";
            this.m_wndDialogPanel.ResumeLayout( false );
            this.m_wndDialogPanel.PerformLayout();
            this.m_wndPictureBoxScrollPanel.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.m_wndQRCodePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_wndButtonHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout( false );

        }

        #endregion

        private C2WinControls.Controls.C2DialogPanel m_wndDialogPanel;
        private System.Windows.Forms.PictureBox m_wndQRCodePictureBox;
        private C2WinControls.Controls.C2Label m_wndPreviewLabel;
        private C2WinControls.Controls.C2Button m_wndAddPlaceholderButton;
        private C2WinControls.Controls.C2Label m_wndTextLabel;
        private C2WinControls.Controls.C2ComboBox m_wndMaxCharsComboBox;
        private C2WinControls.Controls.C2Label m_wndSizeOfPictureLabel;
        private System.Windows.Forms.Label m_wndInfoLabel;
        private C2WinControls.Controls.C2Button m_wndOKButton;
        private C2WinControls.Controls.C2Button m_wndCancelButton;
        private C2WinControls.Controls.C2ContextMenu m_wndAddPlaceholderContextMenu;
        private PureText.CControlPureTextDesignView m_wndTextToEncodeTXControll;
        private System.Windows.Forms.Panel m_wndPictureBoxScrollPanel;
        private C2WinControls.Controls.C2Button m_wndPlaceholderPropertiesButton;
        private System.Windows.Forms.Label m_wndExceededTextLabel;
        private C2WinControls.Controls.C2Label m_wndCharsLeftLabel;
        private System.Windows.Forms.Label m_wndStartInfoLabel;
        private Telerik.WinControls.UI.RadButton m_wndButtonHelp;

    }
}
