/*
 * Defines three value types, Fraction, Temperature and Distance, that each pair a double with a
 * unit from a nested enum. Each type converts between its units by looking up per-type static
 * tables indexed by [source unit, target unit]. Formatting adds a title that Localise translates,
 * and rounds to per-unit default decimal places held in a static array that every instance of the
 * type shares. Unit names are parsed back through UnitFor. The arithmetic and comparison operators
 * convert the right operand before operating on it.
 */
using System;

namespace Torvomex.Library
{
	/// <summary>
	/// Fraction
	/// A fractional Quantity
	/// </summary>
	//********************************************************************************
	#region public struct Fraction
	public struct Fraction
	{
		// Member variables
		private double m_value;
		/// <summary>
		/// The integer value of this enum indexes slope, m_Title and m_DefaultDP, so it must stay
		/// inside the enum's range for any lookup to work.
		/// </summary>
		private Units m_units;
		
		// Construction
		public Fraction (double t, Units u) { m_value = t; m_units = u; }
		/// <summary>
		/// The name is resolved through UnitFor(string), so an unknown name throws
		/// ArgumentOutOfRangeException while the value is being built.
		/// </summary>
		public Fraction (double t, string un) { m_value = t; m_units = UnitFor(un); }
		
		// Modify the value
		public void SetValueTo (double t, Units u) { m_value = t; m_units = u; }
		/// <summary>
		/// The unit is resolved before anything is assigned, so an unknown name throws and leaves
		/// both fields unchanged.
		/// </summary>
		public void SetValueTo (double t, string un) { m_units = UnitFor(un); m_value = t; }
		
		// Return the value in a specified set of units, with given precision.
		public double GetValueAs (Units u, int DecPlaces)
		{
			// Converts first and then rounds with Math.Round, which rounds midpoints to even by
			// default, so 0.125 at two places gives 0.12.
			return Math.Round (GetValueAs (u), DecPlaces);
		}
		public double GetValueAs (Units u)
		{
			Int32 us = (Int32)m_units;
			Int32 ud = (Int32)u;
			double res;
			// When the units match, the stored value is returned untouched. Otherwise it is
			// multiplied by slope[source, target]: 0.25 scalar read as percentage uses
			// slope[0,1]=100 and gives 25, and 40 percentage read as scalar uses slope[1,0]=0.01
			// and gives 0.4.
			if (ud!=us)
			{
				double sl = slope [us,ud];
				res = sl * m_value;
			}
			else
				res = m_value;
			return res;
		}
		
