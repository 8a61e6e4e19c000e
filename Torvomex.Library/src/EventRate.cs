/*
 * Stores a rate as a double with one of two units, ipm or ips, and converts between them by
 * multiplying by the slope entry indexed [from unit, to unit]. Text output pairs the number with
 * either a localised label from Localise or the raw title key, and UnitFor parses a unit back from
 * any of those forms or from the enum identifier. Default decimal places per unit sit in one
 * static array shared by every instance, so the DP setters change all later default-format output.
 * Addition and subtraction convert both operands to ipm, while comparisons convert the right
 * operand into the left operand's unit.
 */
using System;

namespace Torvomex.Library
{
    /// <summary>
    /// A value type, so the temporaries built by the operators and the ToStringAs helpers never
    /// alter the instance they came from.
    /// </summary>
    public struct EventRate
    {
        // Inclusion structure means that some things have to be repeated
        public enum Units : int
        {
            /// <summary>
            /// Each member's numeric value indexes m_Title, slope and m_DefaultDP directly, so
            /// members must stay contiguous from 0 and in the same order as those arrays.
            /// </summary>
            ipm = 0,
            ips,
        }
        /// <summary>
        /// Read from Render when the type initialises; these bounds limit what SetUnitDefaultDP and
        /// SetAllDefaultDP accept.
        /// </summary>
        private static int m_minPrecision = Torvomex.Library.Render.MinDecPlaces;
        private static int m_maxPrecision = Torvomex.Library.Render.MaxDecPlaces;
        /// <summary>
        /// Kept in the unit it was given and never normalised; conversion happens only on read, in
        /// GetValueAs.
        /// </summary>
        private double m_value;
        private Units m_units;

        /// <summary>
        /// Title keys in enum order: passed to Localise.Translate for display, written untranslated
        /// by ToStringTagId, and matched by UnitFor.
        /// </summary>
        private static string[] m_Title = { "@ipm", "@ips" };
        /// <summary>
        /// slope[from, to] is the multiplier between units, e.g. 2 ips as ipm is 2 * slope[1, 0] =
        /// 2 * 60 = 120.
        /// </summary>
        private static double[,] slope = { { 1.0, 1.0/60.0 }, 
                                           { 60.0, 1.0} } 
                                    ;
        /// <summary>
        /// Static and mutable: SetUnitDefaultDP writes into it in place, SetAllDefaultDP swaps in a
        /// new array, and the default-format output reads it on every call.
        /// </summary>
        private static int[] m_DefaultDP = { 0, 3 };      // Number of decimal places to show in ToString

        // Constructors
        // The default one gives m_value = m_units = 0
        public EventRate(double t, Units u)
        {
            m_value = t;
            m_units = u;
        }

        public EventRate(double t, string un)
        {
            // UnitFor throws ArgumentOutOfRangeException for a name it cannot match.
            m_units = UnitFor(un);
            m_value = t;
        }

        public void SetValueTo(double t, Units u)
        {
            m_units = u;
            m_value = t;
        }
        public void SetValueTo(double t, string un)
        {
            // The unit is resolved before the value is assigned, so an unknown name throws while
            // the instance still holds its previous value and unit.
            m_units = UnitFor(un);
            m_value = t;
        }
        // Convert to u units first with higher precision
        // Precision is that of m_value regardless of conversion of units
        public double GetValueAs(Units u, int DecPlaces)
        {
            // Rounding happens after conversion, e.g. 1 ipm as ips with 3 places is 1 * (1/60) =
            // 0.01666... rounded to 0.017.
            return Math.Round(GetValueAs(u), DecPlaces);
        }

