/*
 * Holds a ramp-rate value together with its unit, using the same pattern as Power. Unit strings
 * given to a constructor or SetValueTo are resolved by UnitFor. The ToString family formats the
 * number either with Render and a label from Localise.Translate, or with the raw tag or enum name.
 * The operators convert the right operand into the left operand's units before doing the
 * arithmetic or comparison. Default decimal places are static, so they are shared by every
 * instance and changed through SetUnitDefaultDP or SetAllDefaultDP.
 */
using System;
using Torvomex.Library;

namespace Torvomex.Library {
    public struct Ramp
	{
		#region VARIABLES_AND_PROPERTIES

		/// <summary>
		/// The enum has only one member. Its integer value indexes m_Title, m_DefaultDP and slope,
		/// so any unit added here needs an entry at the same index in each of those tables.
		/// </summary>
		public enum Units { rpmsec = 0 };
		private static int m_minPrecision = Render.MinDecPlaces;
		private static int m_maxPrecision = Render.MaxDecPlaces;
		/// <summary>
		/// Tag ids, one per unit, in enum order. They are passed to Localise.Translate for display
		/// and shown untranslated by the ToStringTagId methods.
		/// </summary>
		private static string[] m_Title = { "@rpmsec" };
		/// <summary>
		/// slope[from, to] is the factor that GetValueAs multiplies by. Every entry is 1.0, so any
		/// conversion leaves the value unchanged.
		/// </summary>
		private static double[,] slope = { { 1.0, 1.0 }, { 1.0, 1.0 } };
		/// <summary>
		/// The entry for each unit is read by ToString() and by the ToStringAs and ToStringTagIdAs
		/// overloads that take no precision.
		/// </summary>
		private static int[] m_DefaultDP = { 0 };
		private double m_value;
		private Units m_units;

		#endregion
		#region CONSTRUCTORS

		public Ramp(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}

		/// <summary>
		/// UnitFor throws ArgumentOutOfRangeException for an unrecognised name, so construction
		/// fails rather than falling back to a default unit.
		/// </summary>
		public Ramp(double t, string un)
		{
			m_value = t;
			m_units = UnitFor(un);
		}

		public void SetValueTo(double t, Units u)
		{
			m_value = t;
			m_units = u;
		}

		public void SetValueTo(double t, string un)
		{
			// The unit is resolved before anything is assigned, so if UnitFor throws, this
			// instance keeps both its old value and its old unit.
			m_units = UnitFor(un);
			m_value = t;
		}

		#endregion
		#region NUMERIC_ACCESS

		public double GetValueAs(Units u, int DecPlaces)
		{
			// Math.Round uses midpoint-to-even by default. For example, 2.5 with DecPlaces 0 gives
			// 2, not 3.
			return Math.Round(this.GetValueAs(u), DecPlaces);
		}

