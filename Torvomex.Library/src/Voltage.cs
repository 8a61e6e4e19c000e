using System;
using Torvomex.Library;

namespace Torvomex.Library
{
	/// <summary>
	/// Summary description for Voltage.
	/// </summary>
	public struct Voltage
	{
	
        /// <summary>
        /// Read once when the type is initialised; these bounds limit every precision set through
        /// SetUnitDefaultDP and SetAllDefaultDP.
        /// </summary>
        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;

        /// <summary>
        /// One title per Units member, in enum order. The enum value indexes this array,
        /// m_DefaultDP and slope, so all of them must grow together.
        /// </summary>
        private static string[] m_Title = {	"@Volts", "@millivolts", "@microvolts"};

        public enum Units {Volts = 0, millivolts, microvolts };
        public Voltage( double t, Voltage.Units u )	
		{
			m_value = t;
			m_units = u;
		}
        /// <summary>
        /// Throws ArgumentOutOfRangeException from UnitFor when the text names no known unit.
        /// </summary>
        public Voltage(double t, string un)	// construct from value and string
        {
            m_value = t;
            m_units = UnitFor(un);
        }

        /// <summary>
        /// Change the value for the Voltage.
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="u">enum Units of new value</param>
        public void SetValueTo(double t, Voltage.Units u)
        {
            // Replaces value and unit without conversion. On a copy of the struct, such as a
            // property result, the change is lost.
            m_value = t;
            m_units = u;
        }

        /// <summary>
        /// Change the value for the Voltage.
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="un">String name of new value's units</param>
        public void SetValueTo(double t, string un)
        {
            m_units = UnitFor(un);
            m_value = t;
        }
		/// <summary>
		/// Get the value of the object converted to the set of Units.
		/// </summary>
		/// <param name="u">Unit to convert to</param>
		/// <returns>converted value</returns>
		public double GetValueAs( Voltage.Units u, int DecPlaces )
		{
			// Math.Round rounds half to even, so 1.25 Volts to 1 place gives 1.2. DecPlaces
			// outside 0..15 throws ArgumentOutOfRangeException.
			return Math.Round( this.GetValueAs( u ), DecPlaces );
		}
		
		/// <summary>
		/// Get the value of the object converted to the set of Units.
		/// </summary>
		/// <param name="u">Unit to convert to</param>
		/// <returns>converted value</returns>
		public double GetValueAs( Voltage.Units u )
		{
			int fromIx = (int)m_units;
			int toIx = (int)u;
			// For the same unit the stored value is returned untouched and slope is not read.
			if (toIx != fromIx)
			{
				// The row is the stored unit and the column is the target unit. For example, 2.5
				// Volts as millivolts is 1000 × 2.5 = 2500, and 2500 millivolts as Volts is 0.001
				// × 2500 = 2.5.
				double ff = slope[fromIx, toIx];
				return ff * m_value;
			}
			return m_value;
		}

        /// <summary>
        /// Voltage object as string, converted to default units.
        /// </summary>
        /// <returns>value and units as string</returns>
		public override string ToString()
		{
			// The default precisions start at 1 place for Volts and 0 for millivolts. They are
			// static and shared by every Voltage.
			return m_value.ToString( Render.ToDecPlaces( m_DefaultDP[ (int)m_units ] ) ) + " " + Localise.Translate( m_Title[(int)m_units] );
		}

