using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace C2.Interop
{
    /// <summary>
    /// Window-coordinate calls of user32, done on the Windows Forms controls behind the handles so
    /// they work where user32 is not there.
    /// </summary>
    public static class CUser32
    {
        /// <summary>
        /// Maps points from one window's client coordinates to another's (a zero handle is the screen).
        /// Returns the horizontal offset in the low word and the vertical one in the high word.
        /// </summary>
        public static int MapWindowPoints(HandleRef hWndFrom, HandleRef hWndTo, ref Point pt, int cPoints)
        {
            Control from = hWndFrom.Wrapper as Control ?? Control.FromHandle(hWndFrom.Handle);
            Control to = hWndTo.Wrapper as Control ?? Control.FromHandle(hWndTo.Handle);
            Point origin = from != null ? from.PointToScreen(Point.Empty) : Point.Empty;
            Point target = to != null ? to.PointToScreen(Point.Empty) : Point.Empty;
            int dx = origin.X - target.X;
            int dy = origin.Y - target.Y;
            pt.Offset(dx, dy);
            return (dx & 0xFFFF) | (dy << 16);
        }
    }
}
