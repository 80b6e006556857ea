/*
 * Initialize records the buttons and sets their first state, and from then on every selection
 * change calls UpdateButtons. Removal, whether from the Remove button or the Delete key, goes
 * through the same gate: there must be a selection, then the optional confirmation, then the
 * DeleteItems veto.
 */
using System;
using System.Linq;
using System.Windows.Forms;

namespace C2WinUI.Controls
{
    /// <summary>
    /// A list view tied to its Add, Edit and Remove buttons: Edit and Remove are enabled only while
    /// an item is selected, a double-click edits, and Remove or the Delete key removes the
    /// selected items once DeleteItems agrees.
    /// </summary>
    public class C2ListView : ListView
    {
        private Button m_buttonEdit;
        private Button m_buttonRemove;
        private bool m_bAskBeforeDelete;

        public event Func<ListView.SelectedListViewItemCollection, bool> DeleteItems;

        /// <summary>
        /// Until this is called, m_buttonEdit is null, so UpdateButtons and double-click do
        /// nothing.
        /// </summary>
        public void Initialize(Button buttonAdd, Button buttonEdit, Button buttonRemove, bool bAskBeforeDelete)
        {
            m_buttonEdit = buttonEdit;
            m_buttonRemove = buttonRemove;
            m_bAskBeforeDelete = bAskBeforeDelete;
            m_buttonRemove.Click += (sender, e) => RemoveSelectedItems();
            UpdateButtons();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            UpdateButtons();
        }

        protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
        {
            base.OnItemSelectionChanged(e);
            UpdateButtons();
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // A double-click reuses the Edit button's own Click handlers, and only while something
            // is selected.
            if (null != m_buttonEdit && SelectedItems.Count > 0)
            {
                m_buttonEdit.PerformClick();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (Keys.Delete == e.KeyCode)
            {
                RemoveSelectedItems();
            }
        }

        private void RemoveSelectedItems()
        {
            if (SelectedItems.Count == 0)
            {
                return;
            }

            if (m_bAskBeforeDelete && DialogResult.Yes != MessageBox.Show(this, "Remove the selected items?", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                return;
            }

            // Returning false cancels the removal. With no subscriber the items are removed
            // directly. With several subscribers, only the last handler's return value counts.
            if (null != DeleteItems && !DeleteItems(SelectedItems))
            {
                return;
            }

            // The selection is copied to an array first, because removing an item changes
            // SelectedItems while it is being enumerated.
            foreach (ListViewItem item in SelectedItems.Cast<ListViewItem>().ToArray())
            {
                Items.Remove(item);
            }

            // The removed items were the selection, so this normally disables Edit and Remove.
            UpdateButtons();
        }

        private void UpdateButtons()
        {
            if (null == m_buttonEdit)
            {
                return;
            }

            m_buttonEdit.Enabled = SelectedItems.Count > 0;
            m_buttonRemove.Enabled = SelectedItems.Count > 0;
        }
    }
}
