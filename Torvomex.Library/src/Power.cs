using System;
using Torvomex.Library;

namespace Torvomex.Library
{
	/// <summary>
	/// Representation of power in S.I. units, using chosen units
	/// </summary>
	/// <remarks>
	/// Provides facilities (class methods and properties) for getting and setting power.<br></br>
	/// Enables power to be changed to equivalent values in different SI units ('lossless' conversions).<br></br>
	/// Instances of this class can be used in arithmetic expressions 
	/// (adding, subtracting and comparing with other instances of the class).<br></br>
	/// Instances can be converted to strings describing their values and sub-multiple and multiple units.
	/// The strings are culture aware.
	/// </remarks>
	public struct Power
	{
		#region VARIABLES_AND_PROPERTIES

		/// <summary>
		/// These are the units recognised by this class
		/// </summary>
		public enum Units { milliwatts = 0, watts, kilowatts, megawatts };
		/// <summary>
		/// These precision limits come from Render when the type initialises. Every default
		/// decimal-place setting must lie between them inclusive.
		/// </summary>
		private static int m_minPrecision = Render.MinDecPlaces;
		private static int m_maxPrecision = Render.MaxDecPlaces;
		/// <summary>
		/// m_Title, slope and m_DefaultDP are all indexed by (int)Units and must keep the enum's
		/// order and length: mW, W, kW, MW. UnitRawNames also takes its count from m_Title.
		/// </summary>
		private static string[] m_Title = { "@mW", "@W", "@kW", "@MW" };
		/// <summary>
		/// The row is the source unit and the column the target. For 1500 W to kW, slope[1, 2] =
		/// 1.0e-3, giving 1.5.
		/// </summary>
		private static double[,] slope = { { 1.0, 1.0e-3, 1.0e-6, 1.0e-9 },  // mW  e.g. slope from W to mW is 1.0e3
										   { 1.0e3, 1.0, 1.0e-3, 1.0e-6 },  // W
										   { 1.0e6, 1.0e3, 1.0, 1.0e-3 },   // kW
										   { 1.0e9, 1.0e6, 1.0e3, 1.0 } };  // MW
		/// <summary>
		/// These defaults are shared by all Power values, so changing one alters the output of
		/// ToString() and ToStringAs(u) everywhere.
		/// </summary>
		private static int[] m_DefaultDP = { 0, 0, 2, 5 };
		private double m_value;
		private Units m_units;

		#endregion
		#region CONSTRUCTORS

		/// <summary>
		/// Set the initial value using numeric types
		/// </summary>
		/// <param name="t">Value in some power units</param>
		/// <param name="u">The power units</param>
		public Power(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}

		/// <summary>
		/// Set the initial value using a string for the units
		/// </summary>
		/// <param name="t">Value in some power units</param>
		/// <param name="un">The power units</param>
		public Power(double t, string un)
		{
			m_value = t;
			// UnitFor throws ArgumentOutOfRangeException for an unrecognised string, so
			// construction fails instead of falling back to a default unit.
			m_units = UnitFor(un);
		}

		/// <summary>
		/// Set the value using numeric types
		/// </summary>
		/// <param name="t">Value in some power units</param>
		/// <param name="u">The power units</param>
		public void SetValueTo(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}

		/// <summary>
		/// Set the value using a string for the units
		/// </summary>
		/// <param name="t">Value in some power units</param>
		/// <param name="un">The power units</param>
		public void SetValueTo(double t, string un)
		{
			m_units = UnitFor(un);
			m_value = t;
		}

		#endregion
		#region NUMERIC_ACCESS

		/// <summary>
		/// Get value using chosen sub-multiple or multiple of the power with specified rounding.
		/// </summary>
		/// <param name="u">Enumerated value e.g. Power.Units.kilowatts</param>
		/// <param name="DecPlaces">Sets the rounding</param>
		/// <returns>The power written in the chosen units and with the chosen rounding</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// double d = p.GetValueAs(Power.Units.kilowatts, 2); // returns rounded value 1.50
		/// </code></example>
		public double GetValueAs(Units u, int DecPlaces)
		{
			// Math.Round rounds midpoints to even, so 2.5 at 0 places gives 2 and 3.5 gives 4.
			// DecPlaces outside 0..15 throws ArgumentOutOfRangeException.
			return Math.Round(this.GetValueAs(u), DecPlaces);
		}

