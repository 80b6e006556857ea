using System;
using System.Windows.Forms;

namespace C2WinUI
{
    /// <summary>
    /// Runs an action on a control from any thread: through Invoke when the caller is not on the
    /// control's thread, directly otherwise; a control already closed and disposed is left alone.
    /// </summary>
    public static class CControlExtensions
    {
        public static void InvokeEx<T>(this T control, Action<T> action) where T : Control
        {
            if (control.IsDisposed)
            {
                return;
            }

            if (control.InvokeRequired && control.IsHandleCreated)
            {
                control.Invoke(action, control);
            }
            else
            {
                action(control);
            }
        }
    }
}