		// Raw number as string with units name
		public override string ToString()
		{
			// Rounds to the default decimal places of the stored unit, not of any display unit,
			// then appends a space and the translated title.
			return m_value.ToString (Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringRaw ()
		{
			// Uses the enum member name instead of the title, with the plain double format of the
			// invariant culture.
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName (m_units);
		}
		/// <summary>
		/// The format string goes straight to double.ToString, so its meaning and the culture
		/// follow .NET rules, not Render.
		/// </summary>
		public string ToString(string format)
		{
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToString(Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		/// <summary>
		/// Converts into u, then formats with u's default decimal places rather than those of the
		/// stored unit.
		/// </summary>
		public string ToStringAs (Units u)
		{
			Fraction tx = new Fraction (GetValueAs(u), u);
			return tx.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs (Units u, Int32 DecPlaces)
		{
			Fraction tx = new Fraction (GetValueAs(u), u);
			return tx.ToString(DecPlaces);
		}
		/// <summary>
		/// Appends the untranslated title key rather than its translation. This overload uses
		/// double's default formatting with no rounding.
		/// </summary>
		public string ToStringTagId ()
		{
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		public string ToStringTagId (Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs (Units u)
		{
			Fraction tx = new Fraction (GetValueAs(u), u);
			return tx.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs (Units u, Int32 DecPlaces)
		{
			Fraction tx = new Fraction (GetValueAs(u), u);
			return tx.ToStringTagId(DecPlaces);
		}
		
		
		public Units Unit
		{
			get { return m_units; }
		}
		
		// Operators
        public static Fraction operator + (Fraction lhs, Fraction rhs)
			{ 
				// Both operands are converted to scalar first, so the units of the inputs do not
				// matter. For example, 0.2 scalar + 30 percentage gives 0.2 + 0.3 = 0.5 scalar,
				// subject to floating-point rounding.
				double res = lhs.GetValueAs(Units.scalar);
				res += rhs.GetValueAs(Units.scalar);
				return new Fraction(res,Units.scalar);
			}
		public static Fraction operator - (Fraction lhs, Fraction rhs)
			{ 
				// Like +, the result is always in scalar.
				double res = lhs.GetValueAs(Units.scalar);
				res -= rhs.GetValueAs(Units.scalar);
				return new Fraction(res,Units.scalar);
			}
			
		/// <summary>
		/// The comparison happens in the left operand's unit: lhs is used as stored and rhs is
		/// converted into that unit.
		/// </summary>
		public static bool operator > (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value > rhs.GetValueAs(u));
			}
		public static bool operator < (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value < rhs.GetValueAs(u));
			}
		public static bool operator >= (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value >= rhs.GetValueAs(u));
			}
		public static bool operator <= (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value <= rhs.GetValueAs(u));
			}
		/// <summary>
		/// This is exact double equality after conversion, so a tiny conversion error makes two
		/// equivalent quantities compare unequal.
		/// </summary>
		public static bool operator == (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value == rhs.GetValueAs(u));
			}
		public static bool operator != (Fraction lhs, Fraction rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value != rhs.GetValueAs(u));
			}
		public override bool Equals (object obj)
			{ if (!(obj is Fraction)) return false;
			  // Unlike ==, no conversion happens here: both the stored value and the unit must
			  // match, so 0.5 scalar and 50 percentage are never Equals.
			  return (m_value == ((Fraction)obj).m_value) && (m_units == ((Fraction)obj).m_units);
			}
		public override int GetHashCode()
			{ return base.GetHashCode(); }

		// Unit names array
		public static string[] UnitNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				for (int x=0;x<n;x++) res[x] = Localise.Translate(m_Title[x]);
				return res; } }
		public static string UnitName (Units u) { return Localise.Translate (m_Title [(int)u]); }
		/// <summary>
		/// Gives the enum member identifier, which UnitFor(string) also accepts as a fallback, so
		/// the output of ToStringRaw can be parsed back.
		/// </summary>
		public static string UnitRawName (Units u) { return System.Enum.GetName (Units.scalar.GetType(), u); }
		public static string[] UnitRawNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				// Passing a boxed int to Enum.GetName finds the member whose numeric value is x.
				for (int x=0;x<n;x++) res[x] = System.Enum.GetName (Units.scalar.GetType(), x);
				return res; } }
		// Returns enum from string value
		public static Units UnitFor (string name) 
			{ 
				Int32 nu = Enum.GetNames(typeof(Units)).Length;
				Int32 ix = -1;
				bool found = false;
				// For each unit index in order, the name is tested against the translated title,
				// then the raw title key, then TranslateToDefault of the key. The first index that
				// matches any form wins, and the loop bound comes from the enum, so m_Title must
				// have at least as many entries.
				for (ix=0;ix<nu;ix++)
				{
					if (name==Localise.Translate(m_Title[ix])) {found=true; break;}
					if (name==m_Title[ix]) {found=true; break;}
					if (name==Localise.TranslateToDefault(m_Title[ix])) {found=true; break;}
				}
				if (!found)
				{
					// The enum identifiers are tried only after no title form matched.
					string[] an = Enum.GetNames(typeof(Units));
					for (ix=0;ix<nu;ix++)
					if (name==an[ix]) {found=true; break;}
				}
				// When found is true, ix still holds the index the loop broke on, and that index
				// is cast back to the enum.
				if (!found) throw new ArgumentOutOfRangeException("Fraction","Name " + name + " is not a known Fraction unit.");
				return (Units)ix; 
			}
		// returns array index for given number (internal)
		public static Units UnitFor (int ix)
			{ Array ua = Enum.GetValues(typeof(Units));
			  // The cast assumes the enum values run 0 to count-1 with no gaps, as the declaration
			  // below gives.
			  if (ix < ua.Length && ix >= 0) return (Units)ix;
			  throw new ArgumentOutOfRangeException("Fraction","Unit index " + ix.ToString() + " is outside the set of Fraction units.");
			}
		// DefaultDP accessors
		public static Int32 GetUnitDefaultDP (Units u)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			Int32 d = -1;
			// The unit's integer must index m_DefaultDP, otherwise the method throws rather than
			// returning the initial -1.
			if (0 <= w && w < n) d = m_DefaultDP [w];
			else throw new ArgumentOutOfRangeException("Fraction","Unit " + u.ToString() + " is outside the set of Fraction units.");
			return d;
		}
		public static void SetUnitDefaultDP (Units u, Int32 NumDPs)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			// The precision range from Render is checked before the unit index, so a bad precision
			// is reported even for a bad unit.
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				// m_DefaultDP is static, so this changes the default formatting of every instance
				// of this type from then on.
				if (0 <= w && w < n) m_DefaultDP [w] = NumDPs;
				else throw new ArgumentOutOfRangeException("Fraction","Unit " + u.ToString() + " is outside the set of Fraction units.");
			}
			else
				throw new ArgumentOutOfRangeException("Fraction",NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
				
		}
		public static Int32[] GetAllDefaultDP ()
		{
			Int32[] d = new Int32[m_DefaultDP.Length];
			// Returns a copy, so a caller editing the result does not change the shared defaults.
			Array.Copy (m_DefaultDP, d, m_DefaultDP.Length);
			return d;
		}
		public static void SetAllDefaultDP (Int32[] NumDPs)
		{
			// Checked entries are written into a clone, and the shared array is replaced only
			// after every entry passes. One bad entry throws and leaves all the defaults as they
			// were.
			Int32[] dp = (Int32[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				// An entry of -1 keeps the current default: {-1, 4} leaves scalar alone and sets
				// percentage to 4, provided 4 lies within the Render bounds.
				for (Int32 i=0;i<NumDPs.Length;i++)
				{	if (NumDPs [i]!=-1)	// -1 sentinel = do not set this entry
					if (NumDPs [i] >= m_minPrecision && NumDPs [i] <= m_maxPrecision)
						dp [i] = NumDPs [i];
					else
						throw new ArgumentOutOfRangeException("Fraction","Decimal places " + NumDPs [i].ToString() + " is inappropriate for Unit index " + i.ToString());
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Fraction"," Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
		}
		
		//-------------------------------------------------------------------------------
		// array of titles and conversions
		public enum Units : int {
			
			/// <summary>
			/// The member order fixes the row and column order of slope and the order of m_Title
			/// and m_DefaultDP.
			/// </summary>
			scalar, percentage
		} 
		/// <summary>
		/// These bounds limit SetUnitDefaultDP and SetAllDefaultDP; they are read once from Render
		/// when the type is initialised.
		/// </summary>
		private static Int32 m_minPrecision = Render.MinDecPlaces;	// complex decimal format can default to this
		private static Int32 m_maxPrecision = Render.MaxDecPlaces; // decimal places
		/// <summary>
		/// The keys are passed to Localise.Translate for display and are shown raw by
		/// ToStringTagId; they sit in enum order.
		/// </summary>
		private static readonly string [] m_Title = { "@scalar", "@percentage"};
		/// <summary>
		/// The row is the source unit and the column is the target unit; GetValueAs multiplies by
		/// the entry.
		/// </summary>
		private static double [,] slope = { {1.0,	100.0},
								   			{0.01,	1.0}};
		/// <summary>
		/// The starting decimal places per unit in enum order. They can be replaced at run time
		/// through the setters.
		/// </summary>
		private static Int32 [] m_DefaultDP = {3,3};
		//-------------------------------------------------------------------------------
	}
	#endregion
	//********************************************************************************
	/// <summary>
	/// Temperature
	/// A temperature Quantity, that knows about degrees Fahrenheit.
	/// </summary>
	//********************************************************************************
	#region public struct Temperature
	public struct Temperature
	{
		// Member variables
		private double m_value;
		private Units m_units;
		
		// Construction
		public Temperature (double t, Units u) { m_value = t; m_units = u; }
		/// <summary>
		/// The name is resolved through UnitFor(string) just as Fraction resolves its names,
		/// throwing for an unknown name.
		/// </summary>
		public Temperature (double t, string un) { m_value = t; m_units = UnitFor(un); }
		
		// Modify the value
		public void SetValueTo (double t, Units u) { m_value = t; m_units = u; }
		public void SetValueTo (double t, string un) { m_units = UnitFor(un); m_value = t; }
		
		// Return the value in a specified set of units, with given precision.
		public double GetValueAs (Units u, int DecPlaces)
		{
			return Math.Round (GetValueAs (u), DecPlaces);
		}
		public double GetValueAs (Units u)
		{
			Int32 us = (Int32)m_units;
			Int32 ud = (Int32)u;
			double res;
			if (ud!=us)
			{
				double sl = slope [us,ud];
				double of = offset [us,ud];
				// Temperature conversion is affine: slope*value + offset, both taken at [source,
				// target]. For example, 100 degC to degF is 1.8*100 + 32 = 212, and 212 degF to
				// degC is 212*5/9 - 17.777… = 100.
				res = sl * m_value + of;
			}
			else
				res = m_value;
			return res;
		}
		
		// Raw number as string with units name
		public override string ToString()
		{
			// Rounded with the Temperature defaults, one decimal place to start with.
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringRaw ()
		{
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName (m_units);
		}
		public string ToString(string format)
		{
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToString(Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringAs (Units u)
		{
			Temperature tx = new Temperature (GetValueAs(u), u);
			return tx.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs (Units u, Int32 DecPlaces)
		{
			Temperature tx = new Temperature (GetValueAs(u), u);
			return tx.ToString(DecPlaces);
		}
		public string ToStringTagId ()
		{
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		public string ToStringTagId (Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs (Units u)
		{
			Temperature tx = new Temperature (GetValueAs(u), u);
			return tx.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs (Units u, Int32 DecPlaces)
		{
			Temperature tx = new Temperature (GetValueAs(u), u);
			return tx.ToStringTagId(DecPlaces);
		}
		
		
		public Units Unit
		{
			get { return m_units; }
		}
		
		// Operators
        public static Temperature operator + (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  // Unlike Fraction, the result keeps the left operand's unit, and rhs is converted as
			  // an absolute temperature, offset included. For example, 10 degC + 50 degF converts
			  // 50 degF to 10 degC and gives 20 degC.
			  return new Temperature (lhs.m_value + rhs.GetValueAs(u), u);
			}
		public static Temperature operator - (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return new Temperature (lhs.m_value - rhs.GetValueAs(u), u);
			}
			
		/// <summary>
		/// As with the other types, rhs is converted into lhs's unit before comparing.
		/// </summary>
		public static bool operator > (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value > rhs.GetValueAs(u));
			}
		public static bool operator < (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value < rhs.GetValueAs(u));
			}
		public static bool operator >= (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value >= rhs.GetValueAs(u));
			}
		public static bool operator <= (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value <= rhs.GetValueAs(u));
			}
		public static bool operator == (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value == rhs.GetValueAs(u));
			}
		public static bool operator != (Temperature lhs, Temperature rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value != rhs.GetValueAs(u));
			}
		public override bool Equals (object obj)
			{ if (!(obj is Temperature)) return false;
			  // This needs the same stored value and unit, so 100 degC and 212 degF are == but not
			  // Equals.
			  return (m_value == ((Temperature)obj).m_value) && (m_units == ((Temperature)obj).m_units);
			}
		public override int GetHashCode()
			{ return base.GetHashCode(); }

		// Unit names array
		public static string[] UnitNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				for (int x=0;x<n;x++) res[x] = Localise.Translate(m_Title[x]);
				return res; } }
		public static string UnitName (Units u) { return Localise.Translate (m_Title [(int)u]); }
		/// <summary>
		/// Units.degC.GetType() is the nested Units enum, so this returns the member identifier
		/// such as degF.
		/// </summary>
		public static string UnitRawName (Units u) { return System.Enum.GetName (Units.degC.GetType(), u); }
		public static string[] UnitRawNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				for (int x=0;x<n;x++) res[x] = System.Enum.GetName (Units.degC.GetType(), x);
				return res; } }
		// Returns enum from string value
		public static Units UnitFor (string name) 
			{ 
				// The matching order and the fallback to enum identifiers are the same as in
				// Fraction.UnitFor(string).
				Int32 nu = Enum.GetNames(typeof(Units)).Length;
				Int32 ix = -1;
				bool found = false;
				for (ix=0;ix<nu;ix++)
				{
					if (name==Localise.Translate(m_Title[ix])) {found=true; break;}
					if (name==m_Title[ix]) {found=true; break;}
					if (name==Localise.TranslateToDefault(m_Title[ix])) {found=true; break;}
				}
				if (!found)
				{
					string[] an = Enum.GetNames(typeof(Units));
					for (ix=0;ix<nu;ix++)
					if (name==an[ix]) {found=true; break;}
				}
				if (!found) throw new ArgumentOutOfRangeException("Temperature","Name " + name + " is not a known temperature unit.");
				return (Units)ix; 
			}
		// returns array index for given number (internal)
		public static Units UnitFor (int ix)
			{ Array ua = Enum.GetValues(typeof(Units));
			  if (ix < ua.Length && ix >= 0) return (Units)ix;
			  throw new ArgumentOutOfRangeException("Temperature","Unit index " + ix.ToString() + " is outside the set of temperature units.");
			}
		// DefaultDP accessors
		public static Int32 GetUnitDefaultDP (Units u)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			Int32 d = -1;
			if (0 <= w && w < n) d = m_DefaultDP [w];
			else throw new ArgumentOutOfRangeException("Temperature","Unit " + u.ToString() + " is outside the set of Temperature units.");
			return d;
		}
		public static void SetUnitDefaultDP (Units u, Int32 NumDPs)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			// The precision range is checked first, then the unit index, and the change applies to
			// every Temperature.
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if (0 <= w && w < n) m_DefaultDP [w] = NumDPs;
				else throw new ArgumentOutOfRangeException("Temperature","Unit " + u.ToString() + " is outside the set of Temperature units.");
			}
			else
				throw new ArgumentOutOfRangeException("Temperature",NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
				
		}
		public static Int32[] GetAllDefaultDP ()
		{
			Int32[] d = new Int32[m_DefaultDP.Length];
			Array.Copy (m_DefaultDP, d, m_DefaultDP.Length);
			return d;
		}
		public static void SetAllDefaultDP (Int32[] NumDPs)
		{
			// Changes are staged in a clone, so a failing entry leaves the Temperature defaults
			// intact.
			Int32[] dp = (Int32[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for (Int32 i=0;i<NumDPs.Length;i++)
				{	if (NumDPs [i]!=-1)	// -1 sentinel = do not set this entry
					if (NumDPs [i] >= m_minPrecision && NumDPs [i] <= m_maxPrecision)
						dp [i] = NumDPs [i];
					else
						throw new ArgumentOutOfRangeException("Temperature","Decimal places " + NumDPs [i].ToString() + " is inappropriate for Unit index " + i.ToString());
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Temperature"," Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
		}
		
		//-------------------------------------------------------------------------------
		// array of titles and conversions
		public enum Units : int {
			
			/// <summary>
			/// degC is index 0 and degF is index 1 in every table below.
			/// </summary>
			degC, degF
		} 
		private static Int32 m_minPrecision = Render.MinDecPlaces;	// complex decimal format can default to this
		private static Int32 m_maxPrecision = Render.MaxDecPlaces; // decimal places
		private static readonly string [] m_Title = { "@degC", "@degF"};
		/// <summary>
		/// Diagonal entries of 1 pair with zero offsets and would leave the value unchanged, though
		/// GetValueAs returns early for equal units anyway.
		/// </summary>
		private static double [,] slope = { {1.0,		1.8,		1.0},
								   			{5.0/9.0,	1.0,		5.0/9.0},
								   			{1.0,		1.8,		1.0} };
		/// <summary>
		/// The degF-to-degC offset is -32*5/9 = -17.777…, so that 5/9*F - 17.777… equals (F -
		/// 32)*5/9.
		/// </summary>
		private static double [,] offset = { {0.0,					32.0,		273.15},
											 {-17.77777777777778,	0.0,		255.3722222222222},
											 {-273.15,				-459.67,	0.0} };
		/// <summary>
		/// Temperatures are shown to one decimal place in both units unless changed.
		/// </summary>
		private static Int32 [] m_DefaultDP = {1,1};
		//-------------------------------------------------------------------------------
	}
	#endregion
	//********************************************************************************
	/// <summary>
	/// Distance
	/// A distance Quantity in metric units.
	/// </summary>
	//********************************************************************************
	#region public struct Distance
	public struct Distance
	{
		// Member variables
		private double m_value;
		private Units m_units;
		
		// Construction
		public Distance (double t, Units u) { m_value = t; m_units = u; }
		/// <summary>
		/// An unknown unit name throws from UnitFor(string) while the value is being built.
		/// </summary>
		public Distance (double t, string un) { m_value = t; m_units = UnitFor(un); }
		
		// Modify the value
		public void SetValueTo (double t, Units u) { m_value = t; m_units = u; }
		public void SetValueTo (double t, string un) { m_units = UnitFor(un); m_value = t; }
		
		// Return the value in a specified set of units, with given precision.
		public double GetValueAs (Units u, int DecPlaces)
		{
			return Math.Round (GetValueAs (u), DecPlaces);
		}
		public double GetValueAs (Units u)
		{
			Int32 us = (Int32)m_units;
			Int32 ud = (Int32)u;
			double res;
			if (ud!=us)
			{
				// Distance uses a pure scale factor with no offset. For example, 2.5 metres to
				// millimetres uses slope[1,0]=1000 and gives 2500, and 150 centimetres to metres
				// uses slope[2,1]=0.01 and gives 1.5.
				double sl = slope [us,ud];
				res = sl * m_value;
			}
			else
				res = m_value;
			return res;
		}
		
		// Raw number as string with units name
		public override string ToString()
		{
			// Rounds using the stored unit's default, for example five places for metres.
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringRaw ()
		{
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName (m_units);
		}
		public string ToString(string format)
		{
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToString(Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}
		public string ToStringAs (Units u)
		{
			Distance tx = new Distance (GetValueAs(u), u);
			return tx.ToString(m_DefaultDP[(int)u]);
		}
		public string ToStringAs (Units u, Int32 DecPlaces)
		{
			Distance tx = new Distance (GetValueAs(u), u);
			return tx.ToString(DecPlaces);
		}
		public string ToStringTagId ()
		{
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}
		public string ToStringTagId (Int32 DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}
		public string ToStringTagIdAs (Units u)
		{
			Distance tx = new Distance (GetValueAs(u), u);
			return tx.ToStringTagId(m_DefaultDP[(int)u]);
		}
		public string ToStringTagIdAs (Units u, Int32 DecPlaces)
		{
			Distance tx = new Distance (GetValueAs(u), u);
			return tx.ToStringTagId(DecPlaces);
		}
		public Units Unit
		{
			get { return m_units; }
		}
		
		// Operators
        public static Distance operator + (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  // The result is in the left operand's unit: 1 metre + 50 centimetres converts 50 cm
			  // to 0.5 m and gives 1.5 metres.
			  return new Distance (lhs.m_value + rhs.GetValueAs(u), u);
			}
		public static Distance operator - (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return new Distance (lhs.m_value - rhs.GetValueAs(u), u);
			}
			
		/// <summary>
		/// rhs is converted into lhs's unit, so 5 millimetres &gt; 0.4 centimetres compares 5 with
		/// 4.
		/// </summary>
		public static bool operator > (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value > rhs.GetValueAs(u));
			}
		public static bool operator < (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value < rhs.GetValueAs(u));
			}
		public static bool operator >= (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value >= rhs.GetValueAs(u));
			}
		public static bool operator <= (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value <= rhs.GetValueAs(u));
			}
		public static bool operator == (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value == rhs.GetValueAs(u));
			}
		public static bool operator != (Distance lhs, Distance rhs)
			{ Units u = lhs.m_units;
			  return (lhs.m_value != rhs.GetValueAs(u));
			}
		public override bool Equals (object obj)
			{ if (!(obj is Distance)) return false;
			  // This compares without conversion, so 1 metre and 1000 millimetres are not Equals
			  // even if == holds.
			  return (m_value == ((Distance)obj).m_value) && (m_units == ((Distance)obj).m_units);
			}
		public override int GetHashCode()
			{ return base.GetHashCode(); }

		// Unit names array
		public static string[] UnitNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				for (int x=0;x<n;x++) res[x] = Localise.Translate(m_Title[x]);
				return res; } }
		public static string UnitName (Units u) { return Localise.Translate (m_Title [(int)u]); }
		/// <summary>
		/// Returns the enum identifier, for example "metres", which UnitFor(string) accepts back.
		/// </summary>
		public static string UnitRawName (Units u) { return System.Enum.GetName (Units.centimetres.GetType(), u); }
		public static string[] UnitRawNames
		{ get { int n = m_Title.Length;
				string[] res = new string[n];
				for (int x=0;x<n;x++) res[x] = System.Enum.GetName (Units.centimetres.GetType(), x);
				return res; } }
		// Returns enum from string value
		public static Units UnitFor (string name) 
			{ 
				// Titles in all three forms are tried for each unit before the enum identifiers,
				// as in the other types.
				Int32 nu = Enum.GetNames(typeof(Units)).Length;
				Int32 ix = -1;
				bool found = false;
				for (ix=0;ix<nu;ix++)
				{
					if (name==Localise.Translate(m_Title[ix])) {found=true; break;}
					if (name==m_Title[ix]) {found=true; break;}
					if (name==Localise.TranslateToDefault(m_Title[ix])) {found=true; break;}
				}
				if (!found)
				{
					string[] an = Enum.GetNames(typeof(Units));
					for (ix=0;ix<nu;ix++)
					if (name==an[ix]) {found=true; break;}
				}
				if (!found) throw new ArgumentOutOfRangeException("Distance","Name " + name + " is not a known distance unit.");
				return (Units)ix; 
			}
		// returns array index for given number (internal)
		public static Units UnitFor (int ix)
			{ Array ua = Enum.GetValues(typeof(Units));
			  if (ix < ua.Length && ix >= 0) return (Units)ix;
			  throw new ArgumentOutOfRangeException("Distance","Unit index " + ix.ToString() + " is outside the set of distance units.");
			}
		// DefaultDP accessors
		public static Int32 GetUnitDefaultDP (Units u)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			Int32 d = -1;
			if (0 <= w && w < n) d = m_DefaultDP [w];
			else throw new ArgumentOutOfRangeException("Distance","Unit " + u.ToString() + " is outside the set of Distance units.");
			return d;
		}
		public static void SetUnitDefaultDP (Units u, Int32 NumDPs)
		{
			Int32 w = (Int32)u;
			Int32 n = m_DefaultDP.Length;
			// This updates the default shared by every Distance once both checks pass.
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if (0 <= w && w < n) m_DefaultDP [w] = NumDPs;
				else throw new ArgumentOutOfRangeException("Distance","Unit " + u.ToString() + " is outside the set of Distance units.");
			}
			else
				throw new ArgumentOutOfRangeException("Distance",NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString());
				
		}
		public static Int32[] GetAllDefaultDP ()
		{
			Int32[] d = new Int32[m_DefaultDP.Length];
			Array.Copy (m_DefaultDP, d, m_DefaultDP.Length);
			return d;
		}
		public static void SetAllDefaultDP (Int32[] NumDPs)
		{
			// Updates are validated into a clone and swapped in together, and -1 skips an entry.
			Int32[] dp = (Int32[])m_DefaultDP.Clone();
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for (Int32 i=0;i<NumDPs.Length;i++)
				{	if (NumDPs [i]!=-1)	// -1 sentinel = do not set this entry
					if (NumDPs [i] >= m_minPrecision && NumDPs [i] <= m_maxPrecision)
						dp [i] = NumDPs [i];
					else
						throw new ArgumentOutOfRangeException("Distance","Decimal places " + NumDPs [i].ToString() + " is inappropriate for Unit index " + i.ToString());
				}
				m_DefaultDP = dp;
			}
			else
				throw new ArgumentOutOfRangeException("Distance"," Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ");
		}
		
		//-------------------------------------------------------------------------------
		// array of titles and conversions
		public enum Units : int {
			
			/// <summary>
			/// The members are not in size order: centimetres is index 2, after metres, and the
			/// tables follow this order.
			/// </summary>
			millimetres, metres, centimetres
		} 
		private static Int32 m_minPrecision = Render.MinDecPlaces;	// complex decimal format can default to this
		private static Int32 m_maxPrecision = Render.MaxDecPlaces; // decimal places
		private static readonly string [] m_Title = { "@millimetres", "@metres", "@centimetres"};
		/// <summary>
		/// The rows are source millimetres, metres and centimetres, and each entry is the factor to
		/// the column unit: row two gives 1 metre = 1000 mm = 100 cm.
		/// </summary>
		private static double [,] slope = { { 1.0,	0.001,	0.1},
								   			{ 1000.0,	1.0,	100.0},
								   			{ 10.0,		0.01,	1.0}};
		/// <summary>
		/// Default decimal places in enum order: millimetres 2, metres 5 and centimetres 3.
		/// </summary>
		private static Int32 [] m_DefaultDP = {2,5,3};
		//-------------------------------------------------------------------------------
	}
	#endregion
}