		/// <summary>
		/// Get value using chosen sub-multiple or multiple of the power.
		/// </summary>
		/// <param name="u">Firmly typed value e.g. Power.Units.kilowatts</param>
		/// <returns>The value in the chosen power unit</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// double d = p.GetValueAs(Power.Units.kilowatts); // returns 1.5
		/// </code></example>
		public double GetValueAs(Units u)
		{
			int fromIx = (int)m_units;
			int toIx = (int)u;
			double res;
			// When the units match, the stored value is returned with no multiplication, so it
			// comes back bit-for-bit.
			if (toIx != fromIx)
			{
				double t = slope[fromIx, toIx];
				res = t * m_value;
			}
			else
				res = m_value;
			return res;
		}

		#endregion
		#region RENDER_ACCESS

		/// <summary>
		/// Converts to string using the units with which this Power class object was initialised and the default decimal places for those units.
		/// </summary>
		/// <returns>A culture-aware string with trailing translated unit label</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToString();// returns "1500 W" in English etc
		/// </code></example>
		public override string ToString()
		{
			// m_DefaultDP and m_Title are indexed by the unit, so a Units value cast from an
			// integer outside the enum throws IndexOutOfRangeException here.
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

		/// <summary>
		/// Converts to string without using localisable strings and with the untranslated unit name without rounding
		/// in the units with which this Power class was initialised.
		/// </summary>
		/// <returns>The string value with unit name, no rounding</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringRaw();// returns "1500 watts"
		/// </code></example>
		public string ToStringRaw()
		{
			// The number uses the invariant culture's general format with no rounding. The unit is
			// the enum name, not a localised label.
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
		}

		/// <summary>
		/// Converts to string using the units with which this Power class was initialised and a format for the numeric part
		/// </summary>
		/// <param name="format">Number formatting string e.g. "F1"</param>
		/// <returns>A culture-aware string of formatted value</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToString("F3");// returns "1500.000 W"
		/// </code></example>
		public string ToString(string format)
		{
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// Converts to string using the units with which this Power class was initialised with numeric part rounded
		/// to the given number of decimal places
		/// </summary>
		/// <param name="DecPlaces">Number of decimal places</param>
		/// <returns>A culture-aware string of rounded value</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToString(3);// returns "1500.000 W"
		/// </code></example>
		public string ToString(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

		/// <summary>
		/// Converts to string using the units specified for this Power object, with default rounding for those units
		/// </summary>
		/// <param name="u">The new units to be used</param>
		/// <returns>A culture-aware string of the value in the new units</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringAs(Power.Units.megawatts);// returns "0.00150 MW"
		/// </code></example>
		public string ToStringAs(Units u)
		{
			Power x = new Power(GetValueAs(u), u);
			// The default places come from the target unit, not from the unit this value holds.
			return x.ToString(m_DefaultDP[(int)u]);
		}

		/// <summary>
		/// Converts to string using the units specified for this Power object, with specified rounding
		/// </summary>
		/// <param name="u">The new units to be used</param>
		/// <param name="DecPlaces">Number of decimal places for rounding</param>
		/// <returns>A culture-aware string of the rounded value in the new units</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringAs(Power.Units.megawatts, 4);// returns "0.0015 MW" 
		/// </code></example>
		public string ToStringAs(Units u, int DecPlaces)
		{
			Power x = new Power(GetValueAs(u), u);
			return x.ToString(DecPlaces);
		}

		// The following similar but different functions use the untranslated unit labels

		/// <summary>
		/// Converts to string using the units with which the Power instance was initialised.
		/// </summary>
		/// <returns>A string using untranslated units label with number and unit label separated by one space</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringTagId();// returns "1500 @W"
		/// </code></example>
		public string ToStringTagId()
		{
			// m_value.ToString() follows the current culture, so the decimal separator can still
			// vary even though the label is untranslated.
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}

		/// <summary>
		/// Converts to string using the units with which the Power instance was initialised and with specified rounding.
		/// </summary>
		/// <param name="DecPlaces">Number of decimal places</param>
		/// <returns>A string of number with rounded value using untranslated units label with number and unit label separated by one space</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringTagId(1);// returns "1500.0 @W"
		/// </code></example>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringTagId(4);// returns "1500.0000 @W"
		/// </code></example>
		public string ToStringTagId(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}

		/// <summary>
		/// Converts to string converted to the units specified, using default rounding for those units, using
		/// untranslated units symbol with number and unit label separated by one space
		/// </summary>
		/// <param name="u">The new units</param>
		/// <returns>A string in the new units</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringTagIdAs(Power.Units.megawatts);// returns "0.00150 @MW"
		/// </code></example>
		public string ToStringTagIdAs(Units u)
		{
			Power x = new Power(GetValueAs(u), u);
			return x.ToStringTagId(m_DefaultDP[(int)u]);
		}
		/// <summary>
		/// Converts to string converted to the units specified, with specified rounding, using
		/// untranslated units symbol with number and unit label separated by one space
		/// </summary>
		/// <param name="u">The new units</param>
		/// <param name="DecPlaces">The number of rounding decimal places to be used</param>
		/// <returns>A string in the new units</returns>
		/// <example><code>
		/// Power p = new Power(1500, Power.Units.watts);
		/// string s = p.ToStringTagIdAs(Power.Units.megawatts, 8);// returns "0.00150000 @MW"
		/// </code></example>
		public string ToStringTagIdAs(Units u, int DecPlaces)
		{
			Power x = new Power(GetValueAs(u), u);
			return x.ToStringTagId(DecPlaces);
		}

		#endregion
		#region INFO_ACCESS

		/// <summary>
		/// Access the power units held by a Power instance (Read only of course)
		/// </summary>
		public Units Unit
		{
			get { return m_units; }
		}

		#endregion
		#region OPERATORS

		// suffices to define only +, -, ==, !=, >, <, >=, <=

		/// <summary>
		/// Implementation of + operator between Power instances. Uses binary plus for two doubles for the
		/// addition so might show lack of precision in extremes - but such values are unlikely.
		/// </summary>
		/// <param name="lhs">Left-hand-side of operator, units of this operator will be used for the returned value</param>
		/// <param name="rhs">Right-hand-side of operator, value will be converted to the left-hand-side's units</param>
		/// <returns>The new Power instance using the left-hand-side's units</returns>
		public static Power operator +(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			// The result always carries the lhs units, and rhs is converted first. 1 kW + 500 W
			// gives 1 + 500 × 1.0e-3 = 1.5 kW.
			return new Power(lhs.m_value + rhs.GetValueAs(mine), mine);
		}
		/// <summary>
		/// Implementation of binary - operator between Power instances. Uses binary minus for two doubles for the
		/// subtraction so might show lack of precision in extremes - but such values are unlikely.
		/// </summary>
		/// <param name="lhs">Left-hand-side of operator, units of this operator will be used for the returned value</param>
		/// <param name="rhs">Right-hand-side of operator, value will be converted to the left-hand-side's units</param>
		/// <returns>The new Power instance using the left-hand-side's units</returns>
		public static Power operator -(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			return new Power(lhs.m_value - rhs.GetValueAs(mine), mine);
		}

		/// <summary>
		/// Test for the left-hand-side Power being numerically greater than the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is greater than rhs</returns>
		public static bool operator >(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			// Every relational operator converts rhs into lhs units before comparing. For 2 kW >
			// 1500 W the comparison is 2 > 1.5.
			return (lhs.m_value > rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for the left-hand-side Power being numerically less than the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is less than rhs</returns>
		public static bool operator <(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value < rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for the left-hand-side Power being numerically greater than or equal to the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is greater than or equal to rhs</returns>
		public static bool operator >=(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value >= rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for the left-hand-side Power being numerically less than or equal to the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is less than or equal to rhs</returns>
		public static bool operator <=(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value <= rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for the left-hand-side Power being numerically equal to the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is equal to rhs</returns>
		public static bool operator ==(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			// The doubles are compared exactly after conversion, with no tolerance. Equals
			// compares stored value and unit instead, so Equals(1 kW, 1000 W) is false whatever ==
			// returns.
			return (lhs.m_value == rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for the left-hand-side Power being numerically unequal to the right-hand-side
		/// </summary>
		/// <param name="lhs">Left hand side of relational operator</param>
		/// <param name="rhs">Right hand side of relational operator</param>
		/// <returns>true if lhs is not equal to rhs</returns>
		public static bool operator !=(Power lhs, Power rhs)
		{
			Units mine = lhs.m_units;
			// This is the negation of ==, so the two never agree. With a NaN value, == gives false
			// and != gives true.
			return !(lhs.m_value == rhs.GetValueAs(mine));
		}
		/// <summary>
		/// Test for this Power object being the same as another power object
		/// </summary>
		/// <param name="obj">The other power object</param>
		/// <returns>True if both numeric value and units are the same</returns>
		public override bool Equals(object obj)
		{
			// A null argument, or one of another type, is never equal.
			if (!(obj is Power))
			{
				return false;
			}
			else
				return ((this.m_value == ((Power)obj).m_value) && (this.m_units == ((Power)obj).m_units));
		}

		/// <summary>
		/// Hash function
		/// </summary>
		/// <returns>The hash code of this instance</returns>
		public override int GetHashCode()
		{
			return (base.GetHashCode());
		}

		#endregion
		#region CLASS_METHODS

		// stuff about the units
		/// <summary>
		/// Table lookup for the translatable names for the units covered by Power instances
		/// </summary>
		public static string[] UnitNames
		{
			get
			{
				int tlen = m_Title.Length;
				string[] title = new string[tlen];
				for (int i = 0; i < tlen; i++)
					title[i] = Localise.Translate(m_Title[i]);
				return title;
			}
		}

		/// <summary>
		/// Gets the translatable symbol for the given unit type.
		/// </summary>
		/// <param name="u">The units type</param>
		/// <returns>A translatable string stating the symbol for the given unit</returns>
		public static string UnitName(Units u)
		{
			return Localise.Translate(m_Title[(int)u]);
		}

		/// <summary>
		/// Gets the untranslated name of the given unit type.
		/// </summary>
		/// <param name="u">The units type</param>
		/// <returns>A string naming the given unit</returns>
		public static string UnitRawName(Units u)
		{
			// Enum.GetName returns null for a value outside the enum, and ToStringRaw then prints
			// no unit name.
			return Enum.GetName(Units.milliwatts.GetType(), u);
		}

		/// <summary>
		/// Table lookup for the raw enum names for the units covered by Power instances
		/// </summary>
		public static string[] UnitRawNames 
		{
			get
			{
				int tlen = m_Title.Length;
				string[] title = new string[tlen];
				for (int i = 0; i < tlen; i++)
					title[i] = Enum.GetName(Units.milliwatts.GetType(), i);
				return title;
			}
		}

		/// <summary>
		/// Which units does this string represent
		/// </summary>
		/// <param name="name">The units symbol for which the unit type is being sought</param>
		/// <returns>The units type (an enum representing mW, W, kW, MW)</returns>
		public static Units UnitFor(string name)
		{
			// Each index is tried as current translation, then raw '@' key, then default-language
			// translation. Only if none match are enum names such as "kilowatts" tried.
			// Comparisons are exact and case-sensitive, and the first matching index wins.
			int lim = Enum.GetNames(Units.milliwatts.GetType()).Length;
			int ix = -1;
			bool found = false;
			string[] names = Enum.GetNames(Units.milliwatts.GetType());
			// try user's language
			for (ix=0; ix < lim; ix++)
			{
				if (name == Localise.Translate(m_Title[ix]))
				{
					found=true;
					break;
				}
				else if (name == m_Title[ix]) // will (normally) be caught by the previous call
				{
					found=true;
					break;
				}
				else if (name == Localise.TranslateToDefault(m_Title[ix]))
				{
					found=true;
					break;
				}
			}
			// not found in translations so check the raw names
			if (!found)
			{
				names = Enum.GetNames(Units.milliwatts.GetType());
				for (ix=0; ix < lim; ix++)
				{
					if (name == names[ix])
					{
						found=true;
						break;
					}
				}
			}
			if (!found)
				throw new System.ArgumentOutOfRangeException("Power","Name " + name + " is not a known power unit.");
			// ix still holds the matching index because both loops break on a match.
			return (Units)ix;
		}

		/// <summary>
		/// Which units does this index come from.
		/// </summary>
		/// <param name="ix">The index in a range of possible indices for the units</param>
		/// <returns>The units type</returns>
		public static Units UnitFor(int ix)
		{
			Array units = Enum.GetValues(Units.milliwatts.GetType());
			// The cast relies on enum values running from 0 without gaps, so any index passing
			// this check is a defined unit.
			if (ix < 0 || ix >= units.Length)
				throw new System.ArgumentOutOfRangeException("Power","Unit index " + ix + " is outside the set of power units.");
			else
				return (Units)ix;
		}

		/// <summary>
		/// Gives the default precision for the number field of power represented in a given set of units
		/// </summary>
		/// <param name="u">The units type</param>
		/// <returns>The decimal precision likely to be required</returns>
		public static int GetUnitDefaultDP(Units u)
		{
			int uix = (int)u;
			int lim = m_DefaultDP.Length;
			int val = -1;
			// This guards against Units values cast from integers outside the defined set.
			if (0 <= uix && uix < lim)
			{
				val = m_DefaultDP[uix];
			}
			else
				throw new System.ArgumentOutOfRangeException("Power", "Unit " + u + " is outside the set of power units.");
			return val;
		}

		/// <summary>
		/// Sets the default decimal precision for a Power instance
		/// </summary>
		/// <param name="u">The units</param>
		/// <param name="NumDPs">Number of decimal places to be used for this set of units</param>
		public static void SetUnitDefaultDP(Units u, int NumDPs)
		{
			int uix = (int)u;
			int lim = m_DefaultDP.Length;
			// Precision is checked before the unit, so a call with both wrong reports the
			// precision.
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if (0 <= uix && uix < lim)
				{
					m_DefaultDP[uix] = NumDPs;
				}
				else
					throw new System.ArgumentOutOfRangeException("Power", "Unit " + u + " is outside the set of power units.");
			}
			else
				throw new System.ArgumentOutOfRangeException("Power", NumDPs + " is an inappropriate precision for Unit " + u);
		}

		/// <summary>
		/// Gives the full set of default number precisions
		/// </summary>
		/// <returns>The int array of default number precisions</returns>
		public static int[] GetAllDefaultDP()
		{
			int[] tempDP = new int[m_DefaultDP.Length];
			// A copy is returned so callers cannot alter the shared defaults through the array.
			Array.Copy(m_DefaultDP, tempDP, m_DefaultDP.Length);
			return tempDP;
		}

		/// <summary>
		/// Setting a whole set of default precisions - use -1 to indicate no change
		/// e.g. SetAllDefaultDP(new int[] {-1, 3, -1, -1}) will set 3 default places for watts and leave the other units at existing values
		/// </summary>
		/// <param name="NumDPs">Array of number precisions</param>
		public static void SetAllDefaultDP(int[] NumDPs)
		{
			// A null array throws NullReferenceException here. An array of the wrong length throws
			// before any default is changed.
			int[] dp = (int[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for (int i = 0; i < NumDPs.Length; i++)
				{
					// -1 keeps that unit's current default. An out-of-range entry throws with no
					// default changed.
					if (NumDPs[i] != -1)
					{
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
						{
							dp[i] = NumDPs[i];
						}
						else
							throw new System.ArgumentOutOfRangeException("Power", "Decimal places " + NumDPs[i] + " is inappropriate for Unit index " + i);
					}
				}
				m_DefaultDP = dp;
			}
			else
				throw new System.ArgumentOutOfRangeException("Power", " Incorrect number of values " + NumDPs.Length + " for Unit set ");
		}
		#endregion
	}//end Power
}
