/*
 * Defines the drawing contract for the library's controls, plus an arrow direction enum. Most draw
 * methods come in pairs: one takes only the control and its event arguments, and the other also
 * takes an explicit ITheme. The renderer also carries its own Theme property. The image button and
 * the context menu item, separator, border and background methods have only the single form.
 */
using System.Windows.Forms;

namespace C2WinControls.Controls.Themes;

public enum EnumArrowDirection
{
    Up,
    Down,
    Right,
    Left
}
public interface IRenderer
{
    /// <summary>
    /// Settable, so one renderer instance can be given another theme at runtime.
    /// </summary>
    ITheme Theme { get; set; }

    void DrawButton(C2Button btn, PaintEventArgs pe);
    void DrawButton(C2Button btn, PaintEventArgs pe, ITheme theme);

    void DrawCheckBox(C2CheckBox chb, PaintEventArgs pe);
    void DrawCheckBox(C2CheckBox chb, PaintEventArgs pe, ITheme theme);

    void DrawImageButton(C2ImageButton btn, PaintEventArgs pe);

    void DrawTabControl(C2TabControl tb, PaintEventArgs pe);
    void DrawTabControl(C2TabControl tb, PaintEventArgs pe, ITheme theme);

    void DrawPanel(C2Panel panel, PaintEventArgs pe);
    void DrawPanel(C2Panel panel, PaintEventArgs pe, ITheme theme);

    void DrawComboBox(C2ComboBox combo, PaintEventArgs pe);
    void DrawComboBox(C2ComboBox combo, PaintEventArgs pe, ITheme theme);

    /// <summary>
    /// Takes DrawItemEventArgs, so each call draws one combo box entry, not the whole control.
    /// </summary>
    void DrawComboBoxItem(C2ComboBox combo, DrawItemEventArgs e);
    void DrawComboBoxItem(C2ComboBox combo, DrawItemEventArgs e, ITheme theme);

    void DrawSplitter(C2Splitter splitter, PaintEventArgs pe);
    void DrawSplitter(C2Splitter splitter, PaintEventArgs pe, ITheme theme);

    void DrawToolTip(C2ToolTip toolTip, DrawToolTipEventArgs e);
    void DrawToolTip(C2ToolTip toolTip, DrawToolTipEventArgs e, ITheme theme);

    void DrawToolTipPopup(C2ToolTip toolTip, PopupEventArgs e);
    void DrawToolTipPopup(C2ToolTip toolTip, PopupEventArgs e, ITheme theme);

    /// <summary>
    /// Item and separator drawing get itemBarWidth as an argument instead of reading it from a
    /// control.
    /// </summary>
    void DrawContextMenuItem(ToolStripMenuItem item, PaintEventArgs e, int itemBarWidth);

    void DrawContextMenuSeparator(ToolStripSeparator separator, PaintEventArgs e, int itemBarWidth);

    void DrawContextMenuBorder(C2ContextMenu menu, PaintEventArgs e);

    void DrawContextMenuBackground(C2ContextMenu menu, PaintEventArgs e);

    void DrawLabel(C2Label lbl, PaintEventArgs pe);
    void DrawLabel(C2Label lbl, PaintEventArgs pe, ITheme theme);

    void DrawDialog(C2DialogPanel dlg, PaintEventArgs pe);
    void DrawDialog(C2DialogPanel dlg, PaintEventArgs pe, ITheme theme);

    void DrawTextBox(C2TextBox tb, PaintEventArgs pe);
    void DrawTextBox(C2TextBox tb, PaintEventArgs pe, ITheme theme);

    void DrawListBox(C2ListBox2 lb, PaintEventArgs pe);
    void DrawListBox(C2ListBox2 lb, PaintEventArgs pe, ITheme theme);

    void DrawNumericUpDown(C2NumericUpDown nud, PaintEventArgs e);
    void DrawNumericUpDown(C2NumericUpDown nud, PaintEventArgs e, ITheme theme);
}
