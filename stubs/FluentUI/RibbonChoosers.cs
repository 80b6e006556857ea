// Stands in for the ribbon's choosers (FluentUI: RibbonComboBox with its font family and font size
// choosers, RibbonButtonColorPicker, RibbonButtonInsertTable): a combo box of the installed fonts or of the
// usual sizes, a colour button with a palette, and a table button with a grid to pick rows and columns.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FluentUI
{
    /// <summary>
    /// A text box with a list to choose from; TextBoxTextChanged is raised whenever TextBoxText changes,
    /// by the user or by code.
    /// </summary>
    public class RibbonComboBox : RibbonItem
    {
        private string m_textBoxText = string.Empty;
        private object[] m_choices = new object[0];

        public event EventHandler TextBoxTextChanged;

        public bool AllowTextEdit { get; set; } = true;

        public bool DigitMode { get; set; }

        public bool DropDownDrawIconBar { get; set; }

        public bool DropDownResizable { get; set; }

        public Size DropDownSize { get; set; }

        public int ItemsHeight { get; set; }

        public bool ReadOnly { get; set; }

        public int TextBoxWidth { get; set; } = 100;

        public string TextBoxText
        {
            get { return m_textBoxText; }
            set
            {
                value = value ?? string.Empty;
                if (value == m_textBoxText)
                {
                    return;
                }
                m_textBoxText = value;
                if (Control != null && Control.Text != value)
                {
                    Control.Text = value;
                }
                if (TextBoxTextChanged != null)
                {
                    TextBoxTextChanged(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Fills the list.
        /// </summary>
        public void InitializeComponent()
        {
            m_choices = GetChoices();
        }

        protected virtual object[] GetChoices()
        {
            return new object[0];
        }

        protected override Control CreateControl(bool bInGroup)
        {
            ComboBox combo = new ComboBox();
            combo.Width = TextBoxWidth;
            combo.DropDownStyle = AllowTextEdit && !ReadOnly ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            combo.Items.AddRange(m_choices);
            combo.Margin = new Padding(1);
            combo.SelectedIndexChanged += delegate { TextBoxText = combo.Text; };
            combo.TextChanged += delegate
            {
                if (combo.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    TextBoxText = combo.Text;
                }
            };
            return combo;
        }

        protected override void UpdateControl()
        {
            if (Control != null)
            {
                Control.Enabled = Enabled;
                ComboBox combo = (ComboBox)Control;
                int index = combo.FindStringExact(m_textBoxText);
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList && index < 0 && m_textBoxText.Length > 0)
                {
                    index = combo.Items.Add(m_textBoxText);
                }
                if (combo.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    combo.SelectedIndex = index;
                }
                else
                {
                    combo.Text = m_textBoxText;
                }
            }
        }

        /// <summary>
        /// The installed font families.
        /// </summary>
        public class RibbonComboBoxFontFamilyChooser : RibbonComboBox
        {
            protected override object[] GetChoices()
            {
                return Array.ConvertAll(FontFamily.Families, family => (object)family.Name);
            }
        }

        /// <summary>
        /// Font sizes in points.
        /// </summary>
        public class RibbonComboBoxFontSizeChooser : RibbonComboBox
        {
            private static readonly int[] SIZES = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

            protected override object[] GetChoices()
            {
                return Array.ConvertAll(SIZES, size => (object)size.ToString(CultureInfo.InvariantCulture));
            }
        }
    }

    /// <summary>
    /// A button that applies the selected colour; its arrow opens a palette, "no colour" and "more
    /// colours", and choosing sets SelectedColor and applies it (raises Click).
    /// </summary>
    public class RibbonButtonColorPicker : RibbonButton
    {
        private static readonly Color[] PALETTE =
        {
            Color.Black, Color.DimGray, Color.Gray, Color.Silver, Color.White,
            Color.DarkRed, Color.Red, Color.Orange, Color.Yellow, Color.Lime,
            Color.Green, Color.Teal, Color.Blue, Color.Navy, Color.Purple,
        };

        private Color m_selectedColor = Color.Empty;

        public Color SelectedColor
        {
            get { return m_selectedColor; }
            set
            {
                m_selectedColor = value;
                UpdateControl();
            }
        }

        public string NoColorText { get; set; }

        public Image MoreColorsIcon { get; set; }

        public Image NoColorIcon { get; set; }

        public void InitializeComponent()
        {
        }

        protected override Control CreateControl(bool bInGroup)
        {
            Button button = CreateButton(true);
            button.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.X >= button.Width - 12)
                {
                    ShowPalette();
                }
                else
                {
                    OnClick(EventArgs.Empty);
                }
            };
            return button;
        }

        protected override void UpdateControl()
        {
            base.UpdateControl();
            if (Control != null)
            {
                Control.Text = Caption + " \u25be";
                Control.ForeColor = m_selectedColor.IsEmpty ? SystemColors.ControlText : m_selectedColor;
            }
        }

        public override void PerformClick()
        {
            OnClick(EventArgs.Empty);
        }

        /// <summary>
        /// Sets the colour and applies it, as choosing it in the palette does.
        /// </summary>
        public void ChooseColor(Color color)
        {
            SelectedColor = color;
            OnClick(EventArgs.Empty);
        }

        private void ShowPalette()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(NoColorText ?? "No color", NoColorIcon, delegate { ChooseColor(Color.Empty); });
            foreach (Color color in PALETTE)
            {
                Bitmap swatch = new Bitmap(16, 16);
                using (Graphics g = Graphics.FromImage(swatch))
                {
                    g.Clear(color);
                    g.DrawRectangle(Pens.Gray, 0, 0, 15, 15);
                }
                Color chosen = color;
                menu.Items.Add(color.Name, swatch, delegate { ChooseColor(chosen); });
            }
            menu.Items.Add("More colors...", MoreColorsIcon, delegate
            {
                using (ColorDialog dialog = new ColorDialog())
                {
                    dialog.Color = m_selectedColor.IsEmpty ? Color.Black : m_selectedColor;
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ChooseColor(dialog.Color);
                    }
                }
            });
            menu.Show(Control, new Point(0, Control.Height));
        }
    }

    /// <summary>
    /// A table button: its grid picks columns and rows (GridClick), its menu item opens the insert-table
    /// dialog (InsertButtonClick).
    /// </summary>
    public class RibbonButtonInsertTable : RibbonButton
    {
        private const int GRID_COLUMNS = 10;
        private const int GRID_ROWS = 8;
        private const int CELL = 16;

        public event EventHandler GridClick;

        public event EventHandler InsertButtonClick;

        public int SelectedColumnsCount { get; private set; }

        public int SelectedRowsCount { get; private set; }

        public Image InsertTableSmallImage { get; set; }

        public void InitializeComponent()
        {
        }

        public override void PerformClick()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            Panel grid = new Panel();
            grid.Size = new Size(GRID_COLUMNS * CELL + 1, GRID_ROWS * CELL + 1);
            grid.Paint += delegate(object sender, PaintEventArgs e)
            {
                for (int column = 0; column < GRID_COLUMNS; column++)
                {
                    for (int row = 0; row < GRID_ROWS; row++)
                    {
                        Rectangle cell = new Rectangle(column * CELL, row * CELL, CELL - 2, CELL - 2);
                        bool bOn = column < SelectedColumnsCount && row < SelectedRowsCount;
                        e.Graphics.FillRectangle(bOn ? Brushes.Orange : Brushes.White, cell);
                        e.Graphics.DrawRectangle(Pens.Gray, cell);
                    }
                }
            };
            grid.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                SelectedColumnsCount = Math.Min(GRID_COLUMNS, e.X / CELL + 1);
                SelectedRowsCount = Math.Min(GRID_ROWS, e.Y / CELL + 1);
                grid.Invalidate();
            };
            grid.MouseUp += delegate
            {
                menu.Close();
                SelectGrid(SelectedColumnsCount, SelectedRowsCount);
            };
            menu.Items.Add(new ToolStripControlHost(grid));
            menu.Items.Add("Insert Table...", InsertTableSmallImage, delegate
            {
                if (InsertButtonClick != null)
                {
                    InsertButtonClick(this, EventArgs.Empty);
                }
            });
            menu.Show(Control, new Point(0, Control.Height));
        }

        /// <summary>
        /// Picks columns by rows in the grid.
        /// </summary>
        public void SelectGrid(int columns, int rows)
        {
            SelectedColumnsCount = columns;
            SelectedRowsCount = rows;
            if (GridClick != null)
            {
                GridClick(this, EventArgs.Empty);
            }
        }

        protected override void UpdateControl()
        {
            base.UpdateControl();
            if (Control != null)
            {
                Control.Text = Caption + " \u25be";
            }
        }
    }
}
