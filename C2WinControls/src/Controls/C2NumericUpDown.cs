using System.Drawing;
using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    /// <summary>
    /// A numeric up-down whose arrow buttons the renderer paints in their normal, hover and pressed
    /// states. IntButtonIndex is -1 while neither button is under the pointer.
    /// </summary>
    public class C2NumericUpDown : NumericUpDown
    {
        private EnumNumericUpDown m_state = EnumNumericUpDown.UpButtonNormal;

        public C2NumericUpDown()
        {
            IntButtonIndex = -1;
        }

        public EnumNumericUpDown State
        {
            get { return m_state; }
            set
            {
                m_state = value;
                Invalidate();
            }
        }

        public Rectangle BtnRectangleUP { get; set; }

        public Rectangle BtnRectangleDown { get; set; }

        public int IntButtonIndex { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (BtnRectangleUP.Contains(e.Location))
            {
                IntButtonIndex = 0;
                State = e.Button == MouseButtons.Left ? EnumNumericUpDown.UpButtonPressed : EnumNumericUpDown.UpButtonHover;
            }
            else if (BtnRectangleDown.Contains(e.Location))
            {
                IntButtonIndex = 1;
                State = e.Button == MouseButtons.Left ? EnumNumericUpDown.DownButtonPressed : EnumNumericUpDown.DownButtonHover;
            }
            else
            {
                IntButtonIndex = -1;
                State = EnumNumericUpDown.UpButtonNormal;
            }
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            base.OnMouseLeave(e);
            IntButtonIndex = -1;
            State = EnumNumericUpDown.UpButtonNormal;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            C2Renderer.Instance.DrawNumericUpDown(this, e);
        }
    }
}
