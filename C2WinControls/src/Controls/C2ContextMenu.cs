/*
 * Draws a context menu strip through the shared C2Renderer instance instead of the default
 * renderer. Both constructors turn on user painting with double buffering, so the two paint
 * overrides do all the drawing. The background is drawn first, then each menu item and separator
 * using the icon bar width, then the border.
 */
using System.ComponentModel;
using System.Windows.Forms;
using C2WinControls.Controls.Themes;

namespace C2WinControls.Controls
{
    public class C2ContextMenu : ContextMenuStrip
    {
        private int m_iconBarWidth;
        private IContainer components;

        public C2ContextMenu()
        {
            InitializeComponent();

            // With UserPaint and AllPaintingInWmPaint, background and item drawing both happen in
            // the overrides below during one paint pass, and DoubleBuffer reduces flicker.
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);

            m_iconBarWidth = 25;
        }

        /// <param name="container"></param>
        public C2ContextMenu(IContainer container)
        {
            InitializeComponent();

            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);

            m_iconBarWidth = 25;
            // Adding the menu to the caller's container lets the owner dispose it along with its
            // other components.
            container.Add(this);
        }

        /// <param name="e"></param>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            C2Renderer.Instance.DrawContextMenuBackground(this, e);
        }

        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (ToolStripItem item in Items)
            {
                // Matching the exact runtime type name means subclasses of these item types fall
                // through unmatched and are not drawn here.
                switch(item.GetType().ToString())
                {
                    case "System.Windows.Forms.ToolStripTextBox":
                        continue;
                    case "System.Windows.Forms.ToolStripMenuItem":
                        C2Renderer.Instance.DrawContextMenuItem((ToolStripMenuItem) item, e, IconBarWidth);
                        continue;
                    case "System.Windows.Forms.ToolStripSeparator":
                        C2Renderer.Instance.DrawContextMenuSeparator((ToolStripSeparator) item, e, IconBarWidth);
                        continue;
                }
            }
            
            // The border is drawn after the items so that it sits on top of them.
            C2Renderer.Instance.DrawContextMenuBorder(this, e);
        }

        /// <summary>
        /// This matches the value both constructors assign, so the designer only serializes the
        /// width once it has been changed.
        /// </summary>
        [System.ComponentModel.DefaultValue(25)]
        public int IconBarWidth
        {
            get
            {
                return m_iconBarWidth;
            }

            set
            {
                m_iconBarWidth = value;
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }
    }
}
