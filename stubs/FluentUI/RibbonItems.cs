// Stands in for the ribbon's items (FluentUI: RibbonItem, RibbonButton, RibbonCheckBox, RibbonSeparator,
// RibbonItemGroup): each is shown as a Windows Forms control made when its panel is first laid out; a
// drop-down button opens its items as a menu. Items without text show their tooltip title, as the tree's
// images are blank.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FluentUI
{
    /// <summary>
    /// Something on a panel: text, images, tooltip, state and a Click.
    /// </summary>
    public abstract class RibbonItem
    {
        private string m_text;
        private bool m_enabled = true;
        private RibbonElementVisibility m_visibility;
        private Control m_control;

        public event EventHandler Click;

        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                UpdateControl();
            }
        }

        public Image Image { get; set; }

        public Image SmallImage { get; set; }

        public string ToolTip { get; set; }

        public string ToolTipTitle { get; set; }

        public object Tag { get; set; }

        public RibbonElementSizeMode MaxSizeMode { get; set; }

        public bool Enabled
        {
            get { return m_enabled; }
            set
            {
                m_enabled = value;
                UpdateControl();
            }
        }

        public RibbonElementVisibility Visibility
        {
            get { return m_visibility; }
            set { m_visibility = value; }
        }

        /// <summary>
        /// The text shown: the item's text, else its tooltip title.
        /// </summary>
        protected string Caption
        {
            get { return string.IsNullOrEmpty(m_text) ? (ToolTipTitle ?? string.Empty) : m_text; }
        }

        /// <summary>
        /// Shown with its large image over its text: it has a large image and no smaller size is set.
        /// </summary>
        protected bool IsLarge
        {
            get { return Image != null && (MaxSizeMode == RibbonElementSizeMode.None || MaxSizeMode == RibbonElementSizeMode.Large); }
        }

        internal Control Control
        {
            get { return m_control; }
        }

        internal Control Build(Ribbon owner, bool bInGroup)
        {
            if (m_control == null)
            {
                m_control = CreateControl(bInGroup);
            }
            m_control.Name = Caption;
            string tip = string.IsNullOrEmpty(ToolTipTitle) ? ToolTip : ToolTipTitle + Environment.NewLine + ToolTip;
            owner.ToolTip.SetToolTip(m_control, tip);
            OnBuild(owner);
            UpdateControl();
            return m_control;
        }

        internal static void Fill(Control target, IEnumerable<RibbonItem> items, Ribbon owner, bool bInGroup)
        {
            target.SuspendLayout();
            target.Controls.Clear();
            foreach (RibbonItem item in items)
            {
                if (item.Visibility == RibbonElementVisibility.Visible)
                {
                    target.Controls.Add(item.Build(owner, bInGroup));
                }
            }
            target.ResumeLayout(true);
        }

        protected abstract Control CreateControl(bool bInGroup);

        protected virtual void OnBuild(Ribbon owner)
        {
        }

        protected virtual void UpdateControl()
        {
            if (m_control != null)
            {
                m_control.Enabled = m_enabled;
                m_control.Text = Caption;
            }
        }

        /// <summary>
        /// Raises Click, as a click on the item's control does.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        /// <summary>
        /// A plain button showing the item: large (image over text) or small (image beside text).
        /// </summary>
        protected Button CreateButton(bool bInGroup)
        {
            Button button = new Button();
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            button.UseMnemonic = false;
            button.AutoSize = true;
            button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            if (IsLarge && !bInGroup)
            {
                button.Image = Image;
                button.TextImageRelation = TextImageRelation.ImageAboveText;
                button.MinimumSize = new Size(48, 66);
            }
            else
            {
                button.Image = SmallImage;
                button.TextImageRelation = TextImageRelation.ImageBeforeText;
                button.MinimumSize = new Size(22, 22);
                button.Height = 22;
            }
            button.Margin = new Padding(1);
            return button;
        }
    }

    /// <summary>
    /// The items of a panel, group or drop-down, in order.
    /// </summary>
    public class RibbonItemCollection : List<RibbonItem>
    {
        public new void AddRange(IEnumerable<RibbonItem> items)
        {
            base.AddRange(items);
        }
    }

    /// <summary>
    /// A button; with CheckOnClick a click toggles Checked first. A drop-down button with items shows
    /// them as a menu; a click on a menu item raises that item's Click.
    /// </summary>
    public class RibbonButton : RibbonItem
    {
        private readonly RibbonItemCollection m_dropDownItems = new RibbonItemCollection();
        private bool m_checked;

        public RibbonButtonStyle Style { get; set; }

        public RibbonArrowDirection DropDownArrowDirection { get; set; }

        public bool CheckOnClick { get; set; }

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;
                UpdateControl();
            }
        }

        public RibbonItemCollection DropDownItems
        {
            get { return m_dropDownItems; }
        }

        protected override Control CreateControl(bool bInGroup)
        {
            Button button = CreateButton(bInGroup);
            button.Click += delegate { PerformClick(); };
            return button;
        }

        protected override void UpdateControl()
        {
            base.UpdateControl();
            if (Control != null)
            {
                Control.BackColor = m_checked ? Color.FromArgb(255, 213, 140) : SystemColors.Control;
                if (Style == RibbonButtonStyle.DropDown && Control is Button)
                {
                    Control.Text = Caption + " \u25be";
                }
            }
        }

        /// <summary>
        /// What a click on the button does.
        /// </summary>
        public virtual void PerformClick()
        {
            if (Style == RibbonButtonStyle.DropDown && m_dropDownItems.Count > 0)
            {
                ShowDropDown(Control, m_dropDownItems);
                return;
            }
            if (CheckOnClick)
            {
                Checked = !Checked;
            }
            OnClick(EventArgs.Empty);
        }

        internal static ContextMenuStrip ShowDropDown(Control control, IEnumerable<RibbonItem> items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            AddMenuItems(menu.Items, items);
            menu.Show(control, new Point(0, control.Height));
            return menu;
        }

        private static void AddMenuItems(ToolStripItemCollection target, IEnumerable<RibbonItem> items)
        {
            foreach (RibbonItem item in items)
            {
                RibbonButton button = item as RibbonButton;
                if (button == null)
                {
                    target.Add(new ToolStripSeparator());
                    continue;
                }
                ToolStripMenuItem menuItem = new ToolStripMenuItem(button.Text, button.SmallImage);
                menuItem.Name = button.Text;
                menuItem.Enabled = button.Enabled;
                if (button.DropDownItems.Count > 0)
                {
                    AddMenuItems(menuItem.DropDownItems, button.DropDownItems);
                }
                else
                {
                    menuItem.Click += delegate { button.OnClick(EventArgs.Empty); };
                }
                target.Add(menuItem);
            }
        }
    }

    /// <summary>
    /// A check box; a click toggles Checked, then raises Click.
    /// </summary>
    public class RibbonCheckBox : RibbonItem
    {
        private bool m_checked;

        public bool Checked
        {
            get { return m_checked; }
            set
            {
                m_checked = value;
                UpdateControl();
            }
        }

        public Size MaxMediumSize { get; set; }

        protected override Control CreateControl(bool bInGroup)
        {
            CheckBox box = new CheckBox();
            box.AutoCheck = false;
            box.AutoSize = true;
            box.Height = MaxMediumSize.Height > 0 ? MaxMediumSize.Height + 4 : 20;
            box.Click += delegate
            {
                Checked = !Checked;
                OnClick(EventArgs.Empty);
            };
            return box;
        }

        protected override void UpdateControl()
        {
            base.UpdateControl();
            if (Control != null)
            {
                ((CheckBox)Control).Checked = m_checked;
            }
        }
    }

    /// <summary>
    /// A line between items.
    /// </summary>
    public class RibbonSeparator : RibbonItem
    {
        protected override Control CreateControl(bool bInGroup)
        {
            Label line = new Label();
            line.BorderStyle = BorderStyle.Fixed3D;
            line.Size = new Size(2, 66);
            return line;
        }

        protected override void UpdateControl()
        {
        }
    }

    /// <summary>
    /// Small items side by side on one row.
    /// </summary>
    public class RibbonItemGroup : RibbonItem
    {
        private readonly RibbonItemCollection m_items = new RibbonItemCollection();

        public bool DrawBorder { get; set; } = true;

        public RibbonItemCollection Items
        {
            get { return m_items; }
        }

        protected override Control CreateControl(bool bInGroup)
        {
            FlowLayoutPanel row = new FlowLayoutPanel();
            row.AutoSize = true;
            row.WrapContents = false;
            row.Margin = new Padding(1);
            row.BorderStyle = DrawBorder ? BorderStyle.FixedSingle : BorderStyle.None;
            return row;
        }

        protected override void OnBuild(Ribbon owner)
        {
            Fill(Control, m_items, owner, true);
        }

        protected override void UpdateControl()
        {
        }
    }
}
