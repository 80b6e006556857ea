// Stands in for Telerik's themed form (Telerik.WinControls.UI.RadForm): a Windows Forms form with the
// theme name and element root the dialogs set.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A form; the theme name is kept, the form paints as Windows Forms does.
    /// </summary>
    public class RadForm : Form, ISupportInitialize
    {
        private readonly RootRadElement m_root;

        public RadForm()
        {
            m_root = new RootRadElement(this);
        }

        public string ThemeName { get; set; }

        public RootRadElement RootElement
        {
            get { return m_root; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
