using System;

namespace Torvomex.Library
{
	#region Class Natural	
	/// <summary>
	/// Value type for counts. default(Natural) is 0 count. The slope table is all ones, so
	/// converting between count and cycles never changes the number.
	/// </summary>
	public struct Natural
	{
		#region Class Natural - Enumerated type
		/// <summary>
		/// Natural measurement units
		/// </summary>
		public enum Units { count = 0, cycles = 1 };
		#endregion

		#region Class Natural - member variables
		/// <summary>
		/// Actual value of the natural number, in the stored unit
		/// </summary>
		private double m_value;
		/// <summary>
		/// Unit in which the measurement to which this object relates is made.
		/// </summary>
		private Units m_units;
		#endregion

		#region Class Natural - static data members
		/// <summary>
		/// The minimum and maximum reasonable numbers of decimal places in the natural value.
		/// </summary>
		private static int	
			m_minPrecision = Render.MinDecPlaces,
			m_maxPrecision = Render.MaxDecPlaces;
		/// <summary>
		/// String array containing titles of each Unit. The i'th element contains the text associated with the i'th Unit enum.
		/// The strings start with @ to denote that they should be potentially translated in normal operation.
		/// </summary>
		private static string[] m_Title = new string[] { "@count", "@cycles" };
		/// <summary>
		/// Multidimensional array of conversion factors for conversion 
		/// between measurement units.
		/// </summary>
		private static double[,] slope = new double[,] {
														{ 1, 1 },
														{ 1, 1 }
		};
		/// <summary>
		/// Array of default precisions for each of the Units of natural numbers.
		/// </summary>
		private static int[] m_DefaultDP = new int[(int)Units.cycles+1];
		#endregion

		#region Class Natural - Constructors
		/// <summary>
		/// A plain count.
		/// </summary>
		public Natural(double t) : this(t, Units.count)
		{
		}

		public Natural(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}
		public Natural(double t, string un)
		{
			m_value = t;
			m_units = UnitFor(un);
		}
		#endregion

		#region Class Natural - Set and Get methods
		/// <summary>
		/// Sets the object's set point to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="u">Unit in which the value is specified</param>
		public void SetValueTo(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}
		/// <summary>
		/// Set the unitary value to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="un">Unit name in which the value is specified</param>
		public void SetValueTo(double t, string un)
		{
			m_units = UnitFor(un);
			m_value = t;
		}
		/// <summary>
		/// Returns the object value, rounded to the supplied number of decimal places, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <param name="DecPlaces">Number of decimal places</param>
		/// <returns></returns>
		public double GetValueAs(Units u, int DecPlaces)
		{
			return System.Math.Round(this.GetValueAs(u), DecPlaces);
		}
		/// <summary>
		/// Returns the object value, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <returns></returns>
		public double GetValueAs(Units u)
		{
			// Indexed as slope[from, to] like the other measures. Every entry here is 1, so a
			// conversion returns the stored number.
			int UnitFrom = (int)m_units;
			int Unitto = (int)u;
			double result;
			if (Unitto != UnitFrom) {
				// Convert the value into the required unit
				double conversionfactor = slope[UnitFrom, Unitto];
				result = conversionfactor * m_value;
			} else result = m_value;
			return result;
		}
		#endregion

