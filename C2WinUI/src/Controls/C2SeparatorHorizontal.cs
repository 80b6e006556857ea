/*
 * Draws a line across the vertical middle of the control; changing either property invalidates the
 * control so the line is redrawn at once.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace C2WinUI.Controls
{
    /// <summary>
    /// A horizontal line across the control, drawn in BrushColor with PenDashStyle.
    /// </summary>
    public class C2SeparatorHorizontal : Control
    {
        private Color m_brushColor = SystemColors.ControlDark;
        private DashStyle m_penDashStyle = DashStyle.Solid;

        public C2SeparatorHorizontal()
        {
            // ResizeRedraw repaints on every resize, keeping the line centred and full width. A
            // transparent background shows only the line over the parent.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw, true);
            BackColor = Color.Transparent;
            TabStop = false;
        }

        public Color BrushColor
        {
            get { return m_brushColor; }
            set { m_brushColor = value; Invalidate(); }
        }

        public DashStyle PenDashStyle
        {
            get { return m_penDashStyle; }
            set { m_penDashStyle = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A new pen is created for each paint and disposed when painting ends.
            using (Pen pen = new Pen(m_brushColor) { DashStyle = m_penDashStyle })
            {
                // Integer division: a Height of 9 puts the line at y=4.
                int iY = Height / 2;
                e.Graphics.DrawLine(pen, 0, iY, Width, iY);
            }
        }
    }
}
