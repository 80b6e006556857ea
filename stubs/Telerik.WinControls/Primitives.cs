// Stands in for Telerik WinControls' primitives (Telerik.WinControls.Primitives): the fill and the
// border a panel paints with.
using System.Drawing;

namespace Telerik.WinControls.Primitives
{
    /// <summary>
    /// An element's background colour.
    /// </summary>
    public class FillPrimitive : RadElement
    {
        public Color BackColor { get; set; } = Color.Empty;
    }

    /// <summary>
    /// An element's border: one width and colour for all sides, or one per side (FourBorders).
    /// </summary>
    public class BorderPrimitive : RadElement
    {
        public BorderBoxStyle BoxStyle { get; set; } = BorderBoxStyle.SingleBorder;

        public float Width { get; set; } = 1f;

        public float LeftWidth { get; set; } = 1f;

        public float TopWidth { get; set; } = 1f;

        public float RightWidth { get; set; } = 1f;

        public float BottomWidth { get; set; } = 1f;

        public Color LeftColor { get; set; } = Color.Gray;

        public Color TopColor { get; set; } = Color.Gray;

        public Color RightColor { get; set; } = Color.Gray;

        public Color BottomColor { get; set; } = Color.Gray;

        public Color LeftShadowColor { get; set; }

        public Color TopShadowColor { get; set; }

        public Color RightShadowColor { get; set; }

        public Color BottomShadowColor { get; set; }

        /// <summary>
        /// Fills each side's band inside the rectangle with its colour.
        /// </summary>
        public void Draw(Graphics g, Rectangle r)
        {
            bool bFour = BoxStyle == BorderBoxStyle.FourBorders;
            DrawBand(g, LeftColor, r.Left, r.Top, bFour ? LeftWidth : Width, r.Height);
            DrawBand(g, RightColor, r.Right - (bFour ? RightWidth : Width), r.Top, bFour ? RightWidth : Width, r.Height);
            DrawBand(g, TopColor, r.Left, r.Top, r.Width, bFour ? TopWidth : Width);
            DrawBand(g, BottomColor, r.Left, r.Bottom - (bFour ? BottomWidth : Width), r.Width, bFour ? BottomWidth : Width);
        }

        private static void DrawBand(Graphics g, Color color, float x, float y, float width, float height)
        {
            if (width <= 0 || height <= 0)
            {
                return;
            }
            using (Brush brush = new SolidBrush(color))
            {
                g.FillRectangle(brush, x, y, width, height);
            }
        }
    }
}
