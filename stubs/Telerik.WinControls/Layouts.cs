// Stands in for Telerik WinControls' layout panels (Telerik.WinControls.Layouts): the panel that holds
// a tab's image and text, sized to the text.
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.Layouts
{
    /// <summary>
    /// Lays out its item's image and text; its size is the size of the item's text.
    /// </summary>
    public class ImageAndTextLayoutPanel : RadElement
    {
        public new Size Size
        {
            get
            {
                Control host = HostControl;
                Font font = host != null ? host.Font : Control.DefaultFont;
                return TextRenderer.MeasureText(Parent != null ? Parent.Text : Text, font);
            }
        }
    }
}
