using System;
using System.Xml;
using System.Xml.Serialization;
using Torvomex.Library;

namespace Torvomex.Library
{
  /// \ingroup  gpGenVariableClasses
  /// <summary> Scalar value representing a capacitance quantity. 
  /// For more information on this class, see CsGenPhysicalQty. </summary>
  public struct Capacitance
  {
    #region Data and supporting definitions
    /// <summary>
    /// Copied once, when the type is first initialised. Later changes to Render.MinDecPlaces or
    /// MaxDecPlaces are not seen by the default-DP setters below.
    /// </summary>
    private static int m_minPrecision = Render.MinDecPlaces;
    private static int m_maxPrecision = Render.MaxDecPlaces;
    /// \ingroup  gpGenVariableConsts
    /// <summary> Enumeration type listing possible measurement units. </summary>
    public enum Units {
      /// <summary> Measurement unit : pico Farad </summary>
      picoFarad, 
      /// <summary> Measurement unit : nano Farad </summary>
      nanoFarad, 
      /// <summary> Measurement unit : micro Farad </summary>
      microFarad, 
      /// <summary> Measurement unit : milli Farad </summary>
      milliFarad, 
      /// <summary> Measurement unit : Farad </summary>
      Farad, 
      };
    /// <summary>
    /// Entry i must belong to unit (Units)i. UnitNames, UnitFor and every formatter index this
    /// array by the enum value, and UnitRawNames takes its length as the unit count.
    /// </summary>
    private static string[] m_Title  = { "@picoFarad", "@nanoFarad", "@microFarad", "@milliFarad", "@Farad" };	//unit name display strings
    /// <summary>
    /// The row is the stored unit and the column is the wanted unit; the stored number is
    /// multiplied by the entry. Example: 4700 picoFarad to microFarad uses slope[0,2] = 0.000001,
    /// giving 0.0047. Both axes follow the Units order and the diagonal is 1.
    /// </summary>
    private static double[,]   slope = { 
      {  1,     0.001,   0.000001,        0.000000001,       0.000000000001 },
      {  1000,  1,       0.001,           0.000001,          0.000000001 },
      {  1000000,     1000,            1,                   0.001,          0.000001 },
      {  1000000000,  1000000,         1000,                1,              0.001 },
      {  1000000000000,  1000000000,   1000000,             1000,           1 },
    };
    //stored as outside this range, OK for display by all forms
    private static int[] m_DefaultDP = {2,	2,	2,	2,	2};
    /// <summary>
    /// The number stays in the unit it was given in and nothing normalises it, so two values of
    /// equal size can hold different number and unit pairs.
    /// </summary>
    private double m_value;
    private Units m_units;
		#endregion // Data and supporting definitions
 
	  #region basic object implementation :- constructor, operator +-. property, mutators, evaluators and Unit Names

    /// <summary> constructor with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public Capacitance(double t, Units u)
    {
      m_value = t;
      m_units = u;            
    }

