/*
 * Stores a volume-based flow as a double with one of five units, plus a speed and a turns count,
 * and converts between units by multiplying by slope[from, to]. Only ccper1000 has a nonzero turns
 * count in byTurns, so converting from it first scales by speed over turns, and converting into it
 * scales back by turns over speed, using the speed passed to GetValueAs. Text output pairs the
 * number with a localised label or raw title key, UnitFor parses names back, and per-unit default
 * decimals live in one static array shared by every instance. Operators convert the right operand
 * using the left operand's unit and speed.
 */
using System;

namespace Torvomex.Library
{
    /// <summary>
    /// A value type, so the temporaries in the operators and ToStringAs helpers leave the original
    /// unchanged.
    /// </summary>
    public struct Flow
    {
        // Inclusion structure means that some things have to be repeated
        public enum Units : int
        {
            /// <summary>
            /// Member values index m_Title, slope, byTurns and m_DefaultDP directly, so the order
            /// and contiguity from 0 must match those arrays.
            /// </summary>
            ccper10s = 0,
            ccperMin,
            LperMin,
            LperHr,
            ccper1000,		//Vt
        }
        private static int m_minPrecision = Torvomex.Library.Render.MinDecPlaces;
        private static int m_maxPrecision = Torvomex.Library.Render.MaxDecPlaces;
        /// <summary>
        /// Kept in the unit it was given; conversion happens only on read.
        /// </summary>
        private double m_value;
        private Units m_units;

        // now makes assumption of 10s turnround
        private static string[] m_Title = { "@ccper10s", "@ccperMin", "@LperMin", "@LperHr", "@ccper1000" };
        /// <summary>
        /// slope[from, to] is the multiplier, e.g. 10 ccper10s as LperMin is 10 * 0.006 = 0.06. The
        /// ccper1000 row and column repeat the ccperMin ones, so the turns scaling in GetValueAs is
        /// all that tells those two units apart.
        /// </summary>
        private static double[,] slope = {  { 1.0, 6.0, 0.006, 0.36, 6.0 },
                                            { 1.0/6.0, 1.0, 0.001, 0.06, 1.0} ,
                                            { 1000.0/6.0, 1000.0, 1.0, 60.0, 1000.0}, 
                                            { 1000.0/360.0, 1000.0/60.0, 1.0/60.0, 1.0, 1000.0/60.0 }, 
                                            { 1.0/6.0, 1.0, 0.001, 0.06, 1.0 } } 
                                    ;
        /// <summary>
        /// Turns per unit in enum order, nonzero only for ccper1000; copied into m_turns whenever a
        /// unit is set.
        /// </summary>
        private static int[] byTurns = { 0, 0, 0, 0, 1000 };
        /// <summary>
        /// Static and shared: the DP setters change what every Flow's default-format output shows.
        /// </summary>
        private static int[] m_DefaultDP = { 1, 0, 2, 1, 0 };      // Number of decimal places to show in ToString

        /// <summary>
        /// The operators pass the left operand's m_speed as the speed for converting the right
        /// operand.
        /// </summary>
        private double m_speed;
        /// <summary>
        /// Kept in step with m_units by every constructor and SetValueTo.
        /// </summary>
        private int m_turns;

        private void SharedInit()
        {
            // The cast truncates, so any speed whose integer part is 0, such as 0.4 or -0.7,
            // becomes 1; a default-constructed Flow never runs this and keeps speed 0.
            if ((int)m_speed == 0) m_speed = 1;
        }

        // Constructors
        // The default one gives m_value = m_units = m_speed = m_turns = 0
        public Flow(double t, double s, Units u)
        {
            m_units = u;
            m_value = t;
            m_speed = s;
            // Must follow the m_units assignment, since it looks up the turns count by that unit.
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }

        public Flow(double t, double s, string un)
        {
            // UnitFor throws ArgumentOutOfRangeException for a name it cannot match.
            m_units = UnitFor(un);
            m_value = t;
            m_speed = s;
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }

