using System;
using Torvomex.Library;

namespace Torvomex.Library
{
	/// <summary>
	/// Summary description for Speed.
	/// </summary>
	public struct Speed
	{
        /// <summary>
        /// Read once when the type is initialised; these bounds limit every precision set through
        /// SetUnitDefaultDP and SetAllDefaultDP.
        /// </summary>
        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;


        /// <summary>
        /// A single title for the single Units member. The enum value indexes this array and
        /// m_DefaultDP.
        /// </summary>
        private static string[] m_Title = { "@rpm"};

        public  enum Units  {rpm = 0, };
        public Speed(double t, Speed.Units u)	// construct from value and enum
        {
            m_value = t;
            m_units = u;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException from UnitFor when the text is not a known speed unit.
        /// </summary>
        public Speed(double t, string un)	// construct from value and string
        {
            m_value = t;
            m_units = UnitFor(un);
        }

        /// <summary>
        /// Change the value for the speed
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="u">enum type of new value</param>
        public void SetValueTo(double t, Speed.Units u)
        {
            // Replaces value and unit without conversion. On a copy of the struct, such as a
            // property result, the change is lost.
            m_value = t;
            m_units = u;
        }

        /// <summary>
        /// Change the value for the speed
        /// </summary>
        /// <param name="t">New value</param>
        /// <param name="un">String name of new value units</param>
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
		public double GetValueAs( Speed.Units u, int DecPlaces )
		{
			// Math.Round rounds half to even, so 1500.5 rpm to 0 places gives 1500.
			return Math.Round( this.GetValueAs( u ), DecPlaces );
		}
		
		/// <summary>
		/// Get the value of the object converted to the set of Units.
		/// </summary>
		/// <param name="u">Unit to convert to</param>
		/// <returns>converted value</returns>
		public double GetValueAs( Speed.Units u )
		{
			int fromIx = (int)m_units;
			int toIx = (int)u;
			// With only rpm defined, the units always match for defined values, so the stored
			// value is returned unchanged.
			if (toIx != fromIx)
			{
				double ff = slope[fromIx, toIx];
				return ff * m_value;
			}
			return m_value;
		}

        /// <summary>
        /// Speed object as string, converted to default units.
        /// </summary>
        /// <returns>value and units as string</returns>
		public override string ToString()
		{
			// m_DefaultDP is created with new int[1] and is zero-initialised, so the default
			// precision is 0 places until it is set. The array is static and shared by every
			// Speed.
			return m_value.ToString( Render.ToDecPlaces( m_DefaultDP[ (int)m_units ] ) ) + " " + Localise.Translate( m_Title[(int)m_units] );
		}

        /// <summary>
        /// Speed object as string, without any conversion of units
        /// or precision
        /// </summary>
        /// <returns>speed object as string</returns>
        public string ToStringRaw() {
            // Uses default double formatting and the enum member name, which UnitFor accepts
            // through its last fallback.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        /// <summary>
        /// Speed object as string, converted to default units using 
        /// client specified formatting.
        /// </summary>
        /// <param name="format">Client specified format string for value part</param>
        /// <returns></returns>
		public string ToString(string format)
		{
			return m_value.ToString( format  ) + " " + Localise.Translate( m_Title[(int)m_units] );
		}

        /// <summary>
        /// Speed object as string, converted to default units.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to render to</param>
        /// <returns>object as string</returns>
		public string ToString( int DecPlaces )
		{
			return m_value.ToString( Render.ToDecPlaces( DecPlaces ) ) + " " + Localise.Translate( m_Title[(int)m_units] );
		}

        /// <summary>
        /// Speed object as string, converted to given units.
        /// </summary>
        /// <param name="u">Units to convert to</param>
        /// <returns>converted object as string</returns>
        public string ToStringAs( Speed.Units u )
		{
			Speed converted = new Speed( this.GetValueAs( u ), u );
			// With a single unit, this differs from ToString(int) only in taking the unit's
			// default precision.
			return converted.ToString( m_DefaultDP[ (int)u ] );
		}

        /// <summary>
        /// Speed object as string, converted to given units.
        /// </summary>
        /// <param name="u">Units to convert to</param>
        /// <param name="DecPlaces">New precision with which to display this object in</param>
        /// <returns></returns>
        public string ToStringAs( Speed.Units u, int DecPlaces )
		{
			Speed converted = new Speed( this.GetValueAs( u ), u );
			return converted.ToString( DecPlaces );
		}

        /// <summary>
        /// Speed object as string, converted to default units, in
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
        /// Speed object as string, converted to default units, in
        /// 'tagid' format.
        /// </summary>
        /// <param name="DecPlaces">Decimal places to display to</param>
        /// <returns></returns>
        public string ToStringTagId( int DecPlaces )
		{
			return m_value.ToString( Render.ToDecPlaces( DecPlaces ) ) + " " +  m_Title[(int)m_units];
		}

        /// <summary>
        /// Speed object as string, converted to given units
        /// in 'tagid' format.
        /// </summary>
        /// <param name="u">New units to convert to</param>
        /// <returns></returns>
        public string ToStringTagIdAs( Speed.Units u )
		{
			Speed converted = new Speed( this.GetValueAs( u ), u );
			return converted.ToStringTagId( m_DefaultDP[ (int)u ] );
		}

        /// <summary>
        /// Speed object as string, converted to given units,
        /// in 'tagid' format.
        /// </summary>
        /// <param name="u">New units to convert to</param>
        /// <param name="DecPlaces">Decimal places to display in</param>
        /// <returns>object as string</returns>
        public string ToStringTagIdAs( Speed.Units u, int DecPlaces )
		{
			Speed converted = new Speed( this.GetValueAs( u ), u );
			return converted.ToStringTagId( DecPlaces );
		}

		public Speed.Units Unit { get{ return m_units; } }



		/// <summary>
		/// Add another object of this type to this, with this units.
		/// </summary>
		/// <param name="lhs">Object whose settings are using during the add</param>
		/// <param name="rhs">Object being added</param>
		/// <returns>this + rhs, with this settings</returns>
		public static Speed operator + (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			// With a single unit, this is plain arithmetic on the stored values.
			return new Speed( lhs.m_value + rhs.GetValueAs( u ), u );

		}

		
		/// <summary>
		/// Subtract another object of this type to this, with this units.
		/// </summary>
		/// <param name="lhs">Object whose settings are using during the subtract</param>
		/// <param name="rhs">Object being subtractd</param>
		/// <returns>this - rhs, with this settings</returns>
		public static Speed operator - (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			return new Speed( lhs.m_value - rhs.GetValueAs( u ), u );

		}

		/// <summary>
		/// Comparison checking for > one Speed object from another.
		/// </summary>
		/// <param name="lhs">LHS of the > operator is the Speed object whose units are used</param>
		/// <param name="rhs">RHS of the > operator is the value being > checked</param>
		/// <returns>bool value of the > comparison.</returns>
		public static bool operator > (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			// Comparisons convert the right operand into the left operand's unit, which for rpm
			// leaves the value unchanged.
			return lhs.m_value > rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison checking for another Speed object being less than one.
		/// </summary>
		/// <param name="lhs">LHS of the lest than operator is the Speed object whose units are used</param>
		/// <param name="rhs">RHS of the less than operator is the value being checked</param>
		/// <returns>bool value of the less than comparison.</returns>
		public static bool operator < (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			return lhs.m_value < rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison of two objects for greater or equal. RHS is converted to uits
		/// of the LHS object before the comparison.
		/// </summary>
		/// <param name="lhs">LHS of the >= operator is the Speed object whose units are used</param>
		/// <param name="rhs">RHS of the >= operator is the value being checked</param>
		/// <returns>bool value of the >= comparison.</returns>
		public static bool operator >= (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			return lhs.m_value >= rhs.GetValueAs( u );
		}

		/// <summary>
		/// Comparison of two objects for less or equal. RHS is converted to uits
		/// of the LHS object before the comparison.
		/// </summary>
		/// <param name="lhs">LHS of the less or equal operator is the Speed object whose units are used</param>
		/// <param name="rhs">RHS of the less or equal operator is the value being checked</param>
		/// <returns>bool value of the less or equal comparison.</returns>
		public static bool operator <= (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			return lhs.m_value <= rhs.GetValueAs( u );
		}

		public static bool operator == (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			// Exact double equality, so values that differ only in the last bits of a calculation
			// compare unequal.
			return lhs.m_value == rhs.GetValueAs( u );
		}

		public static bool operator != (Speed lhs, Speed rhs)
		{
			Speed.Units u = lhs.m_units;
			return ! ( lhs.m_value == rhs.GetValueAs( u ) );
		}

		public override bool Equals(object obj)
		{
			if (!(obj is Speed))
				return false;

			// For defined units this agrees with ==, since both sides are rpm.
			return ( this.m_value == ((Speed)obj).m_value && this.m_units == ((Speed)obj).m_units );
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Array of Speed unit names, in order.
		/// </summary>
		public static string[] UnitNames {
			get {
				int nu = m_Title.Length;
				string[] names = new string[nu];
				for (int i = 0; i < nu; i++) {
					// Builds a new array and translates the title on every read.
					names[i] = Localise.Translate( m_Title[i] );
				}
				return names;
			}
		}

		/// <summary>
		/// Convert Speed.Units value into its associated text.
		/// </summary>
		/// <param name="u">Units value</param>
		/// <returns>string name for that Unit value</returns>
		public static string UnitName( Speed.Units u )
		{
			return Localise.Translate( m_Title[(int)u] );
		}

        /// <summary>
        /// Convert Speed.Units number into its unmangled 
        /// string name across all languages
        /// </summary>
        /// <param name="u">Units value in question</param>
        /// <returns>unmangled name of Units value</returns>
		public static string UnitRawName(Speed.Units u)
		{
			return Enum.GetName(Speed.Units.rpm.GetType(), (int)u);
		}

        /// <summary>
        /// Array of all unmangled unit names, in order.
        /// </summary>
        public static string[] UnitRawNames {
            get {
                int nu = m_Title.Length;
                string[] names = new string[nu];
                for (int i = 0; i < nu; i++) {
                    names[i] = Enum.GetName(Speed.Units.rpm.GetType(), i);
                }
                return names;
            }
        }
		/// <summary>
		/// Given a string, work out the Speed.Units number for it.
		/// </summary>
		/// <param name="name">String representing a Speed unit</param>
		/// <returns>Units index value</returns>
		public static Speed.Units UnitFor(string name) {
			// Scan order matters: current-language title, raw "@" title, default-language title,
			// then the enum name.
			int nu = System.Enum.GetNames ( Speed.Units.rpm.GetType() ).Length;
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
                string[] enSet = System.Enum.GetNames(Speed.Units.rpm.GetType());
                i = 0;
                while (i < nu) {
                    if (name == enSet[i]) { found = true; break; }
                    i++;
                }
            }
			// Text that matches nothing throws rather than falling back to rpm.
			if (!found)
				throw new ArgumentOutOfRangeException ( "Speed", "Name " + name + " is not a known speed unit.");
			return (Speed.Units)i;
		}

		/// <summary>
		/// Given an integer, work out the corresponding Speed.Units number for it.
		/// </summary>
		/// <param name="ix">Index value in set of speed Units</param>
		/// <returns>Units value</returns>
		public static Speed.Units UnitFor(int ix) {
			System.Array u = System.Enum.GetValues ( Speed.Units.rpm.GetType() );
			// Only index 0 is accepted.
			if (ix >= 0 && ix < u.Length) {
				return (Speed.Units)ix;
			}
			throw new ArgumentOutOfRangeException("Speed", "Unit index " + ix.ToString() + " is outside the set of speed units." );
		}

		/// <summary>
		/// Determine what the display precision is for a given Units value.
		/// </summary>
		/// <param name="u">Units value of the unit we're interested in</param>
		/// <returns>number of decimal places to display Speed in</returns>
		public static int GetUnitDefaultDP(Speed.Units u) {
			int i = (int)u;
			int max = m_DefaultDP.Length;
			int res = -1;
			if ( 0 <= i && i < max ) { // impossible to do otherwise
				res = m_DefaultDP[i];
			} else {
				throw new ArgumentOutOfRangeException("Speed", "Unit " + u.ToString() + " is outside the set of Speed units." );
			}
			return res;
		}
		/// <summary>
		/// Set the DP for display of an individual Unit of Speed
		/// </summary>
		/// <param name="u">The unit to set precision for. For example: Speed.Units.rpm</param>
		/// <param name="NumDPs">New number of decimal places to display u in</param>
		public static void SetUnitDefaultDP(Speed.Units u, int NumDPs) {
			int i = (int)u;
			int max = m_DefaultDP.Length;
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision) {
				if ( 0 <= i && i < max ) { // impossible to do otherwise
					// Static and shared, so this changes the display of every Speed already
					// created.
					m_DefaultDP[i] = NumDPs;
				} else {
					throw new ArgumentOutOfRangeException("Speed", "Unit " + u.ToString() + " is outside the set of Speed units." );
				}
			} else {
				throw new ArgumentOutOfRangeException("Speed", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString() );
			}
		}
		/// <summary>
		/// Get the number of decimal places to display each Speed in,
		/// in the order your speed.Units were defined.
		/// </summary>
		/// <returns>An array of integers specifying what the display DP is for each Units value</returns>
		public static int[] GetAllDefaultDP() {
			int[] tmp = new int[m_DefaultDP.Length];
			// Returns a copy, so changing the result leaves the shared precision alone.
			Array.Copy(m_DefaultDP, tmp, m_DefaultDP.Length);
			return tmp;
		}
		/// <summary>
		/// Set the number of decimal places to display Speed measures in, a set for all Speed.Units.
		/// </summary>
		/// <param name="NumDPs">An integer array specifying a DP for each and every Speed unit</param>
		public static void SetAllDefaultDP(int[] NumDPs) {
			// The array must have exactly one entry, or this throws before anything is written.
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length) {
				for (int i = 0; i < NumDPs.Length; i++) {
					// -1 keeps the current precision, which starts at 0.
					if (NumDPs[i] != -1 ) { // allow skip of some dps where not changing these
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision) {
							dp[i] = NumDPs[i];
						} else {
							throw new ArgumentOutOfRangeException("Speed", "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString() );
						}
					}
				}
				m_DefaultDP = dp;
			} else {
				throw new ArgumentOutOfRangeException("Speed", " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
			}
		}

        private double m_value;
        private Speed.Units m_units;

        /* conversions between units.*/
        private static double[,] slope = {
									{1.0, 1.0},
									{1.0, 1.0},
									};
		// n.b. had to put these here as C# can't initialise array consts
        static int[] m_DefaultDP = new int[1];
	}
}
