// Stands in for Telerik's label and text box (Telerik.WinControls.UI.RadLabel, RadTextBox): the Windows
// Forms controls with the theme name and element root the dialogs set.
using System.ComponentModel;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A label; its root element's fore colour is the label's.
    /// </summary>
    public class RadLabel : Label, ISupportInitialize
    {
        private readonly RootRadElement m_root;

        public RadLabel()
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

    /// <summary>
    /// A single-line text box.
    /// </summary>
    public class RadTextBox : TextBox, ISupportInitialize
    {
        private readonly RootRadElement m_root;

        public RadTextBox()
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
