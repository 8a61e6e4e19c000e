using System;
using Torvomex.Library;

namespace Torvomex.Library
{
    /// <summary>
    /// Summary description for Advance.
    /// </summary>
    public struct Advance
    {
        /// <summary>
        /// Read once when the type is initialised; these bounds limit every precision set through
        /// SetUnitDefaultDP and SetAllDefaultDP.
        /// </summary>
        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;

        /// <summary>
        /// One title per Units member, in enum order. The enum value indexes this array,
        /// m_DefaultDP and both dimensions of slope, so adding a unit means extending all four
        /// together.
        /// </summary>
        private static string[] m_Title = { "@mmA", "@DPA", "@DPC", "@STAN", "@mmR",
                                              "@DP200Cam", "@DP200Adv","@DPSAdv","@DPSSrv"};

        public enum Units
        {
            /// <summary>
            /// Values must run 0..n-1 with no gaps, because UnitFor(int) only checks the index
            /// against the member count before casting.
            /// </summary>
            mmA = 0, DPA, DPC, STAN, mmR, DP200C, DP200A, DPSA, DPSS,
        }
        public Advance(double t, Advance.Units u)	// construct from value and enum
        {
            m_value = t;
            m_units = u;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException from UnitFor when the text names no known unit.
        /// </summary>
        public Advance(double t, string un)	// construct from value and string
        {
            m_value = t;
            m_units = UnitFor(un);
        }

        /// <summary>
        /// Change the value for the Advance
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="u">Units enum type of new value</param>
        public void SetValueTo(double t, Advance.Units u)
        {
            // Replaces value and unit without conversion. On a struct this changes only the
            // variable it is called on, so a copy returned from a property or collection is
            // changed and then dropped.
            m_value = t;
            m_units = u;
        }

        /// <summary>
        /// Change the value for the advance
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="un">String name of the units of the new value</param>
        public void SetValueTo(double t, string un)
        {
            m_units = UnitFor(un);
            m_value = t;
        }

        /// <summary>
        /// Get the value of this Advance converted to Units + rounded to DecPlaces decimal places.
        /// </summary>
        /// <param name="u">Advance units to convert to</param>
        /// <param name="DecPlaces">Decimal places to round to</param>
        /// <returns></returns>
        public double GetValueAs(Advance.Units u, int DecPlaces)
        {
            // Math.Round rounds half to even by default, so 2.125 to 2 places gives 2.12.
            // DecPlaces outside 0..15 throws ArgumentOutOfRangeException.
            return Math.Round(GetValueAs(u), DecPlaces);
        }

        /// <summary>
        /// Get the value of the Advance object converted to the Units.
        /// </summary>
        /// <param name="u">Advance units to convert to</param>
        /// <returns>converted numeric value</returns>
        public double GetValueAs(Advance.Units u)
        {
            int fromIx = (int)m_units;
            int toIx = (int)u;
            // For the same unit the stored value is returned untouched, so no rounded factor is
            // applied and the diagonal of slope is never read.
            if (toIx != fromIx)
            {
                // The row is the stored unit and the column is the target unit. For example, 10
                // mmA as DPA is slope[0,1] × 10 = 12.658.
                double ff = slope[fromIx, toIx];
                return ff * m_value;
            }
            return m_value;
        }

        /// <summary>
        /// Advance object as string, converted to default units.
        /// </summary>
        /// <returns>value and units as string</returns>
        public override string ToString()
        {
            // Formats with the shared default precision of the stored unit and does no conversion.
            // The unit text comes from Localise, so it changes with the current language.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        /// <summary>
        /// Advance object as string, without any units conversion.
        /// </summary>
        /// <returns>value and units as string</returns>
        public string ToStringRaw()
        {
            // Uses default double formatting with a decimal point whatever the culture, and the enum
            // member name, which UnitFor accepts through its last fallback.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        /// <summary>
        /// Advance object as string, without any units conversion, using user defined formatting 
        /// for its value part. First param of this toString, the default DP, will not be used.
        /// </summary>
        /// <param name="format">Client defined format of Advance value, as per the system mechanism</param>
        /// <returns>value and units as string</returns>
        public string ToString(string format)
        {
            return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        /// <summary>
        /// Advance object as string, converted to default units.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to round to</param>
        /// <returns>value and units as string</returns>
        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        /// <summary>
        /// Advance object as string, converted to the given units.
        /// </summary>
        /// <param name="u">Advance units to convert to</param>
        /// <returns>value and units as string</returns>
        public string ToStringAs(Advance.Units u)
        {
            // Converts first so that the precision and title are those of the target unit. For
            // example, 10 mmA becomes 12.658 formatted at DPA's default precision.
            Advance Vs = new Advance(GetValueAs(u), u);
            return Vs.ToString(m_DefaultDP[(int)u]);
        }

        /// <summary>
        /// Advance object as string, converted to the given units.
        /// </summary>
        /// <param name="u">Advance units to convert to</param>
        /// <param name="DecPlaces">Decimal places to round to</param>
        /// <returns>value and units as string</returns>
        public string ToStringAs(Advance.Units u, int DecPlaces)
        {
            Advance Vs = new Advance(GetValueAs(u), u);
            return Vs.ToString(DecPlaces);
        }

        /// <summary>
        /// Advance object as string, converted to default units, in 'tagid' format.
        /// </summary>
        /// <returns>value and taggable units id as string</returns>
        public string ToStringTagId()
        {
            // Uses the untranslated "@" title, which UnitFor matches in its second check whatever
            // the current language.
            return m_value.ToString() + " " + m_Title[(int)m_units];
        }

        /// <summary>
        /// Advance object as string, converted to default units, in 'tagid' format.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to round to</param>
        /// <returns>value and taggable units id as string</returns>
        public string ToStringTagId(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        /// <summary>
        /// Advance object as string, converted to the given units, in 'tagid' format.
        /// </summary>
        /// <param name="u">The new units</param>
        /// <returns>value and taggable units id as string</returns>
        public string ToStringTagIdAs(Advance.Units u)
        {
            Advance Vs = new Advance(GetValueAs(u), u);
            return Vs.ToStringTagId(m_DefaultDP[(int)u]);
        }

        /// <summary>
        /// Advance object as string, converted to the given units, in 'tagid' format.
        /// </summary>
        /// <param name="u">The new units</param>
        /// <param name="DecPlaces">the new precision</param>
        /// <returns></returns>
        public string ToStringTagIdAs(Advance.Units u, int DecPlaces)
        {
            Advance Vs = new Advance(GetValueAs(u), u);
            return Vs.ToStringTagId(DecPlaces);
        }

        public Advance.Units Unit { get { return m_units; } }

        /// <summary>
        /// Add another Advance object to this.
        /// </summary>
        /// <param name="lhs">LHS of the + operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the + operator is the value being added</param>
        /// <returns>Value of this object + the RHS Advance, with this object's units</returns>
        public static Advance operator +(Advance lhs, Advance rhs)
        {
            // The result always takes the left operand's unit. Because the factors are rounded, a
            // + b and b + a can differ in both unit and value.
            Advance.Units u = lhs.m_units;
            return new Advance(lhs.m_value + rhs.GetValueAs(u), u);
        }

        /// <summary>
        /// Subtract another Advance object from this.
        /// </summary>
        /// <param name="lhs">LHS of the - operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the - operator is the value being subtracted</param>
        /// <returns>Value of this object - the RHS Advance, with this object's units</returns>
        public static Advance operator -(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            return new Advance(lhs.m_value - rhs.GetValueAs(u), u);
        }

        /// <summary>
        /// Comparison checking for > one Advance object from another.
        /// </summary>
        /// <param name="lhs">LHS of the > operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the > operator is the value being > checked</param>
        /// <returns>bool value of the > comparison.</returns>
        public static bool operator >(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            // Comparisons convert the right operand into the left operand's unit. With rounded
            // factors, a > b and b < a are not guaranteed to agree near equality.
            return lhs.m_value > rhs.GetValueAs(u);
        }

        /// <summary>
        /// Comparison checking for another Advance object being less than one.
        /// </summary>
        /// <param name="lhs">LHS of the less than operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the less than operator is the value being checked</param>
        /// <returns>bool value of the less than comparison.</returns>
        public static bool operator <(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            return lhs.m_value < rhs.GetValueAs(u);
        }

        /// <summary>
        /// Comparison of two objects for greater or equal. RHS is converted to uits
        /// of the LHS object
        /// </summary>
        /// <param name="lhs">LHS of the >= operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the >= operator is the value being checked</param>
        /// <returns>bool value of the >= comparison.</returns>
        public static bool operator >=(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            return lhs.m_value >= rhs.GetValueAs(u);
        }

        /// <summary>
        /// Comparison of two objects for less or equal. RHS is converted to uits
        /// of the LHS object
        /// </summary>
        /// <param name="lhs">LHS of the less or equal operator is the Advance object whose units are used</param>
        /// <param name="rhs">RHS of the less or equal operator is the value being checked</param>
        /// <returns>bool value of the less or equal comparison.</returns>
        public static bool operator <=(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            return lhs.m_value <= rhs.GetValueAs(u);
        }

        public static bool operator ==(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            // Exact double equality after conversion. 5 mmA == 5 mmR holds because that factor is
            // 1.0, but 10 mmA and 12.658 DPA compare unequal (12.658 × 0.79 = 9.99982). a == b
            // need not match b == a.
            return lhs.m_value == rhs.GetValueAs(u);
        }

        public static bool operator !=(Advance lhs, Advance rhs)
        {
            Advance.Units u = lhs.m_units;
            return !(lhs.m_value == rhs.GetValueAs(u));
        }
        public override bool Equals(object obj)
        {
            if (!(obj is Advance))
                return false;
            // Unlike ==, this compares stored value and unit with no conversion, so 5 mmA and 5
            // mmR are == but not Equals.
            return (m_value == ((Advance)(obj)).m_value && m_units == ((Advance)(obj)).m_units);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Builds a new array and calls Localise.Translate for every unit on each read, so take one
        /// copy before a loop.
        /// </summary>
        public static string[] UnitNames { //!! slow
            get {
                int nu = m_Title.Length;
                string[] names = new string[nu];
                for (int i = 0; i < nu; i++) {
                    names[i] = Localise.Translate(m_Title[i]);
                }
                return names;
            }
        }

        public static string UnitName(Advance.Units u)
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        public static string UnitRawName(Advance.Units u)
        {
            // Any member's GetType() yields the Units enum type. Enum.GetName returns null for a
            // value with no defined member.
            return Enum.GetName(Advance.Units.DP200A.GetType(), (int)u);
        }

        /// <summary>
        /// Array of all unit names, in order.
        /// </summary>
        public static string[] UnitRawNames { //!! slow
            get {
                int nu = m_Title.Length;
                string[] names = new string[nu];
                for (int i = 0; i < nu; i++) {
                    names[i] = Enum.GetName(Advance.Units.DP200A.GetType(), i);
                }
                return names;
            }
        }
        /// <summary>
        /// Given a string, work out the Advance.Units number for it.
        /// </summary>
        /// <param name="name">String representing an Advance unit</param>
        /// <returns>Units index value</returns>
        public static Advance.Units UnitFor(string name) {
            // Scan order matters: current-language title, then the raw "@" title, then the
            // default-language title, and only then enum member names. The first match wins, so
            // two units sharing a translation resolve to the lower index. The bound comes from the
            // enum, so m_Title must hold at least that many entries.
            int nu = System.Enum.GetNames(Advance.Units.DP200A.GetType()).Length;
            int i = -1;
            bool found = false;
            i = 0;
            while(i < nu) {
                if (name == Localise.Translate(m_Title[i])) { found = true; break; }	// language dependent title
                if (name == m_Title[i]) { found = true; break; }	// fallback default title, on @, to match string to encoded selvalue.
                if (name == Localise.TranslateToDefault(m_Title[i])) { found = true; break; } // English, in case the Fix error was hit somewheere 
                i++;
            }
            if (!found) { // compromise for the server for now
                string[] enSet = System.Enum.GetNames(Advance.Units.DP200A.GetType());
                i = 0;
                while (i < nu) {
                    if (name == enSet[i]) { found = true; break; }	
                    i++;
                }
            }
            // Text that matches nothing ends here with ArgumentOutOfRangeException rather than a
            // default unit.
            if (!found)
                throw new ArgumentOutOfRangeException("Advance", "Name " + name + " is not a known advance unit.");
            return (Advance.Units)i;
        }

        /// <summary>
        /// Given an integer, work out the corresponding Advance.Units number for it.
        /// </summary>
        /// <param name="ix">Index value in set of Advance Units</param>
        /// <returns>Units value</returns>
        public static Advance.Units UnitFor(int ix) {
            Array u = System.Enum.GetValues(Advance.Units.mmA.GetType());
            // Checking against the member count is enough only while the values run 0..n-1.
            if (ix >= 0 && ix < u.Length) {
                return (Advance.Units)ix;
            }
            throw new ArgumentOutOfRangeException("Advance", "Unit index " + ix.ToString() + " is outside the set of advance units.");
        }
          /// <summary>
        /// Determine what the display precision is for a given Units value.
        /// </summary>
        /// <param name="u">Units value of the unit we're interested in</param>
        /// <returns>number of decimal places to display Advance in</returns>
        public static int GetUnitDefaultDP(Advance.Units u) {
            int i = (int)u;
            int max = m_DefaultDP.Length;
            int res = -1;
            // An int cast to Units outside the defined members reaches the else branch.
            if (0 <= i && i < max) { 
                res = m_DefaultDP[i];
            } else {
                throw new ArgumentOutOfRangeException("Advance", "Unit " + u.ToString() + " is outside the set of Advance units.");
            }
            return res;
        }
        /// <summary>
        /// Set the DP for display of an individual Unit of Advance
        /// </summary>
        /// <param name="u">The unit to set precision for. For example: Advance.Units.DP200C</param>
        /// <param name="NumDPs">New number of decimal places to display u in</param>
        public static void SetUnitDefaultDP(Advance.Units u, int NumDPs) {
            int i = (int)u;
            int max = m_DefaultDP.Length;
            // Precision is checked before the unit, so a bad precision is reported even for an
            // unknown unit.
            if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision) {
                if (0 <= i && i < max) {
                    // The array is static and shared, so this changes the display of every Advance
                    // in the process, including values created earlier.
                    m_DefaultDP[i] = NumDPs;
                } else {
                    throw new ArgumentOutOfRangeException("Advance", "Unit " + u.ToString() + " is outside the set of Advance units.");
                }
            } else {
                throw new ArgumentOutOfRangeException("Advance", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
            }
        }
        /// <summary>
        /// Get the number of decimal places to display each Advance in,
        /// in the order your Advance.Units were defined.
        /// </summary>
        /// <returns>An array of integers specifying what the display DP is for each Units value</returns>
        public static int[] GetAllDefaultDP() {
            int[] tmp = new int[m_DefaultDP.Length];
            // Returns a copy, so changing the result leaves the shared precisions alone.
            Array.Copy(m_DefaultDP, tmp, m_DefaultDP.Length);
            return tmp;
        }
        /// <summary>
        /// Set the number of decimal places to display Advance measures in, a set for all Advance.Units.
        /// </summary>
        /// <param name="NumDPs">An integer array specifying a DP for each and every Advance unit</param>
        public static void SetAllDefaultDP(int[] NumDPs) {
            // A length mismatch throws before anything is written. A null array throws
            // NullReferenceException here.
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length) {
                for (int i = 0; i < NumDPs.Length; i++) {
                    // -1 keeps that unit's current precision. An out-of-range entry throws with no
                    // precision changed.
                    if (NumDPs[i] != -1) {
                        if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision) {
                            dp[i] = NumDPs[i];
                        } else {
                            throw new ArgumentOutOfRangeException("Advance", "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString());
                        }
                    }
                }
                m_DefaultDP = dp;
            } else {
                throw new ArgumentOutOfRangeException("Advance", " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
            }
        }


        private double m_value;
        private Advance.Units m_units;

        /// <summary>
        /// Factors are rounded to about four places, so a round trip is not exact: mmA to DPA and
        /// back multiplies by 1.2658 × 0.79 = 0.99998. The mmA and mmR rows are identical, as are
        /// the DPA, DP200Adv and DPSAdv rows.
        /// </summary>
        private static double[,] slope = {				/* mmA      DPA    DPC     STAN   mmR     DP200Cam DP200Adv DPSAdv DPSSrv*/
									{1.0,		1.2658,	1.3333,	2.0202,	1.0,		1.6393,	1.2658,	1.2658,	1.3158	},	/* mmA */
									{0.79,	1,			1.0533,	1.596,	0.79,		1.295,	1,			1,			1.0395	},	/* DPA */
									{0.75,	0.9494,	1,			1.5152,	0.75,		1.2295,	0.9494,	0.9494,	0.9869	},	/* DPC */
									{0.495,	0.6266,	0.66,		1,			0.495,	0.8115,	0.6266,	0.6266,	0.6513	},	/* STAN */
									{1.0,		1.2658,	1.3333,	2.0202,	1.0,		1.6393,	1.2658,	1.2658,	1.3158	},	/* mmR */
									{0.61,	0.7721,	0.8133,	1.2323,	0.61,		1.0,		0.7721,	0.7721,	0.8026	},	/* DP200Cam */
									{0.79,	1,			1.0533,	1.596,	0.79,		1.295,	1,			1,			1.0395	},	/* DP200Adv */
									{0.79,	1,			1.0533,	1.596,	0.79,		1.295,	1,			1,			1.0395	},	/* DPSAdv */
									{0.76,	0.962,	1.0133,	1.5354,	0.76,		1.2459,	0.962,	0.962,	1.0	}};	/* DPSSrv */


        // n.b. had to put these here as C# can't initialise array consts
        static int[] m_DefaultDP = {2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2,
                                               2};
    }
}
