/*
 * Shows a test window whose buttons each open one editor dialog, turn what it returned into HTML
 * and log it, beside a panel of themed controls. The hyperlink and QR code handlers keep their
 * latest HTML in m_hyperlinkHtml and m_qrCodeHtml, and the QR code handler keeps its data in
 * m_lastQRCode. The edit button reopens that data, and Store library puts all three into a new
 * item appended to the library file. Log writes each line to both the console and the log box, and
 * the config is built around Log, so the trial dialog's licensing call lands in the same log.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using C2HtmlEditor.Common;
using C2HtmlEditor.Settings;
using C2HtmlEditor.UI;
using C2HtmlEditor.UI.QRCode;
using C2WinControls;
using C2WinControls.Controls;
using C2WinControls.Theme2007;
using ER.Shared.Placeholders;
using ER.Shared.Placeholders.Utils;

namespace HtmlEditorExample
{
    /// <summary>
    /// The admin program's part: buttons that open each dialog and log what it returned, a panel of
    /// the themed controls, and a template library stored from and loaded into the log.
    /// </summary>
    public class CExampleForm : Form
    {
        /// <summary>
        /// Path of the library file that both library handlers load; Store library also writes the
        /// file back to it.
        /// </summary>
        private readonly string m_strLibraryPath;
        private readonly CExampleConfig m_config;
        private readonly TextBox m_wndLog = new TextBox();
        /// <summary>
        /// Latest hyperlink HTML, empty until the hyperlink dialog returns OK; Store library puts
        /// it into the new item's bottom HTML template whether or not it is empty.
        /// </summary>
        private string m_hyperlinkHtml = string.Empty;
        /// <summary>
        /// Latest QR code field HTML, empty until a QR code dialog is accepted; it goes into the
        /// same bottom HTML template, after the hyperlink paragraph.
        /// </summary>
        private string m_qrCodeHtml = string.Empty;
        /// <summary>
        /// Data of the last accepted QR code, null until one is made: Edit last QR code refuses to
        /// open without it, and Store library adds its markup and template to the item's text
        /// template only when it is set.
        /// </summary>
        private CQRCodeData m_lastQRCode;

        public CExampleForm(string strLibraryPath)
        {
            m_strLibraryPath = strLibraryPath;
            // The config gets Log as its callback, so LaunchLicensingModule, when the trial dialog
            // calls it, writes into this form's log.
            m_config = new CExampleConfig(Log);
            Text = "HTML editor example";
            ClientSize = new Size(900, 640);
            StartPosition = FormStartPosition.CenterScreen;

            // Row numbers place the buttons down the left edge: row 6 lands at y = 10 + 6 * 34 =
            // 214, ending at 242, well above the log at 420.
            AddButton("Insert hyperlink...", 0, OnInsertHyperlink);
            AddButton("QR code image...", 1, OnInsertQRCode);
            AddButton("Edit last QR code...", 2, OnEditQRCode);
            AddButton("AD Photos advert...", 3, OnADPhotosAdvert);
            AddButton("Trial expired...", 4, OnDemoExpired);
            AddButton("Store library", 5, OnStoreLibrary);
            AddButton("Load library", 6, OnLoadLibrary);

            Controls.Add(CreateThemedControls());

            m_wndLog.Name = "m_wndLog";
            m_wndLog.Multiline = true;
            m_wndLog.ReadOnly = true;
            m_wndLog.ScrollBars = ScrollBars.Vertical;
            // The log spans the width below both the buttons and the themed panel, which ends at y
            // 410.
            m_wndLog.Bounds = new Rectangle(10, 420, 880, 210);
            Controls.Add(m_wndLog);
            Log("Library file: " + m_strLibraryPath);
        }

        private void AddButton(string text, int row, EventHandler onClick)
        {
            Button button = new Button();
            button.Text = text;
            // Each button is 170 by 28 at x 10; the 34-pixel step between rows leaves a 6-pixel
            // gap.
            button.Bounds = new Rectangle(10, 10 + row * 34, 170, 28);
            button.Click += onClick;
            Controls.Add(button);
        }

        private void Log(string line)
        {
            Console.WriteLine(line);
            m_wndLog.AppendText(line + Environment.NewLine);
        }

        /// <summary>
        /// Builds a 700 by 400 panel to the right of the buttons holding one of each themed
        /// control; most controls are only shown, and just the OK button, the drop-down menu and
        /// the colour box report to the log.
        /// </summary>
        private Control CreateThemedControls()
        {
            C2DialogPanel panel = new C2DialogPanel();
            panel.Name = "m_wndThemedControls";
            panel.Bounds = new Rectangle(190, 10, 700, 400);
            panel.TitleBarHeight = 50;
            panel.TitleBarText = "Themed controls, painted by C2Renderer with the default C2Theme.";

            CCltrDialogHeaderBar header = new CCltrDialogHeaderBar();
            header.Bounds = new Rectangle(20, 60, 660, 18);
            // The header's background is a bitmap filled edge to edge with a horizontal gradient
            // between two blues at its full 660 by 18 size; the Graphics and brush are disposed at
            // the end of the using block, while the bitmap stays with the header.
            Bitmap strip = new Bitmap(660, 18);
            using (Graphics g = Graphics.FromImage(strip))
            using (Brush brush = new LinearGradientBrush(new Rectangle(0, 0, 660, 18), Color.FromArgb(40, 67, 117), Color.FromArgb(191, 229, 255), LinearGradientMode.Horizontal))
            {
                g.FillRectangle(brush, 0, 0, 660, 18);
            }
            header.BackgroundImage = strip;
            panel.Controls.Add(header);

            C2Label label = new C2Label();
            label.Text = "&Name:";
            label.Bounds = new Rectangle(20, 92, 60, 20);
            panel.Controls.Add(label);
            C2TextBox textBox = new C2TextBox();
            textBox.Text = "Signature";
            textBox.Bounds = new Rectangle(85, 90, 180, 20);
            panel.Controls.Add(textBox);

            C2Button ok = new C2Button();
            ok.Text = "OK";
            ok.Bounds = new Rectangle(20, 125, 75, 23);
            ok.Click += delegate { Log("Themed button clicked"); };
            panel.Controls.Add(ok);
            C2Button disabled = new C2Button();
            disabled.Text = "Disabled";
            disabled.Enabled = false;
            disabled.Bounds = new Rectangle(105, 125, 75, 23);
            panel.Controls.Add(disabled);
            // The menu is never added to the panel; the Menu button shows it just below itself, at
            // an offset equal to its own height, on each click.
            C2ContextMenu menu = new C2ContextMenu();
            menu.Items.Add("Sender properties");
            menu.Items.Add(new ToolStripSeparator());
            menu.Items.Add("Dates");
            menu.ItemClicked += delegate(object sender, ToolStripItemClickedEventArgs e) { Log("Menu: " + e.ClickedItem.Text); };
            C2Button dropDown = new C2Button();
            dropDown.Text = "Menu";
            dropDown.Style = EnumButtonStyle.DropDown;
            dropDown.Bounds = new Rectangle(190, 125, 75, 23);
            dropDown.Click += delegate { menu.Show(dropDown, new Point(0, dropDown.Height)); };
            panel.Controls.Add(dropDown);

            C2CheckBox check = new C2CheckBox();
            check.Text = "Checked box";
            check.Checked = true;
            check.Bounds = new Rectangle(20, 160, 120, 20);
            panel.Controls.Add(check);
            C2CheckBox uncheck = new C2CheckBox();
            uncheck.Text = "Unchecked box";
            uncheck.Bounds = new Rectangle(145, 160, 120, 20);
            panel.Controls.Add(uncheck);
            C2RadioButton radio1 = new C2RadioButton();
            radio1.Text = "First";
            radio1.Checked = true;
            radio1.Bounds = new Rectangle(20, 188, 80, 20);
            panel.Controls.Add(radio1);
            C2RadioButton radio2 = new C2RadioButton();
            radio2.Text = "Second";
            radio2.Bounds = new Rectangle(105, 188, 80, 20);
            panel.Controls.Add(radio2);

            C2ComboBox combo = new C2ComboBox();
            combo.Items.AddRange(new object[] { "Top", "Bottom", "Left", "Right" });
            combo.SelectedIndex = 1;
            combo.Bounds = new Rectangle(20, 220, 150, 21);
            panel.Controls.Add(combo);

            C2Label colorLabel = new C2Label();
            colorLabel.Text = "Colour:";
            colorLabel.Bounds = new Rectangle(185, 222, 50, 20);
            panel.Controls.Add(colorLabel);
            ControlComboBoxColor color = new ControlComboBoxColor();
            color.Name = "m_wndColor";
            color.Text = "  No Color";
            color.Bounds = new Rectangle(240, 220, 96, 22);
            // An empty colour stands for no colour and is logged as none; any other is logged in
            // its HTML form.
            color.OnColorSelected += delegate(Color c) { Log("Colour chosen: " + (c.IsEmpty ? "none" : ColorTranslator.ToHtml(c))); };
            panel.Controls.Add(color);

            C2ProgressBar progress = new C2ProgressBar();
            progress.Value = 60;
            progress.Bounds = new Rectangle(20, 260, 245, 16);
            panel.Controls.Add(progress);

            C2HyperLink link = new C2HyperLink();
            link.Text = "www.example.com";
            link.Bounds = new Rectangle(20, 290, 150, 20);
            panel.Controls.Add(link);

            C2ListBox2 list = new C2ListBox2();
            list.Items.AddRange(new object[] { "Counter", "Date", "Message ID", "Recipient" });
            list.SelectedIndex = 0;
            list.Bounds = new Rectangle(360, 92, 150, 84);
            panel.Controls.Add(list);

            C2Panel framed = new C2Panel();
            framed.Bounds = new Rectangle(530, 95, 150, 80);
            Label inner = new Label();
            inner.Text = "Inside a C2Panel";
            inner.BackColor = Color.Transparent;
            inner.Bounds = new Rectangle(10, 30, 130, 20);
            framed.Controls.Add(inner);
            panel.Controls.Add(framed);

            C2TabControl tabs = new C2TabControl();
            tabs.TabPages.Add("HTML");
            tabs.TabPages.Add("RTF");
            tabs.TabPages.Add("Plain Text");
            tabs.Bounds = new Rectangle(360, 200, 320, 120);
            panel.Controls.Add(tabs);

            return panel;
        }

        private void OnInsertHyperlink(object sender, EventArgs e)
        {
            using (CFormInsertHyperlink dlg = new CFormInsertHyperlink(m_config))
            {
                if (dlg.ShowDialog(this) != DialogResult.OK)
                {
                    Log("Hyperlink: cancelled");
                    return;
                }
                // An empty colour gives no style attribute at all; any other becomes an inline CSS
                // color in HTML form.
                string style = dlg.Color.IsEmpty ? string.Empty : string.Format(" style=\"color: {0}\"", ColorTranslator.ToHtml(dlg.Color));
                // For example, url u, tooltip t, text x and no colour give <a href="u"
                // title="t">x</a>.
                m_hyperlinkHtml = string.Format("<a href=\"{0}\" title=\"{1}\"{2}>{3}</a>", dlg.Url, dlg.Tooltip, style, dlg.HyperlinkText);
                Log("Hyperlink: " + m_hyperlinkHtml);
            }
        }

        private void OnInsertQRCode(object sender, EventArgs e)
        {
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(m_config))
            {
                ShowQRCodeDialog(dlg);
            }
        }

        private void OnEditQRCode(object sender, EventArgs e)
        {
            // With no earlier QR code there is nothing to edit, so the dialog is not opened.
            if (m_lastQRCode == null)
            {
                Log("QR code: none made yet");
                return;
            }
            // Built from the last data instead of the config, the dialog starts from the earlier
            // QR code; ShowQRCodeDialog then replaces m_lastQRCode with the new result.
            using (CDlgInsertQRCode dlg = new CDlgInsertQRCode(m_lastQRCode))
            {
                ShowQRCodeDialog(dlg);
            }
        }

        /// <summary>
        /// Makes the QR code placeholder of what the dialog returned, with the fields of its text, as
        /// the HTML field the editor inserts.
        /// </summary>
        private void ShowQRCodeDialog(CDlgInsertQRCode dlg)
        {
            dlg.ShowDialog(this);
            // Only Cancel counts as cancelled; any other result of the dialog goes on to build the
            // field.
            if (dlg.DialogResult == DialogResult.Cancel)
            {
                Log("QR code: cancelled");
                return;
            }
            // Kept before the field is built, so Edit last QR code and Store library both use this
            // result.
            m_lastQRCode = dlg.Data;
            PlaceholderQRCode placeholder = new PlaceholderQRCode();
            placeholder.TemplateContent = dlg.Data.QRCodeTemplate;
            placeholder.Version = dlg.Data.Version;
            placeholder.Scale = dlg.Data.Scale;
            placeholder.PhisicalSize = dlg.Data.Size;
            // Each {C2Field/...} in the template wraps a nested field's blob; each one is decoded
            // and added to the placeholder, so the field count logged below is the number of such
            // matches in the text.
            foreach (Match match in Regex.Matches(dlg.Data.QRCodeTemplate, @"\{C2Field/([^}]*)\}"))
            {
                placeholder.PlaceholdersContainer.Add(CPlaceholderHelper.PlaceholderFromBlob(match.Groups[1].Value));
            }
            // The whole placeholder is serialised to a blob and put in the alt attribute of a
            // C2Field span that shows the placeholder's tag and is marked for atomic selection.
            string blob = CPlaceholderHelper.PlaceholderToBlob(placeholder);
            m_qrCodeHtml = string.Format("<SPAN id=C2Field alt=\"{0}\" ATOMICSELECTION=\"true\">{1}</SPAN>", blob, placeholder.Tag);
            // An empty template is logged as empty text; otherwise ToShownText shows its fields by
            // their display names.
            Log(string.Format("QR code: {0} px, version {1}, scale {2}, text \"{3}\", {4} field(s); template {5}",
                placeholder.PhisicalSize, placeholder.Version, placeholder.Scale, dlg.Data.QRCodeTemplate.Length > 0 ? ToShownText(dlg.Data.QRCodeTemplate) : "",
                placeholder.PlaceholdersContainer.Count, placeholder.TemplateContent));
            // Only the first 90 characters of the field HTML are logged; Math.Min keeps Substring
            // in range when the HTML is shorter.
            Log("QR code field: " + m_qrCodeHtml.Substring(0, Math.Min(90, m_qrCodeHtml.Length)) + "...");
        }

        /// <summary>
        /// Replaces each {C2Field/blob} with {name}, where name is the display name of the field
        /// the blob decodes to: "Hi {C2Field/b}" becomes "Hi {N}", N being that field's display
        /// name; text outside the fields stays as it is.
        /// </summary>
        private static string ToShownText(string strTemplate)
        {
            return Regex.Replace(strTemplate, @"\{C2Field/([^}]*)\}", delegate(Match match)
            {
                return "{" + CPlaceholderHelper.PlaceholderFromBlob(match.Groups[1].Value).DisplayName + "}";
            });
        }

        private void OnADPhotosAdvert(object sender, EventArgs e)
        {
            using (CDlgADPhotosAdvert dlg = new CDlgADPhotosAdvert(m_config))
            {
                // The setting is read both before and after the dialog, so the log shows whether
                // the dialog changed it.
                Log("AD Photos advert: shown before opening = " + dlg.IsShowAdvertEnabled());
                dlg.ShowDialog(this);
                Log("AD Photos advert: shown next time = " + dlg.IsShowAdvertEnabled());
            }
        }

        private void OnDemoExpired(object sender, EventArgs e)
        {
            using (CDlgDemoExpired dlg = new CDlgDemoExpired(m_config))
            {
                // The dialog's DialogResult is logged by its enum name.
                Log("Trial expired dialog: " + dlg.ShowDialog(this));
            }
        }

        private void OnStoreLibrary(object sender, EventArgs e)
        {
            try
            {
                // The existing file is loaded first, so the new item is appended to the stored
                // items instead of replacing them.
                CLibraryItems items = new CLibraryItems();
                items.LoadFromFile(m_strLibraryPath);
                // The name counts on from the items loaded: with 2 already stored, the new item is
                // Template 3.
                CLibraryItem item = new CLibraryItem("Template " + (items.GetItemsNameList().Count + 1));
                item.HtmlTemplates.Bottom.Visible = true;
                item.HtmlTemplates.Bottom.TemplateText = "<p>" + m_hyperlinkHtml + "</p><p>" + m_qrCodeHtml + "</p>";
                if (m_lastQRCode != null)
                {
                    item.TextTemplates.Bottom.MarkupTemplateText = m_lastQRCode.QRCodeMarkup;
                    item.TextTemplates.Bottom.ParserReadyTemplateText = m_lastQRCode.QRCodeTemplate;
                }
                items.Add(item);
                items.StoreInFile(m_strLibraryPath);
                Log("Library stored: " + string.Join(", ", items.GetItemsNameList().ToArray()));
            }
            catch (Exception exc)
            {
                // Any exception from load, add or store ends up in the error report dialog instead
                // of escaping the click handler.
                CDlgErrorReport.Show("Failed to store the library.", exc, this);
            }
        }

        private void OnLoadLibrary(object sender, EventArgs e)
        {
            try
            {
                CLibraryItems items = new CLibraryItems();
                items.LoadFromFile(m_strLibraryPath);
                Log("Library loaded: " + items.GetItemsNameList().Count + " item(s)");
                // For each item, logs the length of its bottom HTML template and its bottom
                // plain-text template, with fields shown by display name.
                foreach (CLibraryItem item in items)
                {
                    Log("  " + item.DisplayName + ": " + item.HtmlTemplates.Bottom.TemplateText.Length + " characters of HTML, plain text "
                        + ToShownText(item.TextTemplates.Bottom.ParserReadyTemplateText));
                }
            }
            catch (Exception exc)
            {
                CDlgErrorReport.Show("Failed to load the library.", exc, this);
            }
        }
    }
}
