/*
 * Builds the HTML tab of an editor ribbon with Actions, View, Font, Paragraph and Insert panels,
 * and keeps the controls in sync with the editor in both directions. The controls are not built in
 * the constructor; they are built once, the first time the tab's active state changes or a state
 * update arrives. User actions flow outward: each click or text change becomes a command object
 * sent through the shared editor command dispatcher, and dialog-driven inserts send nothing unless
 * the dialog is confirmed. Editor state flows inward through OnUpdateCommandState, which passes
 * each state object to the UpdateCommandState overload registered for its type, setting checked,
 * enabled and selected values. Most handlers swallow exceptions, so a failing command or dialog
 * leaves the ribbon as it was.
 */
using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.Common.Descriptiors;
using C2HtmlEditor.HTML.Commands;
using C2HtmlEditor.HTML.Descriptiors;
using C2HtmlEditor.HTML.Properties;
using C2HtmlEditor.UI;
using C2HtmlEditor.UI.ImageLibrary;
using C2HtmlEditor.UI.QRCode;
using FluentUI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace C2HtmlEditor.HTML
{
	/// <summary>
	/// Ribbon tab whose control fields stay null until CreateControlsLazyBinding runs. Any code
	/// that touches them must go through that method first, as OnActiveChanged and
	/// OnUpdateCommandState do.
	/// </summary>
	public class CRibbonAutoresponderHtmlTab : RibbonTab
	{
		/// <summary>
		/// Holds the three UpdateCommandState overloads registered in the constructor, each keyed
		/// by the state type it accepts. OnUpdateCommandState hands every incoming state object to
		/// this container.
		/// </summary>
		private C2Common.Multimethods.CMethodsContainer<C2Common.ICmd> m_multimethods = new C2Common.Multimethods.CMethodsContainer<C2Common.ICmd>();

		/// <summary>
		/// Guards against building the panels twice. It is set only after CreateControls returns,
		/// so if building throws, the flag stays false.
		/// </summary>
		private bool m_loaded;

		/// <summary>
		/// Supplies the URL lists passed to the insert dialogs, the placeholder prototypes behind
		/// the Dynamic Field menu, and the product name for the image library dialog.
		/// </summary>
		private IEditorStartupConfig m_startupConfig;

		/// <summary>
		/// The two view buttons act as a pair: each click handler unchecks the other one, and
		/// CCmdStateCheckRibbonItem updates can set either one directly.
		/// </summary>
		private RibbonButton m_wndButtonSourceView;
		private RibbonButton m_wndButtonDesignView;

		/// <summary>
		/// Kept as a field so source view can collapse the whole panel and design view can restore
		/// it.
		/// </summary>
		private RibbonPanel m_wndPanelFont;
		private RibbonComboBox.RibbonComboBoxFontFamilyChooser m_wndComboFontFamily;
		private RibbonComboBox.RibbonComboBoxFontSizeChooser m_wndComboFontSize;
		private RibbonButton m_wndButtonBold;
		private RibbonButton m_wndButtonItalic;
		private RibbonButton m_wndButtonStrike;
		private RibbonButton m_wndButtonUnderline;
        /// <summary>
        /// SelectedColor is read when the picker is clicked and overwritten by design-view state
        /// updates.
        /// </summary>
        private RibbonButtonColorPicker m_wndDropDownBackColor;
		private RibbonButtonColorPicker m_wndDropDownForeColor;

		/// <summary>
		/// Kept as a field so source view can collapse the whole panel and design view can restore
		/// it.
		/// </summary>
		private RibbonPanel m_wndPanelParagraph;
		private RibbonButton m_wndButtonAlignLeft;
		private RibbonButton m_wndButtonAlignCenter;
		private RibbonButton m_wndButtonAlignRight;
		private RibbonButton m_wndButtonAlignJustify;
		private RibbonButton m_wndButtonBullets;
		private RibbonButton m_wndButtonNumbering;
		private RibbonButton m_wndButtonIncreaseIndent;
		private RibbonButton m_wndButtonDecreaseIndent;

		/// <summary>
		/// Source view collapses only some of these items. The Dynamic Field and Remove Text Tag
		/// buttons stay visible in both views.
		/// </summary>
		private RibbonPanel m_wndPanelInsert;
		private RibbonButton m_wndButtonInsertPicture;
		private RibbonButtonInsertTable m_wndButtonInsertTable;
		private RibbonButton m_wndButtonInsertHyperlink;
		private RibbonButton m_wndButtonInsertHorizline;
		private RibbonButton m_wndButtonInsertSpecial;
		private RibbonButton m_wndButtonInsertDynamic;
		private RibbonButton m_wndButtonInsertTag;

		/// <summary>
		/// Separators are stored only so that the view switch can hide and show them along with the
		/// neighbouring insert buttons.
		/// </summary>
		private RibbonSeparator m_wndSeparatorInsert1;
		private RibbonSeparator m_wndSeparatorInsert2;

		/// <summary>
		/// Only stores the configuration, sets the caption, hooks activation and registers the
		/// state handlers. No ribbon controls exist yet when this returns.
		/// </summary>
		public CRibbonAutoresponderHtmlTab(IEditorStartupConfig startupConfig)
		{
			m_startupConfig = startupConfig;
			this.Text = CEditorConfig.IDS_HTML_TAB_CAPTION;
			// Activation is the main trigger for lazy control creation. The handler is detached
			// again in Dispose.
			this.ActiveChanged += this.OnActiveChanged;
			// Registers one handler per state type. A state type that is not registered here has
			// no overload to reach.
			m_multimethods.Add(new C2Common.Multimethods.CMethodPtr<CCmdStateHtmlDesignView, C2Common.ICmd>(this.UpdateCommandState));
			m_multimethods.Add(new C2Common.Multimethods.CMethodPtr<CCmdStateHtmlSourceView, C2Common.ICmd>(this.UpdateCommandState));
			m_multimethods.Add(new C2Common.Multimethods.CMethodPtr<CCmdStateCheckRibbonItem, C2Common.ICmd>(this.UpdateCommandState));
		}

		/// <summary>
		/// Detaches the ActiveChanged handler before base disposal, so the tab no longer receives
		/// activation changes while it is being torn down.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			this.ActiveChanged -= this.OnActiveChanged;
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the controls on the first activation change, whether the tab is becoming active
		/// or inactive. It then sends the switch-to-HTML-editor command only when the tab has
		/// become the active one. Exceptions are discarded, so a failure here never propagates into
		/// the ribbon's event raising.
		/// </summary>
		private void OnActiveChanged(object sender, EventArgs e)
		{
			try
			{
				CreateControlsLazyBinding();

				if (this.Active)
				{
					Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSwitchToEditor(CCmdSwitchToEditor.EditorType.HTML));
				}
			}
			catch { }
		}
		/// <summary>
		/// Idempotent through m_loaded, so both the activation path and the state-update path can
		/// call it freely.
		/// </summary>
		private void CreateControlsLazyBinding()
		{
			if (m_loaded)
				return;

			// The wait cursor is shown only while the panels are built; the using block restores
			// it even if building throws.
			using (new C2Common.CWaitCursor())
			{
				this.CreateControls();
			}

			m_loaded = true;
		}

		/// <summary>
		/// Each Create method appends its panel to Panels. This call order is therefore the order
		/// of the panels on the tab.
		/// </summary>
		private void CreateControls()
		{
			this.CreateActionsPanel();
			this.CreateViewPanel();
			this.CreateFontPanel();
			this.CreateParagraphPanel();
			this.CreateInsertPanel();
		}

		#region Insert RibbonPanel
		/// <summary>
		/// Builds the Insert panel: a picture dropdown, a table button with a grid, hyperlink,
		/// horizontal line and special character buttons, then the Dynamic Field dropdown and the
		/// Remove Text Tag button. The two groups are split by separators.
		/// </summary>
		private void CreateInsertPanel()
		{
			m_wndPanelInsert = new RibbonPanel();
			m_wndPanelInsert.Text = "Insert";
			m_wndPanelInsert.ButtonMoreVisible = false;
			this.Panels.Add(m_wndPanelInsert);

			#region Insert Picture
			m_wndButtonInsertPicture = new RibbonButton();
			m_wndButtonInsertPicture.Text = "Picture";
			// The Picture button has no Click handler of its own. Its two dropdown entries below
			// start the two picture paths.
			m_wndButtonInsertPicture.DropDownArrowDirection = RibbonArrowDirection.Right;
			m_wndButtonInsertPicture.Style = RibbonButtonStyle.DropDown;
			m_wndPanelInsert.Items.Add(m_wndButtonInsertPicture);
			m_wndButtonInsertPicture.ToolTipTitle = "Insert Picture";
			m_wndButtonInsertPicture.ToolTip = "Insert a picture.";
			m_wndButtonInsertPicture.Image = Resources.Picture_32x32;
			m_wndButtonInsertPicture.SmallImage = Resources.Picture_16x16;
			// Opens the insert-picture dialog through OnButtonInsertPicture_Click.
			RibbonButton btnFromLocalDiskOrWeb = new RibbonButton();
			m_wndButtonInsertPicture.DropDownItems.Add(btnFromLocalDiskOrWeb);
			btnFromLocalDiskOrWeb.Text = "From local disk or web server…";
			btnFromLocalDiskOrWeb.Click += this.OnButtonInsertPicture_Click;
            // Opens the image library through OnButtonImageLibrary_Click, which can insert several
            // pictures at once.
            RibbonButton btnFromImageLibrary = new RibbonButton();
			m_wndButtonInsertPicture.DropDownItems.Add(btnFromImageLibrary);
			btnFromImageLibrary.Text = "From Image Library...";
			btnFromImageLibrary.Click += this.OnButtonImageLibrary_Click;
			#endregion

			#region Insert Table
			// The table button raises two events. GridClick inserts a table directly from the grid
			// size the user picked, while InsertButtonClick opens the full table dialog.
			m_wndButtonInsertTable = new RibbonButtonInsertTable();
			m_wndPanelInsert.Items.Add(m_wndButtonInsertTable);
			m_wndButtonInsertTable.Text = "Table";
            m_wndButtonInsertTable.Style = RibbonButtonStyle.DropDown;
			m_wndButtonInsertTable.MaxSizeMode = RibbonElementSizeMode.Large;
			m_wndButtonInsertTable.GridClick += this.OnButtonInsertTable_Click;
			m_wndButtonInsertTable.ToolTipTitle = "Table";
			m_wndButtonInsertTable.ToolTip = "Insert/Draw table.";
			m_wndButtonInsertTable.InsertButtonClick += this.OnButtonInsertTable_InsertButtonClick;
			m_wndButtonInsertTable.Image = Resources.Table_32x32;
            m_wndButtonInsertTable.SmallImage = Resources.Table_16x16;
			m_wndButtonInsertTable.InsertTableSmallImage = Resources.Table_16x16;
			m_wndButtonInsertTable.InitializeComponent();
			#endregion

			#region Insert Hyperlink
			m_wndSeparatorInsert1 = new RibbonSeparator();
			m_wndPanelInsert.Items.Add(m_wndSeparatorInsert1);

			m_wndButtonInsertHyperlink = new RibbonButton();
			m_wndButtonInsertHyperlink.Text = "Hyperlink";
			m_wndButtonInsertHyperlink.MaxSizeMode = RibbonElementSizeMode.Medium;
			m_wndPanelInsert.Items.Add(m_wndButtonInsertHyperlink);
			m_wndButtonInsertHyperlink.ToolTipTitle = "Insert Hyperlink";
			m_wndButtonInsertHyperlink.ToolTip = "Create hyperlink to Web page.";
			m_wndButtonInsertHyperlink.Click += this.OnButtonInsertHyperlink_Click;
			m_wndButtonInsertHyperlink.SmallImage = Resources.Hyperlink_16x16;
			#endregion

			#region Insert Line
			m_wndButtonInsertHorizline = new RibbonButton();
			m_wndButtonInsertHorizline.Text = "Horizontal line";
			m_wndButtonInsertHorizline.MaxSizeMode = RibbonElementSizeMode.Medium;
			m_wndPanelInsert.Items.Add(m_wndButtonInsertHorizline);
			// Sends the named standard command with no value. Other one-shot buttons below follow
			// the same pattern with a different command name.
			m_wndButtonInsertHorizline.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertHorizontalRule"));
			};
			m_wndButtonInsertHorizline.ToolTipTitle = "Insert Horizontal Line";
			m_wndButtonInsertHorizline.ToolTip = "Insert horizontal line.";
			m_wndButtonInsertHorizline.SmallImage = Resources.HorizontalLine_16x16;
			#endregion

			#region Insert Special Character
			m_wndButtonInsertSpecial = new RibbonButton();
			m_wndPanelInsert.Items.Add(m_wndButtonInsertSpecial);
			m_wndButtonInsertSpecial.Text = "Special character";
			m_wndButtonInsertSpecial.MaxSizeMode = RibbonElementSizeMode.Medium;
			m_wndButtonInsertSpecial.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertSpecialCharacter());
			};
			m_wndButtonInsertSpecial.ToolTipTitle = "Insert Special Character";
			m_wndButtonInsertSpecial.ToolTip = "Insert symbols that are not on your keyboard, such as copyright symbols, trademark symbols, paragraph marks, and Unicode characters.";
			m_wndButtonInsertSpecial.SmallImage = Resources.SpecialCharacter16x16;
			#endregion

			#region Insert RemoveText Tag
			m_wndSeparatorInsert2 = new RibbonSeparator();
			m_wndPanelInsert.Items.Add(m_wndSeparatorInsert2);

			// The dropdown entries are generated once from the configured placeholder prototypes,
			// and each entry's click goes to OnDynamicField_Click. Source-view state can still
			// enable or disable this button.
			m_wndButtonInsertDynamic = new RibbonButton();
			m_wndPanelInsert.Items.Add(m_wndButtonInsertDynamic);
			m_wndButtonInsertDynamic.Text = "Dynamic Field";
			m_wndButtonInsertDynamic.Style = RibbonButtonStyle.DropDown;
			m_wndButtonInsertDynamic.ToolTipTitle = "Insert Dynamic Fields";
			m_wndButtonInsertDynamic.ToolTip = "Insert dynamic fields that will update with Active Directory data, counters, properties of the sent message or dynamic file contents.";
			m_wndButtonInsertDynamic.DropDownItems.AddRange(C2HtmlEditor.Common.CPlaceholdersPopupBuilder2.Create(m_startupConfig.PlaceholdersPrototypesHtml, this.OnDynamicField_Click));
			m_wndButtonInsertDynamic.Image = Resources.ActiveDirectory_32x32;
            m_wndButtonInsertDynamic.SmallImage = Resources.ActiveDirectory_16x16;

			// Stays visible in source view. Its enabled state comes from both the source-view and
			// design-view state updates.
			m_wndButtonInsertTag = new RibbonButton();
			m_wndPanelInsert.Items.Add(m_wndButtonInsertTag);
			m_wndButtonInsertTag.Text = "Remove Text Tag";
			m_wndButtonInsertTag.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertRemoveTextTag());
			};
			m_wndButtonInsertTag.ToolTipTitle = "Insert RemoveText Tag";
			m_wndButtonInsertTag.ToolTip = "Insert Remove Text tags that will remove empty lines from the signature if dynamic fields cannot be updated due  to lack of data in Active Directory.";
			m_wndButtonInsertTag.Image = Resources.RemoveTextTag_32x32;
            m_wndButtonInsertTag.SmallImage = Resources.RemoveTextTag_16x16;
			#endregion
		}
		/// <summary>
		/// Opens the hyperlink dialog seeded with the configured URLs. Any result other than OK
		/// sends nothing. On OK it builds a descriptor from the link text and URL, adds the tooltip
		/// and colour, and sends one insert command. Exceptions from the dialog or the dispatcher
		/// are discarded.
		/// </summary>
		private void OnButtonInsertHyperlink_Click(object sender, EventArgs e)
		{
			try
			{
				using (CFormInsertHyperlink dlg = new CFormInsertHyperlink(m_startupConfig.Urls))
				{
					if (dlg.ShowDialog() != DialogResult.OK)
						return;

					IHyperlinkDesc desc = new CHyperlinkDesc(dlg.HyperlinkText, dlg.Url);
					desc.Toolip = dlg.Tooltip;
					desc.Color = dlg.Color;

					Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertHyperlink(desc));
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Full-dialog path for tables. On OK, the column and row counts create the descriptor and
		/// every other dialog field is copied onto it before a single insert command is sent. Any
		/// other result sends nothing.
		/// </summary>
		private void OnButtonInsertTable_InsertButtonClick(object sender, EventArgs e)
		{
			try
			{
				using (CFormInsertTable dlg = new CFormInsertTable(m_startupConfig.Urls))
				{
					if (dlg.ShowDialog() != DialogResult.OK)
						return;

					ITableDesc desc = new TableDesc(dlg.Columns, dlg.Rows);
					desc.Align = dlg.Align;
					desc.BackgroundColor = dlg.BackgroundColor;
					desc.BackgroundPicturePath = dlg.BackgroundPicturePath;
					desc.BorderColor = dlg.BorderColor;
					desc.BorderSize = dlg.BorderSize;
					desc.CellPadding = dlg.CellPadding;
					desc.CellSpacing = dlg.CellSpacing;
					desc.Height = dlg.TableHeight;
					desc.Width = dlg.TableWidth;

					Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertTable(desc));
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// On OK, builds a picture descriptor from the dialog's URL and copies tooltip, hyperlink,
		/// border, spacing, alignment and size onto it. Any other dialog result sends nothing.
		/// </summary>
		private void OnButtonInsertPicture_Click(object sender, EventArgs e)
		{
			try
			{
				using (CFormInsertPicture dlg = new CFormInsertPicture(m_startupConfig.Urls))
				{
					if (dlg.ShowDialog() != DialogResult.OK)
						return;

					IPictureDesc desc = new CPictureDesc(dlg.Url);
					desc.Tooltip = dlg.Tooltip;
					desc.Hyperlink = dlg.Hyperlink;
					desc.Border = dlg.Border;
					desc.HSpace = dlg.HSpace;
					desc.VSpace = dlg.VSpace;
					desc.Align = dlg.Align;
					desc.Height = dlg.PictureHeight;
					desc.Width = dlg.PictureWidth;

					Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertPicture(desc));
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Sends one insert-picture command per selected path, in the order the dialog returns
		/// them, so an empty selection sends nothing. These descriptors carry only the path,
		/// without the tooltip, border or size options used by the dialog path.
		/// </summary>
		private void OnButtonImageLibrary_Click(object sender, EventArgs e)
		{
			try
			{
				using (CDlgImageLibraryManager dlg = new CDlgImageLibraryManager(m_startupConfig.CommonConfig.ProductName))
				{
					if (dlg.ShowDialog() != DialogResult.OK)
						return;

					IPictureDesc desc;
					foreach (string sPictureFilePath in dlg.SelectedPicturePath)
					{
						desc = new CPictureDesc(sPictureFilePath);
						Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertPicture(desc));
					}					
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Handles every Dynamic Field entry. The entry must be a RibbonButton whose Tag holds a
		/// command. That command object from the Tag is what gets sent, after ShowQRCodeEditor has
		/// had a chance to fill it in or cancel. A sender or Tag of the wrong type makes the click
		/// do nothing.
		/// </summary>
		private void OnDynamicField_Click(object sender, EventArgs e)
		{
			try
			{
				RibbonButton btn = sender as RibbonButton;
				if (btn == null)
				{
					return;
				}

				C2Common.ICmd c = btn.Tag as C2Common.ICmd;
				if (c == null)
				{
					return;
				}

				if (!ShowQRCodeEditor(c))
				{
					return;
				}

				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, c);	
			}
			catch
			{
			}
		}
		/// <summary>
		/// Returns true so the caller proceeds for any command that is not a placeholder insert, or
		/// whose prototype is not a QR code. For a QR code it shows the dialog, returns false on
		/// Cancel, and otherwise writes the dialog's markup, template, version and scale into the
		/// prototype before returning true.
		/// </summary>
		private bool ShowQRCodeEditor(C2Common.ICmd cmd)
		{
			if (!(cmd is CCmdInsertPlaceholder))
			{
				return true;
			}

			CCmdInsertPlaceholder c = cmd as CCmdInsertPlaceholder;
			if (!(c.PlaceholderDescPrototype is ER.Shared.Placeholders.PlaceholderQRCode))
			{
				return true;
			}

			using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(m_startupConfig.Urls))
			{
				dlg.ShowDialog();

				// Only Cancel aborts. Any other dialog result still copies the dialog data and
				// lets the command be sent.
				if (dlg.DialogResult == DialogResult.Cancel)
				{
					return false;
				}

				(c.PlaceholderDescPrototype as ER.Shared.Placeholders.PlaceholderQRCode).QRCodeMarkup = dlg.Data.QRCodeMarkup;
				(c.PlaceholderDescPrototype as ER.Shared.Placeholders.PlaceholderQRCode).TemplateContent = dlg.Data.QRCodeTemplate;
				(c.PlaceholderDescPrototype as ER.Shared.Placeholders.PlaceholderQRCode).Version = dlg.Data.Version;
				(c.PlaceholderDescPrototype as ER.Shared.Placeholders.PlaceholderQRCode).Scale = dlg.Data.Scale;

				return true;
			}
		}


		private void OnButtonInsertTable_Click(object sender, EventArgs e)
		{
			try
			{
				// Quick-insert path from the grid: no border, padding or spacing, and a width of
				// 150 per column passed as a string with the flag false. For example, a 4-column
				// by 2-row pick gives a width of "600".
				ITableDesc desc = new TableDesc(m_wndButtonInsertTable.SelectedColumnsCount, m_wndButtonInsertTable.SelectedRowsCount);
				desc.BorderSize = "0";
				desc.Width = new KeyValuePair<string, bool>(string.Format("{0}", m_wndButtonInsertTable.SelectedColumnsCount * 150), false);
				desc.CellPadding = "0";
				desc.CellSpacing = "0";

				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertTable(desc));
			}
			catch
			{
			}
		}
		#endregion

		#region RibbonPanel Paragraph
		/// <summary>
		/// Builds two groups: the four alignment buttons, then bullets, numbering and the two
		/// indent buttons. Only the alignment and list buttons are checkable.
		/// </summary>
		private void CreateParagraphPanel()
		{
			m_wndPanelParagraph = new RibbonPanel();
			m_wndPanelParagraph.Text = "Paragraph";
			m_wndPanelParagraph.ButtonMoreVisible = false;
			this.Panels.Add(m_wndPanelParagraph);

			#region Line 1
			RibbonItemGroup grpLine1 = new RibbonItemGroup();
			m_wndPanelParagraph.Items.Add(grpLine1);

			#region Align Left
			m_wndButtonAlignLeft = new RibbonButton();
			grpLine1.Items.Add(m_wndButtonAlignLeft);
			m_wndButtonAlignLeft.ToolTipTitle = "Align Text Left";
			m_wndButtonAlignLeft.ToolTip = "Align text to the left.";
			// Unchecks the other three alignment buttons before sending the command, so at most
			// one alignment appears selected until the next design-view state update overwrites
			// all four.
			m_wndButtonAlignLeft.Click += delegate(object s, EventArgs e)
			{
				UpdateAlignButtonsState(m_wndButtonAlignCenter, m_wndButtonAlignJustify, m_wndButtonAlignRight);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyLeft"));
			};
			m_wndButtonAlignLeft.SmallImage = Resources.AlignTextLeft_16x16;
			m_wndButtonAlignLeft.CheckOnClick = true;
			#endregion

			#region Align Center
			m_wndButtonAlignCenter = new RibbonButton();
			grpLine1.Items.Add(m_wndButtonAlignCenter);
			m_wndButtonAlignCenter.ToolTipTitle = "Center";
			m_wndButtonAlignCenter.ToolTip = "Center text.";
			m_wndButtonAlignCenter.Click += delegate(object s, EventArgs e)
			{
				UpdateAlignButtonsState(m_wndButtonAlignLeft, m_wndButtonAlignJustify, m_wndButtonAlignRight);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyCenter"));
			};
			m_wndButtonAlignCenter.SmallImage = Resources.AlignTextCenter_16x16;
			m_wndButtonAlignCenter.CheckOnClick = true;
			#endregion

			#region Align Right
			m_wndButtonAlignRight = new RibbonButton();
			grpLine1.Items.Add(m_wndButtonAlignRight);
			m_wndButtonAlignRight.ToolTipTitle = "Align Text Right";
			m_wndButtonAlignRight.ToolTip = "Align text to the right.";
			m_wndButtonAlignRight.Click += delegate(object s, EventArgs e)
			{
				UpdateAlignButtonsState(m_wndButtonAlignCenter, m_wndButtonAlignJustify, m_wndButtonAlignLeft);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyRight"));
			};
			m_wndButtonAlignRight.SmallImage = Resources.AlignTextRight_16x16;
			m_wndButtonAlignRight.CheckOnClick = true;
			#endregion

			#region Align Justify
			m_wndButtonAlignJustify = new RibbonButton();
			grpLine1.Items.Add(m_wndButtonAlignJustify);
			m_wndButtonAlignJustify.ToolTipTitle = "Justify";
			m_wndButtonAlignJustify.ToolTip = "Align text to both the left and right marigns, adding extra space between words as necessarry.";
			m_wndButtonAlignJustify.Click += delegate(object s, EventArgs e)
			{
				UpdateAlignButtonsState(m_wndButtonAlignCenter, m_wndButtonAlignLeft, m_wndButtonAlignRight);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("JustifyFull"));
			};
			m_wndButtonAlignJustify.SmallImage = Resources.AlignTextJustify_16x16;
			m_wndButtonAlignJustify.CheckOnClick = true;
			#endregion
			#endregion

			#region Line 2
			RibbonItemGroup grpLine2 = new RibbonItemGroup();
			m_wndPanelParagraph.Items.Add(grpLine2);

			#region Bullets
			m_wndButtonBullets = new RibbonButton();
			grpLine2.Items.Add(m_wndButtonBullets);
			m_wndButtonBullets.ToolTipTitle = "Bullets";
			m_wndButtonBullets.ToolTip = "Start a bulleted list.";
			// Bullets and numbering exclude each other on the ribbon: clicking one unchecks the
			// other before the list command is sent.
			m_wndButtonBullets.Click += delegate(object s, EventArgs e)
			{
				UpdateNumberingButtonsState(m_wndButtonNumbering);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertUnorderedList"));
			};
			m_wndButtonBullets.SmallImage = Resources.Bullets_16x16;
			m_wndButtonBullets.CheckOnClick = true;
			#endregion

			#region Numbering
			m_wndButtonNumbering = new RibbonButton();
			grpLine2.Items.Add(m_wndButtonNumbering);
			m_wndButtonNumbering.ToolTipTitle = "Numbering";
			m_wndButtonNumbering.ToolTip = "Start a numbered list.";
			m_wndButtonNumbering.Click += delegate(object s, EventArgs e)
			{
				UpdateNumberingButtonsState(m_wndButtonBullets);
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("InsertOrderedList"));
			};
			m_wndButtonNumbering.SmallImage = Resources.Number_16x16;
			m_wndButtonNumbering.CheckOnClick = true;
			#endregion

			#region Decrease Indent
			m_wndButtonDecreaseIndent = new RibbonButton();
			grpLine2.Items.Add(m_wndButtonDecreaseIndent);
			m_wndButtonDecreaseIndent.ToolTipTitle = "Decrease Indent";
			m_wndButtonDecreaseIndent.ToolTip = "Decreases the indent level of the paragraph.";
			// Indent buttons are plain actions with no checked state, so no sibling buttons are
			// updated.
			m_wndButtonDecreaseIndent.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Outdent"));
			};
			m_wndButtonDecreaseIndent.SmallImage = Resources.Decresase_16x16;
			#endregion

			#region Increase Indent
			m_wndButtonIncreaseIndent = new RibbonButton();
			grpLine2.Items.Add(m_wndButtonIncreaseIndent);
			m_wndButtonIncreaseIndent.ToolTipTitle = "Increase Indent";
			m_wndButtonIncreaseIndent.ToolTip = "Increases the indent level of the paragraph.";
			m_wndButtonIncreaseIndent.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Indent"));
			};
			m_wndButtonIncreaseIndent.SmallImage = Resources.Incresase_16x16;
			#endregion
			#endregion
		}
		/// <summary>
		/// Clears the checked state of exactly the three buttons passed in. The clicked button's
		/// own state is left to CheckOnClick.
		/// </summary>
		private void UpdateAlignButtonsState(RibbonButton btn1, RibbonButton btn2, RibbonButton btn3)
		{
			try
			{
				btn1.Checked = false;
				btn2.Checked = false;
				btn3.Checked = false;
			}
			catch { }
		}
		/// <summary>
		/// Single-button version used by the bullets and numbering pair.
		/// </summary>
		private void UpdateNumberingButtonsState(RibbonButton btn)
		{
			try
			{
				btn.Checked = false;
			}
			catch { }
		}
		#endregion

		#region RibbonPanel Font
		/// <summary>
		/// Builds four groups: font family and size, then bold, italic, underline and
		/// strikethrough, then highlight and font colour, then clear formatting.
		/// </summary>
		private void CreateFontPanel()
		{
			m_wndPanelFont = new RibbonPanel();
			this.Panels.Add(m_wndPanelFont);

			m_wndPanelFont.Text = "Font";
			m_wndPanelFont.ButtonMoreVisible = false;
			m_wndPanelFont.FlowsTo = RibbonPanelFlowDirection.Right;

			#region First Line
			RibbonItemGroup grpFirstLine = new RibbonItemGroup();
			grpFirstLine.DrawBorder = false;
			m_wndPanelFont.Items.Add(grpFirstLine);

			#region FontFamily
			m_wndComboFontFamily = new RibbonComboBox.RibbonComboBoxFontFamilyChooser();
			grpFirstLine.Items.Add(m_wndComboFontFamily);

			m_wndComboFontFamily.ToolTipTitle = "Font";
			m_wndComboFontFamily.ToolTip = "Change the font face.";
			// The family box is not editable and is read-only, so its text changes only through a
			// list pick or a state update.
			m_wndComboFontFamily.AllowTextEdit = false;
			m_wndComboFontFamily.DigitMode = false;
			m_wndComboFontFamily.DropDownDrawIconBar = false;
			m_wndComboFontFamily.DropDownResizable = true;
			m_wndComboFontFamily.DropDownSize = new Size(200, 300);
			m_wndComboFontFamily.ItemsHeight = 25;
			m_wndComboFontFamily.MaxSizeMode = RibbonElementSizeMode.Compact;
			m_wndComboFontFamily.ReadOnly = true;
			m_wndComboFontFamily.TextBoxWidth = 140;
			// This handler is temporarily detached in the design-view UpdateCommandState, so that
			// writing the editor's own font name does not send it straight back.
			m_wndComboFontFamily.TextBoxTextChanged += OnFontFamily_TextChanged;
			m_wndComboFontFamily.Image = Resources.ttfont_16x16;
			m_wndComboFontFamily.InitializeComponent();
			#endregion

			#region FontSize
			m_wndComboFontSize = new RibbonComboBox.RibbonComboBoxFontSizeChooser();
			grpFirstLine.Items.Add(m_wndComboFontSize);

			m_wndComboFontSize.ToolTipTitle = "Font Size";
			m_wndComboFontSize.ToolTip = "Change the font size.";
			// The size box is in digit mode; its text is later parsed as an integer by
			// OnFontSize_TextChanged.
			m_wndComboFontSize.DigitMode = true;
			m_wndComboFontSize.DropDownDrawIconBar = false;
			m_wndComboFontSize.DropDownSize = new Size(70, 200);
			m_wndComboFontSize.ItemsHeight = 20;
			m_wndComboFontSize.MaxSizeMode = RibbonElementSizeMode.Compact;
			m_wndComboFontSize.TextBoxWidth = 50;
			m_wndComboFontSize.TextBoxTextChanged += OnFontSize_TextChanged;
			m_wndComboFontSize.InitializeComponent();
			#endregion
			#endregion

			#region Second Line
			RibbonItemGroup grpSecondLine = new RibbonItemGroup();
			m_wndPanelFont.Items.Add(grpSecondLine);

			#region Insert Bold
			m_wndButtonBold = new RibbonButton();
			grpSecondLine.Items.Add(m_wndButtonBold);

			m_wndButtonBold.ToolTipTitle = "Bold";
			m_wndButtonBold.ToolTip = "Make the selected text bold.";
			// CheckOnClick toggles the button locally; its checked state is then replaced by the
			// next design-view state update.
			m_wndButtonBold.CheckOnClick = true;
			m_wndButtonBold.Checked = false;
			m_wndButtonBold.Click += delegate(object sender, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Bold"));
			};
			m_wndButtonBold.SmallImage = Resources.Bold_16x16;
			#endregion 

			#region Insert Italic
			m_wndButtonItalic = new RibbonButton();
			grpSecondLine.Items.Add(m_wndButtonItalic);

			m_wndButtonItalic.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Italic"));
			};
			m_wndButtonItalic.CheckOnClick = true;
			m_wndButtonItalic.ToolTipTitle = "Italic";
			m_wndButtonItalic.ToolTip = "Italicize the selected text.";
			m_wndButtonItalic.SmallImage = Resources.Inclined_16x16;
			#endregion 

			#region Insert Underline
			m_wndButtonUnderline = new RibbonButton();
			grpSecondLine.Items.Add(m_wndButtonUnderline);

			m_wndButtonUnderline.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Underline"));
			};
			m_wndButtonUnderline.CheckOnClick = true;
			m_wndButtonUnderline.ToolTipTitle = "Underline";
			m_wndButtonUnderline.ToolTip = "Underline the selected text.";
			m_wndButtonUnderline.SmallImage = Resources.Underline_16x16;
			#endregion

			#region Insert Strike
			m_wndButtonStrike = new RibbonButton();
			grpSecondLine.Items.Add(m_wndButtonStrike);

			m_wndButtonStrike.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("Strikethrough"));
			};
			m_wndButtonStrike.CheckOnClick = true;
			m_wndButtonStrike.ToolTipTitle = "Strikethrough";
			m_wndButtonStrike.ToolTip = "Draw a line through the middle of selected text.";
			m_wndButtonStrike.SmallImage = Resources.Stricken_16x16;
			#endregion
			#endregion

			#region Third Line
			RibbonItemGroup grpThirdLine = new RibbonItemGroup();
			m_wndPanelFont.Items.Add(grpThirdLine);

            #region Insert Background Color
            // Starts with Color.Empty, shown as "Automatic". Its Click sends the currently
            // selected colour as a BackColor command.
            m_wndDropDownBackColor = new RibbonButtonColorPicker();
			grpThirdLine.Items.Add(m_wndDropDownBackColor);

            m_wndDropDownBackColor.MaxSizeMode = RibbonElementSizeMode.Compact;
            m_wndDropDownBackColor.Style = RibbonButtonStyle.DropDown;
            m_wndDropDownBackColor.MoreColorsIcon = null;
            m_wndDropDownBackColor.NoColorIcon = null;
            m_wndDropDownBackColor.SelectedColor = Color.Empty;
            m_wndDropDownBackColor.NoColorText = "Automatic";
            m_wndDropDownBackColor.Click += OnDropDownBackgroundColor_Click;
            m_wndDropDownBackColor.ToolTipTitle = "Text Highlight Color";
            m_wndDropDownBackColor.ToolTip = "Make text look like it was marked with a highlighter pen.";
            m_wndDropDownBackColor.Image = Resources.BackgroundFontColor_16x16;
			m_wndDropDownBackColor.SmallImage = Resources.BackgroundFontColor_16x16;
			m_wndDropDownBackColor.InitializeComponent();
            #endregion

			#region Insert Foreground Color
            // Same setup as the highlight picker, but its Click sends a ForeColor command.
            m_wndDropDownForeColor = new RibbonButtonColorPicker();
			grpThirdLine.Items.Add(m_wndDropDownForeColor);

            m_wndDropDownForeColor.MaxSizeMode = RibbonElementSizeMode.Compact;
            m_wndDropDownForeColor.Style = RibbonButtonStyle.DropDown;
            m_wndDropDownForeColor.MoreColorsIcon = null;
            m_wndDropDownForeColor.NoColorIcon = null;
            m_wndDropDownForeColor.SelectedColor = Color.Empty;
            m_wndDropDownForeColor.NoColorText = "Automatic";
            m_wndDropDownForeColor.Click += OnDropDownForeColor_Click;
            m_wndDropDownForeColor.ToolTipTitle = "Font Color";
            m_wndDropDownForeColor.ToolTip = "Change text color.";
			m_wndDropDownForeColor.Image = Resources.FontColor_16x16;
			m_wndDropDownForeColor.SmallImage = Resources.FontColor_16x16;
			m_wndDropDownForeColor.InitializeComponent();
            #endregion
			#endregion

			#region Fourth Line
			RibbonItemGroup grpFourthLine = new RibbonItemGroup();
			m_wndPanelFont.Items.Add(grpFourthLine);

			#region Clear Format
			// Not stored in a field because no state update or view switch ever touches it.
			RibbonButton btnClearFormat = new RibbonButton();
			grpFourthLine.Items.Add(btnClearFormat);

			btnClearFormat.Click += delegate(object s, EventArgs e)
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommand("RemoveFormat"));
			};
			btnClearFormat.ToolTipTitle = "Clear formatting";
			btnClearFormat.ToolTip = "Clear all the formatting from the selection, leaving only the plain text.";
			btnClearFormat.SmallImage = Resources.ClearFormatting_16x16;
			#endregion
			#endregion
		}
		/// <summary>
		/// Converts the picked colour to HTML notation, for example a colour of RGB 255,0,0 becomes
		/// "#FF0000" and a known named colour becomes its name, and sends it as the ForeColor
		/// value.
		/// </summary>
		private void OnDropDownForeColor_Click(object sender, EventArgs e)
		{
			try
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommandValue("ForeColor",
					System.Drawing.ColorTranslator.ToHtml(m_wndDropDownForeColor.SelectedColor)));
			}
			catch { }
		}
		/// <summary>
		/// Same conversion as the font colour handler, sent as the BackColor value.
		/// </summary>
		private void OnDropDownBackgroundColor_Click(object sender, EventArgs e)
		{
			try
			{
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommandValue("BackColor",
					System.Drawing.ColorTranslator.ToHtml(m_wndDropDownBackColor.SelectedColor)));
			}
			catch { }
		}
		/// <summary>
		/// Ignores empty text. Otherwise the text must parse as an integer: "12" sends 12, while
		/// "12.5" makes int.Parse throw, which is caught, so nothing is sent.
		/// </summary>
		private void OnFontSize_TextChanged(object sender, EventArgs e)
		{
			try
			{
				RibbonComboBox.RibbonComboBoxFontSizeChooser c = sender as RibbonComboBox.RibbonComboBoxFontSizeChooser;
				if (string.IsNullOrEmpty(c.TextBoxText))
					return;

				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeFontSize(int.Parse(c.TextBoxText)));
			}
			catch
			{
			}
		}		
		/// <summary>
		/// Sends whatever text the family box holds as the FontName value, without checking it
		/// first.
		/// </summary>
		private void OnFontFamily_TextChanged(object sender, EventArgs e)
		{
			try
			{
				RibbonComboBox.RibbonComboBoxFontFamilyChooser c = sender as RibbonComboBox.RibbonComboBoxFontFamilyChooser;
				Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdInsertStadardIECommandValue("FontName", c.TextBoxText));
			}
			catch
			{
			}
		}
		#endregion

		#region RibbonPanel View
		/// <summary>
		/// Designer starts checked and Source unchecked, matching the design view being active when
		/// the tab is first shown.
		/// </summary>
		private void CreateViewPanel()
		{
			RibbonPanel wndPanelView = new RibbonPanel();
			this.Panels.Add(wndPanelView);

			wndPanelView.Text = "View";
			wndPanelView.ButtonMoreVisible = false;

			m_wndButtonDesignView = new RibbonButton();
			wndPanelView.Items.Add(m_wndButtonDesignView);

			m_wndButtonDesignView.Text = "Designer";
			m_wndButtonDesignView.CheckOnClick = true;
			m_wndButtonDesignView.Checked = true;
			m_wndButtonDesignView.Click += this.OnButtonDesignerView_Click;
			m_wndButtonDesignView.ToolTipTitle = "HTML Designer";
			m_wndButtonDesignView.ToolTip = "Switch to HTML design view.";
			m_wndButtonDesignView.SmallImage = Resources.DesignMode_16x16;
			m_wndButtonDesignView.Image = Resources.DesignMode_32x32;

			m_wndButtonSourceView = new RibbonButton();
			wndPanelView.Items.Add(m_wndButtonSourceView);

			m_wndButtonSourceView.Text = "Source";
			m_wndButtonSourceView.CheckOnClick = true;
			m_wndButtonSourceView.Click += this.OnButtonSourceView_Click;
			m_wndButtonSourceView.ToolTipTitle = "HTML Source";
			m_wndButtonSourceView.ToolTip = "Switch to HTML source code view.";
			m_wndButtonSourceView.SmallImage = Resources.SourceMode_16x16;
			m_wndButtonSourceView.Image = Resources.SourceMode_32x32;
		}
		/// <summary>
		/// If the button is unchecked when the click arrives, it is re-checked and the handler
		/// returns, so clicking the current view neither unchecks it nor resends a view command.
		/// Otherwise it unchecks Designer, collapses the formatting panels and the design-only
		/// insert items, recalculates the panel layout and then repaints the owner ribbon. Only
		/// after that does it tell the editor to switch to source view.
		/// </summary>
		private void OnButtonSourceView_Click(object sender, EventArgs e)
		{
			if (!m_wndButtonSourceView.Checked)
			{
				m_wndButtonSourceView.Checked = true;
				return;
			}

			m_wndButtonDesignView.Checked = false;

			m_wndPanelFont.Visibility = RibbonElementVisibility.Collapsed;
			m_wndPanelParagraph.Visibility = RibbonElementVisibility.Collapsed;
			m_wndButtonInsertPicture.Visibility = RibbonElementVisibility.Collapsed;
			m_wndButtonInsertTable.Visibility = RibbonElementVisibility.Collapsed;
			m_wndButtonInsertHorizline.Visibility = RibbonElementVisibility.Collapsed;
			m_wndButtonInsertHyperlink.Visibility = RibbonElementVisibility.Collapsed;
			m_wndButtonInsertSpecial.Visibility = RibbonElementVisibility.Collapsed;
			m_wndSeparatorInsert1.Visibility = RibbonElementVisibility.Collapsed;
			m_wndSeparatorInsert2.Visibility = RibbonElementVisibility.Collapsed;

			base.UpdatePanelsRegions();

			this.Owner.Invalidate();

			Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlSource());
		}
		/// <summary>
		/// Mirror of the source-view handler. It restores every item the source view collapsed,
		/// relayouts and repaints, then sends the switch-to-design command.
		/// </summary>
		private void OnButtonDesignerView_Click(object sender, EventArgs e)
		{
			if (!m_wndButtonDesignView.Checked)
			{
				m_wndButtonDesignView.Checked = true;
				return;
			}

			m_wndButtonSourceView.Checked = false;

			m_wndPanelFont.Visibility = RibbonElementVisibility.Visible;
			m_wndPanelParagraph.Visibility = RibbonElementVisibility.Visible;
			m_wndButtonInsertPicture.Visibility = RibbonElementVisibility.Visible;
			m_wndButtonInsertTable.Visibility = RibbonElementVisibility.Visible;
			m_wndButtonInsertHorizline.Visibility = RibbonElementVisibility.Visible;
			m_wndButtonInsertHyperlink.Visibility = RibbonElementVisibility.Visible;
			m_wndButtonInsertSpecial.Visibility = RibbonElementVisibility.Visible;
			m_wndSeparatorInsert1.Visibility = RibbonElementVisibility.Visible;
			m_wndSeparatorInsert2.Visibility = RibbonElementVisibility.Visible;

			base.UpdatePanelsRegions();

			this.Owner.Invalidate();

			Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdChangeViewToHtmlDesign());
		}
		#endregion

		#region RibbonPanel Actions
		/// <summary>
		/// Built first, so it appears leftmost; it holds only the Save &amp; Close button.
		/// </summary>
		private void CreateActionsPanel()
		{
			RibbonPanel wndPanelActions = new RibbonPanel();

			wndPanelActions.ButtonMoreVisible = false;
			wndPanelActions.Tag = null;
			wndPanelActions.Text = "Actions";
			wndPanelActions.Visibility = RibbonElementVisibility.Visible;

			RibbonButton btnSaveAndClose = new RibbonButton();
			wndPanelActions.Items.Add(btnSaveAndClose);
			btnSaveAndClose.Text = "Save & Close";
			btnSaveAndClose.Click += delegate(object o, EventArgs e)
			 {
				 Common.CCommandDispatchers.Instance.Editor.SendCommand(this, new CCmdSaveAndClose());
			 };
			btnSaveAndClose.SmallImage = Resources.Save_16x16;
			btnSaveAndClose.Image = Resources.Save_32x32;
			btnSaveAndClose.ToolTipTitle = "Save And Exit";
			btnSaveAndClose.ToolTip = "Save disclaimers and exit editor.";

			this.Panels.Add(wndPanelActions);
		}
		#endregion

		/// <summary>
		/// Public entry point for editor state. It builds the controls first, so a state arriving
		/// before the tab was ever activated still finds every field set, then passes the state to
		/// the registered overload for its type.
		/// </summary>
		public void OnUpdateCommandState(C2Common.ICmd state)
		{
			CreateControlsLazyBinding();
			m_multimethods.Invoke(state);
		}
		/// <summary>
		/// In source view only the two buttons that remain visible there, Remove Text Tag and
		/// Dynamic Field, are enabled or disabled.
		/// </summary>
		private void UpdateCommandState(CCmdStateHtmlSourceView s)
		{
			m_wndButtonInsertTag.Enabled = s.EnableInsertRemoveTextTag;
			m_wndButtonInsertDynamic.Enabled = s.EnableInsertDynamicFields;
		}
		/// <summary>
		/// Copies the editor's formatting state at the caret onto the ribbon, replacing whatever
		/// CheckOnClick and the sibling-unchecking helpers set locally. It also sets the enabled
		/// state of every insert button except the table dialog's own controls.
		/// </summary>
		private void UpdateCommandState(CCmdStateHtmlDesignView s)
		{
			m_wndButtonBold.Checked = s.Bold;
			m_wndButtonItalic.Checked = s.Italic;
			m_wndButtonStrike.Checked = s.Strikethrough;
			m_wndButtonUnderline.Checked = s.Underline;

			// Detaching the handler around the assignment keeps this programmatic text change from
			// running OnFontFamily_TextChanged and sending a FontName command back to the editor.
			// The same is done for the size box below.
			m_wndComboFontFamily.TextBoxTextChanged -= this.OnFontFamily_TextChanged;
			m_wndComboFontFamily.TextBoxText = s.FontFamily;
			m_wndComboFontFamily.TextBoxTextChanged += this.OnFontFamily_TextChanged;

			m_wndComboFontSize.TextBoxTextChanged -= this.OnFontSize_TextChanged;
			m_wndComboFontSize.TextBoxText = s.FontSize.ToString();
			m_wndComboFontSize.TextBoxTextChanged += this.OnFontSize_TextChanged;

			// -1 means no colour, which leaves Color.Empty and shows "Automatic". Any other value
			// is read as an OLE colour, so 255 gives pure red because the lowest byte holds red.
			Color c = Color.Empty;
            if( s.BackColor != -1 )
                c = System.Drawing.ColorTranslator.FromOle(s.BackColor);
			m_wndDropDownBackColor.SelectedColor = c;

			c = Color.Empty;
            if( s.ForeColor != -1 )
                c = System.Drawing.ColorTranslator.FromOle(s.ForeColor);
			m_wndDropDownForeColor.SelectedColor = c;

			// All four alignment flags are copied as given, so more than one alignment button can
			// end up checked if the state reports it.
			m_wndButtonAlignLeft.Checked = s.JustifyLeft;
			m_wndButtonAlignRight.Checked = s.JustifyRight;
			m_wndButtonAlignJustify.Checked = s.JustifyFull;
			m_wndButtonAlignCenter.Checked = s.JustifyCenter;

			m_wndButtonNumbering.Checked = s.InsertOrderedList;
			m_wndButtonBullets.Checked = s.InsertUnorderedList;

			// Enables or disables each insert button from its own flag in the state.
			m_wndButtonInsertDynamic.Enabled = s.EnableInsertDynamicFields;
			m_wndButtonInsertHorizline.Enabled = s.EnableInsertHorizontalLine;
			m_wndButtonInsertHyperlink.Enabled = s.EnableInsertHyperlink;
			m_wndButtonInsertPicture.Enabled = s.EnableInsertPicture;
			m_wndButtonInsertSpecial.Enabled = s.EnableInsertSpecialCharacter;
			m_wndButtonInsertTable.Enabled = s.EnableInsertTable;
			m_wndButtonInsertTag.Enabled = s.EnableInsertRemoveTextTag;
		}
		/// <summary>
		/// Sets only the checked state of the Designer or Source button. It does not collapse or
		/// restore panels and sends no command; item values other than these two are ignored.
		/// </summary>
		private void UpdateCommandState(CCmdStateCheckRibbonItem state)
		{
			switch (state.Item)
			{
				case EditorRibbonItems.HtmlDesigner:
					m_wndButtonDesignView.Checked = state.Check;
					break;
				case EditorRibbonItems.HtmlSource:
					m_wndButtonSourceView.Checked = state.Check;
					break;
			}
		}

	}
}
