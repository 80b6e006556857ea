/*
 * Builds a ribbon tab of HTML editing controls and links it to the shared editor command
 * dispatcher in both directions. Button and dialog handlers turn user actions into command objects
 * and send them through CCommandDispatchers.Instance.Editor. State commands coming back from the
 * editor arrive at the public ProcessCommand, which routes them by runtime type to private
 * overloads that refresh checks, texts, colors and enabled flags. The controls are not created in
 * the constructor. They are built once, on the first ActiveChanged event or the first received
 * command, whichever comes first. Several panels and buttons exist only when the startup
 * configuration enables them, so their fields can stay null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using mshtml;

using FluentUI;

using C2WinControls;
using C2Common;
using C2Common.Multimethods;

using Common;
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.Common.Descriptiors; 
using C2HtmlEditor.HTML.Commands;
using C2HtmlEditor.HTML.Descriptiors;
using C2HtmlEditor.UI;
using C2HtmlEditor.UI.ImageLibrary;
using C2HtmlEditor.UI.QRCode;
using C2HtmlEditor.HTML.Properties;

using ER.Shared.Placeholders;

 

namespace C2HtmlEditor.HTML
{
    /// <summary>
    /// Ribbon tab whose panels are filled lazily by the virtual Create*Panel methods. Subclasses
    /// can override any of those methods, but the view and state handlers below write to the font,
    /// paragraph and insert fields directly, so those fields have to be assigned.
    /// </summary>
    public class CRibbonHtmlTab : RibbonTab 
    {
        /// <summary>
        /// Set to true only after CreateControls returns. CreateControlsLazyBinding checks it so
        /// that panels are added to the tab only once.
        /// </summary>
        private bool m_loaded = false;
        /// <summary>
        /// Read while panels are built to decide which optional controls exist. It is also the
        /// source of the Urls passed to every dialog and of the product name passed to the image
        /// library. It is assigned once, in the constructor.
        /// </summary>
        IEditorStartupConfig m_startupConfig = null;
        /// <summary>
        /// Type-keyed table of state handlers. The constructor fills it with three entries, and the
        /// public ProcessCommand invokes it with each received command.
        /// </summary>
        private CMethodsContainer<ICmd> m_multimethods = new CMethodsContainer<ICmd>();


        /// <summary>
        /// Created only when RTF or plain text conversion is enabled, and null otherwise. It is
        /// protected so that derived tabs can reach it.
        /// </summary>
        protected RibbonButton m_wndButtonConvert = null;

        #region View part
        /// <summary>
        /// The designer and source buttons behave as a pair, and each click handler unchecks the
        /// other one. The preview button is created only when both the signatures panel and the
        /// preview option are enabled.
        /// </summary>
        RibbonButton m_wndButtonSourceView = null;
        RibbonButton m_wndButtonDesignView = null;
        RibbonButton m_wndPreviewButton = null;
        #endregion

        #region Signatures part
        /// <summary>
        /// The panel and all four checkboxes stay null unless SignaturesPanelVisible is set. The
        /// code that reads them either checks that flag or tests for null.
        /// </summary>
        protected RibbonPanel m_wndPanelSignatures = null;
        private RibbonCheckBox m_wndCheckBoxSignatureTop = null;
        private RibbonCheckBox m_wndCheckBoxSignatureBottom = null;
        private RibbonCheckBox m_wndCheckBoxSignatureLeft = null;
        private RibbonCheckBox m_wndCheckBoxSignatureRight = null;
        #endregion

        #region Font part
        /// <summary>
        /// Collapsed in source view and shown again in design view. The state handler for design
        /// view writes the document's current font into these controls.
        /// </summary>
        RibbonPanel m_wndPanelFont = null;
        RibbonComboBox.RibbonComboBoxFontFamilyChooser m_wndComboFontFamily = null;

        RibbonComboBox.RibbonComboBoxFontSizeChooser m_wndComboFontSize = null;

        RibbonButton m_wndButtonBold = null;
        RibbonButton m_wndButtonItalic = null;
        RibbonButton m_wndButtonStrike = null;
        RibbonButton m_wndButtonUnderline = null;

        RibbonButtonColorPicker m_wndDropDownBackColor = null;

        RibbonButtonColorPicker m_wndDropDownForeColor = null;
        #endregion

        #region Paragraph part
        /// <summary>
        /// The four alignment buttons act as one exclusive group. Bullets and numbering form a
        /// second exclusive pair.
        /// </summary>
        RibbonPanel m_wndPanelParagraph = null;
        RibbonButton m_wndButtonAlignLeft = null;

        RibbonButton m_wndButtonAlignCenter = null;

        RibbonButton m_wndButtonAlignRight = null;

        RibbonButton m_wndButtonAlignJustify = null;

        RibbonButton m_wndButtonBullets = null;

        RibbonButton m_wndButtonNumbering = null;

        RibbonButton m_wndButtonIncreaseIndent = null;

        RibbonButton m_wndButtonDecreaseIndent = null;
        #endregion

        #region Insert part
        /// <summary>
        /// The picture button is null unless EnableInsertPictures is set, so every later use of it
        /// checks for null first.
        /// </summary>
        RibbonPanel m_wndPanelInsert = null;
        RibbonButton m_wndButtonInsertPicture = null;

        RibbonButtonInsertTable m_wndButtonInsertTable = null;

        RibbonButton m_wndButtonInsertHyperlink = null;

        RibbonButton m_wndButtonInsertHorizline = null;

        RibbonButton m_wndButtonInsertSpecial = null;

        /// <summary>
        /// These separators are collapsed and shown again together with the design-only insert
        /// buttons.
        /// </summary>
        RibbonSeparator m_wndSeparatorInsert1 = null;
        RibbonSeparator m_wndSeparatorInsert2 = null;

        RibbonButton m_wndButtonInsertDynamic = null;

        RibbonButton m_wndButtonInsertTag = null;
        #endregion
         
        
        
        
        
        /// <summary>
        /// Only wires up events and registers handlers; no ribbon controls exist yet. The
        /// ActiveChanged subscription and the dispatcher subscription are what later trigger
        /// CreateControlsLazyBinding.
        /// </summary>
        public CRibbonHtmlTab(IEditorStartupConfig startupConfig)
        {
            // Subscribes to the shared editor dispatcher for the lifetime of the tab. Dispose
            // removes this handler together with the ActiveChanged handler.
            CCommandDispatchers.Instance.Editor.OnCommandReceived += new C2Common.Action<object, ICmd>(ProcessCommand);
            this.m_startupConfig = startupConfig;

            this.Text = CEditorConfig.IDS_HTML_TAB_CAPTION;
            this.ActiveChanged += new EventHandler(OnActiveChanged);

            // Each entry pairs a state command type with the private ProcessCommand overload for
            // that type. The delegate type picks the overload. A new state command needs both an
            // overload and a registration here before ProcessCommand can route it.
            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlDesignView, ICmd>(new Action<CCmdStateHtmlDesignView>(ProcessCommand)));
            m_multimethods.Add(new CMethodPtr<CCmdStateHtmlSourceView, ICmd>(new Action<CCmdStateHtmlSourceView>(ProcessCommand)));
            m_multimethods.Add(new CMethodPtr<CCmdStateCheckRibbonItem, ICmd>(new Action<CCmdStateCheckRibbonItem>(ProcessCommand)));
        }

        /// <summary>
        /// Each -= builds a new delegate from the same instance and method. Delegates built that
        /// way compare equal, so this removes the subscriptions made in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            this.ActiveChanged -= new EventHandler(OnActiveChanged);
            CCommandDispatchers.Instance.Editor.OnCommandReceived -= new C2Common.Action<object, ICmd>(ProcessCommand);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs both when the tab becomes active and when it becomes inactive. All exceptions,
        /// including any from control creation, are swallowed.
        /// </summary>
        private void OnActiveChanged(object sender, EventArgs e)
        {
            try
            {
                // Called before the Active check, so even a deactivation event builds the controls
                // if they do not exist yet.
                CreateControlsLazyBinding();

                // Only activation asks the editor to switch to the HTML editor. Deactivation sends
                // nothing.
                if (this.Active)
                {
                    // Send command to change view to html.
                    CCommandDispatchers.Instance.Editor.SendCommand(this,
                        new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.HTML));
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds the panels under a wait cursor, once. The flag is set only after the using block,
        /// so an exception from CreateControls leaves it false, and the next call runs creation
        /// again.
        /// </summary>
        private void CreateControlsLazyBinding()
        {
            if (m_loaded)
                return;
            using (new CWaitCursor())
            {
                CreateControls();
            }
            this.m_loaded = true;
        }
        /// <summary>
        /// Each method adds its panel to base.Panels, so this call order is the order in which the
        /// panels are added: Actions, View, Signatures, Font, Paragraph, Insert.
        /// </summary>
        protected virtual void CreateControls()
        {
            CreateActionsPanel();
            CreateViewPanel();
            CreateSignaturesPanel();
            CreateFontPanel();
            CreateParagraphPanel();
            CreateInsertPanel();
        }

        /// <summary>
        /// Builds the Insert panel. The items are an optional picture drop-down, the table grid
        /// button, hyperlink, horizontal line, special character, dynamic fields and the Remove
        /// Text Tag button. The first two separators split these into groups.
        /// </summary>
        protected virtual void CreateInsertPanel()
        {
            this.m_wndPanelInsert = new RibbonPanel();
            this.m_wndPanelInsert.Text = "Insert";
            this.m_wndPanelInsert.ButtonMoreVisible = false;
            base.Panels.Add(this.m_wndPanelInsert);

            // Clicking the button itself and clicking its first drop-down item run the same
            // file-or-web dialog. The second item opens the image library instead.
            if (m_startupConfig.EnableInsertPictures)
            {
                this.m_wndButtonInsertPicture = new RibbonButton();
                this.m_wndButtonInsertPicture.Text = "Picture";
                this.m_wndButtonInsertPicture.DropDownArrowDirection = RibbonArrowDirection.Down;
                this.m_wndButtonInsertPicture.Style = RibbonButtonStyle.DropDown;
                this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertPicture);
                this.m_wndButtonInsertPicture.ToolTipTitle = "Insert Picture";
                this.m_wndButtonInsertPicture.ToolTip = "Insert a picture.";
                this.m_wndButtonInsertPicture.Click += new EventHandler(OnButtonInsertPicture_Click);
                this.m_wndButtonInsertPicture.Image = Resources.Picture_32x32;
                this.m_wndButtonInsertPicture.SmallImage = Resources.Picture_16x16;
                RibbonButton cmd = new RibbonButton();
                this.m_wndButtonInsertPicture.DropDownItems.Add(cmd);
                cmd.Text = "From local disk or web server...";
                cmd.Click += new EventHandler(OnButtonInsertPicture_Click);
                RibbonButton cmd2 = new RibbonButton();
                this.m_wndButtonInsertPicture.DropDownItems.Add(cmd2);
                cmd2.Text = "From Image Library...";
                cmd2.Click += new EventHandler(OnButtonImageLibrary_Click);
            }
            // The table button has two entry points. GridClick inserts a table sized from the
            // picked grid cells, and InsertButtonClick opens the full table dialog.
            this.m_wndButtonInsertTable = new RibbonButtonInsertTable();
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertTable);
            this.m_wndButtonInsertTable.Text = "Table";
            this.m_wndButtonInsertTable.Style = RibbonButtonStyle.DropDown;
            this.m_wndButtonInsertTable.MaxSizeMode = RibbonElementSizeMode.DropDown;
            this.m_wndButtonInsertTable.GridClick += new EventHandler(OnButtonInsertTable_Click);
            this.m_wndButtonInsertTable.ToolTipTitle = "Table";
            this.m_wndButtonInsertTable.ToolTip = "Insert/Draw table.";
            this.m_wndButtonInsertTable.InsertButtonClick += new EventHandler(OnButtonInsertTable_InsertButtonClick);
            this.m_wndButtonInsertTable.Image = Resources.Table_32x32;
            this.m_wndButtonInsertTable.SmallImage = Resources.Table_16x16;
            this.m_wndButtonInsertTable.InsertTableSmallImage = Resources.Table_16x16;
            this.m_wndButtonInsertTable.InitializeComponent();
            this.m_wndSeparatorInsert1 = new RibbonSeparator();
            this.m_wndPanelInsert.Items.Add(this.m_wndSeparatorInsert1);
            this.m_wndButtonInsertHyperlink = new RibbonButton();
            this.m_wndButtonInsertHyperlink.Text = "Hyperlink";
            this.m_wndButtonInsertHyperlink.MaxSizeMode = RibbonElementSizeMode.Medium;
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertHyperlink);
            this.m_wndButtonInsertHyperlink.ToolTipTitle = "Insert Hyperlink";
            this.m_wndButtonInsertHyperlink.ToolTip = "Create hyperlink to Web page.";
            this.m_wndButtonInsertHyperlink.Click += new EventHandler(OnButtonInsertHyperlink_Click);
            this.m_wndButtonInsertHyperlink.SmallImage = Resources.Hyperlink_16x16;
            
            #region Horisontal Line
            // The command carries the name of an MSHTML editing command. The same pattern is used
            // for the alignment, list, indent and font style buttons.
            this.m_wndButtonInsertHorizline = new RibbonButton();
            this.m_wndButtonInsertHorizline.Text = "Horizontal line";
            this.m_wndButtonInsertHorizline.MaxSizeMode = RibbonElementSizeMode.Medium;
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertHorizline);
            this.m_wndButtonInsertHorizline.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertHorizontalRule"));
            });

            this.m_wndButtonInsertHorizline.ToolTipTitle = "Insert Horizontal Line";
            this.m_wndButtonInsertHorizline.ToolTip = "Insert horizontal line.";
            this.m_wndButtonInsertHorizline.SmallImage = Resources.HorizontalLine_16x16;
            #endregion
            
            #region Special character
            this.m_wndButtonInsertSpecial = new RibbonButton();
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertSpecial);
            this.m_wndButtonInsertSpecial.Text = "Special character";
            this.m_wndButtonInsertSpecial.MaxSizeMode = RibbonElementSizeMode.Medium;
            this.m_wndButtonInsertSpecial.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertSpecialCharacter());
            });

            this.m_wndButtonInsertSpecial.ToolTipTitle = "Insert Special Character";
            this.m_wndButtonInsertSpecial.ToolTip = "Insert symbols that are not on your keyboard, such as copyright symbols, trademark symbols, paragraph marks, and Unicode characters.";
            this.m_wndButtonInsertSpecial.SmallImage = Resources.SpecialCharacter16x16;
            #endregion

            this.m_wndSeparatorInsert2 = new RibbonSeparator();
            this.m_wndPanelInsert.Items.Add(this.m_wndSeparatorInsert2);

            #region Dynamic Field          
            // The drop-down items are built from the configured placeholder prototypes, and
            // OnDynamicField_Click is attached to each one. That handler expects each item's Tag
            // to hold the command to send.
            this.m_wndButtonInsertDynamic = new RibbonButton();
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertDynamic);
            this.m_wndButtonInsertDynamic.Text = "Dynamic Field";
            this.m_wndButtonInsertDynamic.Style = RibbonButtonStyle.DropDown;
            this.m_wndButtonInsertDynamic.ToolTipTitle = "Insert Dynamic Fields";
            this.m_wndButtonInsertDynamic.ToolTip = "Insert dynamic  fields that will update with Active Directory data, counters, properties of the sent  message or dynamic  file contents.";
            this.m_wndButtonInsertDynamic.DropDownItems.AddRange
                (CPlaceholdersPopupBuilder2.Create(this.m_startupConfig.PlaceholdersPrototypesHtml, 
                    new EventHandler(OnDynamicField_Click)));
            this.m_wndButtonInsertDynamic.Image = Resources.ActiveDirectory_32x32;
            this.m_wndButtonInsertDynamic.SmallImage = Resources.ActiveDirectory_16x16;
            #endregion	

            #region Remove Text Tag
            // This button and the dynamic field button stay visible in source view. Their Enabled
            // state comes from both state handlers.
            this.m_wndButtonInsertTag = new RibbonButton();
            this.m_wndPanelInsert.Items.Add(this.m_wndButtonInsertTag);
            this.m_wndButtonInsertTag.Text = "Remove Text Tag";
            this.m_wndButtonInsertTag.Click += new EventHandler(
                delegate(Object s, EventArgs e) 
            {
                CCommandDispatchers.Instance.Editor.SendCommand(
            this, new CCmdInsertRemoveTextTag());
            });

            this.m_wndButtonInsertTag.ToolTipTitle = "Insert RemoveText Tag";
            this.m_wndButtonInsertTag.ToolTip = "Insert Remove Text tags that will remove empty lines from the signature if dynamic fields cannot be updated due  to lack of data in Active Directory.";
            this.m_wndButtonInsertTag.Image = Resources.RemoveTextTag_32x32;
            this.m_wndButtonInsertTag.SmallImage = Resources.RemoveTextTag_16x16;
            #endregion
        }

        /// <summary>
        /// Opens the hyperlink dialog with the configured Urls. Only an OK result builds a
        /// descriptor from the dialog's text, url, tooltip and color and sends it. Any exception is
        /// swallowed, so a failed insert sends nothing.
        /// </summary>
        private void OnButtonInsertHyperlink_Click(object sender, EventArgs e)
        {
            try
            {
                using (CFormInsertHyperlink cmp = new CFormInsertHyperlink(m_startupConfig.Urls))
                {
                    if (DialogResult.OK != cmp.ShowDialog()) return;

                    IHyperlinkDesc descriptor = new CHyperlinkDesc(cmp.HyperlinkText, cmp.Url)
                    {
                        Toolip = cmp.Tooltip,
                        Color = cmp.Color,
                    };


                    CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertHyperlink(descriptor));
                }
            }
            catch { }
        }

		/// <summary>
		/// Opens the full table dialog. On OK it copies the column and row counts and every layout
		/// property into a TableDesc, then sends one insert-table command. A cancelled dialog or an
		/// exception sends nothing.
		/// </summary>
		private void OnButtonInsertTable_InsertButtonClick(object sender, EventArgs e) 
		{
            try
            {
                using (CFormInsertTable cmp = new CFormInsertTable(m_startupConfig.Urls))
                {
                    if (DialogResult.OK != cmp.ShowDialog()) return;

                    ITableDesc descriptor = new TableDesc(cmp.Columns, cmp.Rows)
                    {
                        Align = cmp.Align,
                        BackgroundColor = cmp.BackgroundColor,
                        BackgroundPicturePath = cmp.BackgroundPicturePath,
                        BorderColor = cmp.BorderColor,
                        BorderSize = cmp.BorderSize,
                        CellPadding = cmp.CellPadding,
                        CellSpacing = cmp.CellSpacing,
                        Height = cmp.TableHeight,
                        Width = cmp.TableWidth
                    };
                    CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertTable(descriptor));
                }
            }
            catch { }
		}

		/// <summary>
		/// Shared by the picture button and its first drop-down item. On OK the dialog's url, link,
		/// spacing, alignment and size become one picture descriptor and one insert command.
		/// </summary>
		private void OnButtonInsertPicture_Click(object sender, EventArgs e)
        {
            try
            {
                using (CFormInsertPicture cmp = new CFormInsertPicture(m_startupConfig.Urls))
                {
                    if (DialogResult.OK != cmp.ShowDialog()) return;
                    

                    IPictureDesc descriptor = new CPictureDesc(cmp.Url)
                    {
                        Tooltip = cmp.Tooltip,
                        Hyperlink = cmp.Hyperlink,
                        Border = cmp.Border,
                        HSpace = cmp.HSpace,
                        VSpace = cmp.VSpace,
                        Align = cmp.Align,
                        Height = cmp.PictureHeight,
                        Width = cmp.PictureWidth
                    };
                    CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertPicture(descriptor));
                }
            }
            catch{}
        }

        /// <summary>
        /// Opens the image library for the configured product name. After OK it sends one
        /// insert-picture command per selected path, in the order the dialog returns them. Each
        /// descriptor carries only the path. An empty selection sends nothing.
        /// </summary>
        private void OnButtonImageLibrary_Click(object sender, EventArgs e)
        {
            try
            {
                using (CDlgImageLibraryManager cmp = new CDlgImageLibraryManager(m_startupConfig.CommonConfig.ProductName))
                {
                    if (DialogResult.OK != cmp.ShowDialog()) return;
                    IPictureDesc descriptor;
                    // Each path gets its own command. If one send throws, the catch ends the loop
                    // and the remaining paths are not inserted.
                    foreach (string str in cmp.SelectedPicturePath)
                    {
                        descriptor = new CPictureDesc(str);
                        CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertPicture(descriptor));
                    }
                }
            }
            catch { }
        }
		
		/// <summary>
		/// Handles every dynamic field menu item. The command to send is stored in the item's Tag.
		/// If the sender is not a RibbonButton, the cast yields null and the Tag access throws into
		/// the empty catch.
		/// </summary>
		private void OnDynamicField_Click(object sender, EventArgs e) 
		{
            try
            {
                RibbonButton btnElement = sender as RibbonButton;
                ICmd cmd = btnElement.Tag as ICmd;
                // An item whose Tag is missing or is not an ICmd is ignored.
                if (cmd == null)
                {
                    return;
                }

                // The sender-photo advert runs first and cannot stop the insert. The QR code
                // editor runs next, and returning false there cancels the send.
                ShowADPhotosAdvert(ref cmd);
                if (!ShowQRCodeEditor(cmd)) return;

                // Sends the very object taken from the item's Tag, including any values
                // ShowQRCodeEditor wrote into its placeholder prototype.
                CCommandDispatchers.Instance.Editor.SendCommand(this, cmd);
            }
            catch
            {

            }
		}
        /// <summary>
        /// Acts only on placeholder insert commands whose prototype is a sender photo. The dialog
        /// is shown only when it reports itself enabled. Its result is ignored, and cmd is not
        /// reassigned.
        /// </summary>
        private void ShowADPhotosAdvert(ref ICmd cmd) 
        {
            if(!(cmd is CCmdInsertPlaceholder)) 
                return;

            CCmdInsertPlaceholder insCmd = cmd as CCmdInsertPlaceholder;
            if(!(insCmd.PlaceholderDescPrototype is PlaceholderSenderPhoto)) 
                return;
            using(CDlgADPhotosAdvert dlg = new CDlgADPhotosAdvert(m_startupConfig.Urls))
            {
                if(!dlg.IsShowAdvertEnabled()) 
                    return;
                dlg.ShowDialog();
            }
        
        }

        /// <summary>
        /// Returns true for any command that is not a QR code placeholder insert, so those are sent
        /// unchanged. For a QR code placeholder it shows the QR dialog and copies the markup,
        /// template, version, scale and size from the dialog's Data into the placeholder prototype
        /// before the caller sends it.
        /// </summary>
        private bool ShowQRCodeEditor(ICmd cmd)
        {
            if (!(cmd is CCmdInsertPlaceholder))
                return true;

            CCmdInsertPlaceholder insCmd = cmd as CCmdInsertPlaceholder;
            if (!(insCmd.PlaceholderDescPrototype is PlaceholderQRCode))
                return true;

            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(this.m_startupConfig.Urls))
            {
                dlg.ShowDialog();

                // Only an explicit Cancel result aborts. Any other result falls through and copies
                // the dialog's data.
                if (DialogResult.Cancel == dlg.DialogResult) return false;

                (insCmd.PlaceholderDescPrototype as PlaceholderQRCode).QRCodeMarkup = dlg.Data.QRCodeMarkup;
                (insCmd.PlaceholderDescPrototype as PlaceholderQRCode).TemplateContent = dlg.Data.QRCodeTemplate;
                (insCmd.PlaceholderDescPrototype as PlaceholderQRCode).Version = dlg.Data.Version;
                (insCmd.PlaceholderDescPrototype as PlaceholderQRCode).Scale = dlg.Data.Scale;
                (insCmd.PlaceholderDescPrototype as PlaceholderQRCode).PhisicalSize = dlg.Data.Size;
            }
            return true;
        }

        /// <summary>
        /// Builds a table from the grid picker with no border and fixed cell metrics. The width is
        /// 150 per column, and the height is 25 per row plus 3 between rows. For example, 3 columns
        /// by 2 rows gives width "450" and height 25*2 + 1*3 = "53". A single row gives height
        /// "25".
        /// </summary>
        private void OnButtonInsertTable_Click(object sender, EventArgs e)
        {
            try
            {
                int columns = this.m_wndButtonInsertTable.SelectedColumnsCount;
                int rows = this.m_wndButtonInsertTable.SelectedRowsCount;
                ITableDesc descriptor = new TableDesc(columns, rows);
                descriptor.BorderSize = "0";
                // Both sizes are passed as decimal strings paired with false. Only the number
                // changes with the grid selection.
                descriptor.Width = new KeyValuePair<string, bool>(string.Format("{0}", columns * 150), false);
                int tableHeight = 25 * rows + (rows - 1) * 3;
                descriptor.Height = new KeyValuePair<string, bool>(string.Format("{0}", tableHeight), false);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertTable(descriptor));
            }
            catch { }
        }


        #region Paragraph part
        /// <summary>
        /// Builds the Paragraph panel with two groups. The alignment group holds four checkable
        /// buttons kept mutually exclusive. The list group holds the bullets and numbering pair
        /// plus two plain indent buttons.
        /// </summary>
        protected virtual void CreateParagraphPanel()
        {
            this.m_wndPanelParagraph = new RibbonPanel();
            this.m_wndPanelParagraph.Text = "Paragraph";
            this.m_wndPanelParagraph.ButtonMoreVisible = false;
            base.Panels.Add(this.m_wndPanelParagraph);

            RibbonItemGroup align = new RibbonItemGroup();
            this.m_wndPanelParagraph.Items.Add(align);
            #region Align left
            this.m_wndButtonAlignLeft = new RibbonButton();
            align.Items.Add(this.m_wndButtonAlignLeft);
            this.m_wndButtonAlignLeft.ToolTipTitle = "Align Text Left";
            this.m_wndButtonAlignLeft.ToolTip = "Align text to the left.";
            this.m_wndButtonAlignLeft.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                // Each alignment handler first unchecks the other three buttons and then sends the
                // matching Justify command. The clicked button's own state is left to
                // CheckOnClick. The next design-view state command overwrites all four from the
                // document.
                UpdateAlignButtonsState(this.m_wndButtonAlignCenter, this.m_wndButtonAlignJustify, this.m_wndButtonAlignRight);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyLeft"));
            });
            this.m_wndButtonAlignLeft.SmallImage = Resources.AlignTextLeft_16x16;
            this.m_wndButtonAlignLeft.CheckOnClick = true;
            #endregion

            #region Align center
            this.m_wndButtonAlignCenter = new RibbonButton();
            align.Items.Add(this.m_wndButtonAlignCenter);
            this.m_wndButtonAlignCenter.ToolTipTitle = "Center";
            this.m_wndButtonAlignCenter.ToolTip = "Center text.";
            this.m_wndButtonAlignCenter.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                UpdateAlignButtonsState(this.m_wndButtonAlignLeft, this.m_wndButtonAlignJustify, this.m_wndButtonAlignRight);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyCenter"));
            });
            this.m_wndButtonAlignCenter.SmallImage = Resources.AlignTextCenter_16x16;
            this.m_wndButtonAlignCenter.CheckOnClick = true;
            #endregion


            #region Align right
            this.m_wndButtonAlignRight = new RibbonButton();
            align.Items.Add(this.m_wndButtonAlignRight);
            this.m_wndButtonAlignRight.ToolTipTitle = "Align Text Right";
            this.m_wndButtonAlignRight.ToolTip = "Align text to the right.";
            this.m_wndButtonAlignRight.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                UpdateAlignButtonsState(this.m_wndButtonAlignCenter, this.m_wndButtonAlignJustify, this.m_wndButtonAlignLeft);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyRight"));
            });
            this.m_wndButtonAlignRight.SmallImage = Resources.AlignTextRight_16x16;
            this.m_wndButtonAlignRight.CheckOnClick = true;
            #endregion

            #region Align justify
            this.m_wndButtonAlignJustify = new RibbonButton();
            align.Items.Add(this.m_wndButtonAlignJustify);
            this.m_wndButtonAlignJustify.ToolTipTitle = "Justify";
            this.m_wndButtonAlignJustify.ToolTip = "Align text to both the left and right marigns, adding extra space between words as necessarry.";
            this.m_wndButtonAlignJustify.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                UpdateAlignButtonsState(this.m_wndButtonAlignCenter, this.m_wndButtonAlignLeft, this.m_wndButtonAlignRight);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyFull"));
            });
            this.m_wndButtonAlignJustify.SmallImage = Resources.AlignTextJustify_16x16;
            this.m_wndButtonAlignJustify.CheckOnClick = true;
            #endregion

            RibbonItemGroup list = new RibbonItemGroup();
            this.m_wndPanelParagraph.Items.Add(list);

            #region Bullets
            this.m_wndButtonBullets = new RibbonButton();
            list.Items.Add(this.m_wndButtonBullets);
            this.m_wndButtonBullets.ToolTipTitle = "Bullets";
            this.m_wndButtonBullets.ToolTip = "Start a bulleted list.";
            this.m_wndButtonBullets.Click += new EventHandler(delegate(Object s, EventArgs e) 
            {
                // Bullets and numbering clear only each other. The indent buttons are not
                // checkable, so they are never part of this exclusion.
                UpdateNumberingButtonsState(this.m_wndButtonNumbering);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertUnorderedList"));
            });
            this.m_wndButtonBullets.SmallImage = Resources.Bullets_16x16;
            this.m_wndButtonBullets.CheckOnClick = true;
            #endregion

            #region Numbering
            this.m_wndButtonNumbering = new RibbonButton();
            list.Items.Add(this.m_wndButtonNumbering);
            this.m_wndButtonNumbering.ToolTipTitle = "Numbering";
            this.m_wndButtonNumbering.ToolTip = "Start a numbered list.";
            this.m_wndButtonNumbering.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                UpdateNumberingButtonsState(this.m_wndButtonBullets);
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertOrderedList"));
            });

            this.m_wndButtonNumbering.SmallImage = Resources.Number_16x16;
            this.m_wndButtonNumbering.CheckOnClick = true;
            #endregion

            #region Decrease indent
            // Without CheckOnClick, the indent buttons act as plain push buttons that send Outdent
            // or Indent on every click.
            this.m_wndButtonDecreaseIndent = new RibbonButton();
            list.Items.Add(this.m_wndButtonDecreaseIndent);
            this.m_wndButtonDecreaseIndent.ToolTipTitle = "Decrease Indent";
            this.m_wndButtonDecreaseIndent.ToolTip = "Decreases the indent level of the paragraph.";
            this.m_wndButtonDecreaseIndent.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Outdent"));
            });
            this.m_wndButtonDecreaseIndent.SmallImage = Resources.Decresase_16x16;
            #endregion


            #region Increase indent
            this.m_wndButtonIncreaseIndent = new RibbonButton();
            list.Items.Add(this.m_wndButtonIncreaseIndent);
            this.m_wndButtonIncreaseIndent.ToolTipTitle = "Increase Indent";
            this.m_wndButtonIncreaseIndent.ToolTip = "Increases the indent level of the paragraph.";
            this.m_wndButtonIncreaseIndent.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Indent"));
            });
            this.m_wndButtonIncreaseIndent.SmallImage = Resources.Incresase_16x16;
            #endregion
        }

        /// <summary>
        /// Control the aligning group
        /// </summary>
        private void UpdateAlignButtonsState(RibbonButton btn1, RibbonButton btn2, RibbonButton btn3) 
        {
            // Called before the paragraph buttons exist, a null argument throws here. The catch
            // swallows it, and any buttons after the null one in the argument list are left
            // unchanged.
            try
            {
                btn1.Checked = false;
                btn2.Checked = false;
                btn3.Checked = false;
            }
            catch { }
        }

        /// <summary>
        /// Control numbering group
        /// </summary>
        private void UpdateNumberingButtonsState(RibbonButton btn) 
        {
            // Clears only the partner button of the list pair. A null button is swallowed by the
            // catch.
            try
            {
                btn.Checked = false;
            }
            catch { }
        }
        #endregion

        #region Font part
        /// <summary>
        /// Builds the Font panel, whose items flow to the right. It holds a borderless group with
        /// the family and size combos, then the style toggles, then the two color pickers, then
        /// Clear Formatting.
        /// </summary>
        protected virtual void CreateFontPanel()
        {
            this.m_wndPanelFont = new RibbonPanel();
            base.Panels.Add(this.m_wndPanelFont);
            this.m_wndPanelFont.Text = "Font";
            this.m_wndPanelFont.ButtonMoreVisible = false;
            this.m_wndPanelFont.FlowsTo = RibbonPanelFlowDirection.Right;

            var fontFamilyGroup = new RibbonItemGroup { DrawBorder = false };
            this.m_wndPanelFont.Items.Add(fontFamilyGroup
                );

            #region Font Family
            // The family combo is read-only and does not allow text edits, so its text changes
            // only through the drop-down or through the design-view state handler.
            this.m_wndComboFontFamily = new RibbonComboBox.RibbonComboBoxFontFamilyChooser();
            fontFamilyGroup.Items.Add(this.m_wndComboFontFamily);
            this.m_wndComboFontFamily.ToolTipTitle = "Font";
            this.m_wndComboFontFamily.ToolTip = "Change the font face.";

            this.m_wndComboFontFamily.AllowTextEdit = false;
            this.m_wndComboFontFamily.DigitMode = false;
            this.m_wndComboFontFamily.DropDownDrawIconBar = false;
            this.m_wndComboFontFamily.DropDownResizable = true;
            this.m_wndComboFontFamily.DropDownSize = new Size(200, 300);
            this.m_wndComboFontFamily.ItemsHeight = 25;
            this.m_wndComboFontFamily.MaxSizeMode = RibbonElementSizeMode.Compact;
            this.m_wndComboFontFamily.ReadOnly = true;
            this.m_wndComboFontFamily.TextBoxWidth = 140;
            // The design-view state handler detaches this handler while it writes the document's
            // font, so echoing the current font does not send a FontName command back.
            this.m_wndComboFontFamily.TextBoxTextChanged += new EventHandler(OnFontFamily_TextChanged);
            this.m_wndComboFontFamily.Image = Resources.ttfont_16x16;
            this.m_wndComboFontFamily.InitializeComponent();
            #endregion

            #region Font Size
            this.m_wndComboFontSize = new RibbonComboBox.RibbonComboBoxFontSizeChooser();
            fontFamilyGroup.Items.Add(this.m_wndComboFontSize);
            this.m_wndComboFontSize.ToolTipTitle = "Font Size";
            this.m_wndComboFontSize.ToolTip = "Change the font size.";
            // In digit mode the size combo is meant for numbers. Its text is still parsed with
            // int.Parse in OnFontSize_TextChanged, which throws for a non-integer.
            this.m_wndComboFontSize.DigitMode = true;
            this.m_wndComboFontSize.DropDownDrawIconBar = false;
            this.m_wndComboFontSize.DropDownSize = new Size(70, 200);
            this.m_wndComboFontSize.ItemsHeight = 20;
            this.m_wndComboFontSize.MaxSizeMode = RibbonElementSizeMode.Compact;
            this.m_wndComboFontSize.TextBoxWidth = 50;
            this.m_wndComboFontSize.TextBoxTextChanged += new EventHandler(OnFontSize_TextChanged);
            this.m_wndComboFontSize.InitializeComponent();

            #endregion

            RibbonItemGroup fontTraits = new RibbonItemGroup();
            this.m_wndPanelFont.Items.Add(fontTraits);
            #region F font bold, italic, underline
            this.m_wndButtonBold = new RibbonButton();
            fontTraits.Items.Add(this.m_wndButtonBold);
            this.m_wndButtonBold.ToolTipTitle = "Bold";
            this.m_wndButtonBold.ToolTip = "Make the selected text bold.";
            this.m_wndButtonBold.CheckOnClick = true;
            this.m_wndButtonBold.Checked = false;
            this.m_wndButtonBold.Click += new EventHandler(delegate(Object sender, EventArgs e) 
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Bold"));
            });

            this.m_wndButtonBold.SmallImage = Resources.Bold_16x16;

            this.m_wndButtonItalic = new RibbonButton();
            fontTraits.Items.Add(this.m_wndButtonItalic);
            this.m_wndButtonItalic.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Italic"));
            });
            this.m_wndButtonItalic.CheckOnClick = true;
            this.m_wndButtonItalic.ToolTipTitle = "Italic";
            this.m_wndButtonItalic.ToolTip = "Italicize the selected text.";
            this.m_wndButtonItalic.SmallImage = Resources.Inclined_16x16;

            this.m_wndButtonUnderline = new RibbonButton();
            fontTraits.Items.Add(this.m_wndButtonUnderline);
            this.m_wndButtonUnderline.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Underline"));
            });
            this.m_wndButtonUnderline.CheckOnClick = true;
            this.m_wndButtonUnderline.ToolTipTitle = "Underline";
            this.m_wndButtonUnderline.ToolTip = "Underline the selected text.";
            this.m_wndButtonUnderline.SmallImage = Resources.Underline_16x16;

            this.m_wndButtonStrike = new RibbonButton();
            fontTraits.Items.Add(this.m_wndButtonStrike);
            this.m_wndButtonStrike.Click += new EventHandler(delegate(Object s, EventArgs e)
            {
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Strikethrough"));
            });
            this.m_wndButtonStrike.CheckOnClick = true;
            this.m_wndButtonStrike.ToolTipTitle = "Strikethrough";
            this.m_wndButtonStrike.ToolTip = "Draw a line through the middle of selected text.";
            this.m_wndButtonStrike.SmallImage = Resources.Stricken_16x16;
            #endregion

            #region Font color & back color
            RibbonItemGroup fontColor = new RibbonItemGroup();
            this.m_wndPanelFont.Items.Add(fontColor);
            // Both pickers start with Color.Empty and use "Automatic" as the no-color text. The
            // state handler later sets SelectedColor from the document, and the click handlers
            // send whatever is selected.
            this.m_wndDropDownBackColor = new RibbonButtonColorPicker();
            fontColor.Items.Add(this.m_wndDropDownBackColor);
            this.m_wndDropDownBackColor.MaxSizeMode = RibbonElementSizeMode.Compact;
            this.m_wndDropDownBackColor.Style = RibbonButtonStyle.DropDown;
            this.m_wndDropDownBackColor.MoreColorsIcon = null;
            this.m_wndDropDownBackColor.NoColorIcon = null;
            this.m_wndDropDownBackColor.SelectedColor = Color.Empty;
            this.m_wndDropDownBackColor.NoColorText = "Automatic";
            this.m_wndDropDownBackColor.Click += new EventHandler(OnDropDownBackgroundColor_Click);
            this.m_wndDropDownBackColor.ToolTipTitle = "Text Highlight Color";
            this.m_wndDropDownBackColor.ToolTip = "Make text look like it was marked with a highlighter pen.";
            this.m_wndDropDownBackColor.Image = Resources.BackgroundFontColor_16x16;
            this.m_wndDropDownBackColor.SmallImage = Resources.BackgroundFontColor_16x16;
            this.m_wndDropDownBackColor.InitializeComponent();

            this.m_wndDropDownForeColor = new RibbonButtonColorPicker();
            fontColor.Items.Add(this.m_wndDropDownForeColor);
            this.m_wndDropDownForeColor.MaxSizeMode = RibbonElementSizeMode.Compact;
            this.m_wndDropDownForeColor.Style = RibbonButtonStyle.DropDown;
            this.m_wndDropDownForeColor.MoreColorsIcon = null;
            this.m_wndDropDownForeColor.NoColorIcon = null;
            this.m_wndDropDownForeColor.SelectedColor = Color.Empty;
            this.m_wndDropDownForeColor.NoColorText = "Automatic";
            this.m_wndDropDownForeColor.Click += new EventHandler(OnDropDownForeColor_Click);
            this.m_wndDropDownForeColor.ToolTipTitle = "Font Color";
            this.m_wndDropDownForeColor.ToolTip = "Change text color.";
            this.m_wndDropDownForeColor.Image = Resources.FontColor_16x16;
            this.m_wndDropDownForeColor.SmallImage = Resources.FontColor_16x16;
            this.m_wndDropDownForeColor.InitializeComponent();
            #endregion

            #region Clear formatting
            RibbonItemGroup formatting = new RibbonItemGroup();
            this.m_wndPanelFont.Items.Add(formatting);
            // Not stored in a field, so no state handler ever changes its enabled or checked
            // state. It sends RemoveFormat on every click.
            RibbonButton clearFormats = new RibbonButton();
            formatting.Items.Add(clearFormats);
            clearFormats.Click += new EventHandler(delegate(Object s, EventArgs e)
              {
                  CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("RemoveFormat"));
              });
            clearFormats.ToolTipTitle = "Clear formatting";
            clearFormats.ToolTip = "Clear all the formatting from the selection, leaving only the plain text.";
            clearFormats.SmallImage = Resources.ClearFormatting_16x16;
            #endregion
        }

        /// <summary>
        /// Converts the picker's selected color to an HTML color string and sends it as the
        /// ForeColor value. Named colors become names, such as Color.Red becoming "Red". Others
        /// become hex, so RGB 255,128,0 becomes "#FF8000".
        /// </summary>
        private void OnDropDownForeColor_Click(object sender, EventArgs e)
        {
            try
            {
                CCommandDispatchers.Instance.Editor.SendCommand(
                    this, new CCmdInsertStadardIECommandValue("ForeColor", ColorTranslator.ToHtml(this.m_wndDropDownForeColor.SelectedColor)));
            }
            catch { }
        }

        /// <summary>
        /// Does the same for the highlight picker, sending the BackColor value.
        /// </summary>
        private void OnDropDownBackgroundColor_Click(object sender, EventArgs e)
        {
            try
            {
                CCommandDispatchers.Instance.Editor.SendCommand(
                    this, new CCmdInsertStadardIECommandValue("BackColor", ColorTranslator.ToHtml(this.m_wndDropDownBackColor.SelectedColor)));
            }
            catch { }
        }

        /// <summary>
        /// Change font size
        /// </summary>
        private void OnFontSize_TextChanged(object sender, EventArgs e)
        {
            // Empty text sends nothing. Text "12" sends a font size command with 12. Text that
            // int.Parse cannot read, such as "10.5", throws into the catch, and no command is
            // sent.
            try
            {
                RibbonComboBox.RibbonComboBoxFontSizeChooser combobox = sender as RibbonComboBox.RibbonComboBoxFontSizeChooser;
                if (string.IsNullOrEmpty(combobox.TextBoxText)) return;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeFontSize(int.Parse(combobox.TextBoxText)));
            }
            catch { }
        }

        private void OnFontFamily_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Sends the combo's text as the FontName value with no empty check, unlike the
                // size handler. The cast yields null for any other sender, and the resulting
                // exception is swallowed.
                RibbonComboBox.RibbonComboBoxFontFamilyChooser combobox = sender as RibbonComboBox.RibbonComboBoxFontFamilyChooser;
                CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommandValue("FontName", combobox.TextBoxText));
            }
            catch { }
        }
        #endregion
        
        #region Signatures panel
        /// <summary>
        /// Builds the Signatures panel only when the configuration asks for it. The optional
        /// Preview toggle comes first with a separator. Then come four checkboxes in the order Top,
        /// Left, Right, Bottom, each starting checked.
        /// </summary>
        protected virtual void CreateSignaturesPanel()
        {
            if (m_startupConfig.SignaturesPanelVisible)
            {
                this.m_wndPanelSignatures = new RibbonPanel();
                this.m_wndPanelSignatures.Text = "Signatures";
                this.m_wndPanelSignatures.ButtonMoreVisible = false;
                base.Panels.Add(m_wndPanelSignatures);


                // The preview button is a check toggle, and every click sends a preview command.
                // Its checked state is also set from outside through CCmdStateCheckRibbonItem with
                // the PreviewButton item.
                if (this.m_startupConfig.ShowPreviewButton)
                {
                    this.m_wndPreviewButton = new RibbonButton();
                    this.m_wndPanelSignatures.Items.Add(this.m_wndPreviewButton);
                    this.m_wndPreviewButton.Text = "Preview";
                    this.m_wndPreviewButton.ToolTipTitle = "Templates Preview";
                    this.m_wndPreviewButton.ToolTip = "The preview shows the signatures/disclaimers after updating the dynamic ActiveDirectory fields.";
                    this.m_wndPreviewButton.CheckOnClick = true;
                    this.m_wndPreviewButton.Click += new EventHandler(
                        delegate(Object s, EventArgs e) 
                    {
                        CCommandDispatchers.Instance.Editor.SendCommand(
                            this, new CCmdSignaturesPreview(DisclaimerFormat.Preview));
                    });

                    this.m_wndPreviewButton.SmallImage = Resources.Preview_16x16;
                    this.m_wndPreviewButton.Image = Resources.Preview_32x32;

                    RibbonSeparator sep = new RibbonSeparator();
                    this.m_wndPanelSignatures.Items.Add(sep);
                }

                this.m_wndCheckBoxSignatureTop = new RibbonCheckBox();
                this.m_wndPanelSignatures.Items.Add(this.m_wndCheckBoxSignatureTop);
                
                this.m_wndCheckBoxSignatureTop.Text = "Top";
                this.m_wndCheckBoxSignatureTop.MaxMediumSize = new Size(0, 16);
                this.m_wndCheckBoxSignatureTop.Checked = true;
                this.m_wndCheckBoxSignatureTop.Click += new EventHandler(OnCheckBoxSignatureTop_Click);
                this.m_wndCheckBoxSignatureTop.ToolTipTitle = "Top disclaimer";
                this.m_wndCheckBoxSignatureTop.ToolTip = "Show or hide Top disclaimer";

                this.m_wndCheckBoxSignatureLeft = new RibbonCheckBox();
                this.m_wndPanelSignatures.Items.Add(this.m_wndCheckBoxSignatureLeft);
                
                this.m_wndCheckBoxSignatureLeft.Text = "Left";
                this.m_wndCheckBoxSignatureLeft.MaxMediumSize = new Size(0, 16);
                this.m_wndCheckBoxSignatureLeft.Checked = true;
                this.m_wndCheckBoxSignatureLeft.Click += new EventHandler(OnCheckBoxSignatureLeft_Click);
                this.m_wndCheckBoxSignatureLeft.ToolTipTitle = "Left disclaimer";
                this.m_wndCheckBoxSignatureLeft.ToolTip = "Show or hide Left disclaimer";

                this.m_wndCheckBoxSignatureRight = new RibbonCheckBox();
                this.m_wndPanelSignatures.Items.Add(this.m_wndCheckBoxSignatureRight);
                
                this.m_wndCheckBoxSignatureRight.Text = "Right";
                this.m_wndCheckBoxSignatureRight.MaxMediumSize = new Size(0, 16);
                this.m_wndCheckBoxSignatureRight.Checked = true;
                this.m_wndCheckBoxSignatureRight.Click += new EventHandler(OnCheckBoxSignatureRight_Click);
                this.m_wndCheckBoxSignatureRight.ToolTipTitle = "Right disclaimer";
                this.m_wndCheckBoxSignatureRight.ToolTip = "Show or hide Right disclaimer";

                this.m_wndCheckBoxSignatureBottom = new RibbonCheckBox();
                this.m_wndPanelSignatures.Items.Add(this.m_wndCheckBoxSignatureBottom);
                
                this.m_wndCheckBoxSignatureBottom.Text = "Bottom";
                this.m_wndCheckBoxSignatureBottom.MaxMediumSize = new Size(0, 16);
                this.m_wndCheckBoxSignatureBottom.Checked = true;
                this.m_wndCheckBoxSignatureBottom.Click += new EventHandler(OnCheckBoxSignatureBottom_Click);
                this.m_wndCheckBoxSignatureBottom.ToolTipTitle = "Bottom disclaimer";
                this.m_wndCheckBoxSignatureBottom.ToolTip = "Show or hide Bottom disclaimer";
            }
        }

        /// <summary>
        /// Each side's click sends that side and the checkbox's current Checked value. The rule
        /// that at least one side stays checked is not enforced here. It is kept by IsUncheckValid,
        /// which disables the last checked box.
        /// </summary>
        private void OnCheckBoxSignatureBottom_Click(object sender, EventArgs e)
        {
            bool eventControlValue = this.m_wndCheckBoxSignatureBottom.Checked;
            CCommandDispatchers.Instance.Editor.SendCommand(
                this, new CCmdSignaturePartView(SignaturePart.Bottom, eventControlValue));
        }

        private void OnCheckBoxSignatureRight_Click(object sender, EventArgs e)
        {
            bool eventControlValue = this.m_wndCheckBoxSignatureRight.Checked;
            CCommandDispatchers.Instance.Editor.SendCommand(
                this, new CCmdSignaturePartView(SignaturePart.Right, eventControlValue));
        }

        private void OnCheckBoxSignatureLeft_Click(object sender, EventArgs e)
        {
            bool eventControlValue = this.m_wndCheckBoxSignatureLeft.Checked;
            CCommandDispatchers.Instance.Editor.SendCommand(
                this, new CCmdSignaturePartView(SignaturePart.Left, eventControlValue));
        }

        private void OnCheckBoxSignatureTop_Click(object sender, EventArgs e)
        {
            bool eventControlValue = this.m_wndCheckBoxSignatureTop.Checked;
            CCommandDispatchers.Instance.Editor.SendCommand(
                this, new CCmdSignaturePartView(SignaturePart.Top, eventControlValue));
        }
        #endregion

        #region View panel
        /// <summary>
        /// Builds the View panel with the Designer and Source toggles. Designer starts checked,
        /// matching the design-view controls that are visible at creation.
        /// </summary>
        protected virtual void CreateViewPanel()
        {
            RibbonPanel panel = new RibbonPanel();
            base.Panels.Add(panel);

            panel.Text = "View";
            panel.ButtonMoreVisible = false;
            this.m_wndButtonDesignView = new RibbonButton();
            panel.Items.Add(this.m_wndButtonDesignView);
            this.m_wndButtonDesignView.Text = "Designer";
            this.m_wndButtonDesignView.CheckOnClick = true;
            this.m_wndButtonDesignView.Checked = true;
            this.m_wndButtonDesignView.Click += new EventHandler(OnButtonDesignerView_Click);
            this.m_wndButtonDesignView.ToolTipTitle = "HTML Designer";
            this.m_wndButtonDesignView.ToolTip = "Switch to HTML design view.";
            this.m_wndButtonDesignView.SmallImage = Resources.DesignMode_16x16;
            this.m_wndButtonDesignView.Image = Resources.DesignMode_32x32;
			
            this.m_wndButtonSourceView = new RibbonButton();
            panel.Items.Add(this.m_wndButtonSourceView);
            this.m_wndButtonSourceView.Text = "Source";
            this.m_wndButtonSourceView.CheckOnClick = true;
            this.m_wndButtonSourceView.Click += new EventHandler(OnButtonSourceView_Click);
            this.m_wndButtonSourceView.ToolTipTitle = "HTML Source";
            this.m_wndButtonSourceView.ToolTip = "Switch to HTML source code view.";
			this.m_wndButtonSourceView.SmallImage = Resources.SourceMode_16x16;
			this.m_wndButtonSourceView.Image = Resources.SourceMode_32x32;
        }

        /// <summary>
        /// Clicking the already-checked Source button toggles it off through CheckOnClick. That
        /// case re-checks it and returns, so the pair behaves like radio buttons. Otherwise it
        /// unchecks Designer, collapses the font, paragraph and design-only insert items, re-lays
        /// out the tab and tells the editor to show HTML source.
        /// </summary>
        private void OnButtonSourceView_Click(object sender, EventArgs e)
        {
            if (!this.m_wndButtonSourceView.Checked)
            {
                this.m_wndButtonSourceView.Checked = true;
                return;
            }

            this.m_wndButtonDesignView.Checked = false;
            this.m_wndPanelFont.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndPanelParagraph.Visibility = RibbonElementVisibility.Collapsed;
            // The picture button exists only when pictures are enabled. The dynamic field and
            // Remove Text Tag buttons are deliberately left visible in source view.
            if (this.m_wndButtonInsertPicture != null)
            {
                this.m_wndButtonInsertPicture.Visibility = RibbonElementVisibility.Collapsed;
            }
            this.m_wndButtonInsertTable.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndButtonInsertHorizline.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndButtonInsertHyperlink.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndButtonInsertSpecial.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndSeparatorInsert1.Visibility = RibbonElementVisibility.Collapsed;
            this.m_wndSeparatorInsert2.Visibility = RibbonElementVisibility.Collapsed;

            // After visibility changes, the panel regions are recomputed and the owning ribbon is
            // invalidated, so the collapsed items are removed from the drawn layout.
            base.UpdatePanelsRegions();
            base.Owner.Invalidate();

            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlSource());
        }

        /// <summary>
        /// Mirrors the source handler. Re-clicking the checked button keeps it checked. Otherwise
        /// it unchecks Source, makes visible everything the source handler collapsed, re-lays out
        /// the tab and tells the editor to switch to the HTML designer.
        /// </summary>
        private void OnButtonDesignerView_Click(object sender, EventArgs e)
        {
            if (!this.m_wndButtonDesignView.Checked)
            {
                this.m_wndButtonDesignView.Checked = true;
                return;
            }

            this.m_wndButtonSourceView.Checked = false;
            this.m_wndPanelFont.Visibility = RibbonElementVisibility.Visible;
            this.m_wndPanelParagraph.Visibility = RibbonElementVisibility.Visible;
            if (this.m_wndButtonInsertPicture != null)
            {
                this.m_wndButtonInsertPicture.Visibility = RibbonElementVisibility.Visible;
            }
            this.m_wndButtonInsertTable.Visibility = RibbonElementVisibility.Visible;
            this.m_wndButtonInsertHorizline.Visibility = RibbonElementVisibility.Visible;
            this.m_wndButtonInsertHyperlink.Visibility = RibbonElementVisibility.Visible;
            this.m_wndButtonInsertSpecial.Visibility = RibbonElementVisibility.Visible;
            this.m_wndSeparatorInsert1.Visibility = RibbonElementVisibility.Visible;
            this.m_wndSeparatorInsert2.Visibility = RibbonElementVisibility.Visible;

            base.UpdatePanelsRegions();
            base.Owner.Invalidate();

            CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlDesign()); 
        }

        #endregion

        #region Actions panel
        /// <summary>
        /// Builds the Actions panel, which always has Save &amp; Close. It adds a Convert drop-down
        /// only when RTF or plain text is enabled, with one item per enabled format. Unlike the
        /// other panels, this one is added to base.Panels after its items are filled.
        /// </summary>
        protected virtual void CreateActionsPanel()
        {
            RibbonPanel panel = new RibbonPanel();
            panel.ButtonMoreVisible = false;
            
            #region Save and Exit
            panel.Tag = null;
			panel.Text = "Actions";
            panel.Visibility = RibbonElementVisibility.Visible;

            RibbonButton wndButtonSaveAndExit = new RibbonButton();
            panel.Items.Add(wndButtonSaveAndExit);
            wndButtonSaveAndExit.Text = "Save & Close";
            wndButtonSaveAndExit.Click += new EventHandler(
                delegate (Object o, EventArgs e) 
			        { CCommandDispatchers.Instance.Editor.SendCommand(
			            this, new CCmdSaveAndClose()); });
			wndButtonSaveAndExit.SmallImage = Resources.Save_16x16;
			wndButtonSaveAndExit.Image = Resources.Save_32x32;
			wndButtonSaveAndExit.ToolTipTitle = "Save And Exit";
            wndButtonSaveAndExit.ToolTip = "Save disclaimers and exit editor.";
            #endregion

            #region Convert format
            if (this.m_startupConfig.RTFEnabled || this.m_startupConfig.PlainTextEnabled)
            {
                this.m_wndButtonConvert = new RibbonButton();
                panel.Items.Add(this.m_wndButtonConvert);
                this.m_wndButtonConvert.DropDownArrowDirection = RibbonArrowDirection.Down;
                this.m_wndButtonConvert.Style = RibbonButtonStyle.DropDown;
                this.m_wndButtonConvert.Text = "Convert";
                this.m_wndButtonConvert.Image = Resources.Convert_32x32;
                this.m_wndButtonConvert.SmallImage = Resources.Convert_16x16;
                this.m_wndButtonConvert.ToolTipTitle = "Convert";
                this.m_wndButtonConvert.ToolTip = "Convert disclaimer to other format.";

                if (this.m_startupConfig.RTFEnabled)
                {
                    RibbonButton convertToRtf = new RibbonButton();
                    this.m_wndButtonConvert.DropDownItems.Add(convertToRtf);
                    convertToRtf.Text = "Convert to RTF";
                    convertToRtf.Click += new EventHandler(
                        delegate (Object o, EventArgs e) 
				        { 
				            // Two commands are sent in this order: the conversion first, then a
				            // switch to the RTF tab identified by its caption constant. The
				            // plain-text item follows the same order.
				            CCommandDispatchers.Instance.Editor.SendCommand(
				                this, new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.RTF));
				            CCommandDispatchers.Instance.Editor.SendCommand(
				                this, new CCmdSwitchToTab(CEditorConfig.IDS_RTF_TAB_CAPTION));
				        });

                }
                if (this.m_startupConfig.PlainTextEnabled)
                {
                    RibbonButton convertToPlaintext = new RibbonButton();
                    this.m_wndButtonConvert.DropDownItems.Add(convertToPlaintext);
                    convertToPlaintext.Text = "Convert to Plain Text";
                    convertToPlaintext.Click += new EventHandler(
                        delegate(Object o, EventArgs e)
                    {
                        CCommandDispatchers.Instance.Editor.SendCommand(
                            this, new CCmdConvertSignatureTo(CCmdConvertSignatureTo.ConversionType.PlainText));
                        CCommandDispatchers.Instance.Editor.SendCommand(
                            this, new CCmdSwitchToTab(CEditorConfig.IDS_PLAIN_TEXT_TAB_CAPTION));
                    });
                }
            }
            #endregion

            base.Panels.Add(panel);
        }
        #endregion

        /// <summary>
        /// Entry point for every command the editor dispatcher raises. Controls are built first, so
        /// the state overloads can write to them even if the tab has never been shown. The first
        /// received command of any type therefore triggers creation. The command is then routed by
        /// its runtime type to one of the three registered overloads.
        /// </summary>
        public void ProcessCommand(Object sender, ICmd state) 
        {
            CreateControlsLazyBinding();
            m_multimethods.Invoke(state);
        }

        /// <summary>
        /// In source view the editor reports only whether Remove Text Tag and dynamic field
        /// insertion are allowed. Every other control keeps its last state.
        /// </summary>
        private void ProcessCommand(CCmdStateHtmlSourceView s)
        {
            this.m_wndButtonInsertTag.Enabled = s.EnableInsertRemoveTextTag;
            this.m_wndButtonInsertDynamic.Enabled = s.EnableInsertDynamicFields;
        }
        
        /// <summary>
        /// Copies the formatting at the design-view caret into the controls: the style toggles,
        /// font family and size, the two colors, alignment, list type and the enabled flag of every
        /// insert button.
        /// </summary>
        private void ProcessCommand(CCmdStateHtmlDesignView s)
        {
            this.m_wndButtonBold.Checked = s.Bold;
            this.m_wndButtonItalic.Checked = s.Italic;
            this.m_wndButtonStrike.Checked = s.Strikethrough;
            this.m_wndButtonUnderline.Checked = s.Underline;

            // The text-changed handler is detached around each write. Without that, setting the
            // text would fire it and send a FontName or font size command back to the editor for
            // the value it just reported.
            m_wndComboFontFamily.TextBoxTextChanged -= new EventHandler(OnFontFamily_TextChanged);
            this.m_wndComboFontFamily.TextBoxText = s.FontFamily;
            m_wndComboFontFamily.TextBoxTextChanged += new EventHandler(OnFontFamily_TextChanged);

            m_wndComboFontSize.TextBoxTextChanged -= new EventHandler(OnFontSize_TextChanged);
            this.m_wndComboFontSize.TextBoxText = s.FontSize.ToString();
            m_wndComboFontSize.TextBoxTextChanged += new EventHandler(OnFontSize_TextChanged);

            Color selBackColor = Color.Empty;
            // A value of -1 means no color, which leaves the picker at Color.Empty ("Automatic").
            // Other values are OLE colors with red in the low byte, so 255 becomes red and
            // 0xFF0000 becomes blue.
            if (s.BackColor != -1)
                selBackColor = ColorTranslator.FromOle(s.BackColor);
            this.m_wndDropDownBackColor.SelectedColor = selBackColor;
            Color selForeColor = Color.Empty;
            if (s.ForeColor != -1)
                selForeColor = ColorTranslator.FromOle(s.ForeColor);
            this.m_wndDropDownForeColor.SelectedColor = selForeColor;

            this.m_wndButtonAlignLeft.Checked = s.JustifyLeft;
            this.m_wndButtonAlignRight.Checked = s.JustifyRight;
            this.m_wndButtonAlignJustify.Checked = s.JustifyFull;
            this.m_wndButtonAlignCenter.Checked = s.JustifyCenter;

            this.m_wndButtonNumbering.Checked = s.InsertOrderedList;
            this.m_wndButtonBullets.Checked = s.InsertUnorderedList;

            this.m_wndButtonInsertDynamic.Enabled = s.EnableInsertDynamicFields;
            this.m_wndButtonInsertHorizline.Enabled = s.EnableInsertHorizontalLine;
            this.m_wndButtonInsertHyperlink.Enabled = s.EnableInsertHyperlink;
            // The picture button may not exist, so it is the only insert button guarded against
            // null.
            if (this.m_wndButtonInsertPicture != null)
            {
                this.m_wndButtonInsertPicture.Enabled = s.EnableInsertPicture;
            }
            this.m_wndButtonInsertSpecial.Enabled = s.EnableInsertSpecialCharacter;
            this.m_wndButtonInsertTable.Enabled = s.EnableInsertTable;
            this.m_wndButtonInsertTag.Enabled = s.EnableInsertRemoveTextTag; 
        }

        /// <summary>
        /// Sets the check state that the editor reports for one ribbon item. Disclaimer items go
        /// through ChangeCheckState, which can refuse an uncheck, and then UpdateControlsState
        /// refreshes which checkboxes may be clicked. The view buttons and the preview toggle are
        /// set directly.
        /// </summary>
        private void ProcessCommand(CCmdStateCheckRibbonItem state)
        {
            switch (state.Item)
            {
                case EditorRibbonItems.PreviewButton:
                    this.m_wndPreviewButton.Checked = state.Check;
                    break;
				
                case EditorRibbonItems.DisclaimerTop:
                    this.ChangeCheckState(this.m_wndCheckBoxSignatureTop, state.Check);
                    this.UpdateControlsState();
                    break;

                case EditorRibbonItems.DisclaimerLeft:
                    this.ChangeCheckState(this.m_wndCheckBoxSignatureLeft, state.Check);
                    this.UpdateControlsState();
                    break;
				
                case EditorRibbonItems.DisclaimerRight:
                    this.ChangeCheckState(this.m_wndCheckBoxSignatureRight, state.Check);
                    this.UpdateControlsState();
                    break;
				
                case EditorRibbonItems.DisclaimerBottom:
                    this.ChangeCheckState(this.m_wndCheckBoxSignatureBottom, state.Check);
                    this.UpdateControlsState();
                    break;
				
                case EditorRibbonItems.HtmlDesigner:
                    this.m_wndButtonDesignView.Checked = state.Check;
                    break;
				
                case EditorRibbonItems.HtmlSource:
                    this.m_wndButtonSourceView.Checked = state.Check;
                    break;
            }
        }

        /// <summary>
        /// A check request is always applied. An uncheck request is applied only when
        /// IsUncheckValid finds at least two sides checked. For example, with Top and Left checked,
        /// unchecking Top is allowed, and the refresh then disables Left. A later request to
        /// uncheck Left is refused. A null checkbox, which happens when the panel was never built,
        /// is ignored.
        /// </summary>
        private void ChangeCheckState(RibbonCheckBox checkBox, bool check)
        {
            if (checkBox != null)
            {
                if (checkBox != null)
                {
                    if (check)
                    {
                        checkBox.Checked = check;
                        return;
                    }
                    if (!this.IsUncheckValid())
                    {
                        return;
                    }
                    checkBox.Checked = check;
                }
            }
        }

        /// <summary>
        /// Counts the checked sides and returns true only when at least two are checked, meaning
        /// one more can be unchecked. It also refreshes Enabled: all four boxes are re-enabled, and
        /// when one or none is checked, any checked box is disabled so the user cannot clear the
        /// last side. It returns false without touching anything when the signatures panel does not
        /// exist.
        /// </summary>
        private bool IsUncheckValid()
        {
            if (m_startupConfig.SignaturesPanelVisible)
            {
                int checksCount = 0;
                if (this.m_wndCheckBoxSignatureBottom.Checked)
                {
                    checksCount++;
                }
                if (this.m_wndCheckBoxSignatureTop.Checked)
                {
                    checksCount++;
                }
                if (this.m_wndCheckBoxSignatureRight.Checked)
                {
                    checksCount++;
                }
                if (this.m_wndCheckBoxSignatureLeft.Checked)
                {
                    checksCount++;
                }

                // Re-enabling first lets a box that was disabled as the sole checked side become
                // clickable again once another side is checked.
                this.m_wndCheckBoxSignatureBottom.Enabled = true;
                this.m_wndCheckBoxSignatureTop.Enabled = true;
                this.m_wndCheckBoxSignatureRight.Enabled = true;
                this.m_wndCheckBoxSignatureLeft.Enabled = true;

                // With a count of zero, no box is checked, so none is disabled.
                if (checksCount <= 1)
                {
                    if (this.m_wndCheckBoxSignatureTop.Checked)
                    {
                        this.m_wndCheckBoxSignatureTop.Enabled = false;
                    }
                    if (this.m_wndCheckBoxSignatureBottom.Checked)
                    {
                        this.m_wndCheckBoxSignatureBottom.Enabled = false;
                    }
                    if (this.m_wndCheckBoxSignatureLeft.Checked)
                    {
                        this.m_wndCheckBoxSignatureLeft.Enabled = false;
                    }
                    if (this.m_wndCheckBoxSignatureRight.Checked)
                    {
                        this.m_wndCheckBoxSignatureRight.Enabled = false;
                    }
                    return false;
                }
                return true;
            } 
            return false;
        }

        /// <summary>
        /// Called only for the side effect on the checkboxes' Enabled state. The returned bool is
        /// discarded.
        /// </summary>
        private void UpdateControlsState()
        {
            this.IsUncheckValid();  
        }

    }
}
