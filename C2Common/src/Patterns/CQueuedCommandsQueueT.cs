using System.Collections.Generic;

namespace C2Common.Patterns
{
    /// <summary>
    /// A thread-safe first-in first-out queue of commands, emptied as a whole by its processing
    /// thread.
    /// </summary>
    public class CQueuedCommandsQueueT<T>
    {
        private readonly object m_syncRoot = new object();
        private List<T> m_items = new List<T>();

        public void Add(T item)
        {
            lock (m_syncRoot)
            {
                m_items.Add(item);
            }
        }

        /// <summary>
        /// Takes every queued command out of the queue, oldest first.
        /// </summary>
        public List<T> GetAllItems()
        {
            lock (m_syncRoot)
            {
                List<T> items = m_items;
                m_items = new List<T>();
                return items;
            }
        }
    }
}