		public double GetValueAs(Units u)
		{
			int fromIx = (int)m_units;
			int toIx = (int)u;
			double res;
			// With the one defined unit the indices match, so a stored 120 is returned as 120
			// without a table lookup.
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

		public override string ToString()
		{
			// The number is formatted for the current culture with the default places for this
			// unit, and the label is translated.
			return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

		public string ToStringRaw()
		{
			// The invariant culture keeps '.' as the decimal separator in every locale. For
			// example, 12.5 gives "12.5 rpmsec".
			return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
		}

		public string ToString(string format)
		{
			return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

		public string ToString(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

		public string ToStringAs(Units u)
		{
			// A temporary Ramp in the target unit lets this reuse ToString(int) with that unit's
			// default places.
			Ramp x = new Ramp(GetValueAs(u), u);
			return x.ToString(m_DefaultDP[(int)u]);
		}

		public string ToStringAs(Units u, int DecPlaces)
		{
			Ramp x = new Ramp(GetValueAs(u), u);
			return x.ToString(DecPlaces);
		}

		// The following similar but different functions use the untranslated unit labels

		public string ToStringTagId()
		{
			// Without an argument, ToString uses the current culture's general format with no
			// rounding.
			return m_value.ToString() + " " + m_Title[(int)m_units];
		}

		public string ToStringTagId(int DecPlaces)
		{
			return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
		}

		public string ToStringTagIdAs(Units u)
		{
			Ramp x = new Ramp(GetValueAs(u), u);
			return x.ToStringTagId(m_DefaultDP[(int)u]);
		}

		public string ToStringTagIdAs(Units u, int DecPlaces)
		{
			Ramp x = new Ramp(GetValueAs(u), u);
			return x.ToStringTagId(DecPlaces);
		}

		#endregion
		#region INFO_ACCESS

		public Units Unit
		{
			get { return m_units; }
		}

		#endregion
		#region OPERATORS

		// suffices to define only +, -, ==, !=, >, <, >=, <=

		public static Ramp operator +(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			// The result carries the left operand's unit, and the right operand is converted into
			// it first.
			return new Ramp(lhs.m_value + rhs.GetValueAs(mine), mine);
		}

		public static Ramp operator -(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return new Ramp(lhs.m_value - rhs.GetValueAs(mine), mine);
		}

		public static bool operator >(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value > rhs.GetValueAs(mine));
		}

		public static bool operator <(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value < rhs.GetValueAs(mine));
		}

		public static bool operator >=(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value >= rhs.GetValueAs(mine));
		}

		public static bool operator <=(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return (lhs.m_value <= rhs.GetValueAs(mine));
		}

		public static bool operator ==(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			// The doubles are compared exactly, so values that differ only by a rounding error
			// compare as unequal.
			return (lhs.m_value == rhs.GetValueAs(mine));
		}

		public static bool operator !=(Ramp lhs, Ramp rhs)
		{
			Units mine = lhs.m_units;
			return !(lhs.m_value == rhs.GetValueAs(mine));
		}

		public override bool Equals(object obj)
		{
			// Unlike ==, Equals does no unit conversion: it compares the stored value and the unit
			// directly.
			if (!(obj is Ramp))
			{
				return false;
			}
			else
				return ((this.m_value == ((Ramp)obj).m_value) && (this.m_units == ((Ramp)obj).m_units));
		}

		public override int GetHashCode()
		{
			return (base.GetHashCode());
		}

		#endregion
		#region CLASS_METHODS

		// stuff about the units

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

		public static string UnitName(Units u)
		{
			return Localise.Translate(m_Title[(int)u]);
		}

		public static string UnitRawName(Units u)
		{
			return Enum.GetName(Units.rpmsec.GetType(), u);
		}

		public static string[] UnitRawNames 
		{
			get
			{
				int tlen = m_Title.Length;
				string[] title = new string[tlen];
				for (int i = 0; i < tlen; i++)
					title[i] = Enum.GetName(Units.rpmsec.GetType(), i);
				return title;
			}
		}

		// pick out the unit categories by name or by int

		public static Units UnitFor(string name)
		{
			// m_Title must have at least as many entries as the enum has names, because the loop
			// below indexes it by ix.
			int lim = Enum.GetNames(Units.rpmsec.GetType()).Length;
			int ix = -1;
			bool found = false;
			string[] names = Enum.GetNames(Units.rpmsec.GetType());
			// try user's language
			for (ix=0; ix < lim; ix++)
			{
				// Each unit is tried as its translated label, then its raw tag, then its
				// default-language translation, and the first match wins. A string such as
				// "rpmsec" is found by the enum-name loop below unless a translation equals it.
				// The == comparison is ordinal and case-sensitive.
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
				names = Enum.GetNames(Units.rpmsec.GetType());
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
				throw new System.ArgumentOutOfRangeException("Ramp-Rate","Name " + name + " is not a known ramp-rate unit.");
			// After a break, ix holds the index of the matched unit.
			return (Units)ix;
		}

		public static Units UnitFor(int ix)
		{
			Array units = Enum.GetValues(Units.rpmsec.GetType());
			// With one enum member, only index 0 passes this check. For example, UnitFor(1)
			// throws.
			if (ix < 0 || ix >= units.Length)
				throw new System.ArgumentOutOfRangeException("Ramp-Rate","Unit index " + ix + " is outside the set of ramp-rate units.");
			else
				return (Units)ix;
		}

		public static int GetUnitDefaultDP(Units u)
		{
			int uix = (int)u;
			int lim = m_DefaultDP.Length;
			int val = -1;
			if (0 <= uix && uix < lim)
			{
				val = m_DefaultDP[uix];
			}
			else
				throw new System.ArgumentOutOfRangeException("Ramp", "Unit " + u + " is outside the set of Ramp units.");
			return val;
		}

		public static void SetUnitDefaultDP(Units u, int NumDPs)
		{
			int uix = (int)u;
			int lim = m_DefaultDP.Length;
			// The precision is checked before the unit index, so a bad precision is reported even
			// when the unit is also invalid.
			if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
			{
				if (0 <= uix && uix < lim)
				{
					// This table is static, so the new default applies to every Ramp instance.
					m_DefaultDP[uix] = NumDPs;
				}
				else
					throw new System.ArgumentOutOfRangeException("Ramp", "Unit " + u + " is outside the set of Ramp units.");
			}
			else
				throw new System.ArgumentOutOfRangeException("Ramp", NumDPs + " is an inappropriate precision for Unit " + u);
		}

		public static int[] GetAllDefaultDP()
		{
			// Returns a copy, so a caller's changes to the array do not alter the stored defaults.
			int[] tempDP = new int[m_DefaultDP.Length];
			Array.Copy(m_DefaultDP, tempDP, m_DefaultDP.Length);
			return tempDP;
		}

		public static void SetAllDefaultDP(int[] NumDPs)
		{
			int[] dp = (int[])m_DefaultDP.Clone();
			// The array needs exactly one entry per unit. Here {-1} changes nothing and {3} sets
			// three places.
			if (m_DefaultDP.Length == NumDPs.Length)
			{
				for (int i = 0; i < NumDPs.Length; i++)
				{
					// -1 keeps that unit's existing default. An out-of-range entry throws with no
					// default changed.
					if (NumDPs[i] != -1)
					{
						if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
						{
							dp[i] = NumDPs[i];
						}
						else
							throw new System.ArgumentOutOfRangeException("Ramp", "Decimal places " + NumDPs[i] + " is inappropriate for Unit index " + i);
					}
				}
				// The validated clone replaces the stored table only after every entry has passed
				// its check.
				m_DefaultDP = dp;
			}
			else
				throw new System.ArgumentOutOfRangeException("Ramp", " Incorrect number of values " + NumDPs.Length + " for Unit set ");
		}

		#endregion
	}// end Ramp
}
