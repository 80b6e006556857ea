/*
 * Shows a context menu when the user right-clicks the source TextControl. If the caret lies inside
 * a text field, it shows the field menu; otherwise it shows the common editing menu. Each menu
 * item carries a command object in its Tag. Every click goes through one handler, which raises
 * OnMenuItemClick with that item and its command, so the owner runs the command. Each menu's
 * Enabled states are refreshed just before it is shown, using the TextControl, the shared undo
 * manager and the clipboard.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using TXTextControl;

using C2HtmlEditor.Common;
using C2HtmlEditor.Common.Commands;
using C2HtmlEditor.Common.UndoManager;

namespace C2HtmlEditor.HTML.SourceView.ContextMenu
{
    /// <summary>
    /// Derives from Control so the designer's components container and the Dispose override below
    /// own the context menus.
    /// </summary>
    public class CContextMenuManager : System.Windows.Forms.Control
    {
        /// <summary>
        /// Raised with the clicked RadMenuItem and the ICmd taken from its Tag; a click does
        /// nothing when there is no subscriber.
        /// </summary>
        public event MenuItemClick OnMenuItemClick;

        private TextControl m_textControl;
        private CUndoManager m_undoManager;

        /// <summary>
        /// Starts at -1 and is copied into the ID of any ICmdValue command just before
        /// OnMenuItemClick is raised.
        /// </summary>
        private int m_selectedElementId = -1;

        public CContextMenuManager(TextControl textControl, CUndoManager undoManager)
        {
            // Must run first, because it creates the menu item fields that the wiring below uses;
            // without it each Click subscription would throw NullReferenceException.
            InitializeComponent();

            m_textControl = textControl;
            m_undoManager = undoManager;

            Disposed += new EventHandler(This_Diposed);

            m_textControl.MouseUp += new MouseEventHandler(OnMouseUp);

            m_wndCommonUndoMenuItem.Click += new EventHandler(OnMenuItem_Click);
            // The common and field menus each get their own command instance of the same kind, so
            // a handler can tell them apart by reference.
            m_wndCommonUndoMenuItem.Tag = new CCmdUndoRedo(UndoRedoCmd.Undo);
            m_wndCommonRedoMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndCommonRedoMenuItem.Tag = new CCmdUndoRedo(UndoRedoCmd.Redo);
            m_wndCommonCutMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndCommonCutMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Cut);
            m_wndCommonCopyMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndCommonCopyMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Copy);
            m_wndCommonPasteMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndCommonPasteMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Paste);
            m_wndCommonSelectAllMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndCommonSelectAllMenuItem.Tag = new CCmdMisc(MiscCmd.SelectAll);

            m_wndFieldUndoMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldUndoMenuItem.Tag = new CCmdUndoRedo(UndoRedoCmd.Undo);
            m_wndFieldRedoMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldRedoMenuItem.Tag = new CCmdUndoRedo(UndoRedoCmd.Redo);
            m_wndFieldCutMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldCutMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Cut);
            m_wndFieldCopyMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldCopyMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Copy);
            m_wndFieldPasteMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldPasteMenuItem.Tag = new CCmdClipboard(ClipboardCmd.Paste);
            m_wndFieldDeleteFieldMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldDeleteFieldMenuItem.Tag = new CCmdMisc(MiscCmd.DeleteField);
            m_wndFieldSelectAllMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldSelectAllMenuItem.Tag = new CCmdMisc(MiscCmd.SelectAll);
            m_wndFieldPropertiesMenuItem.Click += new EventHandler(OnMenuItem_Click);
            m_wndFieldPropertiesMenuItem.Tag = new CCmdFieldProperties();            
        }

        /// <summary>
        /// Only the right button acts. The field menu takes precedence over the common menu, and
        /// any exception is swallowed so a failure never escapes the TextControl's MouseUp.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button != MouseButtons.Right)
                {
                    return;
                }

                if (WorkOnField())
                {
                    return;
                }

                WorkOnCommon();
            }
            catch { }
        }

        /// <returns>true if is working</returns>
        private bool WorkOnField()
        {
            // Stays null unless the caret lies inside some field, which makes the method return
            // false.
            TextField field = null;

            foreach (TextField tf in m_textControl.TextFields)
            {
                // A caret position p matches when tf.Start <= p < tf.Start + tf.Length - 1. For
                // Start 10 and Length 5, positions 10 to 13 match and 14 does not. The first
                // matching field wins.
                if (m_textControl.InputPosition.TextPosition < tf.Start || m_textControl.InputPosition.TextPosition >= tf.Start + tf.Length - 1)
                {
                    continue;
                }

                field = tf;
                break;
            }

            if (field == null)
            {
                return false;
            }

            m_wndFieldCutMenuItem.Enabled = true;
            m_wndFieldCopyMenuItem.Enabled = true;
            // Paste is disabled inside a field. Undo and Redo state here comes from the
            // TextControl itself, while the common menu reads it from m_undoManager.
            m_wndFieldPasteMenuItem.Enabled = false;
            m_wndFieldUndoMenuItem.Enabled = m_textControl.CanUndo;
            m_wndFieldRedoMenuItem.Enabled = m_textControl.CanRedo;
            
            // Cursor.Position is in screen coordinates, so it is converted to TextControl client
            // coordinates, which Show expects when a control is given.
            m_wndFieldContextMenu.Show(m_textControl, m_textControl.PointToClient(Cursor.Position));            

            return true;
        }

        private void This_Diposed(object sender, EventArgs e)
        {
            // Drops the TextControl reference once this control is disposed.
            m_textControl = null;
        }

        private void OnMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (OnMenuItemClick == null)
                {
                    return;
                }

                RadMenuItem menuItem = sender as RadMenuItem;
                if (menuItem == null)
                {
                    return;
                }

                // If the Tag is not an ICmd, cmd is null; the ICmdValue check then fails and null
                // is passed to subscribers.
                C2Common.ICmd cmd = menuItem.Tag as C2Common.ICmd;

                if (cmd is ICmdValue)
                {
                    (cmd as ICmdValue).ID = m_selectedElementId;
                }

                OnMenuItemClick(menuItem, cmd);
            }
            catch { }
        }

        /// <summary>
        /// Cut and Select All are not touched here and keep whatever Enabled state they already
        /// have.
        /// </summary>
        private void WorkOnCommon()
        {
            m_wndCommonUndoMenuItem.Enabled = m_undoManager.CanUndo;
            m_wndCommonRedoMenuItem.Enabled = m_undoManager.CanRedo;
            m_wndCommonCopyMenuItem.Enabled = m_textControl.CanCopy;
            m_wndCommonPasteMenuItem.Enabled = CanPaste();

            m_wndCommonContextMenu.Show(m_textControl, m_textControl.PointToClient(Cursor.Position));
        }

        private bool CanPaste()
        {
            // Inside an HTML tag, paste is refused when the clipboard holds "TxField" data.
            // Otherwise paste is allowed if the TextControl can paste or field data is on the
            // clipboard.
            bool isOutsideHtmlTag = CHtmlTagsHelper.IsOutsideHtmlTag(m_textControl.Text, m_textControl.InputPosition.TextPosition);
            bool canPasteText = m_textControl.CanPaste;
            bool isFieldOnClipboard = Clipboard.ContainsData("TxField");
            // Example: with the caret inside a tag and "TxField" on the clipboard, the result is
            // false even when CanPaste is true. Outside a tag, with CanPaste false but field data
            // present, the result is true.
            if (isOutsideHtmlTag == false)
            {
                if (isFieldOnClipboard)
                {
                    return false;
                }
            }

            if (canPasteText || isFieldOnClipboard)
            {
                return true;
            }

            return false;       
        }

        /// <summary>
        /// The components container owns all three RadContextMenus, which were created with it, so
        /// disposing it releases the menus before the base Control is disposed.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.m_wndCommonContextMenu = new global::Telerik.WinControls.UI.RadContextMenu(this.components);
            this.m_wndCommonUndoMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndCommonRedoMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem3 = new global::Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndCommonCutMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndCommonCopyMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndCommonPasteMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem4 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndCommonSelectAllMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();

            this.m_wndTableContextMenu = new global::Telerik.WinControls.UI.RadContextMenu(this.components);
            this.m_wndTableCutMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableCopyMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTablePasteMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem1 = new global::Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.radMenuItem1 = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableInsertColumnToLeft = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableInsertColumnToRight = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem2 = new global::Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndTableInsertRowAbove = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableInsertRowBelow = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuItem2 = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableDeleteMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableDeleteColumnMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndTableDeleteRowMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();

            this.m_wndFieldContextMenu = new global::Telerik.WinControls.UI.RadContextMenu(this.components);
            this.m_wndFieldUndoMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndFieldRedoMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem5 = new global::Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndFieldCutMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndFieldCopyMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndFieldPasteMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem7 = new Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndFieldSelectAllMenuItem = new Telerik.WinControls.UI.RadMenuItem();
            this.radMenuSeparatorItem6 = new global::Telerik.WinControls.UI.RadMenuSeparatorItem();
            this.m_wndFieldPropertiesMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.m_wndFieldDeleteFieldMenuItem = new global::Telerik.WinControls.UI.RadMenuItem();
            this.SuspendLayout();

            // 
            // this.m_wndCommonContextMenu
            //             
            this.m_wndCommonContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndCommonUndoMenuItem,
            this.m_wndCommonRedoMenuItem,
            this.radMenuSeparatorItem3,
            this.m_wndCommonCutMenuItem,
            this.m_wndCommonCopyMenuItem,
            this.m_wndCommonPasteMenuItem,
            this.radMenuSeparatorItem4,
            this.m_wndCommonSelectAllMenuItem});
            // 
            // this.m_wndCommonUndoMenuItem
            // 
            this.m_wndCommonUndoMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.Undo_16x16;
            this.m_wndCommonUndoMenuItem.Name = "m_wndCommonUndoMenuItem";
            this.m_wndCommonUndoMenuItem.Text = "&Undo";
            // 
            // this.m_wndCommonRedoMenuItem
            // 
            this.m_wndCommonRedoMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.Redo_16x16;
            this.m_wndCommonRedoMenuItem.Name = "m_wndCommonRedoMenuItem";
            this.m_wndCommonRedoMenuItem.Text = "&Redo";
            // 
            // this.radMenuSeparatorItem3
            // 
            this.radMenuSeparatorItem3.Name = "radMenuSeparatorItem3";
            this.radMenuSeparatorItem3.Text = "radMenuSeparatorItem3";
            // 
            // this.m_wndCommonCutMenuItem
            // 
            this.m_wndCommonCutMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardCut_16x16;
            this.m_wndCommonCutMenuItem.Name = "m_wndCommonCutMenuItem";
            this.m_wndCommonCutMenuItem.Text = "Cu&t";
            // 
            // this.m_wndCommonCopyMenuItem
            // 
            this.m_wndCommonCopyMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardCopy_16x16;
            this.m_wndCommonCopyMenuItem.Name = "m_wndCommonCopyMenuItem";
            this.m_wndCommonCopyMenuItem.Text = "&Copy";
            // 
            // this.m_wndCommonPasteMenuItem
            // 
            this.m_wndCommonPasteMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardPaste_16x16;
            this.m_wndCommonPasteMenuItem.Name = "m_wndCommonPasteMenuItem";
            this.m_wndCommonPasteMenuItem.Text = "&Paste";
            // 
            // this.radMenuSeparatorItem4
            // 
            this.radMenuSeparatorItem4.Name = "radMenuSeparatorItem4";
            this.radMenuSeparatorItem4.Text = "radMenuSeparatorItem4";
            // 
            // this.m_wndCommonSelectAllMenuItem
            // 
            this.m_wndCommonSelectAllMenuItem.Name = "m_wndCommonSelectAllMenuItem";
            this.m_wndCommonSelectAllMenuItem.Text = "&Select All";
            // 
            // this.m_wndTableContextMenu
            // 
            this.m_wndTableContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndTableCutMenuItem,
            this.m_wndTableCopyMenuItem,
            this.m_wndTablePasteMenuItem,
            this.radMenuSeparatorItem1,
            this.radMenuItem1,
            this.radMenuItem2});
            // 
            // this.m_wndTableCutMenuItem
            // 
            this.m_wndTableCutMenuItem.Name = "m_wndTableCutMenuItem";
            this.m_wndTableCutMenuItem.Text = "Cu&t";
            // 
            // this.m_wndTableCopyMenuItem
            // 
            this.m_wndTableCopyMenuItem.Name = "m_wndTableCopyMenuItem";
            this.m_wndTableCopyMenuItem.Text = "&Copy";
            // 
            // this.m_wndTablePasteMenuItem
            // 
            this.m_wndTablePasteMenuItem.Name = "m_wndTablePasteMenuItem";
            this.m_wndTablePasteMenuItem.Text = "&Paste";
            // 
            // this.radMenuSeparatorItem1
            // 
            this.radMenuSeparatorItem1.Name = "radMenuSeparatorItem1";
            this.radMenuSeparatorItem1.Text = "radMenuSeparatorItem1";
            // 
            // this.radMenuItem1
            // 
            this.radMenuItem1.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndTableInsertColumnToLeft,
            this.m_wndTableInsertColumnToRight,
            this.radMenuSeparatorItem2,
            this.m_wndTableInsertRowAbove,
            this.m_wndTableInsertRowBelow});
            this.radMenuItem1.Name = "radMenuItem1";
            this.radMenuItem1.Text = "&Insert";
            // 
            // this.m_wndTableInsertColumnToLeft
            // 
            this.m_wndTableInsertColumnToLeft.Name = "m_wndTableInsertColumnToLeft";
            this.m_wndTableInsertColumnToLeft.Text = "Insert Column to the &Left";
            // 
            // this.m_wndTableInsertColumnToRight
            // 
            this.m_wndTableInsertColumnToRight.Name = "m_wndTableInsertColumnToRight";
            this.m_wndTableInsertColumnToRight.Text = "Insert Column to the &Right";
            // 
            // this.radMenuSeparatorItem2
            // 
            this.radMenuSeparatorItem2.Name = "radMenuSeparatorItem2";
            this.radMenuSeparatorItem2.Text = "radMenuSeparatorItem2";
            // 
            // this.m_wndTableInsertRowAbove
            // 
            this.m_wndTableInsertRowAbove.Name = "m_wndTableInsertRowAbove";
            this.m_wndTableInsertRowAbove.Text = "Insert Row &Above";
            // 
            // this.m_wndTableInsertRowBelow
            // 
            this.m_wndTableInsertRowBelow.Name = "m_wndTableInsertRowBelow";
            this.m_wndTableInsertRowBelow.Text = "Insert Row &Below";
            // 
            // this.radMenuItem2
            // 
            this.radMenuItem2.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndTableDeleteMenuItem,
            this.m_wndTableDeleteColumnMenuItem,
            this.m_wndTableDeleteRowMenuItem});
            this.radMenuItem2.Name = "radMenuItem2";
            this.radMenuItem2.Text = "&Delete";
            // 
            // this.m_wndTableDeleteMenuItem
            // 
            this.m_wndTableDeleteMenuItem.Name = "m_wndTableDeleteMenuItem";
            this.m_wndTableDeleteMenuItem.Text = "&Table";
            // 
            // this.m_wndTableDeleteColumnMenuItem
            // 
            this.m_wndTableDeleteColumnMenuItem.Name = "m_wndTableDeleteColumnMenuItem";
            this.m_wndTableDeleteColumnMenuItem.Text = "Delete &Column";
            // 
            // this.m_wndTableDeleteRowMenuItem
            // 
            this.m_wndTableDeleteRowMenuItem.Name = "m_wndTableDeleteRowMenuItem";
            this.m_wndTableDeleteRowMenuItem.Text = "Delete &Row";

            // 
            // this.m_wndFieldContextMenu
            //
            this.m_wndFieldContextMenu.Items.AddRange(new Telerik.WinControls.RadItem[] {
            this.m_wndFieldUndoMenuItem,
            this.m_wndFieldRedoMenuItem,
            this.radMenuSeparatorItem5,
            this.m_wndFieldCutMenuItem,
            this.m_wndFieldCopyMenuItem,
            this.m_wndFieldPasteMenuItem,
            this.radMenuSeparatorItem7,
            this.m_wndFieldSelectAllMenuItem,
            this.radMenuSeparatorItem6,
            this.m_wndFieldDeleteFieldMenuItem,
            this.m_wndFieldPropertiesMenuItem});
            
            // 
            // this.m_wndFieldUndoMenuItem
            // 
            this.m_wndFieldUndoMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.Undo_16x16;
            this.m_wndFieldUndoMenuItem.Name = "m_wndFieldUndoMenuItem";
            this.m_wndFieldUndoMenuItem.Text = "&Undo";
            //
            // this.m_wndFieldRedoMenuItem
            // 
            this.m_wndFieldRedoMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.Redo_16x16;
            this.m_wndFieldRedoMenuItem.Name = "m_wndFieldRedoMenuItem";
            this.m_wndFieldRedoMenuItem.Text = "&Redo";
            //
            // this.radMenuSeparatorItem5
            // 
            this.radMenuSeparatorItem5.Name = "radMenuSeparatorItem5";
            this.radMenuSeparatorItem5.Text = "radMenuSeparatorItem5";
            //
            // this.m_wndFieldCutMenuItem
            // 
            this.m_wndFieldCutMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardCut_16x16;
            this.m_wndFieldCutMenuItem.Name = "m_wndFieldCutMenuItem";
            this.m_wndFieldCutMenuItem.Text = "C&ut";
            // 
            // this.m_wndFieldCopyMenuItem
            // 
            this.m_wndFieldCopyMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardCopy_16x16;
            this.m_wndFieldCopyMenuItem.Name = "m_wndFieldCopyMenuItem";
            this.m_wndFieldCopyMenuItem.Text = "&Copy";
            // 
            // this.m_wndFieldPasteMenuItem
            // 
            this.m_wndFieldPasteMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.ClipboardPaste_16x16;
            this.m_wndFieldPasteMenuItem.Name = "m_wndFieldPasteMenuItem";
            this.m_wndFieldPasteMenuItem.Text = "&Paste";
            //
            // this.radMenuSeparatorItem7
            // 
            this.radMenuSeparatorItem7.Name = "radMenuSeparatorItem7";
            this.radMenuSeparatorItem7.Text = "radMenuSeparatorItem7";
            //
            // this.m_wndFieldSelectAllMenuItem
            // 
            this.m_wndFieldSelectAllMenuItem.Name = "m_wndFieldSelectAllMenuItem";
            this.m_wndFieldSelectAllMenuItem.Text = "&Select All";
            //
            // this.radMenuSeparatorItem6
            // 
            this.radMenuSeparatorItem6.Name = "radMenuSeparatorItem6";
            this.radMenuSeparatorItem6.Text = "radMenuSeparatorItem6";
            // 
            // this.m_wndFieldPropertiesMenuItem
            // 
            this.m_wndFieldPropertiesMenuItem.Image = (global::System.Drawing.Image)global::C2HtmlEditor.HTML.Properties.Resources.FieldProperties_16x16;
            this.m_wndFieldPropertiesMenuItem.Name = "m_wndFieldPropertiesMenuItem";
            this.m_wndFieldPropertiesMenuItem.Text = "P&roperties...";
            //
            // this.m_wndFieldDeleteFieldMenuItem
            // 
            this.m_wndFieldDeleteFieldMenuItem.Name = "m_wndFieldDeleteFieldMenuItem";
            this.m_wndFieldDeleteFieldMenuItem.Text = "&Delete";
            
            ResumeLayout(false);
        }

        /// <summary>
        /// Container passed to each RadContextMenu constructor; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion

        /// <summary>
        /// Shown for a right-click outside any text field; its Undo, Redo, Copy and Paste states
        /// are set in WorkOnCommon.
        /// </summary>
        private RadContextMenu m_wndCommonContextMenu;

        private RadMenuItem m_wndCommonCutMenuItem;
        private RadMenuItem m_wndCommonCopyMenuItem;
        private RadMenuItem m_wndCommonPasteMenuItem;

        /// <summary>
        /// Table menu with Cut, Copy, Paste and the Insert and Delete submenus, built in
        /// InitializeComponent.
        /// </summary>
        private RadContextMenu m_wndTableContextMenu;

        private RadMenuSeparatorItem radMenuSeparatorItem1;
        private RadMenuItem m_wndTableCutMenuItem;
        private RadMenuItem m_wndTableCopyMenuItem;
        private RadMenuItem m_wndTablePasteMenuItem;
        private RadMenuItem radMenuItem1;
        private RadMenuItem m_wndTableInsertColumnToLeft;
        private RadMenuItem m_wndTableInsertColumnToRight;
        private RadMenuSeparatorItem radMenuSeparatorItem2;
        private RadMenuItem m_wndTableInsertRowAbove;
        private RadMenuItem m_wndTableInsertRowBelow;
        private RadMenuItem radMenuItem2;
        private RadMenuItem m_wndTableDeleteMenuItem;
        private RadMenuItem m_wndTableDeleteColumnMenuItem;
        private RadMenuItem m_wndTableDeleteRowMenuItem;

        private RadMenuItem m_wndCommonUndoMenuItem;
        private RadMenuItem m_wndCommonRedoMenuItem;

        private RadMenuSeparatorItem radMenuSeparatorItem3;
        private RadMenuSeparatorItem radMenuSeparatorItem4;
        private RadMenuItem m_wndCommonSelectAllMenuItem;

        /// <summary>
        /// Shown by WorkOnField when the caret is inside a text field; it adds Delete and
        /// Properties to the common entries.
        /// </summary>
        private RadContextMenu m_wndFieldContextMenu;

        private RadMenuItem m_wndFieldUndoMenuItem;
        private RadMenuItem m_wndFieldRedoMenuItem;

        private RadMenuSeparatorItem radMenuSeparatorItem5;

        private RadMenuItem m_wndFieldCutMenuItem;
        private RadMenuItem m_wndFieldCopyMenuItem;
        private RadMenuItem m_wndFieldPasteMenuItem;

        private RadMenuSeparatorItem radMenuSeparatorItem6;
        private RadMenuSeparatorItem radMenuSeparatorItem7;

        private RadMenuItem m_wndFieldSelectAllMenuItem;
        private RadMenuItem m_wndFieldPropertiesMenuItem;
        private RadMenuItem m_wndFieldDeleteFieldMenuItem;
    }
}
