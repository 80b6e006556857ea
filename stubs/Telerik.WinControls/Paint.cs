// Stands in for Telerik WinControls' painting surface (Telerik.WinControls.Paint.IGraphics and its GDI+
// implementation): the calls items make in PaintOverride, drawn with System.Drawing.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telerik.WinControls.Paint
{
    public interface IGraphics
    {
        void DrawString(string text, RectangleF rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText);

        void DrawRectangle(Rectangle rectangle, Color color);

        void DrawRectangle(Rectangle rectangle, Color color, PenAlignment penAlignment, float penWidth);

        void DrawLine(Color color, int x1, int y1, int x2, int y2);
    }

    /// <summary>
    /// IGraphics over a GDI+ Graphics. An inset pen is drawn inside the rectangle on every platform
    /// (libgdiplus centres it), so a pen as wide as half the rectangle fills it.
    /// </summary>
    public class RadGdiGraphics : IGraphics
    {
        private readonly Graphics m_graphics;

        public RadGdiGraphics(Graphics graphics)
        {
            m_graphics = graphics;
        }

        /// <summary>
        /// The text is placed in the rectangle as the string format says; the alignment is not applied
        /// on top of it.
        /// </summary>
        public void DrawString(string text, RectangleF rectangle, Font font, Color color, ContentAlignment alignment, StringFormat stringFormat, Orientation orientation, bool flipText)
        {
            using (StringFormat format = (StringFormat)stringFormat.Clone())
            using (Brush brush = new SolidBrush(color))
            {
                if (orientation == Orientation.Vertical)
                {
                    format.FormatFlags |= StringFormatFlags.DirectionVertical;
                }
                m_graphics.DrawString(text, font, brush, rectangle, format);
            }
        }

        public void DrawRectangle(Rectangle rectangle, Color color)
        {
            using (Pen pen = new Pen(color))
            {
                m_graphics.DrawRectangle(pen, rectangle);
            }
        }

        public void DrawRectangle(Rectangle rectangle, Color color, PenAlignment penAlignment, float penWidth)
        {
            if (penAlignment != PenAlignment.Inset)
            {
                using (Pen pen = new Pen(color, penWidth))
                {
                    m_graphics.DrawRectangle(pen, rectangle);
                }
                return;
            }
            if (penWidth * 2 >= rectangle.Width || penWidth * 2 >= rectangle.Height)
            {
                using (Brush brush = new SolidBrush(color))
                {
                    m_graphics.FillRectangle(brush, rectangle);
                }
                return;
            }
            using (Pen pen = new Pen(color, penWidth))
            {
                float half = penWidth / 2f;
                m_graphics.DrawRectangle(pen, rectangle.X + half, rectangle.Y + half, rectangle.Width - penWidth, rectangle.Height - penWidth);
            }
        }

        public void DrawLine(Color color, int x1, int y1, int x2, int y2)
        {
            using (Pen pen = new Pen(color))
            {
                m_graphics.DrawLine(pen, x1, y1, x2, y2);
            }
        }
    }
}