        public double GetValueAs(Units u)
        {
            int fromIx = (int)m_units;
            int toIx = (int)u;
            double retval;
            // With the same unit the stored value is returned untouched rather than multiplied by
            // the diagonal 1.
            if (toIx != fromIx)
            {
                double mulConversion = slope[fromIx, toIx];
                retval = mulConversion * m_value;
            }
            else retval = m_value;
            return retval;
        }
        // Render it in the current culture format and appropriate units for this
        public override string ToString()
        {
            // Decimals come from the current unit's entry in the shared m_DefaultDP, so they
            // follow the latest DP setter call.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringRaw()
        {
            // Invariant culture and the enum identifier give culture-independent text, e.g. 2.5
            // ips gives "2.5 ips"; UnitFor accepts that unit part through its enum-name fallback.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }
        // Render it in the current culture's appropriate units with the given format
        public string ToString(string format)
        {
            // The format is applied by double.ToString under the current culture; only the unit
            // label is translated.
            return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        // Render it in the current culture format with the specified units but with the given number of decimal places
        // (DecPlaces will be subject to MinDecPlaces and MaxDecPlaces)
        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringAs(Units u)
        {
            // The temporary is built in the target unit so it carries u's label, and the decimals
            // are u's default, not the current unit's.
            Torvomex.Library.EventRate tmp = new EventRate(GetValueAs(u), u);
            return tmp.ToString(m_DefaultDP[(int)u]);
        }
        public string ToStringAs(Units u, int DecPlaces)
        {
            Torvomex.Library.EventRate tmp = new EventRate(GetValueAs(u), u);
            return tmp.ToString(DecPlaces);
        }

        public string ToStringTagId()
        {
            // Plain double.ToString in the current culture, followed by the untranslated title
            // key.
            return m_value.ToString() + " " + m_Title[(int)m_units];
        }

        public string ToStringTagId(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        public string ToStringTagIdAs(Units u)
        {
            Torvomex.Library.EventRate tmp = new EventRate(GetValueAs(u), u);
            // Converts like ToStringAs but ends with u's raw title key.
            return tmp.ToStringTagId(m_DefaultDP[(int)u]);
        }
        public string ToStringTagIdAs(Units u, int DecPlaces)
        {
            Torvomex.Library.EventRate tmp = new EventRate(GetValueAs(u), u);
            return tmp.ToStringTagId(DecPlaces);
        }

        public Units Unit
        {
            get
            {
                return m_units;
            }
        }

        // Operators - use straight value rather than converting each time
        // in the case of EventRates the two values add linearly
        // or subtract linearly
        public static EventRate operator +(EventRate lhs, EventRate rhs)
        {
            // The result is always in ipm, whatever the operand units.
            double sum = lhs.GetValueAs( Units.ipm);
            // Example: 30 ipm + 1 ips gives 30 + 1 * 60 = 90 ipm.
            sum += rhs.GetValueAs(Units.ipm);
            return new EventRate(sum, Units.ipm);
        }
        public static EventRate operator -(EventRate lhs, EventRate rhs)
        {
            // The result is also always in ipm.
            double sum = lhs.GetValueAs(Units.ipm);
            // Example: 1 ips - 30 ipm gives 60 - 30 = 30 ipm, not a value in ips.
            sum -= rhs.GetValueAs(Units.ipm);
            return new EventRate(sum, Units.ipm);
        }

        public static bool operator >(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            // The right operand is converted into the left operand's unit, e.g. 1 ips > 59 ipm
            // compares 1 with 59 * (1/60), about 0.983, and is true.
            return (lhs.m_value > rhs.GetValueAs(lhsu));
        }
        public static bool operator <(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            return (lhs.m_value < rhs.GetValueAs(lhsu));
        }
        public static bool operator >=(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            return (lhs.m_value >= rhs.GetValueAs(lhsu));
        }
        public static bool operator <=(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            return (lhs.m_value <= rhs.GetValueAs(lhsu));
        }
        public static bool operator ==(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            // Exact double equality after conversion: 60 ipm == 1 ips is true, since 1 ips becomes
            // 1 * 60 = 60.
            return (lhs.m_value == rhs.GetValueAs(lhsu));
        }
        public static bool operator !=(EventRate lhs, EventRate rhs)
        {
            Units lhsu = lhs.m_units;
            return !(lhs.m_value == rhs.GetValueAs(lhsu));
        }
        /// <summary>
        /// An obj of any other type, or null, is not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is EventRate))
                return false;

            // No conversion here: value and unit must both match, so 60 ipm and 1 ips are == but
            // not Equals.
            return (m_value == ((EventRate)obj).m_value)
                && (m_units == ((EventRate)obj).m_units);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        public static string[] UnitNames
        {
            get
            {
                // A fresh array on each read, so callers may change it; entries are localised
                // labels in enum order.
                int cnt = m_Title.Length;
                string[] names = new string[cnt];
                for (int i = 0; i < cnt; i++) names[i] = Localise.Translate(m_Title[i]);
                return names;
            }
        }

        public static string UnitName(Units u)
        {
            return Localise.Translate(m_Title[(int)u]);
        }
        public static string UnitRawName(Units u)
        {
            return Enum.GetName(typeof(Units), u);
        }
        public static string[] UnitRawNames
        {
            get
            {
                int cnt = m_Title.Length;
                string[] names = new string[cnt];
                for (int i = 0; i < cnt; i++) names[i] = Enum.GetName(typeof(Units), i);
                return names;
            }
        }
        public static Units UnitFor(string name)
        {
            int unitCount = Enum.GetNames(typeof(Units)).Length;
            int ret = -1;
            bool found = false;
            // For each unit in order, the name is tried as the localised label, the raw title key
            // and the default-language translation; the first unit matching any of them wins.
            for (ret = 0; ret < unitCount; ret++)
            {			//Look for Localised version of name
                if (name == (Localise.Translate(m_Title[ret])))
                {
                    found = true;
                    break;
                }
                if (name == m_Title[ret])
                {
                    found = true;
                    break;
                }
                if (name == Localise.TranslateToDefault(m_Title[ret]))
                {
                    found = true;
                    break;
                }
            }
            // Enum identifiers are tried only when no title form matched any unit, so a title form
            // of a later unit outranks an identifier of an earlier one.
            if (!found)
            {	//now try the raw name (which is UK English only)
                string[] ename = Enum.GetNames(typeof(Units));
                for (ret = 0; ret < unitCount; ret++)
                {
                    if (name == ename[ret])
                    {
                        found = true;
                        break;
                    }
                }
            }
            // After a failed loop ret equals unitCount, so the found flag, not ret, decides
            // whether to throw.
            if (!found) throw new ArgumentOutOfRangeException("EventRate", "Name " + name + " is not a known EventRate unit.");
            return (Torvomex.Library.EventRate.Units)ret;
        }
        public static Units UnitFor(int ix)
        {
            Array values = Enum.GetValues(typeof(Units));
            // Indices from 0 to the member count minus one are cast directly, relying on
            // contiguous members; any other index throws.
            if ((ix >= 0) && (ix < values.Length)) return (Torvomex.Library.EventRate.Units)ix;
            throw new ArgumentOutOfRangeException("EventRate", "Unit index " + (ix).ToString() + " is outside the set of EventRate units.");
        }

        public static int GetUnitDefaultDP(Units u)
        {
            int i = (int)u;
            int cnt = m_DefaultDP.Length;
            int result = -1;
            if ((i >= 0) && (i < cnt))
            {
                result = m_DefaultDP[i];
            }
            else
            {
                throw new ArgumentOutOfRangeException("EventRate", "Unit " + u.ToString() + " is outside the set of EventRate units.");
            }
            return result;
        }
        public static void SetUnitDefaultDP(Units u, int NumDPs)
        {
            int i = (int)u;
            int cnt = m_DefaultDP.Length;
            // Precision is checked before the unit, so when both are out of range the exception
            // names the precision.
            if ((NumDPs >= m_minPrecision) && (NumDPs <= m_maxPrecision))
            {
                if ((i >= 0) && (i < cnt))
                {
                    // Writes into the shared array in place, so every EventRate's default
                    // rendering for that unit changes at once.
                    m_DefaultDP[i] = NumDPs;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("EventRate", "Unit " + u.ToString() + " is outside the set of EventRate units.");
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("EventRate", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
            }
            return;
        }

        public static int[] GetAllDefaultDP()
        {
            int[] a = new int[m_DefaultDP.Length];
            // A copy, so changes to the result never reach the shared array.
            Array.Copy(m_DefaultDP, a, m_DefaultDP.Length);
            return a;
        }
        /// <summary>
        /// The array length must equal the unit count, and -1 leaves that unit unchanged. An
        /// out-of-range entry throws with no entry stored.
        /// </summary>
        public static void SetAllDefaultDP(int[] NumDPs)
        {
            // Entries go into this clone, and the reference swap after the loop is the only write
            // to shared state.
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length)
            {
                for (int i = 0; i < NumDPs.Length; i++)
                {
                    // For example {-1, 2} keeps ipm's default and sets ips to 2.
                    if (NumDPs[i] != -1)
                    {
                        if ((NumDPs[i] >= m_minPrecision) && (NumDPs[i] <= m_maxPrecision))
                        {
                            dp[i] = NumDPs[i];
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("EventRate", "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString());
                        }
                    }
                }
                m_DefaultDP = dp;
            }
            else
            {
                throw new ArgumentOutOfRangeException("EventRate", " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
            }
            return;
        }
    }
}
