using System.Collections.Generic;

namespace C2HtmlEditor.HTML.Controls
{
    /// <summary>
    /// Stores the original styles of highlighted elements by their source index.
    /// </summary>
    public class CHtmlControlsHighlighterItemsContainer
    {
        /// <summary>
        /// At most one entry per source index. The first one added wins.
        /// </summary>
        private Dictionary<int, CHtmlControlsHighlighterItem> m_items = new Dictionary<int, CHtmlControlsHighlighterItem>();

        public void Add(int id, CHtmlControlsHighlighterItem item)
        {
            CHtmlControlsHighlighterItem existing;
            // A duplicate id keeps the existing item and drops the new one, so an earlier snapshot
            // is never overwritten.
            if (m_items.TryGetValue(id, out existing))
                return;

            m_items.Add(id, item);
        }

        public void Remove(int id)
        {
            m_items.Remove(id);
        }

        /// <summary>
        /// Returns the stored item and removes it from the container.
        /// </summary>
        public CHtmlControlsHighlighterItem Get(int id)
        {
            CHtmlControlsHighlighterItem item;
            if (m_items.TryGetValue(id, out item))
            {
                Remove(id);
                return item;
            }

            return null;
        }
    }
}