        /// <summary>
        /// Voltage object as string, without any conversion of units
        /// or precision
        /// </summary>
        /// <returns>voltage object as string</returns>
        public string ToStringRaw() {
            // Uses default double formatting and the enum member name, which UnitFor accepts
            // through its last fallback.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        /// <summary>
        /// Voltage object as string, converted to default units using 
        /// client specified formatting.
        /// </summary>
        /// <param name="format">Client specified format string for value part</param>
        /// <returns></returns>
		public string ToString(string format)
		{
			return m_value.ToString( format  ) + " " + Localise.Translate( m_Title[(int)m_units] );
		}

        /// <summary>
        /// Voltage object as string, converted to default units.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to render to</param>
        /// <returns>object as string</returns>
		public string ToString( int DecPlaces )
		{
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        /// <summary>
        /// Voltage object as string, converted to given units.
        /// </summary>
        /// <param name="u">Units to convert to</param>
        /// <returns>converted object as string</returns>
        public string ToStringAs( Voltage.Units u )
		{
			Voltage converted = new Voltage( this.GetValueAs( u ), u );
			// Converts first so that the target unit's precision applies. For example, 2.5 Volts
			// as millivolts is formatted at millivolts' default of 0 places.
			return converted.ToString( m_DefaultDP[ (int)u ] );
		}

        /// <summary>
        /// Voltage object as string, converted to given units.
        /// </summary>
        /// <param name="u">Units to convert to</param>
        /// <param name="DecPlaces">New precision with which to display this object in</param>
        /// <returns></returns>
        public string ToStringAs( Voltage.Units u, int DecPlaces )
		{
			Voltage converted = new Voltage( this.GetValueAs( u ), u );
			return converted.ToString( DecPlaces );
		}

        /// <summary>
        /// Voltage object as string, converted to default units, in
        /// 'tagid' format.
        /// </summary>
        /// <returns></returns>
		public string ToStringTagId()
		{
			// Uses the untranslated "@" title, which UnitFor matches in its second check in any
			// language.
			return m_value.ToString() + " " +  m_Title[(int)m_units];
		}

        /// <summary>
        /// Voltage object as string, converted to default units, in
        /// 'tagid' format.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to display to</param>
        /// <returns></returns>
        public string ToStringTagId( int DecPlaces )
		{
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        /// <summary>
        /// Voltage object as string, converted to given units
        /// in 'tagid' format.
        /// </summary>
        /// <param name="u">New units to convert to</param>
        /// <returns></returns>
        public string ToStringTagIdAs( Voltage.Units u )
		{
			Voltage converted = new Voltage( this.GetValueAs( u ), u );
			return converted.ToStringTagId( m_DefaultDP[ (int)u ] );
		}

        /// <summary>
        /// Voltage object as string, converted to given units,
        /// in 'tagid' format.
        /// </summary>
        /// <param name="u">New units to convert to</param>
        /// <param name="DecPlaces">Decimal places to display in</param>
        /// <returns>object as string</returns>
        public string ToStringTagIdAs( Voltage.Units u, int DecPlaces )
		{
			Voltage converted = new Voltage( this.GetValueAs( u ), u );
			return converted.ToStringTagId( DecPlaces );
		}

		public Voltage.Units Unit { get{ return m_units; } }



		/// <summary>
		/// Add another object of this type to this, with this units.
		/// </summary>
		/// <param name="lhs">Object whose settings are using during the add</param>
		/// <param name="rhs">Object being added</param>
		/// <returns>this + rhs, with this settings</returns>
		public static Voltage operator + (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			// The result takes the left operand's unit: 1 Volts + 500 millivolts gives 1.5 Volts,
			// and the reverse gives 1500 millivolts.
			return new Voltage( lhs.m_value + rhs.GetValueAs( u ), u );

		}

		
		/// <summary>
		/// Subtract another object of this type to this, with this units.
		/// </summary>
		/// <param name="lhs">Object whose settings are using during the subtract</param>
		/// <param name="rhs">Object being subtractd</param>
		/// <returns>this - rhs, with this settings</returns>
		public static Voltage operator - (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			return new Voltage( lhs.m_value - rhs.GetValueAs( u ), u );

		}

		/// <summary>
		/// Comparison checking for > one Voltage object from another.
		/// </summary>
		/// <param name="lhs">LHS of the > operator is the Voltage object whose units are used</param>
		/// <param name="rhs">RHS of the > operator is the value being > checked</param>
		/// <returns>bool value of the > comparison.</returns>
		public static bool operator > (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			// Comparisons convert the right operand into the left operand's unit before comparing.
			return lhs.m_value > rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison checking for another Voltage object being less than one.
		/// </summary>
		/// <param name="lhs">LHS of the lest than operator is the Voltage object whose units are used</param>
		/// <param name="rhs">RHS of the less than operator is the value being checked</param>
		/// <returns>bool value of the less than comparison.</returns>
		public static bool operator < (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			return lhs.m_value < rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison of two objects for greater or equal. RHS is converted to uits
		/// of the LHS object before the comparison.
		/// </summary>
		/// <param name="lhs">LHS of the >= operator is the Voltage object whose units are used</param>
		/// <param name="rhs">RHS of the >= operator is the value being checked</param>
		/// <returns>bool value of the >= comparison.</returns>
		public static bool operator >= (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			return lhs.m_value >= rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison of two objects for less or equal. RHS is converted to uits
		/// of the LHS object before the comparison.
		/// </summary>
		/// <param name="lhs">LHS of the less or equal operator is the Voltage object whose units are used</param>
		/// <param name="rhs">RHS of the less or equal operator is the value being checked</param>
		/// <returns>bool value of the less or equal comparison.</returns>
		public static bool operator <= (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			return lhs.m_value <= rhs.GetValueAs( u );
		}

		public static bool operator == (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			// Exact double equality after conversion, so 1 Volts == 1000 millivolts holds (0.001 ×
			// 1000 = 1), but a value that picks up rounding in the conversion does not.
			return lhs.m_value == rhs.GetValueAs( u );
		}

		public static bool operator != (Voltage lhs, Voltage rhs)
		{
			Voltage.Units u = lhs.m_units;
			return ! ( lhs.m_value == rhs.GetValueAs( u ) );
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Voltage))
				return false;

			// Compares stored value and unit with no conversion, so 1 Volts and 1000 millivolts
			// are == but not Equals.
			return ( this.m_value == ((Voltage)obj).m_value && this.m_units == ((Voltage)obj).m_units );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Array of Voltage unit names, in order.
		/// </summary>
		public static string[] UnitNames {
			// Builds a new array and translates each title on every read.
			get {
				int nu = m_Title.Length;
				string[] names = new string[nu];
				for (int i = 0; i < nu; i++) {
					names[i] = Localise.Translate( m_Title[i] );
				}
				return names;
			}
		}

		/// <summary>
		/// Convert Voltage.Units value into its associated text.
		/// </summary>
		/// <param name="u">Units value</param>
		/// <returns>string name for that Unit value</returns>
		public static string UnitName( Voltage.Units u )
		{
			return Localise.Translate( m_Title[(int)u] );
		}

        /// <summary>
        /// Convert Voltage.Units number into its unmangled 
        /// string name across all languages
        /// </summary>
        /// <param name="u">Units value in question</param>
        /// <returns>unmangled name of Units value</returns>
		public static string UnitRawName(Voltage.Units u)
		{
			// Enum.GetName returns null for a value with no defined member.
			return Enum.GetName(Voltage.Units.millivolts.GetType(), (int)u);
		}

        /// <summary>
        /// Array of all unmangled unit names, in order.
        /// </summary>
        public static string[] UnitRawNames {
            get {
                int nu = m_Title.Length;
                string[] names = new string[nu];
                for (int i = 0; i < nu; i++) {
                    names[i] = Enum.GetName(Voltage.Units.millivolts.GetType(), i);
                }
                return names;
            }
        }
		/// <summary>
		/// Given a string, work out the Voltage.Units number for it.
		/// </summary>
		/// <param name="name">String representing a Voltage unit</param>
		/// <returns>Units index value</returns>
		public static Voltage.Units UnitFor(string name) {
			// Scan order matters: current-language title, raw "@" title, default-language title,
			// then enum names. The first unit to match wins.
			int nu = System.Enum.GetNames ( Voltage.Units.millivolts.GetType() ).Length;
			int i = -1;
			bool found = false;
			// check whether it's one of ours before doing an expensive enum conversion
			i = 0;
			while(i < nu) {
                if (name == Localise.Translate(m_Title[i])) { found = true; break; }	// language dependent title
                if (name == m_Title[i]) { found = true; break; }	// fallback default title, on @, to match string to encoded selvalue.
                if (name == Localise.TranslateToDefault(m_Title[i])) { found = true; break; } // English, in case the Fix error was hit somewheere 
                i++;
			}
            if (!found) { // compromise for the server for now
                string[] enSet = System.Enum.GetNames(Voltage.Units.millivolts.GetType());
                i = 0;
                while (i < nu) {
                    if (name == enSet[i]) { found = true; break; }
                    i++;
                }
            }
			// Text that matches nothing throws rather than falling back to Volts.
			if (!found)
				throw new ArgumentOutOfRangeException ( "Voltage", "Name " + name + " is not a known voltage unit.");
			return (Voltage.Units)i;
		}

		/// <summary>
		/// Given an integer, work out the corresponding Voltage.Units number for it.
		/// </summary>
		/// <param name="ix">Index value in set of voltage Units</param>
		/// <returns>Units value</returns>
		public static Voltage.Units UnitFor(int ix) {
			System.Array u = System.Enum.GetValues ( Voltage.Units.millivolts.GetType() );
			// Checking against the member count is enough only while the values run 0..n-1.
			if (ix >= 0 && ix < u.Length) {
				return (Voltage.Units)ix;
			}
			throw new ArgumentOutOfRangeException("Voltage", "Unit index " + ix.ToString() + " is outside the set of voltage units." );
		}

		/// <summary>
		/// Determine what the display precision is for a given Units value.
		/// </summary>
		/// <param name="u">Units value of the unit we're interested in</param>
		/// <returns>number of decimal places to display Voltage in</returns>
		public static int GetUnitDefaultDP(Voltage.Units u) {
			int i = (int)u;
			int max = m_DefaultDP.Length;
			int res = -1;
			if ( 0 <= i && i < max ) { // impossible to do otherwise
				res = m_DefaultDP[i];
			} else {
				throw new ArgumentOutOfRangeException("Voltage", "Unit " + u.ToString() + " is outside the set of voltage units." );
			}
			return res;
		}
		/// <summary>
		/// Set the DP for display of an individual Unit of Voltage
		/// </summary>
		/// <param name="u">The unit to set precision for. For example: Voltage.Units.millivolts</param>
		/// <param name="NumDPs">New number of decimal places to display u in</param>
		public static void SetUnitDefaultDP(Voltage.Units u, int NumDPs) {
			int i = (int)u;
			int max = m_DefaultDP.Length;
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision) {
				if ( 0 <= i && i < max ) { // impossible to do otherwise
					// Static and shared, so this changes the display of every Voltage already
					// created.
					m_DefaultDP[i] = NumDPs;
				} else {
					throw new ArgumentOutOfRangeException("Voltage", "Unit " + u.ToString() + " is outside the set of voltage units." );
				}
			} else {
				throw new ArgumentOutOfRangeException("Voltage", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString() );
			}
		}
		/// <summary>
		/// Get the number of decimal places to display each Voltage in,
		/// in the order your voltage.Units were defined.
		/// </summary>
		/// <returns>An array of integers specifying what the display DP is for each Units value</returns>
		public static int[] GetAllDefaultDP() {
			int[] tmp = new int[m_DefaultDP.Length];
			// Returns a copy, so changing the result leaves the shared precisions alone.
			Array.Copy(m_DefaultDP, tmp, m_DefaultDP.Length);
			return tmp;
		}
		/// <summary>
		/// Set the number of decimal places to display Voltage measures in, a set for all Voltage.Units.
		/// </summary>
		/// <param name="NumDPs">An integer array specifying a DP for each and every Voltage unit</param>
		public static void SetAllDefaultDP(int[] NumDPs) {
			// A length mismatch throws before anything is written.
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length) {
				for (int i = 0; i < NumDPs.Length; i++) {
					if (NumDPs[i] != -1 ) { // allow skip of some dps where not changing these
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision) {
							dp[i] = NumDPs[i];
						} else {
							throw new ArgumentOutOfRangeException("Voltage", "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString() );
						}
					}
				}
				m_DefaultDP = dp;
			} else {
				throw new ArgumentOutOfRangeException("Voltage", " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
			}
		}
        /* conversions between units.*/
        private static double[,] slope = {		/*	Volts	millivolts	microvolts */
									{1.0,		1000.0,		1.0e6},	/* Volts */
									{0.001,		1,		1000.0},	/* millivolts */
									{1.0e-6,	0.001,		1},	/* microvolts */
									};	

		// n.b. had to put these here as C# can't initialise array consts
        static int[] m_DefaultDP = {1,	// Volts
										0,	// millivolts
										0};	// microvolts

        private double m_value;
        private Voltage.Units m_units;
	}
}
