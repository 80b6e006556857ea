/*
 * Drives the editor dialogs as a user would. Each test shows a dialog, finds child controls by
 * name, sets values or clicks buttons, then checks the dialog's result properties. Private fields
 * and protected handlers are reached through reflection where no public way exists. Every test
 * shares one CTestConfig instance for URLs and licensing calls. One test also touches the current
 * user's registry and restores it afterwards, and the last checks the blob form of nested
 * placeholders.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C2HtmlEditor.UI;
using C2HtmlEditor.UI.QRCode;
using C2WinControls;
using C2WinControls.Controls;
using Common;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;
using Microsoft.Win32;
using Xunit;

namespace HtmlEditor.Tests
{
    public class DialogTests
    {
        readonly CTestConfig m_config = new CTestConfig();

        /// <summary>
        /// Searches all descendants. Single throws when the name is missing or occurs twice, so a
        /// renamed control fails the test at once.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Reads a private instance field by name. GetField returns null for an unknown name, and
        /// GetValue on that null then throws.
        /// </summary>
        static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        [Fact]
        public void InsertHyperlink_ReturnsTextUrlTooltipAndColour()
        {
            using (CFormInsertHyperlink dlg = new CFormInsertHyperlink(m_config))
            {
                dlg.Show();
                // The padded text checks trimming: HyperlinkText is expected as "Our site".
                Find<TextBox>(dlg, "m_wndText").Text = " Our site ";
                Find<TextBox>(dlg, "m_wndUrl").Text = "http://www.example.org";
                Find<TextBox>(dlg, "m_wndTooltip").Text = "Visit";
                ((ControlComboBoxColor)Find<Control>(dlg, "m_wndHyperlinkColor")).SelectedColor = Color.Red;
                Find<Button>(dlg, "m_wndButtonOK").PerformClick();

                Assert.Equal(DialogResult.OK, dlg.DialogResult);
                Assert.Equal(new[] { "Our site", "http://www.example.org", "Visit" }, new[] { dlg.HyperlinkText, dlg.Url, dlg.Tooltip });
                Assert.Equal(Color.Red, dlg.Color);
            }
        }

        [Fact]
        public void InsertHyperlink_WithoutUrl_WarnsAndStaysOpen()
        {
            using (CFormInsertHyperlink dlg = new CFormInsertHyperlink(m_config))
            {
                dlg.Show();
                Find<TextBox>(dlg, "m_wndText").Text = "Our site";
                string warning = null;
                // The OK click opens a modal message box, and PerformClick does not return while
                // it is up. This WinForms timer ticks inside that modal loop, finds the other open
                // modal form, records its caption and closes it, so PerformClick can return.
                Timer timer = new Timer { Interval = 300 };
                timer.Tick += delegate
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dlg && f.Modal);
                    if (box != null)
                    {
                        timer.Stop();
                        warning = box.Text;
                        box.Close();
                    }
                };
                timer.Start();
                Find<Button>(dlg, "m_wndButtonOK").PerformClick();

                // The caption identifies the warning. The dialog must stay open and Url must stay
                // null because no URL was entered.
                Assert.Equal("Signature/Disclaimer Template Editor", warning);
                Assert.True(dlg.Visible);
                Assert.Null(dlg.Url);
            }
        }

        [Fact]
        public void ColourPicker_PaletteClick_ChoosesTheBoxColour()
        {
            using (Form form = new Form())
            using (ControlComboBoxColor combo = new ControlComboBoxColor())
            {
                form.Controls.Add(combo);
                form.Show();
                Color chosen = Color.Empty;
                combo.OnColorSelected += delegate(Color c) { chosen = c; };
                ControlRadItemColor item = (ControlRadItemColor)combo.Items[0];
                // Column 3, row 2 of the palette is red: boxes are 17 px apart from (7, 25).
                MouseEventArgs mouse = new MouseEventArgs(MouseButtons.Left, 1, 3 * 17 + 10, 2 * 17 + 30, 0);
                // Moves the mouse over the box, then presses it there, so the item knows which box
                // is under the cursor. The base class's OnClick then raises the click that selects
                // the colour.
                foreach (string method in new[] { "OnMouseMove", "OnMouseDown" })
                {
                    typeof(ControlRadItemColor).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { mouse });
                }
                typeof(Telerik.WinControls.RadItem).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(item, new object[] { EventArgs.Empty });

                // (255, 0, 0) is the colour both the combo and the OnColorSelected handler must
                // report.
                Assert.Equal(Color.FromArgb(255, 0, 0), combo.SelectedColor);
                Assert.Equal(combo.SelectedColor, chosen);
            }
        }

        [Fact]
        public void QRCode_EmptyTextDisablesOK_FieldMakesTemplateAndSizedImage()
        {
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(m_config))
            {
                dlg.Show();
                // With an empty template, OK is disabled and the start info label is shown.
                C2Button ok = Find<C2Button>(dlg, "m_wndOKButton");
                Assert.False(ok.Enabled);
                Assert.True(Find<Label>(dlg, "m_wndStartInfoLabel").Visible);

                ContextMenuStrip menu = (ContextMenuStrip)Field(dlg, "m_wndAddPlaceholderContextMenu");
                // Clicking the first item of the Counters submenu inserts a counter placeholder
                // into the template.
                ToolStripMenuItem counters = (ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Counters");
                counters.DropDownItems[0].PerformClick();
                // With index 2 chosen, the data must report size 100, version 8 and scale 2, and
                // the preview image must be 98x98.
                Find<ComboBox>(dlg, "m_wndMaxCharsComboBox").SelectedIndex = 2;

                Assert.True(ok.Enabled);
                // The template must be exactly one field, {C2Field/blob}. Its blob must decode
                // back to a counter placeholder.
                Match field = Regex.Match(dlg.Data.QRCodeTemplate, @"^\{C2Field/([^}]+)\}$");
                Assert.IsType<PlaceholderCounter>(CPlaceholderHelper.PlaceholderFromBlob(field.Groups[1].Value));
                Assert.Equal(new[] { 100, 8, 2 }, new[] { dlg.Data.Size, dlg.Data.Version, dlg.Data.Scale });
                Assert.Equal(new Size(98, 98), Find<PictureBox>(dlg, "m_wndQRCodePictureBox").Image.Size);
            }
        }

        [Fact]
        public void QRCode_Reopened_KeepsItsFieldsAndSize()
        {
            CQRCodeData data;
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(m_config))
            {
                dlg.Show();
                ContextMenuStrip menu = (ContextMenuStrip)Field(dlg, "m_wndAddPlaceholderContextMenu");
                ((ToolStripMenuItem)menu.Items.Cast<ToolStripItem>().Single(i => i.Text == "Dates")).DropDownItems[0].PerformClick();
                Find<ComboBox>(dlg, "m_wndMaxCharsComboBox").SelectedIndex = 1;
                data = dlg.Data;
            }
            // Round-trips the data through its blob form before reopening, so both the serializer
            // and the dialog's restore from data are covered. This constructor takes no config,
            // and the help button is expected to be hidden.
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(CQRCodeData.CQRCodeDataFromBlob(CQRCodeData.CQRCodeDataToBlob(data))))
            {
                dlg.Show();
                Assert.Equal(data.QRCodeTemplate, dlg.Data.QRCodeTemplate);
                Assert.Equal(1, Find<ComboBox>(dlg, "m_wndMaxCharsComboBox").SelectedIndex);
                Assert.True(Find<C2Button>(dlg, "m_wndOKButton").Enabled);
                Assert.False(Find<Control>(dlg, "m_wndButtonHelp").Visible);
            }
        }

        [Fact]
        public void ADPhotosAdvert_DoNotShowAgain_TurnsTheAdvertOff()
        {
            // The key the advert dialog stores its don't-show flag under. Which keys existed is
            // recorded first, so cleanup removes only what this test created.
            const string strPath = @"Software\CalneLia\CalneLia Template Editor";
            bool bExisted = Registry.CurrentUser.OpenSubKey(strPath) != null;
            bool bParentExisted = Registry.CurrentUser.OpenSubKey(@"Software\CalneLia") != null;
            try
            {
                using (CDlgADPhotosAdvert dlg = new CDlgADPhotosAdvert(m_config))
                {
                    dlg.Show();
                    // The advert page must carry the configured ad photos URL.
                    Assert.Contains(m_config.UrlADPhotosWithSTS, ((IEWebBrowser.WebBrowser)Field(dlg, "m_wndAdvert")).DocumentText);
                    Find<C2CheckBox>(dlg, "m_wndCheckBoxDoNotShow").Checked = true;
                    Find<C2Button>(dlg, "m_wndButtonClose").PerformClick();

                    // After the box is checked and the dialog closed, IsShowAdvertEnabled must
                    // return false.
                    Assert.False(dlg.IsShowAdvertEnabled());
                }
            }
            finally
            {
                // Cleanup deletes the flag value, then the subkey and its parent only if they did
                // not exist before. Passing false makes each delete quiet when the target is
                // missing.
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(strPath, true))
                {
                    if (key != null)
                    {
                        key.DeleteValue("DontShowAdPhotosAdvert", false);
                    }
                }
                if (!bExisted)
                {
                    Registry.CurrentUser.DeleteSubKey(strPath, false);
                }
                if (!bParentExisted)
                {
                    Registry.CurrentUser.DeleteSubKey(@"Software\CalneLia", false);
                }
            }
        }

        [Fact]
        public void DemoExpired_EnterLicenseKey_ClosesAndLaunchesLicensing()
        {
            using (CDlgDemoExpired dlg = new CDlgDemoExpired(m_config))
            {
                dlg.Show();
                // Activate must hide the dialog and call LaunchLicensingModule once.
                Find<Button>(dlg, "m_wndButtonActivate").PerformClick();

                Assert.False(dlg.Visible);
                Assert.Equal(1, m_config.LicensingLaunches);
            }
        }

        [Fact]
        public void PlaceholderBlob_CarriesTypeAndNestedPlaceholders()
        {
            // A QR code placeholder with one nested sender-property placeholder, to check that
            // nesting survives the blob.
            PlaceholderQRCode qrCode = new PlaceholderQRCode { TemplateContent = "x", PhisicalSize = 75, Version = 3 };
            qrCode.PlaceholdersContainer.Add(new PlaceholderSenderProperty("Title"));

            string blob = CPlaceholderHelper.PlaceholderToBlob(qrCode);
            PlaceholderQRCode back = (PlaceholderQRCode)CPlaceholderHelper.PlaceholderFromBlob(blob);

            // The blob uses only base64 characters, and both numbers and the nested property name
            // come back intact.
            Assert.Matches("^[A-Za-z0-9+/=]+$", blob);
            Assert.Equal(new[] { 75, 3 }, new[] { back.PhisicalSize, back.Version });
            Assert.Equal("Title", ((PlaceholderSenderProperty)back.PlaceholdersContainer.Single()).PropertyName);
        }
    }
}