		#region Class Natural - ToString methods
		public override string ToString()
		{
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringRaw()
		{
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
		}
		/// <summary>
		/// String representation of the struct suitable for legending.
		/// Units are localised
		/// </summary>
		/// <param name="format"></param>
		/// <returns></returns>
		public string ToString(string format)
		{
			// The string is converted in the current localisation language.
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// ToString, to the supplied number of decimal places.
		/// Units are localised.
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToString(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) 
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringAs(Units u)
		{
			Natural converted = new Natural(this.GetValueAs(u), u);
			return converted.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs(Units u, int DecPlaces)
		{
			Natural converted = new Natural(this.GetValueAs(u), u);
			return converted.ToString(DecPlaces);
		}
		/// <summary>
		/// String for tagIds of pins. Units are not localised.
		/// </summary>
		/// <returns></returns>
		public string ToStringTagId()
		{
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		/// <summary>
		/// Version of ToStringTagId which truncates the returned string to the
		/// specified number of decimal places
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToStringTagId(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs(Units u)
		{
			Natural converted = new Natural(this.GetValueAs(u), u);
			return converted.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs(Units u, int DecPlaces)
		{
			Natural converted = new Natural(this.GetValueAs(u), u);
			return converted.ToStringTagId(DecPlaces);
		}
		#endregion

		#region Class Natural - Property suppliers
		/// <summary>
		/// Returns the unit of the stored data
		/// </summary>
		public Units Unit
		{
			get { return m_units; }
		}
		#endregion

		#region Class Natural - Operators
		/// <summary>
		/// Both operands are read as count, and the result is always in count whatever units were
		/// supplied.
		/// </summary>
		public static Natural operator +(Natural lhs, Natural rhs)
		{
			double t1 = lhs.GetValueAs(Units.count);
			t1 = t1 + rhs.GetValueAs(Units.count);
			return new Natural(t1, Units.count);
		}
		public static Natural operator -(Natural lhs, Natural rhs)
		{
			double t1 = lhs.GetValueAs(Units.count);
			t1 = t1 - rhs.GetValueAs(Units.count);
			return new Natural(t1, Units.count);
		}
		/// <summary>
		/// The right operand is converted into the left operand's unit first. With a slope of 1
		/// throughout, this compares the stored numbers directly.
		/// </summary>
		public static bool operator >(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value > rhs.GetValueAs(u));
		}
		public static bool operator <(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value < rhs.GetValueAs(u));
		}
		public static bool operator >=(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value >= rhs.GetValueAs(u));
		}
		public static bool operator <=(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value <= rhs.GetValueAs(u));
		}
		/// <summary>
		/// Compares numbers only, so 3 count == 3 cycles is true, while Equals returns false
		/// because the units differ.
		/// </summary>
		public static bool operator ==(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value == rhs.GetValueAs(u));
		}
		public static bool operator !=(Natural lhs, Natural rhs)
		{
			Units u = lhs.m_units;
			return !(lhs.m_value == rhs.GetValueAs(u));
		}
		public override bool Equals(object obj)
		{
			if (!(obj is Natural)) return false; // at the very least, it's not a Natural
			else
				// the comparison is made on the stored value and unit,
				// so both must be the same for the objects to be equal.
				return ((m_value == ((Natural)obj).m_value) && (m_units == ((Natural)obj).m_units));
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region Static Functions - Natural.BaseUnitName/Units
		/// <summary>
		/// Returns string of all Natural unit names
		/// </summary>
		public static string[] UnitNames
		{
			// Strings are translated since this is a SHOW/DISPLAY mode
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] = Localise.Translate(m_Title[i]);
				}
				return TransStrings;
			}
		}
		public static string UnitName(Units u)
		{
			// TRANS: this is a display-only situation
			return Localise.Translate(m_Title[(int)u]);
		}
		/// <summary>
		/// Returns a straightforward translation of the enumerated name of the units.
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static string UnitRawName(Units u){
			return System.Enum.GetName(typeof(Units), u);
		}
		
