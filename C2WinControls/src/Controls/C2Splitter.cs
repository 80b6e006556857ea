using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A splitter with the renderer's three-dot grip in its middle.
    /// </summary>
    public class C2Splitter : Splitter
    {
        public C2Splitter()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            C2Renderer.Instance.DrawSplitter(this, e);
        }
    }
}
