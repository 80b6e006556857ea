using System;
using System.Collections;
using System.Windows.Forms;

namespace C2WinUI
{
    /// <summary>
    /// Sorts a list view by the text of one column; a click on a column header sorts by that
    /// column, and a second click on the same header reverses the order.
    /// </summary>
    public class CListViewColumnSortHelper : IComparer
    {
        private ListView m_listView;
        private int m_iColumn;
        private SortOrder m_order;

        public void Attach(ListView listView, int iColumn, SortOrder order)
        {
            m_listView = listView;
            m_iColumn = iColumn;
            m_order = order;
            m_listView.ColumnClick += OnColumnClick;
            m_listView.ListViewItemSorter = this;
        }

        public void Detach()
        {
            if (null == m_listView)
            {
                return;
            }

            m_listView.ColumnClick -= OnColumnClick;
            m_listView.ListViewItemSorter = null;
            m_listView = null;
        }

        public int Compare(object x, object y)
        {
            int iResult = string.Compare(GetText((ListViewItem)x), GetText((ListViewItem)y), StringComparison.CurrentCultureIgnoreCase);
            return m_order == SortOrder.Descending ? -iResult : iResult;
        }

        private string GetText(ListViewItem item)
        {
            return m_iColumn < item.SubItems.Count ? item.SubItems[m_iColumn].Text : string.Empty;
        }

        private void OnColumnClick(object sender, ColumnClickEventArgs e)
        {
            m_order = (e.Column == m_iColumn && m_order == SortOrder.Ascending) ? SortOrder.Descending : SortOrder.Ascending;
            m_iColumn = e.Column;
            m_listView.Sort();
        }
    }
}
