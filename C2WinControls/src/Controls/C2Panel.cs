using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A panel the renderer frames in its parent and fills with the theme's panel colour.
    /// </summary>
    public class C2Panel : Panel
    {
        public C2Panel()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Parent != null)
            {
                C2Renderer.Instance.DrawPanel(this, e);
            }
        }
    }
}
