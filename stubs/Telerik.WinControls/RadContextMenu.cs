// Stands in for Telerik's context menu (Telerik.WinControls.UI: RadContextMenu, RadMenuItem,
// RadMenuSeparatorItem): the items are shown as a Windows Forms context menu, and a click on an item raises
// that item's Click.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A menu of items shown at a point of a control.
    /// </summary>
    public class RadContextMenu : Component
    {
        private readonly RadItemCollection m_items;
        private ContextMenuStrip m_strip;

        public RadContextMenu(IContainer container)
        {
            m_items = new RadItemCollection(delegate(RadItem item) { });
            if (container != null)
            {
                container.Add(this);
            }
        }

        public RadItemCollection Items
        {
            get { return m_items; }
        }

        /// <summary>
        /// The menu last shown, while it is open.
        /// </summary>
        public ContextMenuStrip DropDown
        {
            get { return m_strip; }
        }

        public void Show(Control control, Point location)
        {
            if (m_strip != null)
            {
                m_strip.Dispose();
            }
            m_strip = new ContextMenuStrip();
            RadMenuItem.AddItems(m_strip.Items, m_items);
            m_strip.Show(control, location);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && m_strip != null)
            {
                m_strip.Dispose();
                m_strip = null;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// A menu item: text, image, enabled state and sub-items.
    /// </summary>
    public class RadMenuItem : RadItem
    {
        private readonly RadItemCollection m_items = new RadItemCollection(delegate(RadItem item) { });

        public Image Image { get; set; }

        public object Tag { get; set; }

        public bool Enabled { get; set; } = true;

        public RadItemCollection Items
        {
            get { return m_items; }
        }

        public void PerformClick()
        {
            OnClick(System.EventArgs.Empty);
        }

        internal static void AddItems(ToolStripItemCollection target, RadItemCollection items)
        {
            foreach (RadItem item in items)
            {
                RadMenuItem menuItem = item as RadMenuItem;
                if (menuItem == null)
                {
                    target.Add(new ToolStripSeparator());
                    continue;
                }
                ToolStripMenuItem stripItem = new ToolStripMenuItem(menuItem.Text, menuItem.Image);
                stripItem.Name = menuItem.Name;
                stripItem.Enabled = menuItem.Enabled;
                if (menuItem.Items.Count > 0)
                {
                    AddItems(stripItem.DropDownItems, menuItem.Items);
                }
                else
                {
                    stripItem.Click += delegate { menuItem.PerformClick(); };
                }
                target.Add(stripItem);
            }
        }
    }

    /// <summary>
    /// A line between menu items.
    /// </summary>
    public class RadMenuSeparatorItem : RadItem
    {
    }
}
