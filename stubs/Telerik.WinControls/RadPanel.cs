// Stands in for Telerik's panel (Telerik.WinControls.UI.RadPanel): a Windows Forms panel that paints the
// border its element's BorderPrimitive describes.
using System.ComponentModel;
using System.Windows.Forms;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A panel whose first element holds a fill (child 0) and a border (child 1).
    /// </summary>
    public class RadPanel : Panel, ISupportInitialize
    {
        private readonly RootRadElement m_root;
        private readonly BorderPrimitive m_border = new BorderPrimitive();

        public RadPanel()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            m_root = new RootRadElement(this);
            RadElement panelElement = new RadElement();
            panelElement.Children.Add(new FillPrimitive());
            panelElement.Children.Add(m_border);
            m_root.Children.Add(panelElement);
        }

        public string ThemeName { get; set; }

        public RootRadElement RootElement
        {
            get { return m_root; }
        }

        public RadElement GetChildAt(int index)
        {
            return m_root.GetChildAt(index);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_border.Draw(e.Graphics, ClientRectangle);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
