using System.Drawing;

namespace C2WinUI
{
    /// <summary>
    /// An entry of CImageComboBox: the text it shows and the image drawn before it.
    /// </summary>
    public class CComboBoxItem
    {
        public CComboBoxItem(string strText, Image image)
        {
            Text = strText;
            Image = image;
        }

        public string Text { get; private set; }

        public Image Image { get; private set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
