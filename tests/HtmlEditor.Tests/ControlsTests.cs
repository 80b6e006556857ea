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
                C2Button button = new C2Button { Text = "Disabled", Enabled = false, Bounds = new Rectangle(10, 10, 80, 24) };
                Control[] others = { new C2CheckBox { Text = "Check", Checked = true }, new C2Label { Text = "Label" },
                    new C2ComboBox(), new C2TextBox(), new C2Panel(), new C2DialogPanel { TitleBarHeight = 30, TitleBarText = "Title" } };
                form.Controls.Add(button);
                form.Controls.AddRange(others);
                form.Show();

                // Each of the other controls is drawn once so its themed painting runs; only the
                // button's pixels are checked.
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
                    // The pixel (6, 18) lies in the lower part of the 80 x 24 button, where the
                    // disabled gradient is expected to have reached its end colour.
                    Assert.Equal(C2Renderer.Instance.Theme.ButtonDisableStateGradientEnd.ToArgb(), bitmap.GetPixel(6, 18).ToArgb());
                }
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
                // The header's first child is the strip. It stays hidden until a background image
                // is set.
                Control strip = header.Controls[0];
                Assert.False(strip.Visible);

                header.BackgroundImage = new Bitmap(10, 10);

                Assert.True(strip.Visible);
            }
        }
    }
}