        // Set Value, s = time for ten turns, t = volume returned, u = units of "time per ten turns", e.g. ccper10s
        public void SetValueTo(double t, double s, Units u)
        {
            m_units = u;
            m_value = t;
            m_speed = s; 
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }
        public void SetValueTo(double t, double s, string un)
        {
            // The unit is resolved first, so an unknown name throws before any field changes.
            m_units = UnitFor(un);
            m_value = t;
            m_speed = s;
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }
        public Flow RoundedTo(int DecPlaces)
        {
            // Only the value is rounded; speed and unit carry over, and the new Flow recomputes
            // turns from the unit.
            return new Flow(Math.Round(m_value, DecPlaces), m_speed, m_units);
        }

        // Speed = 10# turns, t = time when volume was returned, u = units of "time per ten turns", e.g. ccper10s
        // use 'speed' if m_turns = 0
        // Convert to u units first with higher precision
        // Precision is that of m_value regardless of conversion of units
        public double GetValueAs(Units u, double speed, int DecPlaces)
        {
            // Rounding is applied after conversion, so it affects only the returned figure.
            return Math.Round(GetValueAs(u, speed), DecPlaces);
        }

        public double GetValueAs(Units u, double speed)
        {
            int fromIx = (int)m_units;
            int toIx = (int)u;
            double retval;
            // With the same unit the stored value comes back as is, so the speed has no effect
            // even for ccper1000.
            if (toIx != fromIx)
            {
                double conversionToCcForDivide;
                double mulConversion = slope[fromIx, toIx];
                // The same truncating test as SharedInit, applied to the argument; m_speed plays
                // no part in this conversion.
                if ((int)speed == 0) speed = 1;

                conversionToCcForDivide = m_value;
                // From a turns unit the value is rescaled before the multiplier, e.g. 12 ccper1000
                // at speed 5 becomes 12 * 5 / 1000 = 0.06, and slope[4, 1] = 1 gives 0.06
                // ccperMin.
                if (m_turns > 0) conversionToCcForDivide = (m_value * speed) / m_turns;
                retval = mulConversion * conversionToCcForDivide;
                int turning = byTurns[toIx];
                // Into a turns unit the result is scaled back, e.g. 6 ccperMin at speed 5 as
                // ccper1000 is 6 * 1 * 1000 / 5 = 1200, the reverse of the example above.
                if (turning > 0) retval = (retval * turning) / speed;
            }
            else retval = m_value;
            return retval;
        }
        // Render it in the current culture format and appropriate units for this
        public override string ToString()
        {
            // Decimals come from the current unit's entry in the shared m_DefaultDP.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringRaw()
        {
            // Invariant culture plus the enum identifier, e.g. "0.5 LperMin"; UnitFor accepts the
            // unit part through its enum-name fallback.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }
        // Render it in the current culture's appropriate units with the given format
        public string ToString(string format)
        {
            return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        // Render it in the current culture format with the specified units but with the given number of decimal places
        // (DecPlaces will be subject to MinDecPlaces and MaxDecPlaces)
        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringAs(Units u, double speed)
        {
            // The temporary carries the converted value, the same speed and unit u, and prints
            // with u's default decimals.
            Torvomex.Library.Flow tmp = new Flow(GetValueAs(u, speed), speed, u);
            return tmp.ToString(m_DefaultDP[(int)u]);
        }
        public string ToStringAs(Units u, double speed, int DecPlaces)
        {
            Torvomex.Library.Flow tmp = new Flow(GetValueAs(u, speed), speed, u);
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

        public string ToStringTagIdAs(Units u, double speed)
        {
            Torvomex.Library.Flow tmp = new Flow(GetValueAs(u, speed), speed, u);
            // Converts like ToStringAs but ends with u's raw title key.
            return tmp.ToStringTagId(m_DefaultDP[(int)u]);
        }
        public string ToStringTagIdAs(Units u, double speed, int DecPlaces)
        {
            Torvomex.Library.Flow tmp = new Flow(GetValueAs(u, speed), speed, u);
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
        public static Flow operator+(Flow lhs, Flow rhs)
        {
            // The result keeps the left operand's unit and speed, e.g. 10 ccperMin + 1 LperMin is
            // 10 + 1 * 1000 = 1010 ccperMin.
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            return new Flow(lhs.m_value + rhs.GetValueAs(lhsu, lhss), lhss, lhsu);
        }
        public static Flow operator-(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            // Subtraction likewise keeps the left operand's unit and speed.
            return new Flow(lhs.m_value - rhs.GetValueAs(lhsu, lhss), lhss, lhsu);
        }

        public static bool operator >(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            // The right operand is converted with the left's unit and speed, then compared with
            // the left's stored value.
            return (lhs.m_value > rhs.GetValueAs(lhsu, lhss));
        }
        public static bool operator <(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            return (lhs.m_value < rhs.GetValueAs(lhsu, lhss));
        }
        public static bool operator >=(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            return (lhs.m_value >= rhs.GetValueAs(lhsu, lhss));
        }
        public static bool operator <=(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            return (lhs.m_value <= rhs.GetValueAs(lhsu, lhss));
        }
        public static bool operator ==(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            // Exact double equality after conversion, e.g. 1 LperMin == 1000 ccperMin is true,
            // since 1 * 1000 = 1000.
            return (lhs.m_value == rhs.GetValueAs(lhsu, lhss));
        }
        public static bool operator !=(Flow lhs, Flow rhs)
        {
            Units lhsu = lhs.m_units;
            double lhss = lhs.m_speed;
            return !(lhs.m_value == rhs.GetValueAs(lhsu, lhss));
        }
        /// <summary>
        /// An obj of any other type, or null, is not equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is Flow))
                return false;

            // Only value and unit are compared; speed and turns are ignored, and unlike == no
            // conversion is made.
            return (m_value == ((Flow)obj).m_value)
                && (m_units == ((Flow)obj).m_units);
        }
        public override int GetHashCode()
        {
            // Hashes the same two fields Equals compares, so Flows that are Equal hash alike.
            return m_value.GetHashCode() ^ m_units.GetHashCode();
        }
        public static string[] UnitNames
        {
            get
            {
                int cnt = m_Title.Length;
                string[] names = new string[cnt];
                // A fresh array on each read, with localised labels in enum order.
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
            // For each unit in order the name is tried as the localised label, the raw key and the
            // default-language translation; the first unit matching any of them wins.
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
            // Enum identifiers are tried only when no title form matched any unit.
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
            // After a failed loop ret equals unitCount, so the found flag decides whether to
            // throw.
            if (!found) throw new ArgumentOutOfRangeException("Flow", "Name " + name + " is not a known flow unit.");
            return (Torvomex.Library.Flow.Units)ret;
        }
        public static Units UnitFor(int ix)
        {
            Array values = Enum.GetValues(typeof(Units));
            // Indices from 0 to the member count minus one are cast directly; any other index
            // throws.
            if ((ix >= 0) && (ix < values.Length)) return (Torvomex.Library.Flow.Units)ix;
            throw new ArgumentOutOfRangeException("Flow", "Unit index " + (ix).ToString() + " is outside the set of flow units.");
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
                throw new ArgumentOutOfRangeException("Flow", "Unit " + u.ToString() + " is outside the set of Flow units.");
            }
            return result;
        }
        public static void SetUnitDefaultDP(Units u, int NumDPs)
        {
            int i = (int)u;
            int cnt = m_DefaultDP.Length;
            // Precision is checked before the unit, so when both are bad the exception names the
            // precision.
            if ((NumDPs >= m_minPrecision) && (NumDPs <= m_maxPrecision))
            {
                if ((i >= 0) && (i < cnt))
                {
                    // An in-place write to the shared array, seen by every Flow at once.
                    m_DefaultDP[i] = NumDPs;
                }
                else
                {
                    throw new ArgumentOutOfRangeException("Flow", "Unit " + u.ToString() + " is outside the set of Flow units.");
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException("Flow", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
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
            // Entries go into this clone, and the swap after the loop is the only write to shared
            // state.
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length)
            {
                for (int i = 0; i < NumDPs.Length; i++)
                {
                    // For example {-1, -1, 3, -1, -1} sets only LperMin to 3 decimals.
                    if (NumDPs[i] != -1)
                    {
                        if ((NumDPs[i] >= m_minPrecision) && (NumDPs[i] <= m_maxPrecision))
                        {
                            dp[i] = NumDPs[i];
                        }
                        else
                        {
                            throw new ArgumentOutOfRangeException("Flow", "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString());
                        }
                    }
                }
                m_DefaultDP = dp;
            }
            else
            {
                throw new ArgumentOutOfRangeException("Flow", " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
            }
            return;
        }
    }
}
