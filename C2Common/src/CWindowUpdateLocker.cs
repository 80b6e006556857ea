using System;
using System.Windows.Forms;

namespace C2Common
{
    /// <summary>
    /// Stops a window from redrawing from its creation until it is disposed, then redraws it once.
    /// </summary>
    public class CWindowUpdateLocker : IDisposable
    {
        private readonly Control m_control;

        public CWindowUpdateLocker(IntPtr hWnd)
        {
            m_control = Control.FromHandle(hWnd);
            if (m_control != null)
            {
                m_control.SuspendLayout();
            }
        }

        public void Dispose()
        {
            if (m_control != null)
            {
                m_control.ResumeLayout(false);
                m_control.Invalidate();
            }
        }
    }
}
