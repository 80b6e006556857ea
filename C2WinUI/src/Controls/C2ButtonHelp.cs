/*
 * Mouse events drive State through SetState, which stores the new state and invalidates the
 * button, so every enter, leave, press or release repaints it and OnPaint picks the image that
 * matches. A click first runs the normal Click handlers and then hands NavigationUrl to the shell,
 * showing any failure in a message box rather than letting it escape.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using C2WinControls.Controls;

namespace C2WinUI.Controls
{
    /// <summary>
    /// The Help button of the dialogs: a click opens NavigationUrl in the browser. Unless
    /// SystemPainting is set it draws itself: the image for its state (normal, hover, pressed)
    /// before the text, a border when Border is set, and the focus cues when DisplayFocuseCues is.
    /// </summary>
    public class C2ButtonHelp : Button
    {
        public bool Border { get; set; }

        public bool DisplayFocuseCues { get; set; }

        public Image ImageOnHover { get; set; }

        public Image ImageOnNormal { get; set; }

        public Image ImageOnPressed { get; set; }

        public string NavigationUrl { get; set; }

        /// <summary>
        /// Written by the mouse handlers and read by OnPaint to pick the image; setting it directly
        /// does not repaint, unlike SetState.
        /// </summary>
        public PushButtonState State { get; set; }

        public EnumButtonStyle Style { get; set; }

        public bool SystemPainting { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // base.OnClick runs first, so Click subscribers are notified even when there is no URL
            // to open.
            if (string.IsNullOrEmpty(NavigationUrl))
            {
                return;
            }

            try
            {
                // Whatever Process.Start throws for this string, for example when nothing can open
                // it, is caught below and shown to the user.
                Process.Start(NavigationUrl);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, string.Format("Unable to open {0}.\r\n\r\n{1}", NavigationUrl, ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            SetState(PushButtonState.Hot);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            SetState(PushButtonState.Normal);
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            SetState(PushButtonState.Pressed);
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing over the button goes back to Hot because the pointer is still there;
            // releasing after dragging off the button goes to Normal.
            SetState(ClientRectangle.Contains(e.Location) ? PushButtonState.Hot : PushButtonState.Normal);
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (SystemPainting)
            {
                base.OnPaint(e);
                return;
            }

            // Clearing to the parent's colour makes the button blend into its container; without a
            // parent it uses its own BackColor.
            e.Graphics.Clear(Parent?.BackColor ?? BackColor);
            Rectangle bounds = ClientRectangle;
            Image image = State == PushButtonState.Pressed ? ImageOnPressed : State == PushButtonState.Hot ? ImageOnHover : ImageOnNormal;
            // A missing hover or pressed image falls back to the normal image; with no image at
            // all, the text gets the whole client area.
            image = image ?? ImageOnNormal;
            if (null != image)
            {
                // For an 80x24 button and a 16x16 image, the image is drawn at x=2, y=(24-16)/2=4,
                // and the text rectangle starts at x=20 with width 80-16-4=60.
                e.Graphics.DrawImage(image, bounds.Left + 2, bounds.Top + (bounds.Height - image.Height) / 2, image.Width, image.Height);
                bounds = new Rectangle(bounds.Left + image.Width + 4, bounds.Top, bounds.Width - image.Width - 4, bounds.Height);
            }

            TextRenderer.DrawText(e.Graphics, Text, Font, bounds, Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (Border)
            {
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            }

            if (DisplayFocuseCues && Focused)
            {
                // The focus rectangle is inset 2 pixels so that it sits inside the border drawn
                // above.
                ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(ClientRectangle, -2, -2));
            }
        }

        private void SetState(PushButtonState state)
        {
            State = state;
            Invalidate();
        }
    }
}
