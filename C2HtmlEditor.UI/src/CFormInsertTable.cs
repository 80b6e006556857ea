/*
 * Collects the settings of a table to insert, through fields laid out by CFormFields. The defaults
 * are two columns, two rows, no alignment, zero spacing and padding, a border of 1 and a width of
 * 100%. OK always closes the dialog. The properties turn the fields into values: counts as int,
 * colours through CFormFields.ParseColor, and width and height through Size; the other values stay
 * text for the caller to parse.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C2HtmlEditor.Common;

namespace C2HtmlEditor.UI
{
    /// <summary>
    /// The insert-table dialog: columns and rows, alignment, spacing, padding, border, colours,
    /// background picture and size (a size ending in % is a percentage).
    /// </summary>
    public class CFormInsertTable : Form
    {
        private readonly NumericUpDown m_wndColumns = new NumericUpDown();
        private readonly NumericUpDown m_wndRows = new NumericUpDown();
        private readonly ComboBox m_wndAlign = new ComboBox();
        private readonly TextBox m_wndCellSpacing;
        private readonly TextBox m_wndCellPadding;
        private readonly TextBox m_wndBorderSize;
        private readonly TextBox m_wndBorderColor;
        private readonly TextBox m_wndBackgroundColor;
        private readonly TextBox m_wndBackgroundPicture;
        private readonly TextBox m_wndWidth;
        private readonly TextBox m_wndHeight;

        public CFormInsertTable(IEditorStartupConfigUrls urls)
        {
            Text = "Insert Table";
            CFormFields fields = new CFormFields(this);
            // There is at least one column and one row, and NumericUpDown's default maximum of 100
            // still applies.
            m_wndColumns.Minimum = 1;
            m_wndColumns.Value = 2;
            m_wndRows.Minimum = 1;
            m_wndRows.Value = 2;
            fields.Add("Columns", m_wndColumns);
            fields.Add("Rows", m_wndRows);
            // DropDownList allows only the listed values, and index 0 selects the empty one,
            // meaning no alignment.
            m_wndAlign.DropDownStyle = ComboBoxStyle.DropDownList;
            m_wndAlign.Items.AddRange(new object[] { "", "left", "center", "right" });
            m_wndAlign.SelectedIndex = 0;
            fields.Add("Align", m_wndAlign);
            m_wndCellSpacing = fields.AddText("Cell spacing", "0");
            m_wndCellPadding = fields.AddText("Cell padding", "0");
            m_wndBorderSize = fields.AddText("Border size", "1");
            m_wndBorderColor = fields.AddText("Border color", "");
            m_wndBackgroundColor = fields.AddText("Background color", "");
            m_wndBackgroundPicture = fields.AddText("Background picture", "");
            m_wndWidth = fields.AddText("Width", "100%");
            m_wndHeight = fields.AddText("Height", "");
            fields.AddButtons(delegate { return true; });
        }

        public int Columns
        {
            // Value is a decimal with no decimal places by default, so the cast gives the whole
            // count shown.
            get { return (int)m_wndColumns.Value; }
        }

        public int Rows
        {
            get { return (int)m_wndRows.Value; }
        }

        public string Align
        {
            get { return m_wndAlign.Text; }
        }

        public string CellSpacing
        {
            get { return m_wndCellSpacing.Text; }
        }

        public string CellPadding
        {
            get { return m_wndCellPadding.Text; }
        }

        public string BorderSize
        {
            get { return m_wndBorderSize.Text; }
        }

        /// <summary>
        /// Empty or unparseable text gives Color.Empty.
        /// </summary>
        public Color BorderColor
        {
            get { return CFormFields.ParseColor(m_wndBorderColor.Text); }
        }

        public Color BackgroundColor
        {
            get { return CFormFields.ParseColor(m_wndBackgroundColor.Text); }
        }

        public string BackgroundPicturePath
        {
            get { return m_wndBackgroundPicture.Text; }
        }

        /// <summary>
        /// The key is the size without its %, and the value says whether it was a percentage.
        /// </summary>
        public KeyValuePair<string, bool> TableWidth
        {
            get { return Size(m_wndWidth.Text); }
        }

        public KeyValuePair<string, bool> TableHeight
        {
            get { return Size(m_wndHeight.Text); }
        }

        /// <summary>
        /// For example, " 100% " trims to "100%" and gives ("100", true); "300" gives ("300",
        /// false); empty text gives ("", false). TrimEnd removes every trailing %, so "50%%" gives
        /// "50".
        /// </summary>
        private static KeyValuePair<string, bool> Size(string strText)
        {
            string text = strText.Trim();
            bool bPercent = text.EndsWith("%");
            return new KeyValuePair<string, bool>(bPercent ? text.TrimEnd('%') : text, bPercent);
        }
    }
}
