using System;
using System.Windows.Forms;

namespace C2Common
{
    /// <summary>
    /// Shows the wait cursor from its creation until it is disposed, then the cursor it replaced.
    /// </summary>
    public class CWaitCursor : IDisposable
    {
        private readonly Cursor m_previous;

        public CWaitCursor()
        {
            m_previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
