// Stands in for Telerik's tab strip (Telerik.WinControls.UI.RadTabStrip, TabItem): tab headers drawn
// across the top, each tab's content panel shown below while its tab is selected.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Layouts;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    public enum TabScrollButtonsPosition
    {
        RightAlign,
        LeftAlign,
        BothSides
    }

    /// <summary>
    /// Tab headers from ItemsOffset on, each as wide as its text and padding; a click selects a tab.
    /// </summary>
    public class RadTabStrip : Panel, ISupportInitialize
    {
        private const int HEADER_HEIGHT = 23;

        private readonly RootRadElement m_root;
        private readonly RadItemCollection m_items;
        private int m_itemsOffset;

        public RadTabStrip()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            m_root = new RootRadElement(this);
            m_items = new RadItemCollection(OnItemAdded);
        }

        public string ThemeName { get; set; }

        public RootRadElement RootElement
        {
            get { return m_root; }
        }

        public RadItemCollection Items
        {
            get { return m_items; }
        }

        public int ItemsOffset
        {
            get { return m_itemsOffset; }
            set
            {
                m_itemsOffset = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only stored. No scroll buttons are drawn and the headers never scroll by this step,
        /// while Telerik's strip scrolls tabs that overflow its width.
        /// </summary>
        public int ScrollOffsetStep { get; set; }

        public TabScrollButtonsPosition TabScrollButtonsPosition { get; set; }

        public TabItem SelectedTab
        {
            get
            {
                foreach (RadItem item in m_items)
                {
                    TabItem tab = item as TabItem;
                    if (tab != null && tab.IsSelected)
                    {
                        return tab;
                    }
                }
                return null;
            }
        }

        internal void SelectTab(TabItem selected)
        {
            foreach (RadItem item in m_items)
            {
                TabItem tab = item as TabItem;
                if (tab != null)
                {
                    tab.SetSelected(tab == selected);
                    tab.ContentPanel.Visible = tab == selected;
                }
            }
            Invalidate();
        }

        private void OnItemAdded(RadItem item)
        {
            item.HostControl = this;
            TabItem tab = item as TabItem;
            if (tab == null)
            {
                return;
            }
            tab.Owner = this;
            Controls.Add(tab.ContentPanel);
            tab.ContentPanel.Visible = tab.IsSelected;
            PerformLayout();
        }

        private Rectangle GetHeaderBounds(int index)
        {
            int x = m_itemsOffset;
            for (int i = 0; i < m_items.Count; i++)
            {
                Padding padding = m_items[i].Padding == Padding.Empty ? new Padding(8, 3, 8, 3) : m_items[i].Padding;
                int width = TextRenderer.MeasureText(m_items[i].Text, Font).Width + padding.Horizontal;
                if (i == index)
                {
                    return new Rectangle(x, 0, width, HEADER_HEIGHT);
                }
                x += width;
            }
            return Rectangle.Empty;
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            foreach (RadItem item in m_items)
            {
                TabItem tab = item as TabItem;
                if (tab != null)
                {
                    tab.ContentPanel.Bounds = new Rectangle(1, HEADER_HEIGHT, Width - 2, Height - HEADER_HEIGHT - 1);
                }
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            for (int i = 0; i < m_items.Count; i++)
            {
                TabItem tab = m_items[i] as TabItem;
                if (tab != null && GetHeaderBounds(i).Contains(e.Location))
                {
                    tab.IsSelected = true;
                    return;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < m_items.Count; i++)
            {
                TabItem tab = m_items[i] as TabItem;
                if (tab == null)
                {
                    continue;
                }
                Rectangle r = GetHeaderBounds(i);
                Color back = tab.IsSelected ? tab.ContentPanel.BackColor : Color.FromArgb(214, 226, 241);
                using (Brush brush = new SolidBrush(back))
                {
                    e.Graphics.FillRectangle(brush, r);
                }
                using (Pen pen = new Pen(Color.FromArgb(132, 157, 189)))
                {
                    e.Graphics.DrawRectangle(pen, r.X, r.Y, r.Width - 1, r.Height);
                }
                TextRenderer.DrawText(e.Graphics, tab.Text, Font, r, tab.ContentPanel.ForeColor,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// A tab: its header text and the panel shown while it is selected. Its children are the fill,
    /// the border and the image-and-text panel.
    /// </summary>
    public class TabItem : RadItem
    {
        private readonly Panel m_contentPanel = new Panel();
        private bool m_selected;

        public TabItem()
        {
            Children.Add(new FillPrimitive());
            Children.Add(new BorderPrimitive());
            Children.Add(new ImageAndTextLayoutPanel());
        }

        public Panel ContentPanel
        {
            get { return m_contentPanel; }
        }

        internal RadTabStrip Owner { get; set; }

        public bool IsSelected
        {
            get { return m_selected; }
            set
            {
                if (value && Owner != null)
                {
                    Owner.SelectTab(this);
                    return;
                }
                m_selected = value;
            }
        }

        internal void SetSelected(bool selected)
        {
            m_selected = selected;
        }
    }
}
