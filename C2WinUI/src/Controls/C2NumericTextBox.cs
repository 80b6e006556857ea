using System.Globalization;
using System.Windows.Forms;

namespace C2WinUI.Controls
{
    /// <summary>
    /// A text box for a number: it takes only digits (and, unless AcceptIntegerOnly, one decimal
    /// separator), and Value reads and writes its text as a decimal (empty text reads as 0).
    /// </summary>
    public class C2NumericTextBox : TextBox
    {
        public bool AcceptIntegerOnly { get; set; }

        public decimal Value
        {
            get
            {
                decimal value;
                return decimal.TryParse(Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0M;
            }
            set
            {
                Text = value.ToString(CultureInfo.CurrentCulture);
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            string strSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            bool bSeparator = !AcceptIntegerOnly && e.KeyChar.ToString() == strSeparator && !Text.Contains(strSeparator);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && !bSeparator)
            {
                e.Handled = true;
            }

            base.OnKeyPress(e);
        }
    }
}
