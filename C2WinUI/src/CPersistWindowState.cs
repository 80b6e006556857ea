using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace C2WinUI
{
    /// <summary>
    /// Keeps a window's bounds and maximized state between runs: restores them when the window
    /// loads and stores them when it closes, in a file named by the window's PersistWindowID in
    /// the user's application data.
    /// </summary>
    public class CPersistWindowState
    {
        private readonly Form m_form;
        private readonly string m_strPath;

        public CPersistWindowState(Form form)
        {
            m_form = form;
            string strId = (form as IPersistWindow)?.PersistWindowID ?? form.GetType().FullName;
            m_strPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "C2WinUI", "Windows", strId + ".txt");
            m_form.Load += OnLoad;
            m_form.FormClosed += OnClosed;
        }

        private void OnLoad(object sender, EventArgs e)
        {
            if (!File.Exists(m_strPath))
            {
                return;
            }

            // Stored as "left top width height maximized".
            string[] values = File.ReadAllText(m_strPath).Split(' ');
            Rectangle bounds = new Rectangle(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]), int.Parse(values[3]));
            if (Array.Exists(Screen.AllScreens, s => s.WorkingArea.IntersectsWith(bounds)))
            {
                m_form.StartPosition = FormStartPosition.Manual;
                m_form.Bounds = bounds;
            }

            if (bool.Parse(values[4]))
            {
                m_form.WindowState = FormWindowState.Maximized;
            }
        }

        private void OnClosed(object sender, FormClosedEventArgs e)
        {
            Rectangle bounds = m_form.WindowState == FormWindowState.Normal ? m_form.Bounds : m_form.RestoreBounds;
            Directory.CreateDirectory(Path.GetDirectoryName(m_strPath));
            File.WriteAllText(m_strPath, string.Format("{0} {1} {2} {3} {4}", bounds.Left, bounds.Top, bounds.Width, bounds.Height, m_form.WindowState == FormWindowState.Maximized));
        }
    }
}
