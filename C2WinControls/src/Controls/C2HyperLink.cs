using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A link label in the theme's link colours and font.
    /// </summary>
    public class C2HyperLink : LinkLabel
    {
        public C2HyperLink()
        {
            C2Renderer.Instance.DrawHyperLink(this);
        }
    }
}
