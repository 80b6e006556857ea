/*
 * Paints themed WinForms controls through DrawToBitmap and checks chosen pixels or properties
 * afterwards. Each test adds the controls to a form and shows it before drawing anything. Most
 * controls are drawn only to show that painting them completes; assertions fall on a few pixels,
 * an image reference and a child's visibility.
 */
using System.Drawing;
using System.Windows.Forms;
using C2WinControls.Controls;
using C2WinControls.Controls.Themes;
using C2WinControls.Theme2007;
using Xunit;

namespace HtmlEditor.Tests
{
    public class ControlsTests
    {
        [Fact]
        public void ThemedControls_Paint_DisabledButtonInTheDisabledColour()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            {
                // A disabled button at a fixed 80x24 size, so the pixel at (6, 18) falls inside
                // it.
                C2Button button = new C2Button { Text = "Disabled", Enabled = false, Bounds = new Rectangle(10, 10, 80, 24) };
                Control[] others = { new C2CheckBox { Text = "Check", Checked = true }, new C2Label { Text = "Label" },
                    new C2ComboBox(), new C2TextBox(), new C2Panel(), new C2DialogPanel { TitleBarHeight = 30, TitleBarText = "Title" } };
                form.Controls.Add(button);
                form.Controls.AddRange(others);
                form.Show();

                // These bitmaps are never inspected; drawing each control only checks that its
                // paint path runs without throwing.
                foreach (Control control in others)
                {
                    using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                    {
                        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                    }
                }
                using (Bitmap bitmap = new Bitmap(button.Width, button.Height))
                {
                    button.DrawToBitmap(bitmap, new Rectangle(Point.Empty, button.Size));
                    // The sampled pixel must equal the theme's end colour for the disabled-state
                    // gradient, so a disabled button is painted with the disabled colours.
                    Assert.Equal(C2Renderer.Instance.Theme.ButtonDisableStateGradientEnd.ToArgb(), bitmap.GetPixel(6, 18).ToArgb());
                }
            }
        }

        [Fact]
        public void ThemedControls_Paint_KeepTheirImagesTheirOwnSizeAndNoPages()
        {
            using (Form form = new Form { ClientSize = new Size(300, 200) })
            using (Bitmap normal = new Bitmap(16, 16))
            {
                // One 16x16 bitmap serves as all three state images, with the button in the
                // disabled state.
                C2ImageButton imageButton = new C2ImageButton { Bounds = new Rectangle(0, 0, 16, 16), ImageOnNormal = normal, ImageOnHover = normal, ImageOnPressed = normal, State = System.Windows.Forms.VisualStyles.PushButtonState.Disabled };
                C2TabControl tabs = new C2TabControl { Bounds = new Rectangle(0, 20, 200, 100) };
                C2ProgressBar bar = new C2ProgressBar { Bounds = new Rectangle(0, 130, 200, 16), Value = 50 };
                form.Controls.AddRange(new Control[] { imageButton, tabs, bar });
                form.Show();

                foreach (Control control in form.Controls)
                {
                    using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                    {
                        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
                    }
                }
                // After painting, the button must still hold the very same image object, not a
                // replaced or resized copy.
                Assert.Same(normal, imageButton.ImageOnNormal);

                // Draws the bar twice at 50 of 100, with paint rectangles 200 and 120 wide. If the
                // fill follows the 200-wide control it ends at x=100 both times, so x=80 is filled
                // in both. If it followed the rectangle, the 120-wide pass would end at 60 and the
                // pixels would differ.
                int[] pixels = new int[2];
                for (int i = 0; i < 2; i++)
                {
                    using (Bitmap bitmap = new Bitmap(bar.Width, bar.Height))
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        C2Renderer.Instance.DrawProgressBar(bar, new PaintEventArgs(g, new Rectangle(0, 0, i == 0 ? 200 : 120, 16)), 50, 100);
                        pixels[i] = bitmap.GetPixel(80, 8).ToArgb();
                    }
                }
                Assert.Equal(pixels[0], pixels[1]);
            }
        }

        [Fact]
        public void DialogHeaderBar_ShowsItsStripOnlyWithAnImage()
        {
            using (Form form = new Form())
            using (CCltrDialogHeaderBar header = new CCltrDialogHeaderBar())
            {
                form.Controls.Add(header);
                form.Show();
                // The header's first child is the strip; with no background image it must be
                // hidden.
                Control strip = header.Controls[0];
                Assert.False(strip.Visible);

                // Setting a background image is expected to make the strip visible.
                header.BackgroundImage = new Bitmap(10, 10);

                Assert.True(strip.Visible);
            }
        }
    }
}
