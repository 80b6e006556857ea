using System.Drawing;
using System.Windows.Forms;

namespace C2WinUI
{
    /// <summary>
    /// An owner-drawn combo box that draws each CComboBoxItem's image before its text.
    /// </summary>
    public class CImageComboBox : ComboBox
    {
        public CImageComboBox()
        {
            // OwnerDrawFixed routes every row through OnDrawItem, and all rows get the same
            // height.
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                object item = Items[e.Index];
                Rectangle bounds = e.Bounds;
                Image image = (item as CComboBoxItem)?.Image;
                if (null != image)
                {
                    // The image is scaled to the row height with its aspect kept. A 32×16 image in
                    // a 20-pixel row is drawn 40 pixels wide.
                    int iWidth = image.Width * bounds.Height / image.Height;
                    e.Graphics.DrawImage(image, bounds.Left + 1, bounds.Top, iWidth, bounds.Height);
                    // The text starts 4 pixels past the right edge of the image.
                    bounds = new Rectangle(bounds.Left + iWidth + 4, bounds.Top, bounds.Width - iWidth - 4, bounds.Height);
                }

                TextRenderer.DrawText(e.Graphics, item.ToString(), e.Font, bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            }

            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