		/// <summary>
		/// Sized from m_Title, so the title count must equal the number of enum members.
		/// </summary>
		public static string[] UnitRawNames
		{
			// Strings are the untranslated enum member names
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] =
						System.Enum.GetName(typeof(Units), i); 
				}
				return TransStrings;
			}
		}
		/// <summary>
		/// Lookup order is the translated title, the @ title, the default-language title, then the
		/// bare member name. A name matching none of them throws ArgumentOutOfRangeException.
		/// </summary>
		public static Units UnitFor(string name)
		{
			// try the unit titles first, then fall back to the enum member names.
			int Length = System.Enum.GetNames(typeof(Units)).Length;
			int i = -1;
			bool found = false;
			
			// Several languages are checked because you may enter the program in one language, but show
			// data in another language.
			for (i = 0; i < Length; i++)
			{
				// Look for the translated title
				if (name == Localise.Translate(m_Title[i]))
				{ found = true; break; }
				// Look for the 'magic string' with '@'
				if (name == m_Title[i])
				{ found = true; break; }
				// Accept the EN version if there's a language mismatch
				if (name == Localise.TranslateToDefault(m_Title[i]))
				{ found = true; break; }
			}
			
			// Reached with i equal to Length; the loop below resets it.
			if (!found) {
				// try the name itself, in which case should be an enum member e.g. count,cycles
				string[] unitnames = System.Enum.GetNames(typeof(Units));
				for (i = 0; i < Length; i++)
				{
					if (name == unitnames[i]) { found = true; break; }
				}
			}
			
			if (!found)		// error condition
				throw new ArgumentOutOfRangeException("Natural", "Name " + name
						+ " is not a known Natural unit.");
			// the units are known unit names
			return (Units)i;
		}
		public static Units UnitFor(int ix)
		{
			// try and establish if it's an enumerated member number
			System.Array vals = System.Enum.GetValues(typeof(Units));
			if (ix >= 0 && ix < (vals.Length)) return (Units)ix;
			else
				throw new ArgumentOutOfRangeException("Natural", "Unit index "
						+ ix.ToString() + " is outside the set of Natural units.");
		}
		#endregion

		#region Static Functions - Natural.GetUnitDefaultDP/SetUnitDefaultDP/GetAllDefaultDP/SetAllDefaultDP
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static int GetUnitDefaultDP(Units u)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			int Precision = -1;
			if ((0 <= unit) && (unit < units))
				Precision = m_DefaultDP[unit];
			else
				throw new ArgumentOutOfRangeException("Natural", "Unit " + u.ToString()
						+ " is outside the set of Natural units.");
			return Precision;
		}
		/// <summary>
		/// Sets the default decimal place rendering for the unit
		/// </summary>
		/// <param name="u"></param>
		/// <param name="NumDPs"></param>
		public static void SetUnitDefaultDP(Units u, int NumDPs)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			// Precision is validated before the unit index.
			if(NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if ((0 <= unit) && (unit < units))
					m_DefaultDP[unit] = NumDPs;
				else
					throw new ArgumentOutOfRangeException("Natural", "Unit " + u.ToString()
						+ " is outside the set of Natural units.");
			}
			else
				throw new ArgumentOutOfRangeException("Natural", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
		}
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <returns></returns>
		public static int[] GetAllDefaultDP(){
			int[] DefaultDPs = new int[m_DefaultDP.Length];
			Array.Copy(m_DefaultDP, DefaultDPs, m_DefaultDP.Length);
			return DefaultDPs;
		}
		/// <summary>
		/// Sets the default decimal place rendering for each unit.
		/// Use -1 element instead of 0,1..n to specify no change
		/// </summary>
		/// <param name="NumDPs"></param>
		public static void SetAllDefaultDP(int[] NumDPs){
			// work out whether the input array is valid
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for(int i = 0; i < NumDPs.Length; i++){
					if (NumDPs[i] != -1)
					{
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
							dp[i] = NumDPs[i];
						else
							throw new ArgumentOutOfRangeException("Natural", "Decimal places " + NumDPs[i].ToString()
								+ " is inappropriate for Unit index " + i.ToString());
					}
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Natural", " Incorrect number of values " 
					+ NumDPs.Length.ToString() + " for Unit set ");
		}
		#endregion
	}

	#endregion

	#region Class SIDataFactory

	/// <summary>
	/// Factory for zero-valued instances of the SI data types.
	/// </summary>
	public class SIDataFactory
	{

		/// <summary>
		/// Builds a zero value in each type's chosen unit. Any T not listed falls through and
		/// returns default(T), which is null for a reference type and zero-filled fields for a
		/// struct.
		/// </summary>
		public static T Create<T>()
		{
			T value = default(T);
			// apparently, C# can only do detectable typecasting for reference types, it cannot
			// change the value for value types with which the default constructor has already been
			// called implicitly above. instead we must have these work arounds.
			if (typeof(T) == typeof(Advance))
			{
				Advance a = new Advance(0.0, Advance.Units.mmA);
				// The detour through object is needed because C# will not cast a concrete struct
				// straight to an unconstrained type parameter. The typeof test above guarantees
				// the unbox succeeds.
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Angle))
			{
				Angle a = new Angle(0.0, Angle.Units.degrees);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Delivery))
			{
				Delivery a = new Delivery(0.0, 0.0, Delivery.Units.ccperMin);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Distance))
			{
				Distance a = new Distance(0.0, Distance.Units.metres);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Flow))
			{
				Flow a = new Flow(0.0, 0.0, Flow.Units.ccperMin);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Frequency))
			{
				Frequency a = new Frequency(0.0, Frequency.Units.hertz);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Pressure))
			{
				Pressure a = new Pressure(0.0, Pressure.Units.bar);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Ramp))
			{
				Ramp a = new Ramp(0.0, Ramp.Units.rpmsec);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Speed))
			{
				Speed a = new Speed(0.0, Speed.Units.rpm);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Temperature))
			{
				Temperature a = new Temperature(0.0, Temperature.Units.degC);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Time))
			{
				Time a = new Time(0.0, Time.Units.Seconds);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Voltage))
			{
				Voltage a = new Voltage(0.0, Voltage.Units.Volts);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Resistance))
			{
				Resistance a = new Resistance(0.0, Resistance.Units.ohms);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Current))
			{
				Current a = new Current(0.0, Current.Units.Amps);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(EventRate))
			{
				EventRate a = new EventRate(0.0, EventRate.Units.ipm);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Fraction))
			{
				Fraction a = new Fraction(0.0, Fraction.Units.percentage);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(RotationalDelta))
			{
				RotationalDelta a = new RotationalDelta(0.0, 
					0.0,
				RotationalDelta.Units.degrees
				);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Natural))
			{
				Natural a = new
		Natural(0.0, Natural.Units.count);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Power))
			{
				Power a = new Power(0.0, Power.Units.watts);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Volume))
			{
				Volume a = new Volume(0.0, Volume.Units.cm3);
				value = (T)(object)a;
			}
			else if (typeof(T) == typeof(Inductance))
			{
				Inductance a = new Inductance(0.0, Inductance.Units.microHenry);
				value = (T)(object)a;
			}
			return value;
		}

		// The template argument must be an SI unit type.
		public static SIBounds<T> Bounds<T>()
		{
			T a = default(T);
			return new SIBounds<T>(a, a);
		}
	}
	#endregion

	#region Class Resistance	
	/// <summary>
	/// Value type pairing a number with a Units member. default(Resistance) is 0 ohms because ohms
	/// has enum value 0. Display precisions and unit titles are static, so every instance shares
	/// them.
	/// </summary>
	public struct Resistance
	{
		#region Class Resistance - Enumerated type
		/// <summary>
		/// Resistance measurement units
		/// </summary>
		public enum Units { ohms = 0, milliohms = 1, kiloohms = 2, megaohms = 3 };
		#endregion

		#region Class Resistance - member variables
		/// <summary>
		/// Actual value of the resistance, in the stored unit
		/// </summary>
		private double m_value;
		/// <summary>
		/// Unit in which the measurement to which this object relates is made.
		/// The Resistance, when converted to ohms, may be perceived as a multiple value if the unit is multiple.
		/// </summary>
		private Units m_units;
		#endregion

		#region Class Resistance - static data members
		/// <summary>
		/// The minimum and maximum reasonable numbers of decimal places in the resistance value.
		/// </summary>
		private static int	
			m_minPrecision = Render.MinDecPlaces,
			m_maxPrecision = Render.MaxDecPlaces;
		/// <summary>
		/// String array containing titles of each Unit. The i'th element contains the text associated with the i'th Unit enum.
		/// The strings start with @ to denote that they should be potentially translated in normal operation.
		/// </summary>
		private static string[] m_Title = new string[] { "@ohms", "@milliohms", "@kiloohms", "@megaohms" };
		/// <summary>
		/// Multidimensional array of SI-prefix conversion factors for conversion 
		/// between measurement units.
		/// </summary>
		private static double[,] slope = new double[,] {
														{ 1, 1000, 0.001, 0.000001 },
														{ 0.001, 1, 0.000001, 0.000000001 },
														{ 1000, 1000000, 1, 0.001 },
														{ 1000000, 1000000000, 1000, 1 }
		};
		/// <summary>
		/// Array of default precisions for each of the Units of resistance.
		/// </summary>
		private static int[] m_DefaultDP = new int[(int)Units.megaohms+1] { 3, 0, 6, 9 };
		#endregion

		#region Class Resistance - Constructors
		public Resistance(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}
		/// <summary>
		/// If the name matches no unit, UnitFor throws and no value is built.
		/// </summary>
		public Resistance(double t, string un)
		{
			m_value = t;
			m_units = UnitFor(un);
		}
		#endregion

		#region Class Resistance - Set and Get methods
		/// <summary>
		/// Sets the object's set point to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="u">Unit in which the value is specified</param>
		public void SetValueTo(double t, Units u)
		{
			// Mutates this struct in place. Calling it on a copy, such as a value returned by a
			// property, leaves the original unchanged.
			m_value = t;
			m_units = u;
		}
		/// <summary>
		/// Set the unitary value to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="un">Unit name in which the value is specified</param>
		public void SetValueTo(double t, string un)
		{
			m_units = UnitFor(un);
			m_value = t;
		}
		/// <summary>
		/// Returns the object value, rounded to the supplied number of decimal places, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <param name="DecPlaces">Number of decimal places</param>
		/// <returns></returns>
		public double GetValueAs(Units u, int DecPlaces)
		{
			// Math.Round with a digit count rounds midpoints to even, so 2.5 to 0 places gives 2.
			// A DecPlaces outside 0 to 15 throws ArgumentOutOfRangeException.
			return System.Math.Round(this.GetValueAs(u), DecPlaces);
		}
		/// <summary>
		/// Returns the object value, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <returns></returns>
		public double GetValueAs(Units u)
		{
			// A same-unit request skips the table and returns the stored value untouched.
			int UnitFrom = (int)m_units;
			int Unitto = (int)u;
			double result;
			if (Unitto != UnitFrom) {
				// Convert the value into the required unit
				double conversionfactor = slope[UnitFrom, Unitto];
				result = conversionfactor * m_value;
			} else result = m_value;
			return result;
		}
		#endregion

		#region Class Resistance - ToString methods
		public override string ToString()
		{
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// Formats the double with its invariant formatting and names the plain enum member, without
		/// translation or the @ prefix.
		/// </summary>
		public string ToStringRaw()
		{
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
		}
		/// <summary>
		/// String representation of the struct suitable for legending.
		/// Units are localised
		/// </summary>
		/// <param name="format"></param>
		/// <returns></returns>
		public string ToString(string format)
		{
			// The string is converted in the current localisation language.
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// ToString, to the supplied number of decimal places.
		/// Units are localised.
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToString(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) 
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// Converts first, then formats with the target unit's own default. 1500 ohms as kiloohms
		/// becomes 1.5, shown to 6 places.
		/// </summary>
		public string ToStringAs(Units u)
		{
			Resistance converted = new Resistance(this.GetValueAs(u), u);
			return converted.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs(Units u, int DecPlaces)
		{
			Resistance converted = new Resistance(this.GetValueAs(u), u);
			return converted.ToString(DecPlaces);
		}
		/// <summary>
		/// String for tagIds of pins. Units are not localised.
		/// </summary>
		/// <returns></returns>
		public string ToStringTagId()
		{
			// Uses the untranslated title with its @, so tag text is the same in every display
			// language.
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		/// <summary>
		/// Version of ToStringTagId which truncates the returned string to the
		/// specified number of decimal places
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToStringTagId(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs(Units u)
		{
			Resistance converted = new Resistance(this.GetValueAs(u), u);
			return converted.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs(Units u, int DecPlaces)
		{
			Resistance converted = new Resistance(this.GetValueAs(u), u);
			return converted.ToStringTagId(DecPlaces);
		}
		#endregion

		#region Class Resistance - Property suppliers
		/// <summary>
		/// Returns the unit of the stored data
		/// </summary>
		public Units Unit
		{
			get { return m_units; }
		}
		#endregion

		#region Class Resistance - Operators
		/// <summary>
		/// The result takes the left operand's unit. 1 kiloohms + 500 ohms converts the 500 ohms to
		/// 0.5 and gives 1.5 kiloohms.
		/// </summary>
		public static Resistance operator +(Resistance lhs, Resistance rhs)
		{
			Resistance.Units u = lhs.m_units;
			return new Resistance(lhs.m_value + rhs.GetValueAs(u), u);
		}
		public static Resistance operator -(Resistance lhs, Resistance rhs)
		{
			Resistance.Units u = lhs.m_units;
			return new Resistance(lhs.m_value - rhs.GetValueAs(u), u);
		}
		/// <summary>
		/// The right operand is converted into the left operand's unit before the stored numbers
		/// are compared. So 1 kiloohms &gt; 900 ohms is true, because 900 ohms becomes 0.9.
		/// </summary>
		public static bool operator >(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value > rhs.GetValueAs(u));
		}
		public static bool operator <(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value < rhs.GetValueAs(u));
		}
		public static bool operator >=(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value >= rhs.GetValueAs(u));
		}
		public static bool operator <=(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value <= rhs.GetValueAs(u));
		}
		/// <summary>
		/// Compares magnitude, so 1 kiloohms == 1000 ohms is true. Equals also requires the same
		/// stored unit and returns false for that pair.
		/// </summary>
		public static bool operator ==(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value == rhs.GetValueAs(u));
		}
		public static bool operator !=(Resistance lhs, Resistance rhs)
		{
			Units u = lhs.m_units;
			return !(lhs.m_value == rhs.GetValueAs(u));
		}
		public override bool Equals(object obj)
		{
			if (!(obj is Resistance)) return false; // at the very least, it's not a Resistance
			else
				// the comparison is made on the stored value and unit,
				// so both must be the same for the objects to be equal.
				return ((m_value == ((Resistance)obj).m_value) && (m_units == ((Resistance)obj).m_units));
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region Static Functions - Resistance.BaseUnitName/Units
		/// <summary>
		/// Returns string of all Resistance unit names
		/// </summary>
		public static string[] UnitNames
		{
			// Strings are translated since this is a SHOW/DISPLAY mode
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] = Localise.Translate(m_Title[i]);
				}
				return TransStrings;
			}
		}
		public static string UnitName(Units u)
		{
			// TRANS: this is a display-only situation
			return Localise.Translate(m_Title[(int)u]);
		}
		/// <summary>
		/// Returns a straightforward translation of the enumerated name of the units.
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static string UnitRawName(Units u){
			return System.Enum.GetName(typeof(Units), u);
		}
		
		public static string[] UnitRawNames
		{
			// Strings are the untranslated enum member names
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] =
						System.Enum.GetName(typeof(Units), i); 
				}
				return TransStrings;
			}
		}
		/// <summary>
		/// Checks the name against the translated title, the @ title and the default-language title
		/// for each unit in turn, then against the bare enum member names. The first unit that
		/// matches wins, and any other string throws ArgumentOutOfRangeException.
		/// </summary>
		public static Units UnitFor(string name)
		{
			// try the unit titles first, then fall back to the enum member names.
			int Length = System.Enum.GetNames(typeof(Units)).Length;
			int i = -1;
			bool found = false;
			
			// Several languages are checked because you may enter the program in one language, but show
			// data in another language.
			for (i = 0; i < Length; i++)
			{
				// Look for the translated title
				if (name == Localise.Translate(m_Title[i]))
				{ found = true; break; }
				// Look for the 'magic string' with '@'
				if (name == m_Title[i])
				{ found = true; break; }
				// Accept the EN version if there's a language mismatch
				if (name == Localise.TranslateToDefault(m_Title[i]))
				{ found = true; break; }
			}
			
			// When nothing has matched, i equals Length here; the loop below resets it before use.
			if (!found) {
				// try the name itself, in which case should be an enum member e.g. ohms,milliohms etc
				string[] unitnames = System.Enum.GetNames(typeof(Units));
				for (i = 0; i < Length; i++)
				{
					if (name == unitnames[i]) { found = true; break; }
				}
			}
			
			if (!found)		// error condition
				throw new ArgumentOutOfRangeException("Resistance", "Name " + name
						+ " is not a known Resistance unit.");
			// the units are known unit names
			return (Units)i;
		}
		/// <summary>
		/// Accepts 0 to count-1. Those are exactly the Units values because they are numbered
		/// contiguously from 0.
		/// </summary>
		public static Units UnitFor(int ix)
		{
			// try and establish if it's an enumerated member number
			System.Array vals = System.Enum.GetValues(typeof(Units));
			if (ix >= 0 && ix < (vals.Length)) return (Units)ix;
			else
				throw new ArgumentOutOfRangeException("Resistance", "Unit index "
						+ ix.ToString() + " is outside the set of Resistance units.");
		}
		#endregion

		#region Static Functions - Resistance.GetUnitDefaultDP/SetUnitDefaultDP/GetAllDefaultDP/SetAllDefaultDP
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static int GetUnitDefaultDP(Units u)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			int Precision = -1;
			if ((0 <= unit) && (unit < units))
				Precision = m_DefaultDP[unit];
			else
				throw new ArgumentOutOfRangeException("Resistance", "Unit " + u.ToString()
						+ " is outside the set of Resistance units.");
			return Precision;
		}
		/// <summary>
		/// Sets the default decimal place rendering for the unit
		/// </summary>
		/// <param name="u"></param>
		/// <param name="NumDPs"></param>
		public static void SetUnitDefaultDP(Units u, int NumDPs)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			// Precision is checked before the unit, so a call that is wrong on both counts reports
			// the precision.
			if(NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if ((0 <= unit) && (unit < units))
					m_DefaultDP[unit] = NumDPs;
				else
					throw new ArgumentOutOfRangeException("Resistance", "Unit " + u.ToString()
						+ " is outside the set of Resistance units.");
			}
			else
				throw new ArgumentOutOfRangeException("Resistance", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
		}
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <returns></returns>
		public static int[] GetAllDefaultDP(){
			// Returns a copy, so callers cannot alter the shared defaults through the array.
			int[] DefaultDPs = new int[m_DefaultDP.Length];
			Array.Copy(m_DefaultDP, DefaultDPs, m_DefaultDP.Length);
			return DefaultDPs;
		}
		/// <summary>
		/// Sets the default decimal place rendering for each unit.
		/// Use -1 element instead of 0,1..n to specify no change
		/// </summary>
		/// <param name="NumDPs"></param>
		public static void SetAllDefaultDP(int[] NumDPs){
			// work out whether the input array is valid
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for(int i = 0; i < NumDPs.Length; i++){
					// A -1 element keeps that unit's current precision. It is tested before the
					// range check, so it is accepted wherever the limits lie.
					if (NumDPs[i] != -1)
					{
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
							dp[i] = NumDPs[i];
						else
							throw new ArgumentOutOfRangeException("Resistance", "Decimal places " + NumDPs[i].ToString()
								+ " is inappropriate for Unit index " + i.ToString());
					}
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Resistance", " Incorrect number of values " 
					+ NumDPs.Length.ToString() + " for Unit set ");
		}
		#endregion
	}
	#endregion

	#region Class Frequency	
	/// <summary>
	/// Value type for frequencies. default(Frequency) is 0 hertz because hertz has enum value 0.
	/// Precisions and titles are shared statics.
	/// </summary>
	public struct Frequency
	{
		#region Class Frequency - Enumerated type
		/// <summary>
		/// Frequency measurement units
		/// </summary>
		public enum Units { hertz = 0, kilohertz = 1, megahertz = 2 };
		#endregion

		#region Class Frequency - member variables
		/// <summary>
		/// Actual value of the Frequency, in the stored unit
		/// </summary>
		private double m_value;
		/// <summary>
		/// Unit in which the measurement to which this object relates is made.
		/// The Frequency, when converted to hertz, may be perceived as a multiple value if the unit is multiple.
		/// </summary>
		private Units m_units;
		#endregion

		#region Class Frequency - static data members
		/// <summary>
		/// The minimum and maximum reasonable numbers of decimal places in the Frequency value.
		/// </summary>
		private static int	
			m_minPrecision = Render.MinDecPlaces,
			m_maxPrecision = Render.MaxDecPlaces;
		/// <summary>
		/// String array containing titles of each Unit. The i'th element contains the text associated with the i'th Unit enum.
		/// The strings start with @ to denote that they should be potentially translated in normal operation.
		/// </summary>
		private static string[] m_Title = new string[] { "@hertz", "@kilohertz", "@megahertz"};
		/// <summary>
		/// Multidimensional array of SI-prefix conversion factors for conversion 
		/// between measurement units.
		/// </summary>
		private static double[,] slope = new double[,] {
														{ 1, 0.001, 0.000001 },
														{ 1000, 1, 0.001 },
														{ 1000000, 1000, 1 }
		};
		/// <summary>
		/// Array of default precisions for each of the Units of Frequency.
		/// </summary>
		private static int[] m_DefaultDP = new int[(int)Units.megahertz+1] {0, 3, 6};
		#endregion

		#region Class Frequency - Constructors
		public Frequency(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}
		public Frequency(double t, string un)
		{
			m_value = t;
			m_units = UnitFor(un);
		}
		#endregion

		#region Class Frequency - Set and Get methods
		/// <summary>
		/// Sets the object's set point to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="u">Unit in which the value is specified</param>
		public void SetValueTo(double t, Units u)
		{
			// Changes this copy only. The change is lost if it is made on a value returned by a
			// property.
			m_value = t;
			m_units = u;
		}
		/// <summary>
		/// Set the unitary value to the supplied value, in the supplied units.
		/// </summary>
		/// <param name="t">Value to set</param>
		/// <param name="un">Unit name in which the value is specified</param>
		public void SetValueTo(double t, string un)
		{
			m_units = UnitFor(un);
			m_value = t;
		}
		/// <summary>
		/// Returns the object value, rounded to the supplied number of decimal places, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <param name="DecPlaces">Number of decimal places</param>
		/// <returns></returns>
		public double GetValueAs(Units u, int DecPlaces)
		{
			// Midpoints round to even, and a DecPlaces outside 0 to 15 throws
			// ArgumentOutOfRangeException.
			return System.Math.Round(this.GetValueAs(u), DecPlaces);
		}
		/// <summary>
		/// Returns the object value, in terms of the supplied unit.
		/// </summary>
		/// <param name="u">Unit in which the result is wished to be expressed</param>
		/// <returns></returns>
		public double GetValueAs(Units u)
		{
			int UnitFrom = (int)m_units;
			int Unitto = (int)u;
			double result;
			if (Unitto != UnitFrom) {
				// Convert the value into the required unit
				double conversionfactor = slope[UnitFrom, Unitto];
				result = conversionfactor * m_value;
			} else result = m_value;
			return result;
		}
		#endregion

		#region Class Frequency - ToString methods
		public override string ToString()
		{
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringRaw()
		{
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
		}
		/// <summary>
		/// String representation of the struct suitable for legending.
		/// Units are localised
		/// </summary>
		/// <param name="format"></param>
		/// <returns></returns>
		public string ToString(string format)
		{
			// The string is converted in the current localisation language.
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// ToString, to the supplied number of decimal places.
		/// Units are localised.
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToString(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) 
				+ " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// Formats with the target unit's own default. 1500 hertz as kilohertz is 1.5, shown to 3
		/// places.
		/// </summary>
		public string ToStringAs(Units u)
		{
			Frequency converted = new Frequency(this.GetValueAs(u), u);
			return converted.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs(Units u, int DecPlaces)
		{
			Frequency converted = new Frequency(this.GetValueAs(u), u);
			return converted.ToString(DecPlaces);
		}
		/// <summary>
		/// String for tagIds of pins. Units are not localised.
		/// </summary>
		/// <returns></returns>
		public string ToStringTagId()
		{
			// Keeps the @ title untranslated, so tag ids do not change with the display language.
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		/// <summary>
		/// Version of ToStringTagId which truncates the returned string to the
		/// specified number of decimal places
		/// </summary>
		/// <param name="DecPlaces"></param>
		/// <returns></returns>
		public string ToStringTagId(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs(Units u)
		{
			Frequency converted = new Frequency(this.GetValueAs(u), u);
			return converted.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs(Units u, int DecPlaces)
		{
			Frequency converted = new Frequency(this.GetValueAs(u), u);
			return converted.ToStringTagId(DecPlaces);
		}
		#endregion

		#region Class Frequency - Property suppliers
		/// <summary>
		/// Returns the unit of the stored data
		/// </summary>
		public Units Unit
		{
			get { return m_units; }
		}
		#endregion

		#region Class Frequency - Operators
		/// <summary>
		/// The result takes the left operand's unit. 1 kilohertz + 250 hertz gives 1.25 kilohertz.
		/// </summary>
		public static Frequency operator +(Frequency lhs, Frequency rhs)
		{
			Frequency.Units u = lhs.m_units;
			return new Frequency(lhs.m_value + rhs.GetValueAs(u), u);
		}
		public static Frequency operator -(Frequency lhs, Frequency rhs)
		{
			Frequency.Units u = lhs.m_units;
			return new Frequency(lhs.m_value - rhs.GetValueAs(u), u);
		}
		/// <summary>
		/// The right operand is converted into the left operand's unit, so 1 kilohertz &gt; 900
		/// hertz is true.
		/// </summary>
		public static bool operator >(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value > rhs.GetValueAs(u));
		}
		public static bool operator <(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value < rhs.GetValueAs(u));
		}
		public static bool operator >=(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value >= rhs.GetValueAs(u));
		}
		public static bool operator <=(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value <= rhs.GetValueAs(u));
		}
		/// <summary>
		/// Compares magnitudes across units, so 1 kilohertz == 1000 hertz is true, while Equals
		/// also requires the same unit.
		/// </summary>
		public static bool operator ==(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return (lhs.m_value == rhs.GetValueAs(u));
		}
		public static bool operator !=(Frequency lhs, Frequency rhs)
		{
			Units u = lhs.m_units;
			return !(lhs.m_value == rhs.GetValueAs(u));
		}
		public override bool Equals(object obj)
		{
			if (!(obj is Frequency)) return false; // at the very least, it's not a Frequency
			else
				// the comparison is made on the stored value and unit,
				// so both must be the same for the objects to be equal.
				return ((m_value == ((Frequency)obj).m_value) && (m_units == ((Frequency)obj).m_units));
		}
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		#endregion

		#region Static Functions - Frequency.BaseUnitName/Units
		/// <summary>
		/// Returns string of all Frequency unit names
		/// </summary>
		public static string[] UnitNames
		{
			// Strings are translated since this is a SHOW/DISPLAY mode
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] = Localise.Translate(m_Title[i]);
				}
				return TransStrings;
			}
		}
		public static string UnitName(Units u)
		{
			// TRANS: this is a display-only situation
			return Localise.Translate(m_Title[(int)u]);
		}
		/// <summary>
		/// Returns a straightforward translation of the enumerated name of the units.
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static string UnitRawName(Units u){
			return System.Enum.GetName(typeof(Units), u);
		}
		
		public static string[] UnitRawNames
		{
			// Strings are the untranslated enum member names
			get
			{
				int Length = m_Title.Length;
				string[] TransStrings = new string[Length];
				for (int i = 0; i < Length; i++)
				{
					TransStrings[i] =
						System.Enum.GetName(typeof(Units), i); 
				}
				return TransStrings;
			}
		}
		/// <summary>
		/// Tries the translated, @ and default-language titles for each unit, then the bare member
		/// names. The first match wins, and no match throws ArgumentOutOfRangeException.
		/// </summary>
		public static Units UnitFor(string name)
		{
			// try the unit titles first, then fall back to the enum member names.
			int Length = System.Enum.GetNames(typeof(Units)).Length;
			int i = -1;
			bool found = false;
			
			// Several languages are checked because you may enter the program in one language, but show
			// data in another language.
			for (i = 0; i < Length; i++)
			{
				// Look for the translated title
				if (name == Localise.Translate(m_Title[i]))
				{ found = true; break; }
				// Look for the 'magic string' with '@'
				if (name == m_Title[i])
				{ found = true; break; }
				// Accept the EN version if there's a language mismatch
				if (name == Localise.TranslateToDefault(m_Title[i]))
				{ found = true; break; }
			}
			
			// i equals Length when nothing has matched; the loop below resets it.
			if (!found) {
				// try the name itself, in which case should be an enum member e.g. hertz,kilohertz etc
				string[] unitnames = System.Enum.GetNames(typeof(Units));
				for (i = 0; i < Length; i++)
				{
					if (name == unitnames[i]) { found = true; break; }
				}
			}
			
			if (!found)		// error condition
				throw new ArgumentOutOfRangeException("Frequency", "Name " + name
						+ " is not a known frequency unit.");
			// the units are known unit names
			return (Units)i;
		}
		/// <summary>
		/// Valid only while Units stays numbered 0 to count-1 without gaps.
		/// </summary>
		public static Units UnitFor(int ix)
		{
			// try and establish if it's an enumerated member number
			System.Array vals = System.Enum.GetValues(typeof(Units));
			if (ix >= 0 && ix < (vals.Length)) return (Units)ix;
			else
				throw new ArgumentOutOfRangeException("Frequency", "Unit index "
						+ ix.ToString() + " is outside the set of frequency units.");
		}
		#endregion

		#region Static Functions - Frequency.GetUnitDefaultDP/SetUnitDefaultDP/GetAllDefaultDP/SetAllDefaultDP
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <param name="u"></param>
		/// <returns></returns>
		public static int GetUnitDefaultDP(Units u)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			int Precision = -1;
			if ((0 <= unit) && (unit < units))
				Precision = m_DefaultDP[unit];
			else
				throw new ArgumentOutOfRangeException("Frequency", "Unit " + u.ToString()
						+ " is outside the set of Frequency units.");
			return Precision;
		}
		/// <summary>
		/// Sets the default decimal place rendering for the unit
		/// </summary>
		/// <param name="u"></param>
		/// <param name="NumDPs"></param>
		public static void SetUnitDefaultDP(Units u, int NumDPs)
		{
			int unit = (int)u;
			int units = m_DefaultDP.Length;
			// Precision is checked before the unit index.
			if(NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if ((0 <= unit) && (unit < units))
					m_DefaultDP[unit] = NumDPs;
				else
					throw new ArgumentOutOfRangeException("Frequency", "Unit " + u.ToString()
						+ " is outside the set of Frequency units.");
			}
			else
				throw new ArgumentOutOfRangeException("Frequency", NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
		}
		/// <summary>
		/// Returns the default decimal place rendering for each unit
		/// </summary>
		/// <returns></returns>
		public static int[] GetAllDefaultDP(){
			// A copy, so the shared defaults cannot be changed through the returned array.
			int[] DefaultDPs = new int[m_DefaultDP.Length];
			Array.Copy(m_DefaultDP, DefaultDPs, m_DefaultDP.Length);
			return DefaultDPs;
		}
		/// <summary>
		/// Sets the default decimal place rendering for each unit.
		/// Use -1 element instead of 0,1..n to specify no change
		/// </summary>
		/// <param name="NumDPs"></param>
		public static void SetAllDefaultDP(int[] NumDPs){
			// work out whether the input array is valid
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				// -1 keeps the existing precision.
				for(int i = 0; i < NumDPs.Length; i++){
					if (NumDPs[i] != -1)
					{
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
							dp[i] = NumDPs[i];
						else
							throw new ArgumentOutOfRangeException("Frequency", "Decimal places " + NumDPs[i].ToString()
								+ " is inappropriate for Unit index " + i.ToString());
					}
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Frequency", " Incorrect number of values " 
					+ NumDPs.Length.ToString() + " for Unit set ");
		}
		#endregion
	}
	#endregion
}
