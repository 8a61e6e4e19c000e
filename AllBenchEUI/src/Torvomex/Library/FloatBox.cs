using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// A text box for a number: it takes digits, one decimal point and a leading minus sign.
    /// </summary>
    public class FloatBox : TextBox
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            char c = e.KeyChar;
            e.Handled = !(char.IsControl(c) || char.IsDigit(c)
                || (c == '.' && !Text.Contains("."))
                || (c == '-' && SelectionStart == 0 && !Text.Contains("-")));
            base.OnKeyPress(e);
        }
    }
}
