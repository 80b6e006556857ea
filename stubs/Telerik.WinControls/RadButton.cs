// Stands in for Telerik's button (Telerik.WinControls.UI.RadButton with its RadButtonElement): a Windows
// Forms button that shows its image, its text or both, as its display style says.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// A button whose display style chooses what it shows of its image and text.
    /// </summary>
    public class RadButton : Button, ISupportInitialize
    {
        private readonly RootRadElement m_root;
        private string m_text = string.Empty;
        private Image m_image;
        private DisplayStyle m_displayStyle = DisplayStyle.ImageAndText;

        public RadButton()
        {
            m_root = new RootRadElement(this);
            m_root.Children.Add(new RadButtonElement(this));
        }

        /// <summary>
        /// Only stored in this stub, unlike Telerik, where setting ThemeName applies the named
        /// theme to the control.
        /// </summary>
        public string ThemeName { get; set; }

        public RootRadElement RootElement
        {
            get { return m_root; }
        }

        public override string Text
        {
            get { return m_text; }
            set
            {
                m_text = value ?? string.Empty;
                UpdateContent();
            }
        }

        public new Image Image
        {
            get { return m_image; }
            set
            {
                m_image = value;
                UpdateContent();
            }
        }

        public ContentAlignment ImageAlignment
        {
            get { return ImageAlign; }
            set { ImageAlign = value; }
        }

        public DisplayStyle DisplayStyle
        {
            get { return m_displayStyle; }
            set
            {
                m_displayStyle = value;
                UpdateContent();
            }
        }

        public RadElement GetChildAt(int index)
        {
            return m_root.GetChildAt(index);
        }

        private void UpdateContent()
        {
            bool bText = m_displayStyle == DisplayStyle.Text || m_displayStyle == DisplayStyle.ImageAndText;
            bool bImage = m_displayStyle == DisplayStyle.Image || m_displayStyle == DisplayStyle.ImageAndText;
            base.Text = bText ? m_text : string.Empty;
            base.Image = bImage ? m_image : null;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>
    /// An item with an image and a display style.
    /// </summary>
    public class RadButtonItem : RadItem
    {
        private Image m_image;
        private ContentAlignment m_imageAlignment = ContentAlignment.MiddleLeft;
        private DisplayStyle m_displayStyle = DisplayStyle.ImageAndText;

        public virtual Image Image
        {
            get { return m_image; }
            set { m_image = value; }
        }

        public virtual ContentAlignment ImageAlignment
        {
            get { return m_imageAlignment; }
            set { m_imageAlignment = value; }
        }

        public virtual DisplayStyle DisplayStyle
        {
            get { return m_displayStyle; }
            set { m_displayStyle = value; }
        }
    }

    /// <summary>
    /// The element of a RadButton: its values are the button's.
    /// </summary>
    public class RadButtonElement : RadButtonItem
    {
        private readonly RadButton m_owner;

        public RadButtonElement(RadButton owner)
        {
            m_owner = owner;
        }

        public override string Text
        {
            get { return m_owner.Text; }
            set { m_owner.Text = value; }
        }

        public override Image Image
        {
            get { return m_owner.Image; }
            set { m_owner.Image = value; }
        }

        public override ContentAlignment ImageAlignment
        {
            get { return m_owner.ImageAlignment; }
            set { m_owner.ImageAlignment = value; }
        }

        public override DisplayStyle DisplayStyle
        {
            get { return m_owner.DisplayStyle; }
            set { m_owner.DisplayStyle = value; }
        }
    }
}
