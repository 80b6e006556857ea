using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace C2WinControls
{
    /// <summary>
    /// Reports an error to the user: the message given and the exception's, in an error box over the
    /// owner window. The exception goes to the trace too.
    /// </summary>
    public static class CDlgErrorReport
    {
        public static void Show(string strMessage, Exception exc)
        {
            Show(strMessage, exc, null);
        }

        public static void Show(Exception exc, IWin32Window owner)
        {
            Show(null, exc, owner);
        }

        public static void Show(string strMessage, Exception exc, IWin32Window owner)
        {
            Trace.WriteLine(exc);
            string strText = string.IsNullOrEmpty(strMessage) ? exc.Message : strMessage + Environment.NewLine + Environment.NewLine + exc.Message;
            MessageBox.Show(owner, strText, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
