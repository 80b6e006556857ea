/*
 * Dialog that lets a user compose text, including dynamic placeholder fields, in a rich-text
 * editor and preview it as a QR code image. Key presses, placeholder insertions and size changes
 * each call EncodeQrCode. It encodes the editor's plain Text in byte mode, using the Scale and
 * Version held in m_data, and also switches the preview's info labels and the chars-left text. The
 * same handlers copy the editor's RTF markup and parser-ready template text into the shared
 * CQRCodeData, which callers read back through Data. UpdateControlState applies the same
 * character-limit rule to the OK button. Static helpers scale images proportionally and reload an
 * image through a memory stream.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using C2Common;
using C2WinControls;
using C2WinControls.Controls;

using C2HtmlEditor.Common;
using C2HtmlEditor.PureText;
using C2HtmlEditor.UI.Properties;

using TXTextControl;

using ThoughtWorks.QRCode;
using ThoughtWorks.QRCode.Codec;

using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;

using Common;

namespace C2HtmlEditor.UI.QRCode
{
	public partial class CDlgInsertQRCode : Telerik.WinControls.UI.RadForm
	{
		#region Variables
		/// <summary>
		/// Shared result object. Handlers write markup, template text, version, scale and size into
		/// it, and Data hands the same instance to the caller.
		/// </summary>
		private CQRCodeData                        m_data;
		/// <summary>
		/// Size presets in combo order. LoadParameters fills it and GetItemFromVersion searches it,
		/// so it is null until LoadParameters runs.
		/// </summary>
		private List<CQRCodeSettings>              m_QRCodesSettingsList;
		private IEditorStartupConfigUrls           m_configUrls;
		/// <summary>
		/// Set on the first visible change so that the editor styling in This_VisibleChanged is
		/// applied only once.
		/// </summary>
		private bool                               m_shown;
		#endregion

		#region Constructor
		/// <summary>
		/// m_data is created before the selection at the end because selecting index 0 raises
		/// SelectedIndexChanged, which writes into m_data and redraws the preview.
		/// </summary>
		public CDlgInsertQRCode(IEditorStartupConfigUrls configUrls)
		{
			InitializeComponent();

			m_configUrls = configUrls;
			m_data       = new CQRCodeData();

			m_wndTextToEncodeTXControll.VisibleChanged += new EventHandler(This_VisibleChanged);
			
			m_wndTextToEncodeTXControll.CommandDispatcherType = "{9D43410E-5098-488c-A575-40B374E89F31}";

			m_wndPlaceholderPropertiesButton.Enabled = false;

			m_wndStartInfoLabel.Visible = true;

			 //parameters
            LoadPlaceholders();
			LoadParameters();

			// The next line moves the combo from no selection to index 0, which raises
			// SelectedIndexChanged; that handler replaces these values with the first preset's
			// Version and Scale.
			m_data.Scale = 2;

			m_data.Version = 2;
			m_wndMaxCharsComboBox.SelectedIndex = 0;
		}

		/// <summary>
		/// Uses the caller's CQRCodeData instance directly, so edits made in the dialog change that
		/// object. The combo is set from its Version later, in OnLoad.
		/// </summary>
		public CDlgInsertQRCode(
			CQRCodeData data
			)
		{
			InitializeComponent();

			m_data = data;

			m_wndTextToEncodeTXControll.VisibleChanged += new EventHandler(This_VisibleChanged);
			
			m_wndTextToEncodeTXControll.CommandDispatcherType = "{9D43410E-5098-488c-A575-40B374E89F31}";

			m_wndPlaceholderPropertiesButton.Enabled = false;

			// No help address is given to this constructor, so there is no help to open.
			m_wndButtonHelp.Visible = false;

			 //parameters
            LoadPlaceholders();
			LoadParameters();
		}

		/// <summary>
		/// Puts the stored markup into the editor, selects the preset matching m_data.Version, then
		/// draws the preview and the chars-left label. Selecting the item may already encode
		/// through SelectedIndexChanged; the explicit EncodeQrCode call also covers the case where
		/// the index does not change.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            //load
            m_wndTextToEncodeTXControll.RTF = m_data.QRCodeMarkup;

			m_wndMaxCharsComboBox.SelectedItem = GetItemFromVersion(m_data.Version);
            m_wndQRCodePictureBox.Image = EncodeQrCode();

			UpdateControlState();
			
			CQRCodeSettings item = m_wndMaxCharsComboBox.SelectedItem as CQRCodeSettings;

			// Example: with a preset limit of 40 and 12 characters loaded, the label reads "28
			// chars left".
			m_wndCharsLeftLabel.Text = (item.Characters - m_wndTextToEncodeTXControll.Text.Length) + " chars left";

			m_wndTextToEncodeTXControll.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
		}

		/// <summary>
		/// Returns the first preset whose Version equals m_data.Version. When none matches it
		/// returns a new CQRCodeSettings, which is not one of the combo items.
		/// </summary>
		private CQRCodeSettings GetItemFromVersion(int version)
		{
			foreach (CQRCodeSettings currentItem in m_QRCodesSettingsList)
			{
				if (currentItem.Version == m_data.Version)
				{
					return currentItem;
				}
			}

			return new CQRCodeSettings();
		}

		/// <summary>
		/// Fills the "Add dynamic field" menu with four submenus: sender properties, counters,
		/// message properties and dates. Each leaf item carries an insert-placeholder command in
		/// its Tag and routes its Click to OnMenuItemClicked.
		/// </summary>
		private void LoadPlaceholders()
		{
			//sender properties
			{
				// One sender entry is built for each AD display name in the sender category; an
				// empty collection leaves that submenu empty.
				StringCollection propsNames = AD.ADPropertyNamesContainer.Instance().GetDisplayNamesOfCategory(AD.ADPropertyNamesContainer.EnumPropertyNameCategory.AD_SENDER);
								
				ToolStripMenuItem menuItem = new ToolStripMenuItem("Sender properties");
				
				menuItem.DropDown = new C2ContextMenu();

				foreach (string displayName in propsNames)
				{
					System.Windows.Forms.ToolStripMenuItem senderMenuItem = new ToolStripMenuItem(displayName);
					
					senderMenuItem.Click += new System.EventHandler(OnMenuItemClicked);

					// OnMenuItemClicked reads this Tag back as ICmd, and ignores any item whose
					// Tag is not one.
					senderMenuItem.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder(new PlaceholderSenderProperty(displayName));

					menuItem.DropDownItems.Add(senderMenuItem);
				}

				m_wndAddPlaceholderContextMenu.Items.Add(menuItem);
			}

            //Counters
            {
                System.Windows.Forms.ToolStripMenuItem countersMenuItem = new ToolStripMenuItem("Counters");
                countersMenuItem.DropDown = new C2ContextMenu();
                m_wndAddPlaceholderContextMenu.Items.Add(countersMenuItem);
                {
                    PlaceholderCounter placeholderCounter = new PlaceholderCounter();
                    System.Windows.Forms.ToolStripMenuItem counterMenuItem = new ToolStripMenuItem(placeholderCounter.DisplayName);
                    counterMenuItem.Click += new System.EventHandler(OnMenuItemClicked);
                    counterMenuItem.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder(placeholderCounter);
                    countersMenuItem.DropDownItems.Add(counterMenuItem);
                    {
                        PlaceholderUniqueNumber placeholderUniqueNumber = new PlaceholderUniqueNumber();
                        System.Windows.Forms.ToolStripMenuItem uniqueNumberMenuItem = new ToolStripMenuItem(placeholderUniqueNumber.DisplayName);
                        uniqueNumberMenuItem.Click += new System.EventHandler(OnMenuItemClicked);
                        uniqueNumberMenuItem.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder(placeholderUniqueNumber);
                        // The extra nesting only limits variable scope; the unique-number item is
                        // added to the same Counters submenu as the counter item.
                        countersMenuItem.DropDownItems.Add(uniqueNumberMenuItem);
                    }
                }
            }

			//message properties
			{
										
				ToolStripMenuItem menuItem = new ToolStripMenuItem("Message properties");
				
				menuItem.DropDown = new C2ContextMenu();

				m_wndAddPlaceholderContextMenu.Items.Add(menuItem);

				{
					PlaceholderMessageID placeholderMessageID = new PlaceholderMessageID();					
					ToolStripMenuItem messageIdMenuItem = new ToolStripMenuItem(placeholderMessageID.DisplayName);					
					messageIdMenuItem.Click += new System.EventHandler(OnMenuItemClicked);					
					messageIdMenuItem.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder( placeholderMessageID );					
					menuItem.DropDownItems.Add(messageIdMenuItem);

				}

				{
					PlaceholderRecipientAddress placeholderRecipientAddress = new PlaceholderRecipientAddress();					
					ToolStripMenuItem messagePropertyMenuItem = new ToolStripMenuItem(placeholderRecipientAddress.DisplayName);					
					messagePropertyMenuItem.Click += new System.EventHandler(OnMenuItemClicked);					
					messagePropertyMenuItem.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder( placeholderRecipientAddress );					
					menuItem.DropDownItems.Add(messagePropertyMenuItem);

				}

				{
					PlaceholderSendingServerName placeholderSendingServerName = new PlaceholderSendingServerName();					
					ToolStripMenuItem sendingServerName = new ToolStripMenuItem(placeholderSendingServerName.DisplayName);					
					sendingServerName.Click += new System.EventHandler(OnMenuItemClicked);					
					sendingServerName.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder( placeholderSendingServerName );					
					menuItem.DropDownItems.Add(sendingServerName);
				}
			}

			//dates			
			{
				ToolStripMenuItem menuItem = new ToolStripMenuItem("Dates");				
				menuItem.DropDown = new C2ContextMenu();
				m_wndAddPlaceholderContextMenu.Items.Add(menuItem);

				{
					PlaceholderDateTime placeholderDateTime = new PlaceholderDateTime();					
					ToolStripMenuItem dateAndTime = new ToolStripMenuItem(placeholderDateTime.DisplayName);					
					dateAndTime.Click += new System.EventHandler(OnMenuItemClicked);					
					dateAndTime.Tag = new C2HtmlEditor.Common.Commands.CCmdInsertPlaceholder( placeholderDateTime );					
					menuItem.DropDownItems.Add(dateAndTime);

				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Builds the size presets and adds them to the combo in the same order, so combo index i
		/// is list entry i and index 0 is the first preset. Every preset receives the same
		/// error-correction value as its last argument.
		/// </summary>
		private void LoadParameters()
		{
			m_QRCodesSettingsList  =  new List<CQRCodeSettings>();

			int errorCorrection = 2;

			m_QRCodesSettingsList.Add(new CQRCodeSettings(50 , 25, 2, 16 , errorCorrection)); 
			m_QRCodesSettingsList.Add(new CQRCodeSettings(75 , 29, 3, 39 , errorCorrection)); 
			m_QRCodesSettingsList.Add(new CQRCodeSettings(100, 49, 8, 96 , errorCorrection)); 
			m_QRCodesSettingsList.Add(new CQRCodeSettings(120, 57, 10, 135, errorCorrection));
			m_QRCodesSettingsList.Add(new CQRCodeSettings(150, 73, 14, 229, errorCorrection));
			m_QRCodesSettingsList.Add(new CQRCodeSettings(200, 97, 20, 429, errorCorrection));

			foreach (CQRCodeSettings currentItem in m_QRCodesSettingsList)
			{
				m_wndMaxCharsComboBox.Items.Add(currentItem);
			}
		}
		#endregion

        #region Properties
		/// <summary>
		/// The setter replaces m_data and loads its markup and preset. Assigning SelectedItem
		/// raises SelectedIndexChanged when the index changes, which overwrites the new data's
		/// Scale and Size from the preset and redraws the preview. The setter itself does not
		/// re-encode.
		/// </summary>
		public CQRCodeData Data
		{
			set
			{
				m_data                               = value;
				m_wndTextToEncodeTXControll.RTF      = m_data.QRCodeMarkup;
				m_wndMaxCharsComboBox.SelectedItem   = GetItemFromVersion(m_data.Version);

				UpdateControlState();
			}
			get{return m_data;}
		}
		#endregion
		#region Event handlers
		/// <summary>
		/// Runs the placeholder command against the editor, then stores the resulting markup and
		/// template. If m_data is null it creates one first, and then redraws the preview and OK
		/// state. Any failure is reported in an error dialog rather than thrown.
		/// </summary>
		private void OnMenuItemClicked(object sender, EventArgs e)
		{
			try
			{
				ToolStripMenuItem menuItem = sender as ToolStripMenuItem;

				if (menuItem == null)
					return;

				ICmd cmd = menuItem.Tag as ICmd;

				if (cmd == null)
					return;
				
				m_wndTextToEncodeTXControll.ProcessCommand(this, cmd);

				//set data

				if (m_data == null)
				{	
					m_data = new CQRCodeData();			
				}

				m_data.QRCodeMarkup    = m_wndTextToEncodeTXControll.RTF;
				// The template keeps the parser-ready form of the text, while the preview encodes
				// the editor's displayed Text.
				m_data.QRCodeTemplate  = m_wndTextToEncodeTXControll.ParserReadyPlainText;
				
				m_wndQRCodePictureBox.Image    = EncodeQrCode();

				UpdateControlState();
			}			
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Error.", ex);
			}
		}
		

		/// <summary>
		/// Checks the dialog's own Visible, not the editor's, so the styling waits until the form
		/// is showing; m_shown makes it a one-time step.
		/// </summary>
		private void This_VisibleChanged(object sender, EventArgs e)
		{
			if (!Visible || m_shown)
				return;

			m_shown = true;
			m_wndTextToEncodeTXControll.BorderStyle = TXTextControl.BorderStyle.FixedSingle;
			m_wndTextToEncodeTXControll.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			m_wndTextToEncodeTXControll.ViewMode = TXTextControl.ViewMode.HideCharacters;
		}

		private void m_wndAddPlaceholderButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The button's Location is relative to m_wndDialogPanel. That panel is docked to
				// fill the form from (0,0), so the point maps correctly through the form's
				// PointToScreen, and the menu opens just below the button.
				m_wndAddPlaceholderContextMenu.Show(PointToScreen(new Point(m_wndAddPlaceholderButton.Location.X,m_wndAddPlaceholderButton.Location.Y + m_wndAddPlaceholderButton.Height)));			
			}
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Failed to process action.", ex, this);
			}
		}

		/// <summary>
		/// Re-encodes on every key release so the preview, chars-left label and OK button follow
		/// each edit, then copies the markup and template into m_data.
		/// </summary>
		private void m_wndTextToEncodeTXControll_KeyUp(object sender, KeyEventArgs e)
		{
			try
			{

				m_wndQRCodePictureBox.Image = EncodeQrCode();

				m_data.QRCodeMarkup = m_wndTextToEncodeTXControll.RTF;
				m_data.QRCodeTemplate = m_wndTextToEncodeTXControll.ParserReadyPlainText;

				UpdateControlState();
			}
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Failed to process action.", ex, this);
			}
		}

		/// <summary>
		/// Returns the QR image for the current text, or null when the text is empty or over the
		/// selected preset's limit. It also switches which preview label is visible and sets the
		/// chars-left text, so callers only need to assign the returned image. It requires a
		/// selected preset, because it reads Characters from the combo's SelectedItem.
		/// </summary>
		private Image EncodeQrCode()
		{
			CQRCodeSettings selecteditem = (m_wndMaxCharsComboBox.SelectedItem as CQRCodeSettings);
										
			if (string.IsNullOrEmpty(m_wndTextToEncodeTXControll.Text))
			{
				// Empty text shows the full limit as remaining, e.g. "40 chars left" for a limit
				// of 40.
				m_wndCharsLeftLabel.Text = (selecteditem.Characters - m_wndTextToEncodeTXControll.Text.Length) + " chars left";

				m_wndQRCodePictureBox.Image = null;
				m_wndExceededTextLabel.Visible = false;
				m_wndStartInfoLabel.Visible = true;
				
				return null;
			}

			QRCodeEncoder qr = new QRCodeEncoder();
			
			qr.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
			
			qr.QRCodeScale = m_data.Scale;
			
			qr.QRCodeVersion = m_data.Version;
			
			qr.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.L;

			string encodedText = m_wndTextToEncodeTXControll.Text;		

			// Example: with a limit of 40, 41 characters show the red exceeded label and "Limit
			// exceeded", and no image is produced; 40 characters still encode.
			if (encodedText.Length > (m_wndMaxCharsComboBox.SelectedItem as CQRCodeSettings).Characters)
			{
				m_wndExceededTextLabel.Visible = true;
				m_wndStartInfoLabel.Visible = false;				
				m_wndCharsLeftLabel.Text = "Limit exceeded";				
				return null;
			}
			else
			{
				m_wndCharsLeftLabel.Text = (selecteditem.Characters - m_wndTextToEncodeTXControll.Text.Length) + " chars left"; 
				m_wndExceededTextLabel.Visible = false;
				m_wndStartInfoLabel.Visible = false;
			}						
						
			return qr.Encode(encodedText);
		}

		/// <summary>
		/// Decodes the placeholder stored in the active field's Name, lets the user edit it in the
		/// field properties dialog, and encodes it back into the Name. It then saves the markup and
		/// template. The preview is not redrawn here.
		/// </summary>
		private void m_wndPlaceholderPropertiesButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				TextField activeTextField = m_wndTextToEncodeTXControll.FindActiveTextField();

				if ( activeTextField == null )
					return;

				IPlaceholderDesc phDesc = CPlaceholderHelper.PlaceholderFromBlob( activeTextField.Name );
				using (CDlgFieldProperties dlg = new CDlgFieldProperties(phDesc))
				{
					dlg.ShowDialog();
					// Runs after the dialog closes whichever way it closes, so the field takes the
					// descriptor as the dialog left it.
					activeTextField.Name = CPlaceholderHelper.PlaceholderToBlob( phDesc );
				}

				m_data.QRCodeMarkup = m_wndTextToEncodeTXControll.RTF;
				
				m_data.QRCodeTemplate = m_wndTextToEncodeTXControll.ParserReadyPlainText;
			}
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Failed to process action.", ex, this);
			}
		}

		/// <summary>
        /// Max Chars Changed
		/// </summary>
		private void m_wndMaxCharsComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				// -1 means no preset is selected, so there are no values to copy.
				if (m_wndMaxCharsComboBox.SelectedIndex == -1)
				{
					return;
				}

				CQRCodeSettings selecteditem = (m_wndMaxCharsComboBox.SelectedItem as CQRCodeSettings);

				// The version, scale and output size go into m_data before encoding, because
				// EncodeQrCode reads version and scale from m_data rather than from the combo.
				m_data.Version = selecteditem.Version;

				m_data.Scale = selecteditem.Scale;

				m_data.Size = selecteditem.OutputSize;

				m_wndQRCodePictureBox.Image  = EncodeQrCode();

				UpdateControlState();
			}
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Failed to process action.", ex, this);
			}
		}
		#endregion

		#region Utils
		/// <summary>
		/// Enables OK only when the text has at least one character and its length does not exceed
		/// the selected preset's Characters, the same limit EncodeQrCode uses.
		/// </summary>
		private void UpdateControlState()
		{
			// - at least one character, maximum quantity of chars depends on chosen QR code size - if it's exceeded QR code will be throubled and deformed
			if (string.IsNullOrEmpty(m_wndTextToEncodeTXControll.Text))
			{
				m_wndOKButton.Enabled = m_wndOKButton.Enabled = false;
				return;
			}
			else
			{
				if (m_wndTextToEncodeTXControll.Text.Length > (m_wndMaxCharsComboBox.SelectedItem as CQRCodeSettings).Characters)
				{
					m_wndOKButton.Enabled = m_wndOKButton.Enabled = false;
					return;
				}
			}

			m_wndOKButton.Enabled = m_wndOKButton.Enabled = true;
		}

        /// <summary>
        /// Enables the Properties button only while the caret is inside a text field, since that
        /// handler edits the active field.
        /// </summary>
        private void m_wndTextToEncodeTXControll_InputPositionChanged(
            object sender, EventArgs e)
		{
			try
			{
				TextField activeTextField = m_wndTextToEncodeTXControll.FindActiveTextField();

				if ( activeTextField == null )
				{	
					m_wndPlaceholderPropertiesButton.Enabled = false;
					return;
				}

				m_wndPlaceholderPropertiesButton.Enabled = true;

			}
			catch (Exception ex)
			{
				CDlgErrorReport.Show("Failed to process action.", ex, this);
			}
		}
		
		/// <summary>
		/// Scales uniformly by the smaller of the two axis factors so the result fits inside size
		/// and keeps its aspect ratio. Example: a 100x50 image into 200x200 gives factors 2 and 4,
		/// so it uses 2 and returns 200x100.
		/// </summary>
		public static System.Drawing.Image ScaleImage(
            Image imgToResize, Size size)
		{
			float factor = CountFactor(imgToResize, size);
			return ScaleImage(imgToResize, factor, factor);			
		}

		/// <summary>
		/// New dimensions are truncated to whole pixels and raised to at least 1. Example: a 3x3
		/// image at factor 0.2 gives 0.6, which truncates to 0 and becomes 1x1. Drawing uses
		/// bicubic interpolation into a new bitmap; the source image is left unchanged.
		/// </summary>
		public static Image ScaleImage(Image imgToResize, float factorWidth, float factorHeight)
		{
			int newWidth, newHeight;

			newWidth = (int) (imgToResize.Width * factorWidth);
			newHeight = (int) (imgToResize.Height * factorHeight);

			if (newWidth == 0) newWidth = 1;
			if (newHeight == 0) newHeight = 1;

			// Create a new Bitmap object
			System.Drawing.Bitmap cpyBitmap = new Bitmap(newWidth, newHeight);
			// Create a new graphic from the Bitmap
			using (System.Drawing.Graphics graphicTemp = System.Drawing.Graphics.FromImage(cpyBitmap))
			{
				// Set the graphic format for better result cropping
				graphicTemp.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
				// Draw the bitmap
				graphicTemp.DrawImage(imgToResize, 0, 0, newWidth, newHeight);
			}
			return cpyBitmap;
		}

		/// <summary>
		/// Round-trips the image through a memory stream in the given format, so the result is
		/// built from the stream and not from the source image. The stream is left open because
		/// GDI+ needs it for the lifetime of an image loaded with FromStream.
		/// </summary>
		public static Image PutToStreamAndGetFromStream(Image image, System.Drawing.Imaging.ImageFormat imageFormat)
		{
			MemoryStream mem = new MemoryStream();
			//Put a good quiality picture in memory stream with given imageFormat 
			image.Save(mem, imageFormat);
			//Get image from memory stream so that image shouldn't be linked to original file
			return Image.FromStream(mem);
		}

		/// <summary>
		/// Returns the smaller of the width and height ratios between target and source, so neither
		/// scaled side overshoots the target.
		/// </summary>
		private static float CountFactor(Image imgToResize, Size size)
		{
			float factorWidth = (float)size.Width / (float)imgToResize.Width;
			float factorHeight = (float)size.Height / (float)imgToResize.Height;
			float factor;

			if (factorHeight < factorWidth)
			{
				factor = factorHeight;
			}
			else
			{
				factor = factorWidth;
			}

			return factor;
		}

		/// <summary>
		/// The help button images swap on press, hover and leave; any failure is swallowed so a
		/// missing resource never interrupts the dialog.
		/// </summary>
		private void OnButtonHelp_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				m_wndButtonHelp.Image = Resources.help_click35x28;
			}
			catch
			{

			}
		}

		private void OnButtonHelp_MouseLeave(object sender, EventArgs e)
		{
			try
			{
				m_wndButtonHelp.Image = Resources.help35x28;
			}
			catch
			{

			}
		}

		private void OnButtonHelp_MouseMove(object sender, MouseEventArgs e)
		{
			try
			{
				m_wndButtonHelp.Image = Resources.help_hoover35x28;
			}
			catch
			{

			}
		}

		/// <summary>
		/// Opens the help address from m_configUrls; a failure is reported in an error dialog.
		/// </summary>
		private void OnButtonHelp_Click(object sender, EventArgs e)
		{
			try
			{
				System.Diagnostics.Process.Start(m_configUrls.UrlHelpTemplateEditorInsertQRCodeImage);
			}
			catch(Exception ex)
			{
				CDlgErrorReport.Show(ex, this);
			}
		}
	
		#endregion

        #region Paint event handlers

        /// <summary>
        /// The paint handlers each draw a one-pixel grey solid border around their control's
        /// display rectangle, and swallow any exception so painting cannot raise an error.
        /// </summary>
        private void OnExceededTextLabel_Paint(object sender, PaintEventArgs e)
		{
			try
			{	
				ControlPaint.DrawBorder(e.Graphics, m_wndExceededTextLabel.DisplayRectangle, Color.FromArgb(191, 192, 193), ButtonBorderStyle.Solid);	
			
			}
			catch
			{			
			}	
		}

		private void OnStartInfoLabel_Paint(object sender, PaintEventArgs e)
		{
			try
			{	
				ControlPaint.DrawBorder(e.Graphics, m_wndStartInfoLabel.DisplayRectangle, Color.FromArgb(191, 192, 193), ButtonBorderStyle.Solid);	
			
			}
			catch
			{			
			}	
		}

		private void OnQRCodePictureBox_Paint(object sender, PaintEventArgs e)
		{
			try
			{	
				ControlPaint.DrawBorder(e.Graphics, m_wndQRCodePictureBox.DisplayRectangle, Color.FromArgb(191, 192, 193), ButtonBorderStyle.Solid);	
			
			}
			catch
			{			
			}	
		}	

		private void OnTextToEncodeTXControll_Paint(object sender, PaintEventArgs e)
		{
			try
			{				
				ControlPaint.DrawBorder(e.Graphics, m_wndTextToEncodeTXControll.DisplayRectangle, Color.FromArgb(191, 192, 193), ButtonBorderStyle.Solid);			
			}
			catch
			{			
			}
		}	

		#endregion
	}
}
