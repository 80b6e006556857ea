using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C2WinUI
{
    /// <summary>
    /// What SelectedIndexChanging carries: the index about to be selected; Cancel keeps the current
    /// selection.
    /// </summary>
    public class ItemChangingEventArgs : CancelEventArgs
    {
        public ItemChangingEventArgs(int iIndex)
        {
            Index = iIndex;
        }

        public int Index { get; private set; }
    }

    /// <summary>
    /// A list view that asks before the selection moves to another item: SelectedIndexChanging is
    /// raised first, and a cancelled change puts the selection back on the item selected before
    /// (PreviousSelectedIndex, -1 for none) without raising SelectedIndexChanged.
    /// </summary>
    public class ListViewEx : ListView
    {
        private ListViewItem m_previousItem;
        private bool m_bReverting;

        public delegate void SelectedIndexChangingEventHandler(object sender, ItemChangingEventArgs e);

        public event SelectedIndexChangingEventHandler SelectedIndexChanging;

        public int PreviousSelectedIndex
        {
            get { return null != m_previousItem ? m_previousItem.Index : -1; }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            if (m_bReverting)
            {
                return;
            }

            if (SelectedItems.Count > 0)
            {
                ListViewItem item = SelectedItems[0];
                if (item != m_previousItem && !IsChangeAllowed(item.Index))
                {
                    m_bReverting = true;
                    item.Selected = false;
                    if (PreviousSelectedIndex >= 0)
                    {
                        m_previousItem.Selected = true;
                        m_previousItem.Focused = true;
                    }

                    m_bReverting = false;
                    return;
                }

                m_previousItem = item;
            }

            base.OnSelectedIndexChanged(e);
        }

        private bool IsChangeAllowed(int iIndex)
        {
            var args = new ItemChangingEventArgs(iIndex);
            SelectedIndexChanging?.Invoke(this, args);
            return !args.Cancel;
        }
    }
}
