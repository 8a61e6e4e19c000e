using System.Drawing;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI.CustomControls
{
    /// <summary>
    /// Shows an actuator's resistance: green within its limits, red outside them, and "OPEN" on
    /// red above the maximum a connected actuator can have.
    /// </summary>
    public class ResistanceViewBox : Label
    {
        Resistance m_Value = new Resistance(0, Resistance.Units.ohms);

        public ResistanceViewBox()
        {
            BorderStyle = BorderStyle.Fixed3D;
            TextAlign = ContentAlignment.MiddleCenter;
            MaxResistance = new Resistance(double.MaxValue, Resistance.Units.ohms);
            Reset();
        }

        public Resistance MaxResistance { get; set; }

        public SIBounds<Resistance> ResistanceLimits { get; set; }

        /// <summary>
        /// The last value shown.
        /// </summary>
        public Resistance getResistanceValue
        {
            get { return m_Value; }
        }

        public void SetResistanceValue(Resistance value, string format)
        {
            m_Value = value;
            if (value > MaxResistance)
            {
                Text = "OPEN";
                BackColor = Color.Red;
            }
            else
            {
                Text = value.GetValueAs(Resistance.Units.ohms).ToString(format);
                BackColor = (ResistanceLimits == null || ResistanceLimits.InRange(value)) ? Color.LightGreen : Color.Red;
            }
        }

        /// <summary>
        /// Blank, with no value.
        /// </summary>
        public void Reset()
        {
            m_Value = new Resistance(0, Resistance.Units.ohms);
            Text = string.Empty;
            BackColor = SystemColors.Control;
        }
    }
}
