using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// Shows a value with its unit, on red when its number lies outside the limits and on green
    /// inside them.
    /// </summary>
    public class RangeViewBox : Label
    {
        string m_Value = string.Empty;

        public RangeViewBox()
        {
            BorderStyle = BorderStyle.Fixed3D;
            TextAlign = ContentAlignment.MiddleCenter;
        }

        public double HighLimit { get; set; }

        public double LowLimit { get; set; }

        /// <summary>
        /// The text shown, a number first, e.g. "1200 rpm".
        /// </summary>
        public string Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                Text = value;
                double number;
                string first = value.Split(' ')[0];
                if (double.TryParse(first, NumberStyles.Float, CultureInfo.CurrentCulture, out number) && HighLimit > LowLimit)
                {
                    BackColor = (number < LowLimit || number > HighLimit) ? Color.Red : Color.LightGreen;
                }
                else
                {
                    BackColor = SystemColors.Control;
                }
            }
        }
    }
}
