// Stands in for the Office-style ribbon's host and tabs (FluentUI: Ribbon, RibbonTab, RibbonPanel and the
// enums its items are set with): a tab strip above the active tab's panels, drawn with Windows Forms
// controls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FluentUI
{
    public enum RibbonArrowDirection
    {
        Down,
        Right
    }

    public enum RibbonButtonStyle
    {
        Normal,
        DropDown
    }

    public enum RibbonElementSizeMode
    {
        None,
        DropDown,
        Compact,
        Medium,
        Large
    }

    public enum RibbonElementVisibility
    {
        Visible,
        Collapsed
    }

    public enum RibbonPanelFlowDirection
    {
        Bottom,
        Right
    }

    /// <summary>
    /// The ribbon: a row of tab buttons and the panels of the active tab.
    /// </summary>
    public class Ribbon : Control
    {
        private readonly RibbonTabCollection m_tabs;
        private readonly FlowLayoutPanel m_wndTabStrip = new FlowLayoutPanel();
        private readonly FlowLayoutPanel m_wndContent = new FlowLayoutPanel();
        private readonly ToolTip m_toolTip = new ToolTip();
        private RibbonTab m_activeTab;

        public Ribbon()
        {
            m_tabs = new RibbonTabCollection(this);
            Dock = DockStyle.Top;
            Height = 150;
            BackColor = Color.FromArgb(223, 232, 245);
            m_wndTabStrip.Dock = DockStyle.Top;
            m_wndTabStrip.Height = 26;
            m_wndContent.Dock = DockStyle.Fill;
            m_wndContent.WrapContents = false;
            m_wndContent.AutoScroll = true;
            Controls.Add(m_wndContent);
            Controls.Add(m_wndTabStrip);
        }

        public RibbonTabCollection Tabs
        {
            get { return m_tabs; }
        }

        internal ToolTip ToolTip
        {
            get { return m_toolTip; }
        }

        /// <summary>
        /// The tab shown; making a tab active raises its ActiveChanged, and the one before's.
        /// </summary>
        public RibbonTab ActiveTab
        {
            get { return m_activeTab; }
            set
            {
                if (value == m_activeTab)
                {
                    return;
                }
                RibbonTab previous = m_activeTab;
                m_activeTab = value;
                if (previous != null)
                {
                    previous.SetActive(false);
                }
                foreach (Control button in m_wndTabStrip.Controls)
                {
                    ((RadioButton)button).Checked = button.Tag == value;
                }
                if (value != null)
                {
                    value.SetActive(true);
                }
                UpdateRegions();
            }
        }

        internal void AttachTab(RibbonTab tab)
        {
            tab.Owner = this;
            RadioButton button = new RadioButton();
            button.Appearance = Appearance.Button;
            button.AutoSize = true;
            button.Text = tab.Text;
            button.Name = tab.Text;
            button.Tag = tab;
            button.Click += delegate { ActiveTab = tab; };
            m_wndTabStrip.Controls.Add(button);
            if (m_activeTab == null)
            {
                ActiveTab = tab;
            }
        }

        /// <summary>
        /// Lays the active tab's visible panels out again.
        /// </summary>
        internal void UpdateRegions()
        {
            m_wndContent.SuspendLayout();
            m_wndContent.Controls.Clear();
            if (m_activeTab != null)
            {
                foreach (RibbonPanel panel in m_activeTab.Panels)
                {
                    if (panel.Visibility == RibbonElementVisibility.Visible)
                    {
                        m_wndContent.Controls.Add(panel.Build(this));
                    }
                }
            }
            m_wndContent.ResumeLayout(true);
        }
    }

    /// <summary>
    /// The tabs of a ribbon, in order; the first added becomes the active one.
    /// </summary>
    public class RibbonTabCollection : List<RibbonTab>
    {
        private readonly Ribbon m_owner;

        internal RibbonTabCollection(Ribbon owner)
        {
            m_owner = owner;
        }

        public new void Add(RibbonTab tab)
        {
            base.Add(tab);
            m_owner.AttachTab(tab);
        }
    }

    /// <summary>
    /// A tab of the ribbon: its panels, shown while it is active.
    /// </summary>
    public class RibbonTab : Component
    {
        private readonly RibbonPanelCollection m_panels;

        public RibbonTab()
        {
            m_panels = new RibbonPanelCollection(this);
        }

        public event EventHandler ActiveChanged;

        public string Text { get; set; }

        public bool Active { get; private set; }

        public Ribbon Owner { get; internal set; }

        public RibbonPanelCollection Panels
        {
            get { return m_panels; }
        }

        /// <summary>
        /// Lays the panels out again after items were shown or hidden.
        /// </summary>
        public void UpdatePanelsRegions()
        {
            if (Owner != null && Active)
            {
                Owner.UpdateRegions();
            }
        }

        internal void SetActive(bool bActive)
        {
            Active = bActive;
            if (ActiveChanged != null)
            {
                ActiveChanged(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// The panels of a tab, in order.
    /// </summary>
    public class RibbonPanelCollection : List<RibbonPanel>
    {
        private readonly RibbonTab m_owner;

        internal RibbonPanelCollection(RibbonTab owner)
        {
            m_owner = owner;
        }

        public new void Add(RibbonPanel panel)
        {
            base.Add(panel);
            m_owner.UpdatePanelsRegions();
        }
    }

    /// <summary>
    /// A captioned group of items on a tab; large items take a column each, the others stack three
    /// high.
    /// </summary>
    public class RibbonPanel
    {
        private const int ITEMS_HEIGHT = 72;

        private readonly RibbonItemCollection m_items = new RibbonItemCollection();
        private Panel m_wndPanel;
        private FlowLayoutPanel m_wndItems;
        private Label m_wndCaption;

        public string Text { get; set; }

        public bool ButtonMoreVisible { get; set; }

        public RibbonPanelFlowDirection FlowsTo { get; set; }

        public object Tag { get; set; }

        public RibbonElementVisibility Visibility { get; set; }

        public RibbonItemCollection Items
        {
            get { return m_items; }
        }

        internal Control Build(Ribbon owner)
        {
            if (m_wndPanel == null)
            {
                m_wndPanel = new Panel();
                m_wndPanel.AutoSize = true;
                m_wndPanel.BorderStyle = BorderStyle.FixedSingle;
                m_wndItems = new FlowLayoutPanel();
                m_wndItems.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
                m_wndItems.AutoSize = true;
                m_wndItems.Location = new Point(0, 0);
                m_wndItems.MaximumSize = new Size(0, ITEMS_HEIGHT);
                m_wndItems.MinimumSize = new Size(0, ITEMS_HEIGHT);
                m_wndCaption = new Label();
                m_wndCaption.TextAlign = ContentAlignment.MiddleCenter;
                m_wndCaption.Location = new Point(0, ITEMS_HEIGHT);
                m_wndCaption.Height = 16;
                m_wndPanel.Controls.Add(m_wndItems);
                m_wndPanel.Controls.Add(m_wndCaption);
            }
            m_wndPanel.Name = Text;
            m_wndCaption.Text = Text;
            m_wndItems.FlowDirection = FlowsTo == RibbonPanelFlowDirection.Right ? System.Windows.Forms.FlowDirection.LeftToRight : System.Windows.Forms.FlowDirection.TopDown;
            if (FlowsTo == RibbonPanelFlowDirection.Right)
            {
                m_wndItems.MaximumSize = new Size(260, ITEMS_HEIGHT);
            }
            RibbonItem.Fill(m_wndItems, m_items, owner, false);
            m_wndItems.PerformLayout();
            m_wndCaption.Width = Math.Max(m_wndItems.PreferredSize.Width, TextRenderer.MeasureText(Text ?? string.Empty, m_wndCaption.Font).Width + 8);
            return m_wndPanel;
        }
    }
}
