using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A tool tip the renderer sizes and paints: the control's text as title over the tip text.
    /// </summary>
    public class C2ToolTip : ToolTip
    {
        public C2ToolTip()
        {
            Init();
        }

        public C2ToolTip(IContainer container) : base(container)
        {
            Init();
        }

        public Rectangle ToolTipBounds { get; set; }

        private void Init()
        {
            OwnerDraw = true;
            Popup += delegate(object sender, PopupEventArgs e) { C2Renderer.Instance.DrawToolTipPopup(this, e); };
            Draw += delegate(object sender, DrawToolTipEventArgs e) { C2Renderer.Instance.DrawToolTip(this, e); };
        }
    }
}
