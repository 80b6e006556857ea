using System.Drawing;
using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A text box whose frame the renderer draws after the box paints itself.
    /// </summary>
    public class C2TextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT)
            {
                using (Graphics g = CreateGraphics())
                {
                    C2Renderer.Instance.DrawTextBox(this, new PaintEventArgs(g, ClientRectangle));
                }
            }
        }
    }
}