    /// \sa		Capacitance::Capacitance(double, string un)
    /// <summary> constructor with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public Capacitance(double t, string un)
    {
      m_value = t;
      // UnitFor throws ArgumentOutOfRangeException for an unknown name, so construction fails
      // rather than falling back to a default unit.
      m_units = UnitFor(un);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Redefine a value with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public void SetValueTo (double t, Units u)
    {
       m_value = t;
      m_units = u;            
    }
   /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Redefine this value with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public void SetValueTo (double t, string un)
    {
      m_units = UnitFor(un);
      m_value = t;
    }
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> return this capacitance value in the given units </summary>
    /// <param name="u"> unit in which value required</param>
    /// <param name="DecPlaces"> round to this number of decimal places</param>
    /// <remarks>Values held by Capacitance.Capacitance objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs (Units u, int DecPlaces)
    {
      // Math.Round rounds midpoints to even by default. It throws ArgumentOutOfRangeException when
      // DecPlaces is below 0 or above 15.
      return Math.Round(GetValueAs(u),DecPlaces);
    }
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> return this capacitance value in the given units</summary>
    /// <param name="u"> unit in which value required</param>
    /// <remarks>Values held by Capacitance.Capacitance objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs(Units u)
    {
       int su = (int)m_units;
      int tu = (int)u;
      double val;
      // The same-unit path only skips a multiply; the diagonal entries are 1, so both paths give
      // the same result.
      if (tu != su)
      {
        double s = slope[su,tu];
        // The product is a double, and factors such as 0.001 are not exact in binary, so
        // converting there and back need not restore the stored number.
        val = s * m_value;
      }
      else
      {  
        val = m_value;
      }
      return val; 
    }
	  /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP().</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.
    /// </remarks>
    public override string ToString()
    {
      // Uses the stored unit and that unit's current default DP. The DP table is static, so a
      // SetUnitDefaultDP call anywhere changes this output for every Capacitance.
      return this.m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
        + " " + Localise.Translate(m_Title[(int)m_units]);
    }
 /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals used for
    /// machine to machine communication.</summary>
    /// <remarks> see code for value as it is preferably max precision for this library. All operator do not report Raw text 
    /// in the local language. The string is the exact name of the unit of measurement without translation.
    /// </remarks>
    public string ToStringRaw()
    {
      // Appends the enum name, not the translated title. The number has a decimal point whatever
      // the current culture.
      return this.m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
    }

	  /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a custom format, mainly for 
    /// applications like web pages. </summary>
    /// <param name="format"> format string specifier. </param>
    /// <remarks> See .Net Framework 2.0 Formatting in Miscellaneous topics for formatting details </remarks> 
    public string ToString(string format)
    {
      return this.m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All operator do not report out of range decimal places. They use closest decimal places value if outside
    /// range 0 - 10.
    /// </remarks>
		public string ToString(int DecPlaces)
		{
			return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() in a given unit. This is effectively a shortcut for using a GetValueAs()
    /// and then a ToString().</summary>
    /// <param name="u"> unit required </param>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.</remarks>
   public string ToStringAs(Units u)
    {
      // The temporary in the target unit makes the label match the converted number. The DP used
      // is the target unit's default, not the stored unit's.
      Capacitance ANS = new Capacitance(GetValueAs(u),u);
      return ANS.ToString(m_DefaultDP[(int)u]);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places with a 
    /// given unit. This is effectively a shortcut for using a GetValueAs() and then a calling ToString(DecPlaces).
    /// </summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10.</remarks>
    public string ToStringAs(Units u, int DecPlaces)
    {
      Capacitance ANS = new Capacitance(GetValueAs(u),u);
      return ANS.ToString(DecPlaces);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() adding a unit consistent tag Id. This is mainly used internally for error diagnostic
    /// reporting.</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    ///  range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    ///  default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs. 
    ///  Output is in std. form (no unit names or local language). </remarks>
   public string ToStringTagId()
    {
      // Appends the untranslated title key with its leading "@", whereas ToStringRaw appends the
      // enum name.
      return this.m_value.ToString() + " " + m_Title[(int)m_units];
    }
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimals appending a 
    /// unit consistent tag Id. This is mainly used internally for error diagnostic reporting.</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language). </remarks>
    public string ToStringTagId(int DecPlaces)
    {
      return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form using a given unit and the default number of 
    /// decimals then appending a unit consistent tag Id. This is mainly used internally for error diagnostic reporting.
    /// </summary>
    /// <param name="u"> unit required</param>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.
    /// Output is in std. form (no unit names or local language). </remarks>
    public string ToStringTagIdAs(Units u)
    {
      Capacitance ANS = new Capacitance(GetValueAs(u),u);
      return ANS.ToStringTagId(m_DefaultDP[(int)u]);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous calls
    /// to SetUnitDefaultDP() in a given unit and then appending a unit consistent tag Id. This is mainly used internally
    /// for error diagnostic reporting.</summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language).</remarks>
    public string ToStringTagIdAs(Units u,int DecPlaces)
    {
      Capacitance ANS = new Capacitance(GetValueAs(u),u);
      return ANS.ToStringTagId(DecPlaces);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> This returns the current unit the capacitance is stored in. This value will be used 
    /// regardless of locale. </summary>
    public Units Unit 
    { get {return m_units;} }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Add two Capacitance objects. The result is in the units of the left hand side (lhs) value.</summary> 
    public static Capacitance operator + (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      // rhs is converted before adding. Example: 1 nanoFarad + 500 picoFarad uses slope[0,1] =
      // 0.001 on the 500, giving 1.5 nanoFarad.
      return new Capacitance(lhs.m_value + rhs.GetValueAs(u),u);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Subtract a Capacitance object from another. The result is in the units of the left hand side value.</summary>
    public static Capacitance operator - (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      return new Capacitance(lhs.m_value - rhs.GetValueAs(u),u);
    }

   /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>	
   /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
    public static bool operator >  (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      // Only rhs is converted, so a > b and b < a can each rest on a different rounded conversion.
      return lhs.m_value > rhs.GetValueAs(u); 
    }
		/// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
	    /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
    public static bool operator <  (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      return lhs.m_value < rhs.GetValueAs(u); 
    }
  /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
    public static bool operator >= (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      return lhs.m_value >= rhs.GetValueAs(u); 
    }
  /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
   /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
    public static bool operator <= (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      return lhs.m_value <= rhs.GetValueAs(u); 
    }
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
    public static bool operator == (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
    {
      Capacitance.Units u = lhs.m_units;
      // This is exact double equality after converting rhs. a == b and b == a can disagree when
      // the factor between the two units is not exact in binary.
      return lhs.m_value == rhs.GetValueAs(u); 
    }
		
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Compare one Capacitance object with another in the units of the left hand value</summary>
		public static bool operator != (Capacitance lhs, Capacitance rhs) //inefficient no exchange constructor
		{
			Capacitance.Units u = lhs.m_units;
			// Defined as the negation of ==, so the two operators always give opposite answers.
			return !(lhs.m_value == rhs.GetValueAs(u)); 
		}

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary> Compare equality of this Capacitance object with another.</summary>
    /// <param name="obj"> value on RHS of comparison</param>
    public override bool Equals(object obj)
    {
      // A null obj or one that is not a Capacitance is never equal.
      if (!(obj is Capacitance))
        return false;
      
      // Compares the stored number and unit with no conversion, so 1000 picoFarad and 1 nanoFarad
      // are == but not Equals.
      return (this.m_value == ((Capacitance)obj).m_value) && (this.m_units == ((Capacitance)obj).m_units);
    }
		
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <returns>hash code for this Capacitance object</returns>
    public override int GetHashCode()
    {
      // The hash comes from the struct's fields, so it agrees with Equals but not with ==. Values
      // equal under == in different units can hash differently.
      return base.GetHashCode();
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
   	/// <summary>	Returns a list of unit names consistent with the unit order Capacitance.Units 
		/// to enable user selection. </summary>
		/// <remarks>	These names are locale dependent. If UK_English (the default) then British spellings apply
    /// If this executable runs on a non-english OS, the UI will provide the user with an
    /// automatic choice of language. For more information on localisation see CsLocaliseStrings.
		/// </remarks>
    public static string[] UnitNames
    {
      get
      {
        // A new array is built on each call, so callers may change it without touching m_Title.
        int sz = Capacitance.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          ret[i] = Localise.Translate(m_Title[i]);
        }
        return ret;
      }
    }
 
    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
   	/// <summary>	A single unit name consistent with the unit order Capacitance.Units 
		/// to enable user selection </summary>
		/// <remarks>	These names are locale dependent. If UK_English (the default) then British spellings apply
    /// If this executable runs on a non-english OS, the UI will provide the user with an
    /// automatic choice of language. For more information on localisation see CsLocaliseStrings.
		/// </remarks>
    public static string UnitName(Units u)
    {
      return Localise.Translate(m_Title[(int)u]);
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary>	Returns a single (non-localised) representation that is used for defaults programmatically.</summary>
    /// <remarks> This is as opposed to the localised UnitName() </remarks>
    public static string UnitRawName(Units u)
    {
      return System.Enum.GetName(typeof(Capacitance.Units),u); //unlocalised
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary>	Returns a list of non-localised unit names that correspond to 
		/// the unit order Capacitance.Units to enable default business logic. </summary>
    public static string[] UnitRawNames
    {
      get
      {
        int sz = Capacitance.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          // Passing an int to Enum.GetName relies on the members running 0, 1, 2… in declaration
          // order, which holds while none is given an explicit value.
          ret[i] = System.Enum.GetName(typeof(Capacitance.Units),i); //unlocalised
        }
        return ret;
      }
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary>	Returns the corresponding Capacitance.Units based on a non-localised string. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="name"> the non-localised corresponding string for a given unit
    /// </param>
    public static Capacitance.Units UnitFor(string name)
    {
      int numunits = System.Enum.GetNames(typeof(Capacitance.Units)).Length;
      int uix = -1;
      bool foundit = false;
      // For each unit in turn, the translated title, the raw key and the default-language title
      // are tried. The first unit with any match wins, so a string shared by two units resolves to
      // the lower index.
      for (uix = 0; uix < numunits; uix++) //dialog name, exact program name or default dialog name of each unit
      {
        if (name == Localise.Translate(m_Title[uix]))
        {
          foundit = true;
          break;
        }
        if (name == m_Title[uix])
        {
          foundit = true;
          break;
        }
        if (name == Localise.TranslateToDefault(m_Title[uix]))
        {
          foundit = true;
          break;
        }
      }
      // Enum names such as "nanoFarad" are tried only when no title form matched any unit.
      if (!foundit)
      {
        string[] names = System.Enum.GetNames(typeof(Capacitance.Units));
        for (uix = 0; uix < numunits; uix++) //then look for the exact enumeration name
        {
          if (name == names[uix])
          {
            foundit = true;
            break;
          }
        }
      }

      if (!foundit)
      {
        // The first argument is the parameter name, filled here with the type name.
        throw new System.ArgumentOutOfRangeException("Capacitance","Name " + name + " is not a known Capacitance unit.");
      }
      return (Capacitance.Units)uix;
    }

    /// <sa>	Capacitance::Capacitance(double t, Units u)</sa>
    /// <summary>	Returns the Capacitance.Units based on an integer index, i.e. an enumeration index. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="ix"> index between 0 and number of standard units </param>
    public static Capacitance.Units UnitFor(int ix)
    {
      Array arr = Enum.GetValues(typeof(Capacitance.Units));
      // Correct only while the enum values are contiguous from 0, since any int in range is cast
      // directly.
      if (ix >= 0 && ix < arr.Length)
      {
        return (Units)ix;
			}
      throw new System.ArgumentOutOfRangeException("Capacitance","Unit index " + ix + " is outside the set of Capacitance units.");
    }
    #endregion // basic object implementation

    #region Number of Decimal Places management operators

    /// <sa>Capacitance::Capacitance(double t, Units u)</sa>
		/// <summary>Returns the default number of decimals to use when displaying the value of a Capacitance Unit. </summary>
		/// <param name="u"> The unit to select. </param>
    public static int GetUnitDefaultDP(Units u)
    {
      int s = (int)u;
      int l = Capacitance.m_DefaultDP.Length;
      int ret = -1;
      // Rejects a Units value cast from an int outside the declared members.
      if (0 <= s && s < l)
      {
        ret = Capacitance.m_DefaultDP[s];
      }
      else
      {
        throw new System.ArgumentOutOfRangeException("Capacitance","Unit " + u + " is outside the set of Capacitance units.");
      }
      return ret; 
    }

    /// <sa>Capacitance::Capacitance(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the value of a Capacitance Unit. The correct
    /// number of decimal places for each unit of measurement should be selected so as to best display the value 
    /// and not mislead the user. E.g. a number between 0.01 and 1.0 Litres should be displayed in milliLitres 
    /// using 1 DP rather than say 225 mL either as 225 mL with 0 DPs or as 0.225 with 3 DPs. </summary>
		/// <param name="u"> The unit to select. </param>
    /// <param name="NumDPs"> number of decimal places, forced to the range of 0 to 10. </param>
    public static void SetUnitDefaultDP(Units u, int NumDPs)
    {
      int s = (int)u;
      int l = Capacitance.m_DefaultDP.Length;
      // The DP range is checked before the unit, so a bad DP is reported even when the unit is
      // also bad. The setting is static and applies to every Capacitance in the process.
      if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
      {
        if (0 <= s && s < l)
        {
          Capacitance.m_DefaultDP[s] = NumDPs;
        }
        else
        {
          throw new System.ArgumentOutOfRangeException("Capacitance","Unit " + u + " is outside the set of Capacitance units.");
        }
      }
      else
        throw new System.ArgumentOutOfRangeException("Capacitance",NumDPs + " is an inappropriate precision for Unit " + u);
    }

    /// <sa>Capacitance::Capacitance(double t, Units u)</sa>
		/// <summary>Returns an array of default decimals to use when displaying the values of any Capacitance Unit.</summary>
    /// <returns> number of Decimal places for each unit in the array </returns>
    public static int[] GetAllDefaultDP()
    {
      int[] retVal = new int[Capacitance.m_DefaultDP.Length];
      // Returns a copy, so edits to the result change nothing until passed to SetAllDefaultDP.
      Array.Copy(Capacitance.m_DefaultDP,retVal,Capacitance.m_DefaultDP.Length);
      return retVal;
    }

    /// <sa>Capacitance::Capacitance(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the values of any Capacitance Unit. The correct
    /// number of decimal places for each unit of measurement should be selected 
    /// so as to best display the value and not mislead the user. E.g. a number between 0.01 and 
    /// 1.0 Litres should be displayed in millilitres using 1 DP rather than say 225.287653 mL either 
    /// as 225 mL with 0 DPs or as 0.225 with 3 DPs. Any entries in the array containing -1 will be left unchanged.</summary>
    /// <param name="NumDPs"> array containing numbers of decimals for each unit, forced to the range 0 to 10.</param>
    public static void SetAllDefaultDP(int[] NumDPs)
    {
      // A null NumDPs throws NullReferenceException here. A length other than five throws
      // ArgumentOutOfRangeException and changes nothing.
      int[] dp = (int[])Capacitance.m_DefaultDP.Clone();
      if (Capacitance.m_DefaultDP.Length == NumDPs.Length)
      {
        for (int i = 0; i < NumDPs.Length; i++)
        {
          // -1 leaves that unit's default as it is.
          if (NumDPs[i] != -1)
          {
            if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
            {
              dp[i] = NumDPs[i];
					  }
            else
              throw new System.ArgumentOutOfRangeException("Capacitance","Decimal places " + NumDPs[i] + " is inappropriate for Unit index " + i);
          }
        }
        Capacitance.m_DefaultDP = dp;
			}
      else
        throw new System.ArgumentOutOfRangeException("Capacitance"," Incorrect number of values " + NumDPs.Length 
          + " for Unit set ");
    }
    #endregion // decimal place management operators
  };//class Capacitance
}
