/*
 * Paints the library's custom controls with GDI+, taking colours, fonts, margins and corner radii
 * from an ITheme. Most public draw methods come in pairs: one overload passes the renderer's own
 * Theme to the other, which takes a theme explicitly. Several shared helpers still read the Theme
 * property whatever theme was passed, so callers that pass a different theme also depend on Theme
 * being set. These helpers are the combo button painter, DrawBorder, the DrawText defaults and the
 * button half-gradient radius. Drawing methods usually save the Graphics smoothing or pixel-offset
 * mode, change it for their own shapes and put it back before returning. A see-through look is
 * built by painting the parent into a bitmap and copying it under the control before the control's
 * own shapes are drawn.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Runtime.InteropServices;
using System.Reflection;

using C2.Interop;
using ContentAlignment = System.Drawing.ContentAlignment;

namespace C2WinControls.Controls.Themes
{
    public class C2Renderer : IRenderer
    {
        /// <summary>
        /// Size of the downward triangle drawn on DropDown-style buttons: 6 pixels wide and 4 high.
        /// </summary>
        private Size m_arrowSize = new Size(6, 4);
        private Size m_moreSize = new Size(7, 7);
        /// <summary>
        /// Filled once, on first read of DisabledImageColorMatrix, and then shared by every
        /// disabled image this renderer creates.
        /// </summary>
        private ColorMatrix m_disabledImageColorMatrix;

        /// <summary>
        /// Lock used only by Instance to make sure two threads racing on first access create a
        /// single renderer.
        /// </summary>
        private static object m_syncRoot = new Object();

        /// <summary>
        /// Each renderer starts with its own C2Theme. Instance keeps one shared renderer, but
        /// nothing stops code from creating further ones with separate themes.
        /// </summary>
        public C2Renderer()
        {
            Theme = new C2Theme();
        }

        /// <summary>
        /// ThreadSafe Singleton pattern
        /// </summary>
        public static C2Renderer Instance
        {
            get
            {
                // The first test skips the lock once the renderer exists, so later reads cost no
                // locking.
                if (m_instance == null)
                {
                    lock (m_syncRoot)
                    {
                        // Tested again inside the lock: a second thread that passed the outer test
                        // while the first was constructing would otherwise build another renderer.
                        if (m_instance == null)
                        {
                            m_instance = new C2Renderer();
                        }
                    }
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Volatile so a thread reading it outside the lock sees either null or a fully built
        /// renderer.
        /// </summary>
        private static volatile C2Renderer m_instance;

        /// <summary>
        /// Backing store for Theme. The setter accepts null; the short DrawText overloads return
        /// early on null, but most other paths read members from it directly.
        /// </summary>
        private ITheme m_themeTable;
        /// <summary>
        /// Gets or sets the style object for this renderer.
        /// </summary>
        public ITheme Theme
        {
            get { return m_themeTable; }
            set { m_themeTable = value; }
        }

        #region Button
        /// <summary>
        /// Paints a button in layers: the parent's image under it, then a rounded state fill, an
        /// optional rounded border, centred text, the focus cue and, for DropDown style, an arrow.
        /// Enabled is tested before State, so a disabled control always gets the disabled fill and
        /// ButtonDisableTextColor text. An enabled button whose State is Disabled gets the disabled
        /// fill and border, but its text uses ButtonTextColor and it can show the focus cue. The
        /// layer order matters because each step paints over the one before it.
        /// </summary>
        public void DrawButton(C2Button btn, PaintEventArgs pe, ITheme theme)
        {
            DrawTransparentBackground(pe, btn);
            if (btn.Enabled != true)
            {
                DrawDisableState(pe, btn.ClientRectangle, theme);
                if (btn.Border == true)
                {
                    DrawBorder(pe.Graphics, btn.ClientRectangle, theme.ButtonDisableStateBorder, theme.ButtonCorners);
                }

                // Text is centred both ways and cut at a word with an ellipsis when it does not
                // fit the client rectangle.
                StringFormat sf = new StringFormat(Theme.TextStringFormatFlags);
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisWord;
                sf.LineAlignment = StringAlignment.Center;
                // With Show, an ampersand in the text is not drawn; it underlines the character
                // after it instead.
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                DrawText(pe.Graphics, btn.Text, btn.ClientRectangle, theme.ButtonDisableTextColor, new Padding(), theme.ButtonFont, sf);
            }
            else
            {
                switch (btn.State)
                {
                    case PushButtonState.Normal:
                        DrawNormalState(pe, btn.ClientRectangle, theme);
                        if (btn.Border == true)
                        {
                            DrawBorder(pe.Graphics, btn.ClientRectangle, theme.ButtonNormalStateBorder, theme.ButtonCorners);
                        }
                        break;
                    case PushButtonState.Hot:
                        DrawHotState(pe, btn.ClientRectangle, theme);
                        if (btn.Border == true)
                        {
                            DrawBorder(pe.Graphics, btn.ClientRectangle, theme.ButtonHotStateBorder, theme.ButtonCorners);
                        }
                        break;
                    case PushButtonState.Pressed:
                        DrawPressedState(pe, btn.ClientRectangle, theme);
                        if (btn.Border == true)
                        {
                            DrawBorder(pe.Graphics, btn.ClientRectangle, theme.ButtonPressedStateBorder, theme.ButtonCorners);
                        }
                        break;
                    case PushButtonState.Disabled:
                        DrawDisableState(pe, btn.ClientRectangle, theme);
                        if (btn.Border == true)
                        {
                            DrawBorder(pe.Graphics, btn.ClientRectangle, theme.ButtonDisableStateBorder, theme.ButtonCorners);
                        }
                        break;
                }

                StringFormat sf = new StringFormat(Theme.TextStringFormatFlags);
                sf.Alignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisWord;
                sf.LineAlignment = StringAlignment.Center;
                sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                DrawText(pe.Graphics, btn.Text, btn.ClientRectangle, theme.ButtonTextColor, new Padding(), theme.ButtonFont, sf);

                // The dotted cue is drawn only in the enabled branch and only when the control
                // asks for focus cues and has focus.
                if (btn.DisplayFocuseCues && btn.Focused)
                {
                    DrawFocus(pe.Graphics, btn.ClientRectangle, theme);
                }
            }

            // The arrow is drawn for both enabled and disabled buttons, always in
            // ButtonArrowColor.
            if (btn.Style == EnumButtonStyle.DropDown)
            {
                SmoothingMode smoothingMode = pe.Graphics.SmoothingMode;
                PixelOffsetMode pixelOffsetMode = pe.Graphics.PixelOffsetMode;
                pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                // The arrow box sits 12 pixels in from the right edge, with its top 2 pixels above
                // the vertical middle. For a 100x30 button it is (88, 13, 6, 4), so the triangle's
                // tip lands at (91, 17).
                DrawArrow(pe.Graphics, new Rectangle(btn.ClientRectangle.Width - 12, btn.ClientRectangle.Y + btn.ClientRectangle.Height / 2 - 2,
                    m_arrowSize.Width, m_arrowSize.Height), theme.ButtonArrowColor, EnumArrowDirection.Down);
                // The modes saved before the arrow are put back so later painting on the same
                // Graphics is not affected.
                pe.Graphics.SmoothingMode = smoothingMode;
                pe.Graphics.PixelOffsetMode = pixelOffsetMode;
            }
        }

        public void DrawButton(C2Button btn, PaintEventArgs pe)
        {
            DrawButton(btn, pe, Theme);
        }
        #endregion

        #region Image Button
        /// <summary>
        /// Fallback look for an image button with nothing to show: a white fill and a red one-pixel
        /// outline. The outline goes through DrawBorder, so it is skipped when Theme.Combo_Border
        /// is false.
        /// </summary>
        public void DrawImageButtonNoImage(C2ImageButton btn, PaintEventArgs pe)
        {
            DrawBackground(pe, btn.ClientRectangle, Color.White);
            DrawBorder(pe, btn.ClientRectangle, Color.Red);
        }

        public void DrawImageButton(C2ImageButton btn, PaintEventArgs pe)
        {
            DrawImageButton(btn, pe, Theme);
        }

        /// <summary>
        /// Picks the image that matches the button's state and stretches it over the whole client
        /// rectangle. The parent's background goes underneath it first, in three steps: a clear to
        /// the parent's BackColor, the visual-style parent background, then the bitmap copy from
        /// DrawTransparentBackground. The first step reads btn.Parent directly, so the button must
        /// be inside a parent when it paints.
        /// </summary>
        public void DrawImageButton(C2ImageButton btn, PaintEventArgs pe, ITheme theme)
        {
            SmoothingMode sm = pe.Graphics.SmoothingMode;
            pe.Graphics.Clear(btn.Parent.BackColor);
            ButtonRenderer.DrawParentBackground(pe.Graphics, btn.ClientRectangle, btn);
            DrawTransparentBackground(pe, btn);

            // A disabled control ignores State and always shows a greyed copy of ImageOnNormal.
            // That copy is built again on every paint.
            if (btn.Enabled)
            {
                switch (btn.State)
                {
                    case PushButtonState.Normal:
                        DrawImage(pe.Graphics, btn.ClientRectangle, btn.ImageOnNormal);
                        break;
                    case PushButtonState.Hot:
                        DrawImage(pe.Graphics, btn.ClientRectangle, btn.ImageOnHover);
                        break;
                    case PushButtonState.Pressed:
                        DrawImage(pe.Graphics, btn.ClientRectangle, btn.ImageOnPressed);
                        break;
                    case PushButtonState.Disabled:
                        // A greyed copy is drawn and disposed; the stored normal image stays as it is.
                        using (Image image = CreateDisabledImage(btn.ImageOnNormal))
                        {
                            DrawImage(pe.Graphics, btn.ClientRectangle, image);
                        }
                        break;
                }
                if (btn.DisplayFocuseCues && btn.Focused)
                {
                    DrawFocus(pe.Graphics, btn.ClientRectangle, theme);
                }
            }
            else
            {
                using (Image image = CreateDisabledImage(btn.ImageOnNormal))
                {
                    DrawImage(pe.Graphics, btn.ClientRectangle, image);
                }
            }
            pe.Graphics.SmoothingMode = sm;
        }
        #endregion

        #region Button's State
        private void DrawDisableState(PaintEventArgs pevent, Rectangle r, ITheme theme)
        {
            float[] factors, position;
            // A blend with factor 1 from start to end gives the end colour across the whole disabled
            // gradient; GDI+ wants its positions to run from 0 to 1.
            factors = new float[2] { 1, 1 };
            // Each factor is the share of the end colour at the matching position, so the two
            // arrays must be the same length.
            position = new float[2] { 0, 1 };
            DrawButtonInState(pevent.Graphics, r, theme.ButtonDisableStateGradientStart, theme.ButtonDisableStateGradientEnd, theme.ButtonDisableStateBackground,
                factors, position, theme.ButtonCorners);
        }

        /// <summary>
        /// Shifts gradually from 0.2 of the end colour at the top of the gradient to all of it at
        /// the bottom. DrawButtonInState paints only the lower half, so the visible part covers
        /// positions 0.5 to 1, going from factor 0.5 to 1.
        /// </summary>
        private void DrawNormalState(PaintEventArgs pevent, Rectangle r, ITheme theme)
        {
            float[] factors =     {0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.8f, 0.9f, 1f };
            float[] position =    {0f,   0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 1f };
            DrawButtonInState(pevent.Graphics, r, theme.ButtonNormalStateGradientStart, theme.ButtonNormalStateGradientEnd, theme.ButtonNormalStateBackground, 
                factors, position, theme.ButtonCorners);
        }

        /// <summary>
        /// Stays near the start colour (0.1) for most of the height, then moves to the end colour
        /// from position 0.7 on, so the lower half is almost all end colour.
        /// </summary>
        private void DrawPressedState(PaintEventArgs pevent, Rectangle r, ITheme theme)
        {
            float[] factors = {0.1f,   0.8f, 0.9f, 1f,   1f };
            float[] position = { 0f,  0.7f,  0.8f, 0.9f, 1f };
            DrawButtonInState(pevent.Graphics, r, theme.ButtonPressedStateGradientStart, theme.ButtonPressedStateGradientEnd, theme.ButtonPressedStateBackground, 
                factors, position, theme.ButtonCorners);
        }

        /// <summary>
        /// Starts at an even mix (0.5) and rises to the full end colour, which gives a flatter
        /// gradient than the normal state.
        /// </summary>
        private void DrawHotState(PaintEventArgs pevent, Rectangle r, ITheme theme)
        {
            float[] factors = { 0.5f, 0.5f, 0.6f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
            float[] position = { 0f,    0.4f,    0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
            DrawButtonInState(pevent.Graphics, r, theme.ButtonHotStateGradientStart, theme.ButtonHotStateGradientEnd, theme.ButtonHotStateBackground, 
                factors, position, theme.ButtonCorners);
        }

        /// <summary>
        /// Fills the whole rounded button in backgroudnColor, then lays a vertical gradient over
        /// the lower half only, rounded just at its south corners. The brush spans the full
        /// rectangle r, so blend positions refer to the whole height and the half that is filled
        /// shows positions 0.5 to 1. For r = (0,0,100,30) the gradient path covers (0,15,100,15).
        /// The lower half takes its radius from the renderer's Theme.ButtonCorners, while the
        /// background uses the buttonCorners argument.
        /// </summary>
        private void DrawButtonInState(Graphics graphics, Rectangle r, Color startColor, Color endColor, Color backgroudnColor, float[] factors, float[] positions, int buttonCorners)
        {
            // background part
            DrawButtonBackground(graphics, r, backgroudnColor, buttonCorners);
            // interest part
            SmoothingMode old = graphics.SmoothingMode;
            // Anti-aliasing smooths the curved corners; the previous mode is put back at the end.
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush brush = new LinearGradientBrush(r, startColor, endColor, LinearGradientMode.Vertical))
            {
                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = positions;
                ((LinearGradientBrush)brush).Blend = blend;
                using (GraphicsPath gp = RoundRectangle(new Rectangle(new Point(r.X, r.Y + r.Height / 2), new Size(r.Width, r.Height / 2)),
                    Theme.ButtonCorners, EnumCorners.South))
                {
                    graphics.FillPath(brush, gp);
                }
            }
            graphics.SmoothingMode = old;
        }

        private void DrawButtonBackground(Graphics g, Rectangle r, Color backgroudnColor)
        {
            using (Brush brush = new SolidBrush(backgroudnColor))
            {
                using (GraphicsPath gp = RoundRectangle(r, Theme.ButtonCorners))
                {
                    SmoothingMode old = g.SmoothingMode;
                    PixelOffsetMode oldOffset = g.PixelOffsetMode;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.FillPath(brush, gp);
                    g.SmoothingMode = old;
                    g.PixelOffsetMode = oldOffset;
                }
            }
        }

        /// <summary>
        /// Fills r as a rounded shape with all four corners curved by buttonCorners. Smoothing and
        /// pixel offset are raised only around the fill and then put back.
        /// </summary>
        private void DrawButtonBackground(Graphics g, Rectangle r, Color backgroudnColor, int buttonCorners)
        {
            using (Brush brush = new SolidBrush(backgroudnColor))
            {
                using (GraphicsPath gp = RoundRectangle(r, buttonCorners, EnumCorners.All))
                {
                    SmoothingMode old = g.SmoothingMode;
                    PixelOffsetMode oldOffset = g.PixelOffsetMode;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.FillPath(brush, gp);
                    g.SmoothingMode = old;
                    g.PixelOffsetMode = oldOffset;
                }
            }
        }
        #endregion

        #region CheckBox
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawCheckBox(C2CheckBox chb, PaintEventArgs pe)
        {
            DrawCheckBox(chb, pe, Theme);
        }

        /// <summary>
        /// Draws a themed box at (0, 2), sized like the system check box glyph, then the caption to
        /// its right and a focus cue around the caption. The checked-and-hot states pair a start
        /// colour with DrawGlyphBackground's fixed end colour: hot states start from the hot start
        /// colour, the others from the end colour, which gives a plain fill. A disabled control
        /// ignores State: only Checked decides whether the tick appears, and disabled border and
        /// text colours are used.
        /// </summary>
        public void DrawCheckBox(C2CheckBox chb, PaintEventArgs pe, ITheme theme)
        {
            SmoothingMode smoothingMode = pe.Graphics.SmoothingMode;
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Size glyphSize = CheckBoxRenderer.GetGlyphSize(pe.Graphics, CheckBoxState.UncheckedNormal);

            DrawTransparentBackground(pe, chb);
            // The box size comes from CheckBoxRenderer, so it follows the system's glyph size
            // rather than a theme value.
            Rectangle boxInnerRectangle = new Rectangle(new Point(0, 2), glyphSize);
            if (chb.Enabled)
            {
                switch (chb.State)
                {
                    case EnumProCheckState.Checked:
                        DrawGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawBorder(pe, boxInnerRectangle, theme.CheckBoxGlyphBorderColor);
                        DrawCheckBoxGlyph(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphColor);
                        break;
                    case EnumProCheckState.Unchecked:
                        DrawGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawBorder(pe, boxInnerRectangle, theme.CheckBoxGlyphBorderColor);
                        break;
                    case EnumProCheckState.UncheckedHot:
                        DrawGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundStartColor);
                        DrawBorder(pe, boxInnerRectangle, theme.CheckBoxGlyphBorderColor);
                        break;
                    case EnumProCheckState.CheckedHot:
                        DrawGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundStartColor);
                        DrawBorder(pe, boxInnerRectangle, theme.CheckBoxGlyphBorderColor);
                        DrawCheckBoxGlyph(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphColor);
                        break;
                }
                // The caption starts 2 pixels past the box and is drawn left-aligned, vertically
                // centred, without extra padding.
                DrawText(pe.Graphics, chb.Text, new Rectangle(chb.ClientRectangle.X + boxInnerRectangle.Width + 2,
                    chb.ClientRectangle.Y, chb.ClientRectangle.Width, chb.ClientRectangle.Height), theme.CheckBoxFontColor, StringAlignment.Near,
                    new Padding(), theme.CheckBoxFont, theme.TextStringFormatFlags);
                if (chb.Focused)
                {
                    // The focus rectangle starts at the box's right edge and reaches one pixel
                    // above and below the client area. DrawFocus then pulls it inward by the
                    // theme's margin.
                    DrawFocus(pe.Graphics, new Rectangle(
                        chb.ClientRectangle.X + boxInnerRectangle.Width, chb.ClientRectangle.Y - 1,
                        chb.ClientRectangle.Width - boxInnerRectangle.Width,
                        chb.ClientRectangle.Height + 2), theme);
                }
            }
            else
            {
                DrawGlyphBackground(pe.Graphics, boxInnerRectangle, theme.ButtonDisableStateBackground);
                DrawBorder(pe, boxInnerRectangle, theme.ButtonDisableStateBorder);
                // The tick is drawn in the disabled border colour so it matches the box outline.
                if (chb.Checked) { DrawCheckBoxGlyph(pe.Graphics, boxInnerRectangle, theme.ButtonDisableStateBorder); }
                DrawText(pe.Graphics, chb.Text, new Rectangle(chb.ClientRectangle.X + boxInnerRectangle.Width + 2,
                    chb.ClientRectangle.Y, chb.ClientRectangle.Width, chb.ClientRectangle.Height),
                    theme.ButtonDisableStateBorder, StringAlignment.Near, new Padding(), theme.CheckBoxFont, theme.TextStringFormatFlags);
            }

            pe.Graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Draws a tick as two 1.8-pixel lines inside a fixed 12-pixel square. The square is
        /// left-aligned in r and centred vertically. For r = (0, 2, 13, 13), y = 2 + (13 - 12) / 2
        /// = 2, so the tick runs (3,8) to (5,11) to (10,6). High-quality pixel offset is used only
        /// for these lines.
        /// </summary>
        public void DrawCheckBoxGlyph(Graphics g, Rectangle r, Color glyphColor)
        {
            PixelOffsetMode oldMode = g.PixelOffsetMode;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            int w = 12;
            int x = r.Left;
            int y = (r.Top) + ((r.Height - w) / 2);
            Rectangle rectangle = new Rectangle(x, y, w, w);
            using (Brush brush = new SolidBrush(glyphColor))
            {
                using (Pen pn = new Pen(brush, 1.8f))
                {
                    Point p1 = new Point(rectangle.Left + 3, rectangle.Top + 6);
                    Point p2 = new Point(rectangle.Left + 5, rectangle.Top + 9);
                    Point p3 = new Point(rectangle.Left + 10, rectangle.Top + 4);

                    g.DrawLine(pn, p1, p2);
                    g.DrawLine(pn, p2, p3);
                }
            }
            g.PixelOffsetMode = oldMode;
        }

        /// <summary>
        /// Fills r with a vertical gradient from background to the renderer's
        /// CheckBoxGlyphHotBackgroundEndColor. Every factor equals its position, so the change is
        /// linear: at 0.5 down the box the colour is an even mix. When background is that same end
        /// colour the fill is plain.
        /// </summary>
        private void DrawGlyphBackground(Graphics g, Rectangle r, Color background)
        {
            float[] factors = {0.0f,  0.2f, 0.3f, 0.5f, 0.8f, 0.9f, 1.0f };
            float[] position = {0.0f, 0.2f, 0.3f, 0.5f, 0.8f, 0.9f, 1.0f, };
            using (Brush brush = new LinearGradientBrush(r, background, Theme.CheckBoxGlyphHotBackgroundEndColor, LinearGradientMode.Vertical))
            {
                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = position;
                ((LinearGradientBrush)brush).Blend = blend;
                g.FillRectangle(brush, r);
            }
        }
        #endregion

        #region RadioButton
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawRadioButton(C2RadioButton rb, PaintEventArgs pe)
        {
            DrawRadioButton(rb, pe, Theme);
        }

        /// <summary>
        /// Draws a round glyph at (0, 2), sized like the system radio glyph, plus a dot 3 pixels in
        /// from each side when checked, then the caption and focus cue. For a 13x13 glyph the dot
        /// is (3, 5, 7, 7). The enabled branch first lays a plain base circle, then redraws
        /// background and border for the state. A disabled control ignores State and uses Checked
        /// to decide on the dot.
        /// </summary>
        public void DrawRadioButton(C2RadioButton rb, PaintEventArgs pe, ITheme theme)
        {
            SmoothingMode smoothingMode = pe.Graphics.SmoothingMode;
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            DrawTransparentBackground(pe, rb);
            Size glyphSize = RadioButtonRenderer.GetGlyphSize(pe.Graphics, RadioButtonState.UncheckedNormal);
            Rectangle boxInnerRectangle = new Rectangle(new Point(0, 2), glyphSize);
            Rectangle checkedRectangle = new Rectangle(
                boxInnerRectangle.X + 3, boxInnerRectangle.Y + 3, boxInnerRectangle.Width - 6, boxInnerRectangle.Height - 6);
            if (rb.Enabled)
            {
                DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundEndColor, theme.CheckBoxGlyphHotBackgroundEndColor);
                switch (rb.State)
                {
                    case RadioButtonState.CheckedHot:
                        DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundEndColor, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawRadioButtonGlyphBorder(pe.Graphics, boxInnerRectangle, theme.RadioButtonHotGlyphBorderColor);
                        // The checked-hot dot uses the hot glyph colour, while checked-normal uses
                        // black.
                        DrawRadioButtonGlyph(pe.Graphics, checkedRectangle, theme.RadioButtonHotGlyphColor);
                        break;
                    case RadioButtonState.CheckedNormal:
                        DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.RadioButtonSelectedGlyphBackgroundColor, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawRadioButtonGlyphBorder(pe.Graphics, boxInnerRectangle, theme.RadioButtonSelectedGlyphBorderColor);
                        DrawRadioButtonGlyph(pe.Graphics, checkedRectangle, Color.Black);
                        break;
                    case RadioButtonState.UncheckedHot:
                        DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.RadioButtonHotGlyphColor, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawRadioButtonGlyphBorder(pe.Graphics, boxInnerRectangle, theme.RadioButtonHotGlyphBorderColor);
                        break;
                    case RadioButtonState.UncheckedNormal:
                        DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.CheckBoxGlyphHotBackgroundEndColor, theme.CheckBoxGlyphHotBackgroundEndColor);
                        DrawRadioButtonGlyphBorder(pe.Graphics, boxInnerRectangle, theme.RadioButtonNormalGlyphBorderColor);
                        break;
                }
                // The enabled caption uses the theme's text margin and font. The disabled caption
                // below uses the shorter overload, which takes the renderer Theme's margin and
                // font.
                DrawText(pe.Graphics, rb.Text, new Rectangle(rb.ClientRectangle.X + boxInnerRectangle.Width + 2,
                    rb.ClientRectangle.Y, rb.ClientRectangle.Width, rb.ClientRectangle.Height), theme.LabelTextColor, StringAlignment.Near,
                    theme.TextMargin, theme.TextFont);
                if (rb.Focused)
                {
                    // The cue starts 2 pixels past the glyph and extends one pixel above and below
                    // the client area.
                    DrawFocus(pe.Graphics, new Rectangle(
                        rb.ClientRectangle.X + boxInnerRectangle.Width + 2, rb.ClientRectangle.Y - 1,
                        rb.ClientRectangle.Width - boxInnerRectangle.Width,
                        rb.ClientRectangle.Height + 2), theme);
                }
            }
            else
            {
                DrawRadioButtonGlyphBackground(pe.Graphics, boxInnerRectangle, theme.ButtonDisableStateBackground, theme.CheckBoxGlyphHotBackgroundEndColor);
                DrawRadioButtonGlyphBorder(pe.Graphics, boxInnerRectangle, theme.RadioButtonDisabledGlyphColor);
                if (rb.Checked) { DrawRadioButtonGlyph(pe.Graphics, checkedRectangle, theme.RadioButtonDisabledGlyphColor); }
                DrawText(pe.Graphics, rb.Text, new Rectangle(rb.ClientRectangle.X + boxInnerRectangle.Width + 2,
                    rb.ClientRectangle.Y, rb.ClientRectangle.Width, rb.ClientRectangle.Height), theme.ButtonDisableStateBorder, StringAlignment.Near);
            }

            pe.Graphics.SmoothingMode = smoothingMode;
        }

        /// <summary>
        /// Fills the circle with a vertical gradient that starts at 0.7 of the end colour and
        /// reaches the end colour at 0.8 of the height. The bottom fifth is plain end colour.
        /// </summary>
        private void DrawRadioButtonGlyphBackground(Graphics g, Rectangle r, Color backgroundColorStart, Color backgroundColorEnd)
        {
            float[] factors = { 0.7f, 1.0f, 1f, 1f };
            float[] position = { 0f, 0.8f, 0.9f, 1f };
            using (Brush brush = new LinearGradientBrush(r, backgroundColorStart, backgroundColorEnd, LinearGradientMode.Vertical))
            {
                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = position;
                ((LinearGradientBrush)brush).Blend = blend;
                g.FillEllipse(brush, r);
            }
        }

        /// <summary>
        /// Outlines the circle with a one-pixel pen; the pen is disposed after use.
        /// </summary>
        private void DrawRadioButtonGlyphBorder(Graphics g, Rectangle r, Color border)
        {
            using (Pen pen = new Pen(border))
            {
                g.DrawEllipse(pen, r);
            }
        }

        /// <summary>
        /// Fills the dot as a plain ellipse inside r.
        /// </summary>
        private void DrawRadioButtonGlyph(Graphics g, Rectangle r, Color glyphColor)
        {
            using (Brush brush = new SolidBrush(glyphColor))
            {
                g.FillEllipse(brush, r);
            }
        }
        #endregion

        #region Panel
        /// <summary>
        /// Paints a two-band frame around the panel on the parent's window surface, using the
        /// parent's client coordinates taken from panel.Location. Example: a 100x50 panel at (20,
        /// 30) with padding 5 all round gets an outer fill (15, 25, 110, 60). The inner fill (19,
        /// 29, 102, 52) is then painted over it, so 4 pixels of outer colour stay visible and the
        /// last pixel is inner colour. The panel's own clip area is filled only when it has no
        /// background image.
        /// </summary>
        public void DrawPanel(C2Panel panel, PaintEventArgs pe, ITheme theme)
        {
            // A Graphics from the parent's handle is needed because the frame lies outside the
            // panel, where pe.Graphics cannot draw. It is disposed right after the two fills.
            using (Graphics g = Graphics.FromHwnd(panel.Parent.Handle)) // draw in parent coordinates
            {
                using (Brush brush1 = new SolidBrush(theme.PanelBorderColorOutside))
                {
                    g.FillRectangle(brush1, new Rectangle(
                        new Point(panel.Location.X - theme.PanelWorkspacePadding.Left, panel.Location.Y - theme.PanelWorkspacePadding.Top),
                        new Size(panel.Width + theme.PanelWorkspacePadding.Horizontal, panel.Height + theme.PanelWorkspacePadding.Vertical)
                        ));
                }
                using (Brush brush2 = new SolidBrush(theme.PanelBorderColorInside))
                {
                    g.FillRectangle(brush2, new Rectangle(
                        new Point(panel.Location.X - 1, panel.Location.Y - 1),
                        new Size(panel.Width + 2, panel.Height + 2)
                        ));
                }
            }
            if (panel.BackgroundImage == null)
            {
                using (Brush brush3 = new SolidBrush(theme.PanelBackgroundColor))
                {
                    pe.Graphics.FillRectangle(brush3, pe.ClipRectangle);
                }
            }
        }

        public void DrawPanel(C2Panel panel, PaintEventArgs pe)
        {
            DrawPanel(panel, pe, Theme);
        }
        #endregion

        #region ComboBox
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawComboBox(C2ComboBox combo, PaintEventArgs pevent)
        {
            DrawComboBox(combo, pevent, Theme);
        }

        /// <summary>
        /// State picks the field colours and the look of the drop button. The button painters read
        /// the renderer's Theme, not the theme argument. A dashed focus cue goes 2 pixels outside
        /// the control when it has focus and is enabled. The selected item's text is drawn only
        /// when an item is selected.
        /// </summary>
        public void DrawComboBox(C2ComboBox combo, PaintEventArgs pevent, ITheme theme)
        {
            switch (combo.State)
            {
                case ComboBoxState.Normal:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundBorderColor);
                    DrawNormalButton(pevent, combo.ClientRectangle);
                    break;
                case ComboBoxState.Hot:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundBorderColor);
                    DrawHotButton(pevent, combo.ClientRectangle);
                    break;
                case ComboBoxState.Pressed:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundBorderColor);
                    DrawPressedButton(pevent, combo.ClientRectangle);
                    break;
                case ComboBoxState.Disabled:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundDisabledColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundDisabledBorderColor);
                    DrawDisabledButton(pevent, combo.ClientRectangle);
                    break;
            }

            if (combo.Focused && combo.Enabled)
            {
                DrawComboBoxFocus(pevent.Graphics, combo.ClientRectangle, theme);
            }

            if (combo.SelectedIndex > -1)
            {
                // TextBounds is stored on the combo as the client area less a square of the
                // control's height on the right. Example: 120x22 gives (0, 0, 98, 22).
                combo.TextBounds = new Rectangle(combo.ClientRectangle.Location,
                            new Size(combo.Width - combo.Height, combo.Height));
                // The text rectangle is shrunk by TextMargin here, and the same TextMargin is
                // passed again as padding, so DrawText shrinks it a second time.
                DrawText(pevent.Graphics, combo.SelectedItem.ToString(), new Rectangle(
                    combo.TextBounds.Location.X + theme.TextMargin.Left, combo.TextBounds.Location.Y + theme.TextMargin.Top,
                    combo.TextBounds.Width - theme.TextMargin.Horizontal, combo.TextBounds.Height - theme.TextMargin.Vertical), theme.TextColor, StringAlignment.Near,
                    theme.TextMargin, theme.TextFont);
            }
        }

        public void DrawCheckedComboBox(C2CheckedComboBox combo, PaintEventArgs pevent)
        {
            DrawCheckedComboBox(combo, pevent, Theme);
        }
        /// <summary>
        /// Same layout as DrawComboBox, but there is no Pressed look: Pressed and any other state
        /// fall to the Normal branch. The text is the checked items joined by ", ", for example
        /// "Red, Green, Blue". It is drawn in the renderer Theme's colour, font and margin.
        /// </summary>
        public void DrawCheckedComboBox(C2CheckedComboBox combo, PaintEventArgs pevent, ITheme theme)
        {
            switch (combo.State)
            {
                case ComboBoxState.Hot:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundBorderColor);
                    DrawHotButton(pevent, combo.ClientRectangle);
                    break;
                case ComboBoxState.Disabled:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundDisabledColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundDisabledBorderColor);
                    DrawDisabledButton(pevent, combo.ClientRectangle);
                    break;
                case ComboBoxState.Normal:
                default:
                    DrawBackground(pevent, combo.ClientRectangle, theme.Combo_BackgroundColor1);
                    DrawBorder(pevent, combo.ClientRectangle, theme.Combo_BackgroundBorderColor);
                    DrawNormalButton(pevent, combo.ClientRectangle);
                    break;
            }

            if (combo.Focused && combo.Enabled)
            {
                DrawComboBoxFocus(pevent.Graphics, combo.ClientRectangle, theme);
            }

            if (combo.DropdownItems.CheckedItems.Count > 0)
            {
                StringBuilder sb = new StringBuilder();
                bool first = true;
                foreach (object item in combo.DropdownItems.CheckedItems)
                {
                    if (!first) { sb.Append(", "); }
                    first = false;
                    sb.Append(item.ToString());
                }
                combo.TextBounds = new Rectangle(combo.ClientRectangle.Location,
                            new Size(combo.Width - combo.Height, combo.Height));
                DrawText(pevent.Graphics, sb.ToString(), new Rectangle(
                    combo.TextBounds.Location.X + theme.TextMargin.Left, combo.TextBounds.Location.Y + theme.TextMargin.Top,
                    combo.TextBounds.Width - theme.TextMargin.Horizontal, combo.TextBounds.Height - theme.TextMargin.Vertical), Theme.TextColor, StringAlignment.Near);
            }
        }

        /// <summary>
        /// Widens r by 2 pixels on each side before handing it to DrawFocus. Example: (0, 0, 120,
        /// 22) becomes (-2, -2, 124, 26), which DrawFocus then insets by the theme's focus margin.
        /// </summary>
        public void DrawComboBoxFocus(Graphics g, Rectangle r, ITheme theme)
        {
            int delta = 2;
            Rectangle rect = new Rectangle(r.Left - delta,
                r.Top - delta, r.Width + 2 * delta, r.Height + 2 * delta);
            DrawFocus(g, rect, theme);
        }

        /// <summary>
        /// Owner-draw handler for drop-down list rows. It returns at once for the edit part and for
        /// index -1. The combo's Selected row gets the selected gradient and border. A row whose
        /// state is exactly none, NoAccelerator, or NoAccelerator with NoFocusRect gets a white
        /// fill and the system focus rectangle. Every other state mix goes to the hot branch.
        /// </summary>
        public void DrawComboBoxItem(C2ComboBox combo, DrawItemEventArgs e, ITheme theme)
        {
            if ((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit || e.Index < 0) { return; }

            Rectangle tmp = e.Bounds;
            if (combo.Selected == e.Index && (e.State & DrawItemState.ComboBoxEdit) != DrawItemState.ComboBoxEdit)
            {
                // The gradient box is larger than the row (1 pixel up and left, 4 wider and
                // taller), so the row shows only part of the 90-degree gradient.
                using (Brush brush = new LinearGradientBrush(
                    new Rectangle(tmp.Left - 1, e.Bounds.Top - 1, e.Bounds.Width + 4, e.Bounds.Height + 4),
                    theme.Combo_ItemSelectedBackgroundColor1, theme.Combo_ItemSelectedBackgroundColor2, 90.0f))
                {
                    e.Graphics.FillRectangle(brush, tmp);
                    // DrawRectangle covers width+1 by height+1 pixels, so the outline box is cut
                    // by one to stay inside the row.
                    tmp.Height = tmp.Height - 1;
                    tmp.Width = tmp.Width - 1;
                    e.Graphics.DrawRectangle(new Pen(theme.Combo_ItemSelectedBorderColor), tmp);
                }
            }
            else if (e.State == (DrawItemState.NoAccelerator | DrawItemState.NoFocusRect)
                || e.State == DrawItemState.NoAccelerator || (int)e.State == 0)
            {
                e.Graphics.FillRectangle(new SolidBrush(Color.White), tmp);
                e.DrawFocusRectangle();
            }
            else//hot items in the list will go to this branch
            {
                using (Brush brush = new LinearGradientBrush(
                    new Rectangle(tmp.Left - 1, e.Bounds.Top - 1, e.Bounds.Width + 4, e.Bounds.Height + 4),
                    theme.Combo_ItemHotBackgroundColor1, theme.Combo_ItemHotBackgroundColor2, 90.0f))
                {
                    e.Graphics.FillRectangle(brush, tmp);
                    tmp.Height = tmp.Height - 1;
                    tmp.Width = tmp.Width - 1;
                    e.Graphics.DrawRectangle(new Pen(theme.Combo_ItemHotBorderColor), tmp);
                }
            }

            // The text comes from Items[e.Index], so e.Index must be a valid item index; the early
            // return has already excluded -1.
            string tekst = combo.Items[e.Index].ToString();
            if (e.Index >= 0)
            {
                DrawText(e.Graphics, tekst, e.Bounds, theme.TextColor, StringAlignment.Near,
                    theme.TextMargin, theme.TextFont);
            }
        }

        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawComboBoxItem(C2ComboBox combo, DrawItemEventArgs e)
        {
            DrawComboBoxItem(combo, e, Theme);
        }

        #region Button's state
        /// <summary>
        /// Passes the normal-state colours, the border and background switches, and the arrow
        /// colour from the renderer Theme to the combo button painter.
        /// </summary>
        protected void DrawNormalButton(PaintEventArgs pevent, Rectangle arrowBtn)
        {
            DrawButtonInState(pevent, arrowBtn, Theme.Combo_ButtonNormalBackgroundColor1, Theme.Combo_ButtonNormalBackgroundColor2, Theme.Combo_ButtonNormalBorderColor, 
                Theme.Combo_ButtonNormalBorder, Theme.Combo_ButtonNormalBackground, Theme.Combo_Arrow);
        }
        /// <summary>
        /// Same as DrawNormalButton, with the hot-state values.
        /// </summary>
        protected void DrawHotButton(PaintEventArgs pevent, Rectangle arrowBtn)
        {
            DrawButtonInState(pevent, arrowBtn, Theme.Combo_ButtonHotBackgroundColor1, Theme.Combo_ButtonHotBackgroundColor2, Theme.Combo_ButtonHotBorderColor,
                Theme.Combo_ButtonHotBorder, Theme.Combo_ButtonHotBackground, Theme.Combo_Arrow);
        }
        /// <summary>
        /// Same as DrawNormalButton, with the pressed-state values.
        /// </summary>
        protected void DrawPressedButton(PaintEventArgs pevent, Rectangle arrowBtn)
        {
            DrawButtonInState(pevent, arrowBtn, Theme.Combo_ButtonPressedBackgroundColor1, Theme.Combo_ButtonPressedBackgroundColor2, Theme.Combo_ButtonPressedBorderColor,
                Theme.Combo_ButtonPressedBorder, Theme.Combo_ButtonPressedBackground, Theme.Combo_Arrow);
        }
        /// <summary>
        /// Same as DrawNormalButton, with the disabled values and the disabled arrow colour.
        /// </summary>
        protected void DrawDisabledButton(PaintEventArgs pevent, Rectangle arrowBtn)
        {
            DrawButtonInState(pevent, arrowBtn, Theme.Combo_ButtonDisabledBackgroundColor1, Theme.Combo_ButtonDisabledBackgroundColor2, Theme.Combo_ButtonDisabledBorderColor,
                Theme.Combo_ButtonDisabledBorder, Theme.Combo_ButtonDisabledBackground, Theme.Combo_ArrowDisabled);
        }
        
        /// <summary>
        /// arrowBtn is the whole control rectangle. The button is a square at its right end: x =
        /// right - height + 2, y + 1, width height - 4, height height - 3. A 120x22 control gives
        /// (100, 1, 18, 19). The gradient fill and the border are each optional, and the arrow is
        /// always drawn.
        /// </summary>
        private void DrawButtonInState(PaintEventArgs pevent, Rectangle arrowBtn, Color color1, Color color2, Color borderColor, bool border, bool background, Color arrowColor)
        {
            Rectangle dropdownBtn = new Rectangle();
            dropdownBtn.X = arrowBtn.X + arrowBtn.Width - arrowBtn.Height + 2;
            dropdownBtn.Y = arrowBtn.Y + 1;
            dropdownBtn.Width = arrowBtn.Height - 4;
            dropdownBtn.Height = arrowBtn.Height - 3;
            if (background)
            {
                // The brush spans the whole control, plus a margin, so the button shows only the
                // slice of the vertical gradient at its own height.
                using (Brush brush = new LinearGradientBrush(
                    new Rectangle(arrowBtn.Left - 1, arrowBtn.Top - 1, arrowBtn.Width + 4, arrowBtn.Height + 4),
                    color1, color2, 90.0f))
                {
                    pevent.Graphics.FillRectangle(brush, dropdownBtn);
                }
            }
            if (border)
            {
                Rectangle tmp = new Rectangle(arrowBtn.X + arrowBtn.Width - arrowBtn.Height + 2, arrowBtn.Y + 1, arrowBtn.Height - 4, arrowBtn.Height - 3);
                using (Pen pen = new Pen(borderColor, 1.0F))
                {
                    pevent.Graphics.DrawRectangle(pen, tmp);
                }
            }

            // The triangle's corners are fractions of the button. For an 18x19 button at (100, 1),
            // integer division gives (105, 9), (113, 9) and a tip at (109, 14).
            Point[] p = new Point[3];            
            p[0] = new Point(dropdownBtn.X + dropdownBtn.Width * 3 / 10, dropdownBtn.Y + dropdownBtn.Height * 7 / 15);
            p[1] = new Point(dropdownBtn.X + dropdownBtn.Width * 8 / 10 - 1, dropdownBtn.Y + dropdownBtn.Height * 7 / 15);
            p[2] = new Point(dropdownBtn.X + dropdownBtn.Width / 2, dropdownBtn.Y + dropdownBtn.Height * 7 / 10);

            using (Brush textBrush = new SolidBrush(arrowColor))
            {
                pevent.Graphics.FillPolygon(textBrush, p);
            }
        }
        #endregion
        #endregion

        #region ToolTip
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawToolTip(C2ToolTip toolTip, DrawToolTipEventArgs e)
        {
            DrawToolTip(toolTip, e, Theme);
        }

        /// <summary>
        /// Owner-draw handler that sets the title to the associated control's Text each time, fills
        /// a vertical gradient, and draws the title and body text. The body starts below the title
        /// only when the title is non-empty. A one-pixel border goes on last. Background and border
        /// use ToolTipBounds, while the text is placed from e.Bounds.
        /// </summary>
        public void DrawToolTip(C2ToolTip toolTip, DrawToolTipEventArgs e, ITheme theme)
        {
            if (toolTip.ToolTipTitle.Length < 1 || toolTip.ToolTipTitle != e.AssociatedControl.Text)
                toolTip.ToolTipTitle = e.AssociatedControl.Text;

            using (Brush brush = new LinearGradientBrush(toolTip.ToolTipBounds,
                theme.ToolTip_BackGroundColorNorth, theme.ToolTip_BackGroundColorSouth, 90.0f))
            {
                e.Graphics.FillRectangle(brush, toolTip.ToolTipBounds);
            }

            using (Brush titleTextBrush = new SolidBrush(theme.ToolTip_TitleColor))
            {
                e.Graphics.DrawString(toolTip.ToolTipTitle, theme.ToolTip_TitleFont,
                    titleTextBrush, e.Bounds.X + theme.ToolTip_TitleMargin.Left, e.Bounds.Y + theme.ToolTip_TitleMargin.Top);
            }

            using (Brush brush = new SolidBrush(theme.TextColor))
            {
                // Title band height = title margins + title font height. The body then starts at
                // e.Bounds.Y + text top margin + that height, or just the top margin when there is
                // no title.
                int height = toolTip.ToolTipTitle.Length > 0 ? theme.ToolTip_TitleMargin.Vertical + theme.ToolTip_TitleFont.Height : 0;
                int y = e.Bounds.Y + theme.ToolTip_TextMargin.Top + height;
                e.Graphics.DrawString(e.ToolTipText, theme.ToolTip_TextFont,
                    brush, e.Bounds.X + theme.ToolTip_TextMargin.Left, y);
            }
            
            ControlPaint.DrawBorder(e.Graphics, toolTip.ToolTipBounds, theme.ToolTip_BorderColor, ButtonBorderStyle.Solid);
        }

        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawToolTipPopup(C2ToolTip toolTip, PopupEventArgs e)
        {
            DrawToolTipPopup(toolTip, e, Theme);
        }

        /// <summary>
        /// Sizes the popup before it shows. Width is the larger of body width + text margins and
        /// title width + title margins. Example: body 150 + 10 and title 90 + 10 give 160. Height
        /// is body height + text margins, plus title height and margins when ToolTipTitle already
        /// holds text. The size is written to both e.ToolTipSize and ToolTipBounds, keeping the
        /// bounds' location.
        /// </summary>
        public void DrawToolTipPopup(C2ToolTip toolTip, PopupEventArgs e, ITheme theme)
        {
            using (Graphics g = e.AssociatedControl.CreateGraphics())
            {
                SizeF sizeTekst = g.MeasureString(toolTip.GetToolTip(e.AssociatedControl), theme.ToolTip_TextFont);
                SizeF sizeTitle = g.MeasureString(e.AssociatedControl.Text, theme.ToolTip_TitleFont);

                int w2 = (int)sizeTekst.Width + theme.ToolTip_TextMargin.Horizontal;
                int w1 = (int)sizeTitle.Width + theme.ToolTip_TitleMargin.Horizontal;
                int width = w2 > w1 ? w2 : w1;
                int h1 = toolTip.ToolTipTitle.Length > 0 ? (int)sizeTitle.Height + theme.ToolTip_TitleMargin.Vertical : 0;
                int height = (int)sizeTekst.Height + theme.ToolTip_TextMargin.Vertical + h1;

                e.ToolTipSize = new Size(width, height);
                toolTip.ToolTipBounds = new Rectangle(toolTip.ToolTipBounds.Location, e.ToolTipSize);
            }
        }
        #endregion

        #region Splitter
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawSplitter(C2Splitter splitter, PaintEventArgs pe)
        {
            DrawSplitter(splitter, pe, Theme);
        }

        /// <summary>
        /// Draws a grip of three 4-pixel dots in an 8x24 box centred on the splitter. CenterOn
        /// replaces the position worked out first. Dots are centred across the box at 2, 10 and 18
        /// pixels below its top. Example: an 8x200 splitter gives a box at (0, 88) and dots at x 2,
        /// y 90, 98 and 106. The three quality modes are restored afterwards.
        /// </summary>
        public void DrawSplitter(C2Splitter splitter, PaintEventArgs pe, ITheme theme)
        {
            InterpolationMode iMode = pe.Graphics.InterpolationMode;
            pe.Graphics.InterpolationMode = InterpolationMode.HighQualityBilinear;
            PixelOffsetMode oldMode = pe.Graphics.PixelOffsetMode;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            SmoothingMode oldSmoothing = pe.Graphics.SmoothingMode;
            pe.Graphics.SmoothingMode = SmoothingMode.HighQuality;

            Rectangle r = new Rectangle();
            r.X = splitter.ClientRectangle.X;
            r.Y = splitter.ClientRectangle.Y + splitter.ClientRectangle.Height / 2 - 12;
            r.Width = 8;
            r.Height = 24;

            r = CenterOn(splitter.ClientRectangle, r);
            
            using (Brush b = new SolidBrush(theme.SplitterColor))
            {
                pe.Graphics.FillEllipse(b, r.X + r.Width / 2 - 2, r.Y + 2, 4, 4);
                pe.Graphics.FillEllipse(b, r.X + r.Width / 2 - 2, r.Y + 10, 4, 4);
                pe.Graphics.FillEllipse(b, r.X + r.Width / 2 - 2, r.Y + 18, 4, 4);
            }

            pe.Graphics.InterpolationMode = iMode;
            pe.Graphics.PixelOffsetMode = oldMode;
            pe.Graphics.SmoothingMode = oldSmoothing;
        }
        #endregion

        #region Context menu
        /// <summary>
        /// Paints one menu item over the renderer's icon bar. A selected, enabled item gets the hot
        /// gradient and border, inset 2 pixels on the left and 1 on the right. The text goes after
        /// the icon bar plus 5 pixels, greyed when disabled. A "&gt;" marks items that have child
        /// items, and the item's image is centred in the icon bar at its own size.
        /// </summary>
        public void DrawContextMenuItem(ToolStripMenuItem item, PaintEventArgs e, int itemBarWidth)
        {
            if (item.Selected && item.Enabled)
            {
                using (Brush brush = new LinearGradientBrush(new Rectangle(item.Bounds.Left - 1, item.Bounds.Top - 1, item.Bounds.Width + 4, item.Bounds.Height + 4),
                    Theme.Combo_ItemHotBackgroundColor1, Theme.Combo_ItemHotBackgroundColor2, 90F))
                {
                    e.Graphics.FillRectangle(brush, new Rectangle(item.Bounds.X + 2, item.Bounds.Y, item.Bounds.Width - 3, item.Bounds.Height));
                    DrawBorder(e, new Rectangle(item.Bounds.X + 2, item.Bounds.Y, item.Bounds.Width - 3, item.Bounds.Height), Theme.Combo_ItemHotBorderColor);
                }
            }

            // The text box is 30 pixels narrower than the item, which leaves room on the right for
            // the ">" mark.
            Rectangle textRect = new Rectangle(item.Bounds.X + itemBarWidth + 5, item.Bounds.Y, item.Width - 30, item.Height);
            if (item.Enabled)
                DrawText(e.Graphics, item.Text, textRect, Theme.TextColor, StringAlignment.Near);
            else
                DrawText(e.Graphics, item.Text, textRect, Theme.ButtonDisableTextColor, StringAlignment.Near);

            if (item.DropDown.Items.Count > 0)
            {
                // The mark box starts 10 pixels past the text box's width, counted from the item's
                // left edge.
                Rectangle arrowRect = new Rectangle(item.Bounds.X + textRect.Width + 10, item.Bounds.Y, item.Width - textRect.Width + 20, item.Height);
                DrawText(e.Graphics, ">", arrowRect, Theme.TextColor, StringAlignment.Near);
            }

            if (item.Image != null)
            {
                Rectangle imgRect = CenterOn(new Rectangle(item.Bounds.X, item.Bounds.Y, itemBarWidth, item.Bounds.Height), 
                    new Rectangle(item.Bounds.X, item.Bounds.Y, item.Image.Width, item.Image.Height));
                e.Graphics.DrawImage(item.Image, imgRect);
            }
        }

        /// <summary>
        /// Draws the separator as a filled bar starting 3 pixels past the icon bar, 2 pixels in
        /// from top and bottom, and 28 pixels narrower than the separator.
        /// </summary>
        public void DrawContextMenuSeparator(ToolStripSeparator separator, PaintEventArgs e, int iconBarWidth)
        {            
            Rectangle r = new Rectangle(separator.Bounds.X + iconBarWidth + 3, separator.Bounds.Y + 2, separator.Width - 28, separator.Height - 4);
            
            using (Brush brush = new SolidBrush(Theme.ContextMenu_SeparatorColor))
            {
                e.Graphics.FillRectangle(brush, r);
            }
        }

        /// <summary>
        /// Outlines the menu from (0, 0) at its full size; DrawBorder skips it when
        /// Theme.Combo_Border is false.
        /// </summary>
        public void DrawContextMenuBorder(C2ContextMenu menu, PaintEventArgs e)
        {
            DrawBorder(e, 
                new Rectangle(0, 0, menu.Bounds.Size.Width, menu.Bounds.Size.Height),
                Theme.ContextMenu_Border);
        }

        /// <summary>
        /// Fills the clip area with the menu background, then paints the icon bar over it with a
        /// west-to-east gradient. The fill starts at the clip rectangle's location, and the brush
        /// is laid out from (1, 1).
        /// </summary>
        public void DrawContextMenuBackground(C2ContextMenu menu, PaintEventArgs e)
        {
            DrawBackground(e, e.ClipRectangle, Theme.ContextMenu_BackgroundColor);
            
            using (Brush brush = new LinearGradientBrush(new Rectangle(1, 1, 
                menu.IconBarWidth, menu.Height - 2), Theme.ContextMenu_IconBarWestColor,
                Theme.ContextMenu_IconBarEastColor, LinearGradientMode.Horizontal))
            {
                e.Graphics.FillRectangle(brush, new Rectangle(e.ClipRectangle.Location.X, e.ClipRectangle.Location.Y, menu.IconBarWidth, menu.Height - 1));
            }
        }
        #endregion

        #region TabControl
        /// <summary>
        /// Paints the tab strip. The control's ItemSize is first forced to the theme's size, and an
        /// optional image is stretched over the strip. Each tab is then drawn as a rounded or
        /// flared path with its caption. Tabs are drawn from last to first with the selected one
        /// last, so it lands on top of its neighbours. The selected tab gets a plain fill and focus
        /// cue, a hovered tab a horizontal gradient, and the rest a gradient with grey text.
        /// </summary>
        public void DrawTabControl(C2TabControl tb, PaintEventArgs pe, ITheme theme)
        {
            if (tb.ItemSize != theme.TabControlItemSize)
            {
                tb.ItemSize = theme.TabControlItemSize;// (TabPage size)
            }

            if (tb.BackgroundImg != null)
            {
                // The image spans the width less its margins and the strip height less its
                // vertical margins plus 4 pixels.
                pe.Graphics.DrawImage(tb.BackgroundImg, new Rectangle(
                    tb.ClientRectangle.X + theme.TabControlBackgroundImageMargin.Left,
                    tb.ClientRectangle.Y + theme.TabControlBackgroundImageMargin.Top,
                    tb.ClientRectangle.Width - theme.TabControlBackgroundImageMargin.Horizontal,
                    tb.ItemSize.Height - theme.TabControlBackgroundImageMargin.Vertical + 4));
            }

            Rectangle tb_Rect = new Rectangle();
            int selectedIndex = tb.SelectedIndex;
            // With no selection the first tab is treated as selected. A control with no pages has
            // no tabs to paint.
            if (selectedIndex == -1) { selectedIndex = 0; }
            if (tb.TabPages.Count == 0) { return; }
            // Example: 4 pages with page 1 selected give the order 3, 2, 0, 1.
            List<int> sortedTabPageOrderByIndex = GetTabPageList(tb.TabPages, selectedIndex);
            TabPage tabPage = tb.TabPages[selectedIndex];
            Graphics graph = pe.Graphics;
            SmoothingMode oldSmoothing = graph.SmoothingMode;
            PixelOffsetMode oldOffset=graph.PixelOffsetMode;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.PixelOffsetMode = PixelOffsetMode.HighQuality;

            for (int i = 0; i <= sortedTabPageOrderByIndex.Count - 1; i++)
            {
                //retrieving tabpage size
                tabPage = tb.TabPages[sortedTabPageOrderByIndex[i]];
                tb_Rect = tb.GetTabRect(sortedTabPageOrderByIndex[i]);
                //logic for dynamic tab resizing (removing whitespaces)
                if (tb.Alignment == TabAlignment.Top)
                {
                    // Margins move the tab down (Top) or up (Bottom) and right, and widen it, so
                    // the shape overlaps the next tab.
                    tb_Rect.Y = tb_Rect.Y + theme.TabControlItemMargin.Top;
                    tb_Rect.X = tb_Rect.X + theme.TabControlItemMargin.Left;
                    tb_Rect.Width = tb_Rect.Width + theme.TabControlItemMargin.Right;
                }
                else if (tb.Alignment == TabAlignment.Bottom)
                {
                    tb_Rect.Y = tb_Rect.Y - theme.TabControlItemMargin.Top;
                    tb_Rect.X = tb_Rect.X + theme.TabControlItemMargin.Left;
                    tb_Rect.Width = tb_Rect.Width + theme.TabControlItemMargin.Right;
                }

                GraphicsPath gpath = null;
                try
                {
                    // The first page of a top strip gets the RoundRightCorner outline; every other
                    // tab uses RoundedRectangle for its strip side.
                    if (sortedTabPageOrderByIndex[i] == 0 && tb.Alignment == TabAlignment.Top)
                    {
                        gpath = RoundRightCorner(tb_Rect, theme.TabControlCornerRadius);
                    }
                    else
                    {
                        gpath = RoundedRectangle(tb_Rect, theme.TabControlCornerRadius, tb.Alignment);
                    }

                    if (tabPage == tb.SelectedTab)
                    {
                        this.DrawSelectedTabBackground(graph, gpath, theme);
                        this.DrawText(graph, tabPage.Text, tb_Rect,
                            theme.TabControlHoverStateTextColor, StringAlignment.Center, new Padding(), theme.TabControlTextFont);
                        if (tb.Focused)
                        {
                            DrawFocus(pe.Graphics, new Rectangle(
                                tb_Rect.X + 2,
                                tb_Rect.Y + 2,
                                tb_Rect.Width - 4,
                                tb_Rect.Height - 4), theme);
                        }
                    }
                    else if (tb.State == EnumTabState.Hover && tb.HoverTabIndex == sortedTabPageOrderByIndex[i])
                    {
                        this.DrawHotTabBackground(graph, gpath, tb_Rect, theme);
                        this.DrawText(graph, tabPage.Text, tb_Rect,
                            theme.TabControlHoverStateTextColor, StringAlignment.Center, new Padding(), theme.TabControlTextFont);
                    }
                    else
                    {
                        this.DrawUnselectedTabBackground(graph, gpath, tb_Rect, theme);
                        this.DrawText(graph, tabPage.Text, tb_Rect,
                            theme.ButtonDisableTextColor, StringAlignment.Center, new Padding(), theme.TabControlTextFont);
                    }
                }
                finally
                {
                    // Both branches above always assign gpath, so it is non-null here and each
                    // path is disposed even if drawing throws.
                    gpath.Dispose();
                }
            }

            graph.SmoothingMode = oldSmoothing;
            graph.PixelOffsetMode = oldOffset;
            return;
        }

        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawTabControl(C2TabControl tb, PaintEventArgs pe)
        {
            DrawTabControl(tb, pe, Theme);
        }

        /// <summary>
        /// Plain fill of the tab outline in the selected-tab colour.
        /// </summary>
        private void DrawSelectedTabBackground(Graphics g, GraphicsPath gpath, ITheme theme)
        {
            using (SolidBrush sb = new SolidBrush(theme.TabControlSelectedTabBackground))
            {
                g.FillPath(sb, gpath);
            }
        }

        /// <summary>
        /// Horizontal gradient that starts and ends at about half end colour and holds 0.9 through
        /// the middle (positions 0.2 to 0.8), so the centre of the tab is brightest.
        /// </summary>
        private void DrawHotTabBackground(Graphics g, GraphicsPath gpath, Rectangle r, ITheme theme)
        {
            float[] factors = { 0.5f, 0.6f, 0.9f, 0.9f, 0.9f, 0.9f, 0.6f, 0.5f };
            float[] position = { 0f, 0.1f, 0.2f, 0.3f, 0.7f, 0.8f, 0.9f, 1f };
            using (LinearGradientBrush gradientBrush =
                new LinearGradientBrush(new Rectangle(new Point(r.X, r.Y),
                    new Size(r.Width, r.Height)), theme.TabControlHoverStartTabColor,
                    theme.TabControlHoverEndTabColor, LinearGradientMode.Horizontal))
            {
                Blend blend = new Blend();//mix colors
                blend.Factors = factors;//we applied intensities to transit from one color to another
                blend.Positions = position;
                gradientBrush.Blend = blend;
                g.FillPath(gradientBrush, gpath);
            }
        }

        /// <summary>
        /// The brush box starts 5 pixels left of the tab and is 15 pixels wider, so the tab covers
        /// only a central slice of the gradient.
        /// </summary>
        private void DrawUnselectedTabBackground(Graphics g, GraphicsPath gpath, Rectangle r, ITheme theme)
        {
            float[] factors = { 0.0f, 0.3f, 0.4f, 0.6f, 0.8f, 0.9f, 1.0f };
            float[] position = { 0f, 0.1f, 0.2f, 0.3f, 0.7f, 0.9f, 1f };
            using (LinearGradientBrush unselectedBrush =
                new LinearGradientBrush(new Rectangle(new Point(r.X - 5, r.Y),
                    new Size(r.Width + 15, r.Height)), theme.TabControlUnselectedStartTabColor,
                    theme.TabControlUnselectedEndTabColor, LinearGradientMode.Horizontal))
            {
                Blend blendHot = new Blend();
                blendHot.Factors = factors;
                blendHot.Positions = position;
                unselectedBrush.Blend = blendHot;
                g.FillPath(unselectedBrush, gpath);
            }
        }

        /// <summary>
        /// Builds the outline used for the first tab of a top strip. A radius of 0 gives a plain
        /// rectangle. Otherwise it combines top-left and top-right arcs of diameter 2 × radius, a
        /// band for the middle height, the bottom edge, an arc just past the right edge, and a
        /// short left-edge segment whose length depends on the height test.
        /// </summary>
        private GraphicsPath RoundRightCorner(Rectangle boundingRect, int cornerRadius)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.StartFigure();
            if (cornerRadius == 0)
            {
                roundedRect.AddRectangle(new Rectangle(boundingRect.X, boundingRect.Y, boundingRect.Width, boundingRect.Height));
            }
            else
            {
                roundedRect.AddArc(boundingRect.X, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width - cornerRadius * 2,
                    boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
                roundedRect.AddRectangle(new Rectangle(boundingRect.X, boundingRect.Y + cornerRadius,
                    boundingRect.Width, boundingRect.Height - cornerRadius * 2));

                roundedRect.AddLine(boundingRect.X, boundingRect.Y + boundingRect.Height,
                    boundingRect.X + boundingRect.Width, boundingRect.Y + boundingRect.Height);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width, boundingRect.Y
                                + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
                if (boundingRect.Y + boundingRect.Height - cornerRadius > 2 * cornerRadius)
                {
                    roundedRect.AddLine(boundingRect.X, boundingRect.Y + boundingRect.Height - cornerRadius,
                        boundingRect.X, boundingRect.Y + boundingRect.Height);
                }
                else
                {
                    roundedRect.AddLine(boundingRect.X, boundingRect.Y + boundingRect.Height,
                        boundingRect.X, boundingRect.Y + boundingRect.Height);
                }
            }
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// Builds a tab outline for the strip side given by aligment. A radius of 0 gives a plain
        /// rectangle. For Bottom, the two top arcs lie outside the rectangle, one ending at its
        /// left edge and one starting at its right edge, so the tab flares into the strip, and the
        /// bottom corners curve inward. Top mirrors this with inward top corners and flared bottom
        /// corners. Any other alignment leaves the path empty apart from the open and closed
        /// figure.
        /// </summary>
        private GraphicsPath RoundedRectangle(Rectangle boundingRect, int cornerRadius, TabAlignment aligment)
        {
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.StartFigure();

            if (cornerRadius == 0)
            {
                roundedRect.AddRectangle(new Rectangle(boundingRect.X, boundingRect.Y, boundingRect.Width, boundingRect.Height));
            }
            else if (aligment == TabAlignment.Bottom)
            {
                //the top upper left corner of the arc is arc.X and arc.Y
                roundedRect.AddArc(boundingRect.X - cornerRadius * 2, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
                roundedRect.AddRectangle(new Rectangle(boundingRect.X, boundingRect.Y + cornerRadius,
                    boundingRect.Width, boundingRect.Height - 2 * cornerRadius));
                roundedRect.AddArc(boundingRect.X, boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width - cornerRadius * 2,
                    boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            }
            else if (aligment == TabAlignment.Top)
            {
                roundedRect.AddArc(boundingRect.X, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width - cornerRadius * 2, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
                roundedRect.AddRectangle(new Rectangle(boundingRect.X, boundingRect.Y + cornerRadius,
                    boundingRect.Width, boundingRect.Height - 2 * cornerRadius));
                roundedRect.AddArc(boundingRect.X - cornerRadius * 2, boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
                roundedRect.AddArc(boundingRect.X + boundingRect.Width, boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            }

            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// Lists tab indexes from last to first, leaving out selectedIndex and adding it at the
        /// end. An index outside the page range is never matched, so the result is just the
        /// reversed order.
        /// </summary>
        private List<int> GetTabPageList(TabControl.TabPageCollection TabPages, int selectedIndex)
        {
            List<int> returnIndexes = new List<int>();

            int selIndex = -1;
            for (int i = TabPages.Count - 1; i >= 0; i--)
            {
                if (i == selectedIndex)
                {
                    selIndex = i;
                    continue;
                }
                returnIndexes.Add(i);
            }
            if (selIndex != -1) { returnIndexes.Add(selIndex); }
            return returnIndexes;
        }
        #endregion

        #region Label
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawLabel(C2Label lbl, PaintEventArgs pe)
        {
            DrawLabel(lbl, pe, Theme);
        }

        /// <summary>
        /// Copies the parent's image under the label only when it has no background image, then
        /// draws the text placed by its TextAlign. The high-quality modes apply only to the
        /// background copy and are put back before the text. The format shows hotkey underlines,
        /// and the text is cut with an ellipsis at a word.
        /// </summary>
        public void DrawLabel(C2Label lbl, PaintEventArgs pe, ITheme theme)
        {
            SmoothingMode oldSmooting = pe.Graphics.SmoothingMode;
            PixelOffsetMode oldOffset = pe.Graphics.PixelOffsetMode;
            pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            pe.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
            if (lbl.BackgroundImage == null)
            {
                DrawTransparentBackground(pe, lbl);
            }
            pe.Graphics.SmoothingMode = oldSmooting;
            pe.Graphics.PixelOffsetMode = oldOffset;

            StringFormat sf = new StringFormat();
            sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            DrawText(pe.Graphics, lbl.Text, lbl.ClientRectangle, theme.LabelTextColor, 
                lbl.TextAlign, new Padding(), theme.LabelTextFont, sf);
        }

        /// <summary>
        /// Fills r with a left-to-right gradient that holds the end colour for the first fifth,
        /// fades through the middle, and is plain start colour from 0.7 on.
        /// </summary>
        private void DrawLabelBackground(ITheme theme, Rectangle r, Graphics g)
        {
            using (Brush gradientBrush =
                new LinearGradientBrush(r, theme.LabelBackgroundColorStart,
                theme.LabelBackgroundColorEnd, LinearGradientMode.Horizontal))
            {
                Blend blend = new Blend();
                float[] factors = {   1f, 1f,    1f, 0.7f, 0.7f, 0.4f, 0.2f, 0f, 0f, 0f, 0f};//intenzitati color
                blend.Factors = factors;
                float[] position =    {0f, 0.1f, 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f};
                blend.Positions = position;
                ((LinearGradientBrush)gradientBrush).Blend = blend;//e asociem culorilor gradientul
                g.FillRectangle(gradientBrush, r);
            }
        }
        #endregion

        #region DialogPanel
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawDialog(C2DialogPanel dlg, PaintEventArgs pe)
        {
            DrawDialog(dlg, pe, Theme);
        }

        /// <summary>
        /// Fills the dialog with the renderer Theme's background, then draws the bordered inner
        /// panel and, inside it, the title bar. The panel's top is pulled up over the client edge
        /// only when there is no title bar (zero height or empty text) and FromTop is false. In
        /// every other case it keeps the top padding.
        /// </summary>
        public void DrawDialog(C2DialogPanel dlg, PaintEventArgs pe, ITheme theme)
        {
            DrawBackground(pe, dlg.ClientRectangle, Theme.Dialog_BackgroundColor);
            bool first = false;
            if (dlg.TitleBarHeight == 0 || dlg.TitleBarText == "" || dlg.TitleBarText == null)
            {
                first = true;
            }
            Rectangle rect = DrawDialogPanel(pe, dlg.ClientRectangle, dlg.FromTop == true ? false : first, theme);
            DrawTitleBar(pe, dlg.TitleBarImage, dlg.TitleBarText, dlg.TitleBarHeight, rect, theme);
        }

        /// <summary>
        /// Draws three nested fills: the outer border colour, the inner border colour, and the
        /// panel background, each inset by the matching theme widths. It returns the innermost
        /// rectangle. When top is false, the negative top padding cancels the two top border
        /// widths. Example: top widths of 1 and 1 give top1 = -2, so the panel starts at y -2 and
        /// the inner area at y 0, with no border line visible at the top.
        /// </summary>
        protected Rectangle DrawDialogPanel(PaintEventArgs pe, Rectangle rect, bool top, ITheme theme)
        {
            int top1;
            if (!top)
            {
                top1 = -(theme.Dialog_PanelBorderOutsideWidth.Top + theme.Dialog_PanelBorderInsideWidth.Top);
            }
            else
            {
                top1 = theme.Dialog_PanelPadding.Top;
            }

            Rectangle panel = PaddingRectangle(rect,
                new Padding(theme.Dialog_PanelPadding.Left, top1,
                theme.Dialog_PanelPadding.Right , theme.Dialog_PanelPadding.Bottom));
            Rectangle panel2 = PaddingRectangle(panel, theme.Dialog_PanelBorderOutsideWidth);
            Rectangle panel3 = PaddingRectangle(panel2, theme.Dialog_PanelBorderInsideWidth);

            DrawBackground(pe, panel, theme.Dialog_PanelBorderOutsideColor);
            DrawBackground(pe, panel2, theme.Dialog_PanelBorderInsideColor);
            DrawBackground(pe, panel3, theme.Dialog_PanelBackgroundColor);

            return panel3;
        }

        protected void DrawTitleBar(PaintEventArgs pe, Image icon, string tekst, int titleBarHeight, Rectangle rect, ITheme theme)
        {
            if (titleBarHeight == 0 || tekst == null || tekst == "")
            {
                return;
            }
            // DRAW THE TITLE BAR OF THE DIALOG
            Rectangle titleRect = new Rectangle(rect.X, rect.Y, rect.Width, titleBarHeight);
            DrawBackground(pe, titleRect, theme.Dialog_TitleBarBackgroundColor);
            using (Pen pen = new Pen(theme.Dialog_TitleBarBottomLineColor))
            {
                pe.Graphics.DrawLine(pen, titleRect.X + 1, titleRect.Y + titleRect.Height - 2, titleRect.Width + titleRect.X - 2, titleRect.Y + titleRect.Height - 2);
            }

            Rectangle titleTextRectangle;

            if (icon == null)
            {
                titleTextRectangle = PaddingRectangle(
                titleRect, theme.Dialog_TitleBarTextMargin);
            }
            else
            {
                // Slot width keeps the icon's aspect ratio at the bar's inner height. Example: a
                // 32x32 icon with height 30 and vertical margins 10 gives 32 × 20 / 32 = 20.
                // CenterOn still uses the icon's own size, so the slot only reserves space.
                int tmp = (icon.Width * (titleRect.Height - theme.Dialog_TitleBarTextMargin.Vertical)) / icon.Height;

                Rectangle l = new Rectangle(titleRect.X + theme.Dialog_TitleBarTextMargin.Left, titleRect.Y + theme.Dialog_TitleBarTextMargin.Top, tmp, titleRect.Height - theme.Dialog_TitleBarTextMargin.Vertical);
                titleTextRectangle = new Rectangle(titleRect.X + 2 * theme.Dialog_TitleBarTextMargin.Left + tmp, titleRect.Y + theme.Dialog_TitleBarTextMargin.Top,
                    titleRect.Width - theme.Dialog_TitleBarTextMargin.Left - theme.Dialog_TitleBarTextMargin.Vertical - tmp, titleRect.Height - theme.Dialog_TitleBarTextMargin.Vertical);

                pe.Graphics.DrawImage(icon, CenterOn(l, new Rectangle(0, 0, icon.Width, icon.Height)));
            }
            int inaltime = 0;
            List<string> lines = CreateMultilines(pe.Graphics, tekst, titleTextRectangle.Width, out inaltime, theme.Dialog_TitleBarTextFont);
            StringBuilder sb = new StringBuilder();
            bool first = true;
            // Lines allowed = bar height ÷ height of the first wrapped line, truncated. Example:
            // 30 / 15 gives 2 lines.
            int nrLines = (int)((titleBarHeight) / pe.Graphics.MeasureString(lines[0], theme.Dialog_TitleBarTextFont).Height); //number of lines that can be drawn
            int nrLinesDrawn = 0;
            foreach (string linie in lines)
            {
                // This is true for every line but the first, and for the first only when it is
                // non-empty. CreateMultilines leaves its first line empty when the first word is
                // already wider than the limit.
                if ((linie != "" || first == false) || !first)
                {
                    if (nrLines > nrLinesDrawn)
                    {
                        sb.AppendLine(linie);
                        ++nrLinesDrawn;
                    }
                }
                first = false;
            }
            using (Brush brush = new SolidBrush(theme.Dialog_TitleBarTextColor))
            {
                using (StringFormat format = new StringFormat(Theme.TextStringFormatFlags))
                {
                    format.Trimming = StringTrimming.EllipsisWord;
                    format.LineAlignment = StringAlignment.Center;
                    // Drawn from a point whose y is the middle of the text box; with LineAlignment
                    // Center, the block of lines is centred on that y.
                    pe.Graphics.DrawString(sb.ToString(), theme.Dialog_TitleBarTextFont, brush,
                        titleTextRectangle.X, titleTextRectangle.Y + titleTextRectangle.Height / 2, format);
                }
            }
        }
        #endregion

        #region TextBox
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawTextBox(C2TextBox tb, PaintEventArgs pe)
        {
            DrawTextBox(tb, pe, Theme);
        }

        /// <summary>
        /// Only outlines the text box. The system draws the edit area itself, and DrawBorder skips
        /// the outline when Theme.Combo_Border is false.
        /// </summary>
        public void DrawTextBox(C2TextBox tb, PaintEventArgs pe, ITheme theme)
        {
            DrawBorder(pe, tb.ClientRectangle, theme.TextBoxBorderColor);
        }
        #endregion

        #region ListBox
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawListBox(C2ListBox2 lb, PaintEventArgs pe)
        {
            DrawListBox(lb, pe, Theme);
        }

        /// <summary>
        /// Fills the background, outlines the control at its full size, then paints the visible
        /// rows.
        /// </summary>
        public void DrawListBox(C2ListBox2 lb, PaintEventArgs pe, ITheme theme)
        {
            DrawBackground(pe, lb.ClientRectangle, theme.ListBoxBackgroundColor);
            DrawBorder(pe, new Rectangle(0, 0, lb.Bounds.Size.Width, lb.Bounds.Size.Height), theme.ListBoxFrameColor);
            DrawListBoxItem(lb, pe, theme);
        }

        /// <summary>
        /// Paints as many full rows as fit, starting at TopIndex. Example: height 100 and
        /// ItemHeight 18 give 5 rows, and the last 10 pixels get no row. A selected row takes
        /// priority over the hovered one, and the rest are drawn plain. Rows past the item count go
        /// to OnDrawEmptyItem, which draws nothing. When nothing is selected and the list has
        /// focus, a focus cue marks the first row's position.
        /// </summary>
        private void DrawListBoxItem(C2ListBox2 lb, PaintEventArgs pe, ITheme theme)
        {
            int currentPosY = lb.ClientRectangle.Y;
            int itemsPerPage = lb.Height / lb.ItemHeight;
            if (lb.SelectedIndex == -1 && lb.Focused)
            {
                Rectangle r = new Rectangle(lb.ClientRectangle.X + theme.ListBoxItemTextMargin.Left, currentPosY + theme.ListBoxItemTextMargin.Top, lb.ClientRectangle.Width, lb.ItemHeight);
                DrawFocus(pe.Graphics, r, theme);
            }
            for (int i = 0; i < itemsPerPage; ++i)
            {
                int currentDrawItem = i + lb.TopIndex;
                if (currentDrawItem < lb.Items.Count)//draw item
                {
                    if (lb.SelectedIndices.Contains(currentDrawItem))//draw selected item
                    {
                        OnDrawSelectedItem(pe, currentPosY, currentDrawItem, theme, lb);
                    }
                    else if (currentDrawItem == lb.HoverStateIndex && lb.HoverStateIndex != -1)
                    {
                        DrawHoverItem(pe, currentPosY, currentDrawItem, theme, lb);
                    }
                    else
                    {
                        OnDrawItem(pe, currentPosY, currentDrawItem, theme, lb);
                    }
                }
                else
                {
                    OnDrawEmptyItem(pe, currentPosY);
                }
                currentPosY += lb.ItemHeight;
            }
        }

        private void OnDrawEmptyItem(PaintEventArgs pe, int currentPosY)
        {
        }

        /// <summary>
        /// Uses the selected-row painter with the hover gradient colours, then draws the text in
        /// the normal text colour.
        /// </summary>
        private void DrawHoverItem(PaintEventArgs pe, int currentPosY, int currentDrawItem, ITheme theme, C2ListBox2 lb)
        {
            DrawSelectedItem(pe, currentPosY, theme.ListBoxHoverItemGradientStartColor,
                theme.ListBoxHoverItemGradientEndColor, theme, lb);
            Rectangle r = new Rectangle(lb.ClientRectangle.X + theme.ListBoxItemTextMargin.Left, currentPosY + theme.ListBoxItemTextMargin.Top, lb.ClientRectangle.Width, lb.ItemHeight);
            DrawItemText(pe.Graphics, currentPosY, theme.ListBoxTextColor, theme, lb.Items[currentDrawItem].ToString(), r);
        }

        /// <summary>
        /// The divider sits on the row's bottom edge, between the left margin and the width less
        /// the right margin. Its colour comes from the renderer Theme.
        /// </summary>
        private void OnDrawItem(PaintEventArgs pe, int currentPosY, int currentDrawItem, ITheme theme, C2ListBox2 lb)
        {
            if (theme.IsDrawItemLine)
            {
                DrawItemLine(pe.Graphics, Theme.ListBoxItemLineColor,
                    new Point(lb.ClientRectangle.X + theme.ListBoxItemLineMarginLeft, currentPosY + lb.ItemHeight),
                    new Point(lb.ClientRectangle.Width - theme.ListBoxItemLineMarginRight, currentPosY + lb.ItemHeight));
            }
            Rectangle r = new Rectangle(lb.ClientRectangle.X + theme.ListBoxItemTextMargin.Left, currentPosY + theme.ListBoxItemTextMargin.Top, lb.ClientRectangle.Width, lb.ItemHeight);
            DrawItemText(pe.Graphics, currentPosY, theme.ListBoxTextColor, theme, lb.Items[currentDrawItem].ToString(), r);
        }
        private void OnDrawSelectedItem(PaintEventArgs pe, int currentPosY, int currentDrawItem, ITheme theme, C2ListBox2 lb)
        {
            DrawSelectedItem(pe, currentPosY, theme.ListBoxSelectedItemGradientStartColor,
                theme.ListBoxSelectedItemGradientEndColor, theme, lb);
            Rectangle r = new Rectangle(lb.ClientRectangle.X + theme.ListBoxItemTextMargin.Left, currentPosY + theme.ListBoxItemTextMargin.Top, lb.ClientRectangle.Width, lb.ItemHeight);
            DrawItemText(pe.Graphics, currentPosY, theme.ListBoxSelectedTextColor, theme, lb.Items[currentDrawItem].ToString(), r);
        }

        private void DrawItemLine(Graphics g, Color itemLineColor, Point pstart, Point pEnd)
        {
            using (Pen pen = new Pen(itemLineColor))
            {
                g.DrawLine(pen, pstart, pEnd);
            }
        }

        /// <summary>
        /// Draws text left-aligned and vertically centred in r, cut with an ellipsis at a word. The
        /// format flags come from the renderer Theme and the font from theme.
        /// </summary>
        private void DrawItemText(Graphics g, int currentPosY, Color textColor, ITheme theme, string text, Rectangle r)
        {
            using (Brush brush = new SolidBrush(textColor))
            {
                StringFormat sf = new StringFormat(Theme.TextStringFormatFlags);
                sf.Alignment = StringAlignment.Near;
                sf.Trimming = StringTrimming.EllipsisWord;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(text, theme.ListBoxItemFont, brush, r, sf);
            }
        }

        /// <summary>
        /// Fills a vertical gradient box offset by the left and top margins. Its size is the width
        /// less the right margin and the row height less the bottom margin, so the left margin
        /// shifts the box without narrowing it. Example: width 200, left 2 and right 4 give x 2 to
        /// 198.
        /// </summary>
        private void DrawSelectedItem(PaintEventArgs pe, int currentPosY, Color startColor, Color endColor, ITheme theme, C2ListBox2 lb)
        {
            int left = theme.ListBoxSelectedItemMargin.Left;
            int right = theme.ListBoxSelectedItemMargin.Right;
            int top = theme.ListBoxSelectedItemMargin.Top;
            int bottom = theme.ListBoxSelectedItemMargin.Bottom;
            Point p = new Point(lb.ClientRectangle.X + left, currentPosY + top);
            Size size = new Size(lb.ClientRectangle.Width - right, lb.ItemHeight - bottom);
            SmoothingMode oldSmooth = pe.Graphics.SmoothingMode;
            PixelOffsetMode oldPixel = pe.Graphics.PixelOffsetMode;

            using (Brush brush = new LinearGradientBrush(new Rectangle(p, size), startColor, endColor, LinearGradientMode.Vertical))
            {
                Blend blend2 = new Blend();
                float[] factors21 = {0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.7f,0.8f, 0.9f, 1f };
                blend2.Factors = factors21;
                float[] position21 = { 0.0f, 0.2f, 0.3f, 0.4f, 0.5F, 0.6F, 0.7F, 0.8F, 0.9F, 1.0F };
                blend2.Positions = position21;
                ((LinearGradientBrush)brush).Blend = blend2;
                pe.Graphics.FillRectangle(brush, new Rectangle(p, size));
            }
            
            pe.Graphics.SmoothingMode = oldSmooth;
            pe.Graphics.PixelOffsetMode= oldPixel;
        }
        #endregion

        #region NumericUpDown
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawNumericUpDown(C2NumericUpDown nud, PaintEventArgs e)
        {
            DrawNumericUpDown(nud, e, Theme);
        }

        /// <summary>
        /// Takes over the painting of the up-down spinner. It finds the inner buttons control by
        /// reflection and works out two half-height rectangles widened 2 pixels to the left. These
        /// are stored on the control as BtnRectangleUP and BtnRectangleDown. Example: buttons at
        /// (100, 0) size 16x20 give (98, 0, 18, 10) and (98, 10, 18, 10). Both halves are coloured
        /// for the state and themed arrows are drawn. The inner control is then hidden so its own
        /// arrows do not show.
        /// </summary>
        public void DrawNumericUpDown(C2NumericUpDown nud, PaintEventArgs e, ITheme theme)
        {
            DrawBackground(e, nud.ClientRectangle, Color.White);
            // The inner control is looked up by its type name "UpDownButtons" among UpDownBase's
            // private fields.
            Control buttons = GetPrivateField(nud, "UpDownButtons");
            nud.BtnRectangleUP = new Rectangle(buttons.Location.X - 2, buttons.Location.Y,
                buttons.ClientRectangle.Width + 2, buttons.ClientRectangle.Height / 2);
            nud.BtnRectangleDown = new Rectangle(buttons.Location.X - 2, buttons.Location.Y + buttons.ClientRectangle.Height / 2,
                buttons.ClientRectangle.Width + 2, buttons.ClientRectangle.Height / 2);
            switch (nud.State)
            {
                case EnumNumericUpDown.UpButtonNormal:
                    // In the two Normal states the other half is repainted only when
                    // IntButtonIndex is -1; otherwise only the named half is drawn.
                    if (nud.IntButtonIndex == -1) { DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonNormalStateBackground); }
                    DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonNormalStateBackground);
                    break;
                case EnumNumericUpDown.UpButtonHover:
                    DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonHotStateBackground);
                    DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonNormalStateBackground);
                    break;
                case EnumNumericUpDown.UpButtonPressed:
                    DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonPressedStateBackground);
                    DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonNormalStateBackground);
                    break;
                case EnumNumericUpDown.DownButtonNormal:
                    if (nud.IntButtonIndex == -1) { DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonNormalStateBackground); }
                    DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonNormalStateBackground);
                    break;
                case EnumNumericUpDown.DownButtonHover:
                    DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonNormalStateBackground);
                    DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonHotStateBackground);
                    break;
                case EnumNumericUpDown.DownButtonPressed:
                    DrawBackground(e, nud.BtnRectangleUP, theme.NumericUpDownButtonNormalStateBackground);
                    DrawBackground(e, nud.BtnRectangleDown, theme.NumericUpDownButtonPressedStateBackground);
                    break;
            }

            // Up arrow inset 2 pixels each side and 1 from the top. For the example up half that
            // gives (100, 1, 14, 8). The down arrow is inset 3 pixels each side, giving (101, 11,
            // 12, 7).
            DrawArrow(e.Graphics, new Rectangle(nud.BtnRectangleUP.X + 2, nud.BtnRectangleUP.Y + 1, nud.BtnRectangleUP.Width - 4,
                nud.BtnRectangleUP.Height - 2), theme.NumericUpDownArrow, EnumArrowDirection.Up);
            DrawArrow(e.Graphics, new Rectangle(nud.BtnRectangleDown.X + 3, nud.BtnRectangleDown.Y + 1, nud.BtnRectangleDown.Width - 6,
                nud.BtnRectangleDown.Height - 3), theme.NumericUpDownArrow, EnumArrowDirection.Down);

            // Hide Default Arrows
            if (buttons.Visible) { buttons.Visible = false; }
        }
        #endregion

        #region Hyperlink
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawHyperLink(C2HyperLink h)
        {
            DrawHyperLink(h, Theme);
        }

        /// <summary>
        /// Copies the theme's link colours and font onto the control instead of painting; the
        /// control draws itself with them.
        /// </summary>
        public void DrawHyperLink(C2HyperLink h, ITheme theme)
        {
            h.ActiveLinkColor = theme.Hyperlink_ActiveLinkColor;
            h.DisabledLinkColor = theme.Hyperlink_DisabledLinkColor;
            h.LinkColor = theme.Hyperlink_LinkColor;
            h.VisitedLinkColor = theme.Hyperlink_VisitedLinkColor;
            h.Font = theme.Hyperlink_TextFont;
        }
        #endregion

        #region ProgressBar
        /// <summary>
        /// Uses the renderer's own Theme.
        /// </summary>
        public void DrawProgressBar(C2ProgressBar b, PaintEventArgs e, int value, int maximum)
        {
            DrawProgressBar(b, e, value, maximum, Theme);
        }

        /// <summary>
        /// Copies the parent's image under the bar, then draws the background and the filled
        /// portion with fixed blend arrays, and finally a rounded border.
        /// </summary>
        public void DrawProgressBar(C2ProgressBar b, PaintEventArgs e, int value, int maximum, ITheme theme)
        {
            DrawTransparentBackground(e, b);
            float[] factors = { 0.2f, 0.3f, 0.4f, 0.5f, 0.6f, 0.8f, 0.9f, 1f };
            float[] positions = { 0f, 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 1f };
            // The bar is laid out over the whole control, whatever part of it is repainted.
            DrawProgressBar(e.Graphics, b.ClientRectangle, theme.ProgressBarProgressGradientStart,
                theme.ProgressBarProgressGradientEnd, theme.ProgressBarBackgroundGradientStart,
                theme.ProgressBarBackgroundGradientEnd, factors, positions, theme.ProgressBarCorners, value, maximum);
            DrawBorder(e.Graphics, b.ClientRectangle, theme.ProgressBarBorder, theme.ProgressBarCorners);
        }

        /// <summary>
        /// Fills the rounded background with a radius two larger than corners, then fills from the
        /// left edge in proportion to value ÷ maximum. Example: width 200 and 50 of 100 give w =
        /// 100 - 1 = 99 and h = height - 1. Only the west corners are rounded until value equals
        /// maximum. A value of 0 draws only the background.
        /// </summary>
        public void DrawProgressBar(Graphics g, Rectangle r, Color startColor, 
            Color endColor, Color startBackgroundColor, Color endBackgroundColor, 
            float[] factors, float[] positions, int corners, int value, int maximum)
        {
            DrawProgressBarBackground(g, r, startBackgroundColor, endBackgroundColor, corners + 2);

            if (value == 0) { return; }

            SmoothingMode old = g.SmoothingMode;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            using (Brush brush = new LinearGradientBrush(r, startColor, endColor, LinearGradientMode.Vertical))
            {
                Blend blend = new Blend();
                blend.Factors = factors;
                blend.Positions = positions;
                ((LinearGradientBrush)brush).Blend = blend;
                int w = (int)(r.Width * ((double)value / (double) maximum))-1;
                int h = r.Height - 1;
                Rectangle progressRectangle = new Rectangle(new Point(r.X, r.Y), new Size(w, h));
                using (GraphicsPath gp = RoundRectangle(progressRectangle, corners, 
                    value==maximum?EnumCorners.All:EnumCorners.West))
                {
                    g.FillPath(brush, gp);
                }
            }
            g.SmoothingMode = old;
        }

        /// <summary>
        /// Fills r with a vertical gradient clipped to a rectangle rounded at all four corners,
        /// with higher-quality modes only during the fill.
        /// </summary>
        private void DrawProgressBarBackground(Graphics g, Rectangle r, Color startBackgroudnColor,
            Color endBackgroudnColor, int buttonCorners)
        {
            using (Brush brush = new LinearGradientBrush(r, startBackgroudnColor, endBackgroudnColor, LinearGradientMode.Vertical))
            {
                using (GraphicsPath gp = RoundRectangle(r, buttonCorners, EnumCorners.All))
                {
                    SmoothingMode old = g.SmoothingMode;
                    PixelOffsetMode oldOffset = g.PixelOffsetMode;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    g.FillPath(brush, gp);
                    g.SmoothingMode = old;
                    g.PixelOffsetMode = oldOffset;
                }
            }
        }
        #endregion

        #region Drawing methods
        #region Draw simple shapes

        /// <summary>
        /// Fills the clip area with a top-to-bottom gradient between the renderer Theme's two combo
        /// background colours. The other overloads let the rectangle, the colours or both be given.
        /// </summary>
        protected void DrawGradientBackground(PaintEventArgs pevent)
        {
            GradientRect(pevent.Graphics, pevent.ClipRectangle, Theme.Combo_BackgroundColor1, Theme.Combo_BackgroundColor2);
        }

        protected void DrawGradientBackground(PaintEventArgs pevent, Rectangle rect)
        {
            GradientRect(pevent.Graphics, rect, Theme.Combo_BackgroundColor1, Theme.Combo_BackgroundColor2);
        }

        protected void DrawGradientBackground(PaintEventArgs pevent, Color northColor, Color southColor)
        {
            GradientRect(pevent.Graphics, pevent.ClipRectangle, northColor, southColor);
        }

        protected void DrawGradientBackground(PaintEventArgs pevent, Rectangle rect, Color northColor, Color southColor)
        {
            GradientRect(pevent.Graphics, rect, northColor, southColor);
        }

        /// <summary>
        /// Plain fill of rect; the brush is disposed after use.
        /// </summary>
        protected void DrawBackground(PaintEventArgs pevent, Rectangle rect, Color color)
        {
            using (Brush brush = new SolidBrush(color))
            {
                pevent.Graphics.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Outlines the clip area in the panel background colour. The next two overloads let the
        /// colour or the rectangle be given instead.
        /// </summary>
        protected void DrawBorder(PaintEventArgs pevent)
        {
            DrawBorder(pevent, pevent.ClipRectangle, Theme.PanelBackgroundColor);
        }
        
        protected void DrawBorder(PaintEventArgs pevent, Color color)
        {
            DrawBorder(pevent, pevent.ClipRectangle, color);
        }

        protected void DrawBorder(PaintEventArgs pevent, Rectangle rect)
        {
            DrawBorder(pevent, rect, Theme.PanelBackgroundColor);
        }

        /// <summary>
        /// Theme.Combo_Border switches off every outline drawn through this overload, including
        /// those of text boxes, list boxes, check boxes and menus. The size is cut by one because
        /// DrawRectangle covers width+1 by height+1 pixels.
        /// </summary>
        public void DrawBorder(PaintEventArgs pevent, Rectangle rect, Color color)
        {
            if (Theme.Combo_Border == false) { return; }
            using (Pen pen = new Pen(color))
            {
                pevent.Graphics.DrawRectangle(pen,
                    new Rectangle(rect.Location,
                        new Size(rect.Width - 1, rect.Height - 1)));
            }
        }
        /// <summary>
        /// Outlines r as a rectangle rounded at all four corners, cut by one pixel in size for the
        /// same reason as the square border above.
        /// </summary>
        private void DrawBorder(Graphics g, Rectangle r, Color borderColor, int corners)
        {
            using (Pen pen = new Pen(borderColor))
            {
                using (GraphicsPath gp = RoundRectangle(new Rectangle(r.X, r.Y, r.Width - 1, r.Height - 1), corners))
                {
                    g.DrawPath(pen, gp);
                }
            }
        }

        /// <summary>
        /// Imitates transparency by painting the parent's background and foreground into a bitmap
        /// the size of the control and drawing it at the control's origin. MapWindowPoints converts
        /// the control's client origin into parent coordinates. Example: a control at (30, 40)
        /// gives loc (30, 40), a paint area of (30, 40, w, h) and a shift of (-30, -40), so the
        /// parent's pixels at the control's spot land at (0, 0). The parent is painted through the
        /// non-public InvokePaintBackground and InvokePaint. Without a parent the bitmap stays
        /// blank. The bitmap is disposed in the finally block.
        /// </summary>
        private void DrawTransparentBackground(PaintEventArgs e, Control control)
        {
            Graphics g = e.Graphics;
            Bitmap backImage = null;
            try
            {
                backImage = null;
                if (backImage == null)
                {
                    backImage = new Bitmap(control.Width, control.Height);
                    Graphics gtemp = Graphics.FromImage(backImage);
                    Rectangle r = new Rectangle(0, 0, control.Width, control.Height);
                    // send parent area to button
                    if (control.Parent != null)
                    {
                        Point loc = new Point();
                        CUser32.MapWindowPoints(new HandleRef(control, control.Handle), new HandleRef(control.Parent, control.Parent.Handle), ref loc, 1);
                        r.Offset(loc.X, loc.Y);
                        PaintEventArgs pea = new PaintEventArgs(gtemp, r);
                        GraphicsState saveState = gtemp.Save();
                        try
                        {
                            gtemp.TranslateTransform(-loc.X, -loc.Y);
                            MethodInfo pi = control.GetType().GetMethod("InvokePaintBackground",
                                BindingFlags.Instance | BindingFlags.NonPublic);
                            // The background runs first and the Graphics state is restored and
                            // translated again before the foreground, so both calls share the same
                            // offset.
                            pi.Invoke(control, new object[] { control.Parent, pea });
                            gtemp.Restore(saveState);
                            saveState = gtemp.Save();
                            gtemp.TranslateTransform(-loc.X, -loc.Y);
                            MethodInfo mi = control.GetType().GetMethod("InvokePaint",
                               BindingFlags.Instance | BindingFlags.NonPublic);
                            mi.Invoke(control, new object[] { control.Parent, pea });
                        }
                        finally
                        {
                            gtemp.Dispose();
                        }
                        r.Offset(-loc.X, -loc.Y);
                    }
                }
                else
                {
                    g.FillRectangle(SystemBrushes.Control, control.ClientRectangle);
                }
                g.DrawImage(backImage, 0, 0);
            }
            finally
            {
                backImage.Dispose();
            }
        }

        /// <summary>
        /// Draws centred text in the renderer Theme's text colour, font and margin.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect)
        {
            DrawText(g, text, rect, Theme.TextColor);
        }

        /// <summary>
        /// Returns without drawing when Theme is null; otherwise centres the text horizontally.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color)
        {
            if (Theme == null) { return; }
            DrawText(g, text, rect, color, StringAlignment.Center);
        }

        /// <summary>
        /// Fills in the renderer Theme's margin and font.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, StringAlignment stringAligment)
        {
            if (Theme == null) { return; }
            DrawText(g, text, rect, color, stringAligment, Theme.TextMargin, Theme.TextFont);
        }

        /// <summary>
        /// Shrinks rect by the padding before drawing. Example: (0, 0, 100, 20) with 4 pixels left
        /// and right and 2 top and bottom gives (4, 2, 92, 16). The format passed in is used
        /// unchanged.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, Padding padding, Font font, StringFormat format)
        {
            Rectangle r = rect;
            r.X += padding.Left;
            r.Y += padding.Top;
            r.Width -= padding.Horizontal;
            r.Height -= padding.Vertical;

            using (Brush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, r, format);
            }
        }
        
        /// <summary>
        /// Takes the format flags from the renderer Theme.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, StringAlignment stringAligment, Padding padding, Font font) 
        {
            DrawText(g, text, rect, color, stringAligment, padding, font, Theme.TextStringFormatFlags);
        }

        /// <summary>
        /// Builds a format that ellipsis-trims at a word, centres vertically, shows hotkey
        /// underlines and uses the given horizontal alignment, and disposes it after drawing.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, StringAlignment stringAligment, Padding padding, Font font, StringFormatFlags formatFlags)
        {
            using (StringFormat format = new StringFormat(formatFlags))
            {
                format.Alignment = stringAligment;
                format.Trimming = StringTrimming.EllipsisWord;
                format.LineAlignment = StringAlignment.Center;
                format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                DrawText(g, text, rect, color, padding, font, format);
            }
        }

        /// <summary>
        /// Creates a format with the renderer Theme's flags and hotkey underlines shown, then
        /// places the text by a ContentAlignment value.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, ContentAlignment contentAligment, Padding padding, Font font)
        {
            StringFormat sf = new StringFormat(Theme.TextStringFormatFlags);
            sf.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
            DrawText(g, text, rect, color, contentAligment, padding, font, sf);
        }

        /// <summary>
        /// Converts each of the nine ContentAlignment values to a horizontal and a vertical
        /// StringAlignment: Left/Top map to Near, Center/Middle to Center, Right/Bottom to Far.
        /// Example: BottomRight becomes Far and Far. The caller's format object is changed in
        /// place, including its trimming.
        /// </summary>
        private void DrawText(Graphics g, string text, Rectangle rect, Color color, ContentAlignment contentAligment, Padding padding, Font font, StringFormat format)
        {
            switch (contentAligment)
            {
                case ContentAlignment.BottomCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.BottomRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Far;
                    break;
                case ContentAlignment.MiddleCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.MiddleRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Center;
                    break;
                case ContentAlignment.TopCenter:
                    format.Alignment = StringAlignment.Center;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopLeft:
                    format.Alignment = StringAlignment.Near;
                    format.LineAlignment = StringAlignment.Near;
                    break;
                case ContentAlignment.TopRight:
                    format.Alignment = StringAlignment.Far;
                    format.LineAlignment = StringAlignment.Near;
                    break;
            }
            format.Trimming = StringTrimming.EllipsisWord;

            Rectangle r = rect;
            r.X += padding.Left;
            r.Y += padding.Top;
            r.Width -= padding.Horizontal;
            r.Height -= padding.Vertical;

            using (Brush brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, r, format);
            }
        }

        /// <summary>
        /// Wraps text at spaces greedily. A word stays on the current line when the measured line
        /// plus the word fits maxWidth; otherwise it starts a new line. Example: three 40-pixel
        /// words with a limit of 100 give two lines. Each word is stored with a trailing space. If
        /// the first word alone is too wide, the first line stays empty. The height output is the
        /// full text height times the number of lines plus one: two lines give three text heights.
        /// </summary>
        private List<string> CreateMultilines(Graphics g, string text, int maxWidth, out int height, Font font)
        {
            SizeF size = g.MeasureString(text, font);
            Size size1 = size.ToSize();

            List<string> outt = new List<string>();
            height = 0;
            string[] cuvinte = text.Split(' ');
            outt.Add(string.Empty);
            int nrLinii = 0;
            foreach (string c in cuvinte)
            {
                SizeF s0 = g.MeasureString(c, font);
                Size s = s0.ToSize();
                Size s2 = g.MeasureString(outt[nrLinii], font).ToSize();
                if (s2.Width + s.Width > maxWidth)
                {
                    outt.Add(c + ' ');
                    ++nrLinii;
                }
                else
                {
                    outt[nrLinii] += c + ' ';
                }
            }
            height = size1.Height + size1.Height * (nrLinii + 1);
            return outt;
        }

        /// <summary>
        /// Returns the first matching field's value cast to Control, or null when no field type has
        /// that name.
        /// </summary>
        private Control GetPrivateField(Control ctrl, string typeName)
        {
            // The fields are read from UpDownBase, which declares the inner controls, whatever the
            // runtime type of ctrl is.
            FieldInfo[] fields = typeof(UpDownBase).GetFields(BindingFlags.NonPublic |
                                               BindingFlags.FlattenHierarchy |
                                               BindingFlags.Instance);
            foreach (FieldInfo field in fields)
            {
                if (field.FieldType.Name == typeName)
                {
                    return field.GetValue(ctrl) as Control;
                }
            }
            return null;
        }

        /// <summary>
        /// Builds a closed outline from the four corner arcs of diameter 2 × radius. Closing the
        /// figure and the arc order add the straight edges between them. Example: (0, 0, 100, 30)
        /// with radius 3 places the top-right arc in (94, 0, 6, 6).
        /// </summary>
        private static GraphicsPath RoundRectangle(Rectangle boundingRect, int cornerRadius)
        {
            GraphicsPath path = new GraphicsPath();
            path.AddArc(boundingRect.X, boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            path.AddArc(boundingRect.X + boundingRect.Width - cornerRadius * 2,
                boundingRect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            path.AddArc(boundingRect.X + boundingRect.Width - cornerRadius * 2,
                boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            path.AddArc(boundingRect.X, boundingRect.Y + boundingRect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Rounds only the corners whose flags are set in corners; the others stay square. Each
        /// flag is tested on its own, so combined values work. The outline runs clockwise from the
        /// top-left: edge, optional arc, edge, and so on. Example: radius 3 with only NorthEast on
        /// (0, 0, 100, 20) runs the top edge from 0 to 94, then an arc in (94, 0, 100, 6), then the
        /// right edge from y 6 to 20.
        /// </summary>
        private static GraphicsPath RoundRectangle(Rectangle r, int radius, EnumCorners corners)
        {
            GraphicsPath path = new GraphicsPath();
            int diameter = radius * 2;
            int hasNorthWest = (corners & EnumCorners.NorthWest) == EnumCorners.NorthWest ? diameter : 0;
            int hasNorthEast = (corners & EnumCorners.NorthEast) == EnumCorners.NorthEast ? diameter : 0;
            int hasSouthEast = (corners & EnumCorners.SouthEast) == EnumCorners.SouthEast ? diameter : 0;
            int hasSouthWest = (corners & EnumCorners.SouthWest) == EnumCorners.SouthWest ? diameter : 0;

            path.AddLine(r.Left + hasNorthWest, r.Top, r.Right - hasNorthEast, r.Top);
            if (hasNorthEast > 0)
            {
                path.AddArc(Rectangle.FromLTRB(r.Right - hasNorthEast, r.Top, r.Right, r.Top + hasNorthEast), -90, 90);
            }
            path.AddLine(r.Right, r.Top + hasNorthEast, r.Right, r.Bottom - hasSouthEast);
            if (hasSouthEast > 0)
            {
                path.AddArc(Rectangle.FromLTRB(r.Right - hasSouthEast, r.Bottom - hasSouthEast, r.Right, r.Bottom), 0, 90);
            }
            path.AddLine(r.Right - hasSouthEast, r.Bottom, r.Left + hasSouthWest, r.Bottom);
            if (hasSouthWest > 0)
            {
                path.AddArc(Rectangle.FromLTRB(r.Left, r.Bottom - hasSouthWest, r.Left + hasSouthWest, r.Bottom), 90, 90);
            }
            path.AddLine(r.Left, r.Bottom - hasSouthWest, r.Left, r.Top + hasNorthWest);
            if (hasNorthWest > 0)
            {
                path.AddArc(Rectangle.FromLTRB(r.Left, r.Top, r.Left + hasNorthWest, r.Top + hasNorthWest), 180, 90);
            }
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// The gradient line starts one pixel above r, so the top row is already slightly past the
        /// north colour.
        /// </summary>
        private void GradientRect(Graphics g, Rectangle r, Color northColor, Color southColor)
        {
            using (Brush brush = new LinearGradientBrush(new Point(r.X, r.Y - 1),
                new Point(r.Left, r.Bottom), northColor, southColor))
            {
                g.FillRectangle(brush, r);
            }
        }

        /// <summary>
        /// Darkens a 4-pixel strip along the top of r with black fading from alpha 50 to fully
        /// transparent, rounded at the north corners. TileFlipXY repeats the gradient mirrored
        /// where the path goes beyond the brush box.
        /// </summary>
        private void DrawPressedShadow(Graphics g, Rectangle r)
        {
            Rectangle shadowRect = Rectangle.FromLTRB(r.Left, r.Top, r.Right, r.Top + 4);
            using (GraphicsPath gp = RoundRectangle(shadowRect, 3, EnumCorners.North))
            {
                using (LinearGradientBrush br = new LinearGradientBrush(shadowRect, Color.FromArgb(50, Color.Black),
                    Color.FromArgb(0, Color.Black), 90.0f))
                {
                    br.WrapMode = WrapMode.TileFlipXY;
                    g.FillPath(br, gp);
                }
            }
        }

        /// <summary>
        /// Builds a closed triangle in b from two lines and fills it without anti-aliasing, putting
        /// the previous mode back afterwards. Up points to the top middle and Down to the bottom
        /// middle. For Left the tip is at the middle of the right edge; for any other value it is
        /// at the middle of the left edge. An Up box with an odd width is moved up and left one
        /// pixel and grown by one each way, giving it an even width.
        /// </summary>
        private void DrawArrow(Graphics g, Rectangle b, Color c, EnumArrowDirection d)
        {
            using (GraphicsPath gp1 = new GraphicsPath())
            {
                Rectangle rect = b;
                if ((b.Width % 2) != 0 && d == EnumArrowDirection.Up)
                {
                    rect = new Rectangle(new Point(b.Left-1, b.Top-1), new Size(b.Width + 1, b.Height+1));
                }
                if (d == EnumArrowDirection.Up)
                {
                    gp1.AddLine(rect.Left, rect.Bottom, rect.Right, rect.Bottom);
                    gp1.AddLine(rect.Right, rect.Bottom, rect.Left + rect.Width / 2, rect.Top);
                }
                else if (d == EnumArrowDirection.Down)
                {
                    gp1.AddLine(rect.Left, rect.Top, rect.Right, rect.Top);
                    gp1.AddLine(rect.Right, rect.Top, rect.Left + rect.Width / 2, rect.Bottom);
                }
                else if (d == EnumArrowDirection.Left)
                {
                    gp1.AddLine(rect.Left, rect.Top, rect.Right, rect.Top + rect.Height / 2);
                    gp1.AddLine(rect.Right, rect.Top + rect.Height / 2, rect.Left, rect.Bottom);
                }
                else
                {
                    gp1.AddLine(rect.Right, rect.Top, rect.Left, rect.Top + rect.Height / 2);
                    gp1.AddLine(rect.Left, rect.Top + rect.Height / 2, rect.Right, rect.Bottom);
                }

                gp1.CloseFigure();

                using (Brush textBrush = new SolidBrush(c))
                {
                    SmoothingMode old = g.SmoothingMode;
                    g.SmoothingMode = SmoothingMode.None;
                    g.FillPath(textBrush, gp1);
                    g.SmoothingMode = old;
                }
            }
        }

        #endregion

        #region Helper

        /// <summary>
        /// Centres r's size in container; integer division rounds toward zero. Example: a 16x16 box
        /// in (0, 0, 30, 20) gives (7, 2). A box larger than the container gets a negative offset
        /// and sticks out on both sides.
        /// </summary>
        private Rectangle CenterOn(Rectangle container, Rectangle r)
        {
            Rectangle tmp = new Rectangle(container.Left + (container.Width - r.Width) / 2, container.Top + (container.Height - r.Height) / 2, r.Width, r.Height);
            return tmp;
        }

        /// <summary>
        /// Insets container by each side of the padding; negative values widen it.
        /// </summary>
        private Rectangle PaddingRectangle(Rectangle container, Padding p)
        {
            Rectangle r=new Rectangle(container.X + p.Left, container.Y + p.Top, container.Width - p.Horizontal, container.Height - p.Vertical);
            return r;
        }
        #endregion

        #region Image
        /// <summary>
        /// Stretches img to fill r.
        /// </summary>
        public void DrawImage(Graphics g, Rectangle r, Image img)
        {
            g.DrawImage(img, r);
        }
        #endregion
        #endregion

        #region Focus
        /// <summary>
        /// Draws a dotted black rectangle inset by FocusRectangleMargin on every side, with one
        /// pixel less width and height to allow for the pen. Example: (0, 0, 100, 30) with margin 2
        /// gives (2, 2, 95, 25). Nothing is drawn when the result has no width or height.
        /// </summary>
        public void DrawFocus(Graphics g, Rectangle r, ITheme theme)
        {
            using (Brush brush = new SolidBrush(Color.Black))
            using (Pen pen = new Pen(brush))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                pen.DashOffset = 0.3f;
                int width = r.Width - 1 - theme.FocusRectangleMargin * 2;
                int height = r.Height - 1 - theme.FocusRectangleMargin * 2;
                if (width <= 0 || height <= 0) { return; }
                g.DrawRectangle(pen,
                    new Rectangle(
                    r.X + theme.FocusRectangleMargin,
                    r.Y + theme.FocusRectangleMargin,
                    width,
                    height
                    ));
            }
        }
        #endregion

        #region Disabled Image
        /// <summary>
        /// Returns a new bitmap the size of normalImage, drawn through the shared disabled colour
        /// matrix. The caller owns it: both image-button call sites dispose it after drawing.
        /// Clearing the colour key keeps any transparent-colour setting from dropping pixels.
        /// </summary>
        public Image CreateDisabledImage(Image normalImage)
        {
            ImageAttributes disabledImageAttributes = new ImageAttributes();
            disabledImageAttributes.ClearColorKey();
            disabledImageAttributes.SetColorMatrix(DisabledImageColorMatrix);

            // Create new Image with original size
            Size imageSize = normalImage.Size;
            Bitmap bitmap = new Bitmap(imageSize.Width, imageSize.Height);

            // Create graphics object and apply the attributes to the new image
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(normalImage, new Rectangle(0, 0, imageSize.Width, imageSize.Height), 0, 0, imageSize.Width,
                imageSize.Height, GraphicsUnit.Pixel, disabledImageAttributes);
            g.Dispose();

            return bitmap;
        }

        /// <summary>
        /// Built once and cached in m_disabledImageColorMatrix. It is the product of values1 and
        /// values2, so a colour is transformed by values1 first and then by values2.
        /// </summary>
        private ColorMatrix DisabledImageColorMatrix
        {
            get
            {
                if (m_disabledImageColorMatrix == null)
                {
                    float[][] values1 = 
                    {
                        new float[] {0.132f, 0.132f, 0.132f, 0.0f, 0.0f},
                        new float[] {0.1847f, 0.1847f, 0.1847f, 0.0f, 0.0f},
                        new float[] {0.0045f, 0.0045f, 0.0045f, 0.0f, 0.0f},
                        new float[] {0.0f, 0.0f, 0.0f, 1.5f, 0.0f},
                        new float[] {0.38f, 0.38f, 0.38f, 0.0f, 1.0f}
                    };
                    float[][] values2 = 
                    {
                        new float[] {1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
                        new float[] {0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
                        new float[] {0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
                        new float[] {0.0f, 0.0f, 0.0f, 0.7f, 0.0f},
                        new float[] {0.0f, 0.0f, 0.0f, 0.0f, 0.0f}
                    };
                    // Argument order matters: MultiplyColorMatrix(a, b) returns b × a. Passing
                    // values2 first gives values1 × values2. Its alpha entry is 1.5 × 0.7 = 1.05,
                    // and its offset row keeps 0.38 for red, green and blue.
                    m_disabledImageColorMatrix = MultiplyColorMatrix(values2, values1);
                }
                return m_disabledImageColorMatrix;
            }
        }

        /// <summary>
        /// Multiplies two 5x5 matrices, giving result[row][col] = the sum over k of matrix2[row][k]
        /// × matrix1[k][col], that is matrix2 × matrix1. Each column of matrix1 is copied once into
        /// column and reused for every row. Both inputs must have at least 5 rows of 5 values.
        /// </summary>
        internal ColorMatrix MultiplyColorMatrix(float[][] matrix1, float[][] matrix2)
        {
            int size = 5;
            float[][] result = new float[size][];
            for (int i = 0; i < size; i++)
            {
                result[i] = new float[size];
            }
            float[] column = new float[size];
            for (int col = 0; col < size; col++)
            {
                for (int k = 0; k < size; k++)
                {
                    column[k] = matrix1[k][col];
                }
                for (int row = 0; row < size; row++)
                {
                    float[] rowValues = matrix2[row];
                    float sum = 0f;
                    for (int k = 0; k < size; k++)
                    {
                        sum += rowValues[k] * column[k];
                    }
                    result[row][col] = sum;
                }
            }
            return new ColorMatrix(result);
        }
        #endregion
    }
}
