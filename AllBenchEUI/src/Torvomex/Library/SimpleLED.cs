using System.Drawing;
using System.Windows.Forms;

namespace Torvomex.Library
{
    /// <summary>
    /// A round lamp in a rim, lit in the colour of its state.
    /// </summary>
    public class SimpleLED : Control
    {
        public enum States { OFF, GREEN, AMBER, RED }

        static readonly Color[] m_Colours = { Color.DimGray, Color.Lime, Color.Orange, Color.Red };

        States m_Value = States.OFF;
        int m_LedSize = 18;
        int m_RimSize = 2;

        public SimpleLED()
        {
            DoubleBuffered = true;
        }

        public States Value
        {
            get { return m_Value; }
            set { m_Value = value; Invalidate(); }
        }

        /// <summary>
        /// Diameter of the lamp in pixels.
        /// </summary>
        public int LedSize
        {
            get { return m_LedSize; }
            set { m_LedSize = value; Invalidate(); }
        }

        /// <summary>
        /// Width of the rim round the lamp in pixels.
        /// </summary>
        public int RimSize
        {
            get { return m_RimSize; }
            set { m_RimSize = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            int outer = m_LedSize + 2 * m_RimSize;
            Rectangle rim = new Rectangle((Width - outer) / 2, (Height - outer) / 2, outer, outer);
            e.Graphics.FillEllipse(Brushes.Black, rim);
            rim.Inflate(-m_RimSize, -m_RimSize);
            using (Brush lamp = new SolidBrush(m_Colours[(int)m_Value]))
            {
                e.Graphics.FillEllipse(lamp, rim);
            }
        }
    }
}
