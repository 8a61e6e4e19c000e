using System;
using System.Xml;
using System.Xml.Serialization;
using Torvomex.Library;

#pragma warning disable 1591


namespace Torvomex.Library
{
  /// \ingroup  gpGenVariableClasses
  /// <summary> Scalar value representing an angle quantity. </summary>
  /// For more information on this class, see \ref CsGenPhysicalQty. 
  public struct Angle
  {
    #region Data and supporting definitions

    /// <summary>
    /// Copied once, when the type is first initialised. Later changes to the Render limits are not
    /// seen by the setters below.
    /// </summary>
    private static int m_minPrecision = Render.MinDecPlaces;
    private static int m_maxPrecision = Render.MaxDecPlaces;

    /// \ingroup  gpGenVariableConsts
    /// <summary> Enumeration type listing possible measurement units. </summary>
    public enum Units {
      /// <summary> Measurement unit : degrees </summary>
      degrees 		 
      };
    /// <summary>
    /// One title per Units member. With degrees as the only member, index 0 is the only entry a
    /// named value reaches.
    /// </summary>
    private static string[] m_Title  = { "@degrees" };	//unit name display strings
    /// <summary>
    /// The row is the stored unit and the column is the wanted unit. The two off-diagonal factors
    /// are reciprocals (0.01745329252 × 57.29577951 ≈ 1). Index 1 has no Units member, so named
    /// units only ever reach slope[0,0].
    /// </summary>
    private static double[,]   slope = { {  1,     0.01745329252 }, 
                                         {  57.29577951,  1 } };
    //stored as outside this range, OK for display by all forms
    private static int[] m_DefaultDP = {1 }; 
    /// <summary>
    /// The number is kept as given, with no wrapping into 0–360; only + and - wrap.
    /// </summary>
    private double m_value;
    private Units m_units;
    #endregion

    #region basic object implementation :- constructor, operator = >, >=, <, <= , ==, !=, +-. and property, mutators, evaluators and Unit Names

    /// <sa> Angle::Angle(double t, Units u) </sa>
    /// <summary> constructor with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public Angle(double t, Units u)
    {
      m_value = t;
      m_units = u;            
    }

    /// \sa		Angle::Angle(double, string un)
    /// <summary> constructor with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public Angle(double t, string un)
    {
      m_value = t;
      m_units = UnitFor(un);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Redefine a value with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public void SetValueTo (double t, Units u)
    {
       m_value = t;
      m_units = u;            
    }
   /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Redefine this value with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public void SetValueTo (double t, string un)
    {
      m_units = UnitFor(un);
      m_value = t;
    }
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> return this angle value in the given units </summary>
    /// <param name="u"> unit in which value required</param>
    /// <param name="DecPlaces"> round to this number of decimal places</param>
    /// <remarks>Values held by Angle.Angle objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs (Units u, int DecPlaces)
    {
      // Math.Round rounds midpoints to even by default and throws ArgumentOutOfRangeException for
      // DecPlaces outside 0 to 15.
      return Math.Round(GetValueAs(u),DecPlaces);
    }
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> return this angle value in the given units</summary>
    /// <param name="u"> unit in which value required</param>
    /// <remarks>Values held by Angle.Angle objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs(Units u)
    {
       int su = (int)m_units;
      int tu = (int)u;
      double val;
      // With a single member, su and tu are equal for every named unit, so the stored number is
      // returned unchanged.
      if (tu != su)
      {
        double s = slope[su,tu];
        val = s * m_value;
      }
      else
      {  
        val = m_value;
      }
      return val; 
    }
	  /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP().</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.
    /// </remarks>
    public override string ToString()
    {
      // The default DP table is static, so SetUnitDefaultDP anywhere changes this output for every
      // Angle; it starts at 1.
      return this.m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
        + " " + Localise.Translate(m_Title[(int)m_units]);
    }
 /// <sa>	Angle::Angle(double t, Units u)</sa>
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

	  /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a custom format, mainly for 
    /// applications like web pages. </summary>
    /// <param name="format"> format string specifier. </param>
    /// <remarks> See .Net Framework 2.0 Formatting in Miscellaneous topics for formatting details </remarks> 
    public string ToString(string format)
    {
      return this.m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All operator do not report out of range decimal places. They use closest decimal places value if outside
    /// range 0 - 10.
    /// </remarks>
		public string ToString(int DecPlaces)
		{
			return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() in a given unit. This is effectively a shortcut for using a GetValueAs()
    /// and then a ToString().</summary>
    /// <param name="u"> unit required </param>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.</remarks>
   public string ToStringAs(Units u)
    {
      // The temporary in the target unit keeps label and number consistent. The DP used is the
      // target unit's default.
      Angle ANS = new Angle(GetValueAs(u),u);
      return ANS.ToString(m_DefaultDP[(int)u]);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places with a 
    /// given unit. This is effectively a shortcut for using a GetValueAs() and then a calling ToString(DecPlaces).
    /// </summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10.</remarks>
    public string ToStringAs(Units u, int DecPlaces)
    {
      Angle ANS = new Angle(GetValueAs(u),u);
      return ANS.ToString(DecPlaces);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() adding a unit consistent tag Id. This is mainly used internally for error diagnostic
    /// reporting.</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    ///  range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    ///  default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs. 
    ///  Output is in std. form (no unit names or local language). </remarks>
   public string ToStringTagId()
    {
      // Appends the untranslated title key with its "@", unlike ToStringRaw, which appends the
      // enum name.
      return this.m_value.ToString() + " " + m_Title[(int)m_units];
    }
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimals appending a 
    /// unit consistent tag Id. This is mainly used internally for error diagnostic reporting.</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language). </remarks>
    public string ToStringTagId(int DecPlaces)
    {
      return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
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
      Angle ANS = new Angle(GetValueAs(u),u);
      return ANS.ToStringTagId(m_DefaultDP[(int)u]);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous calls
    /// to SetUnitDefaultDP() in a given unit and then appending a unit consistent tag Id. This is mainly used internally
    /// for error diagnostic reporting.</summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language).</remarks>
    public string ToStringTagIdAs(Units u,int DecPlaces)
    {
      Angle ANS = new Angle(GetValueAs(u),u);
      return ANS.ToStringTagId(DecPlaces);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> This returns the current unit the angle is stored in. This value will be used 
    /// regardless of locale. </summary>
    public Units Unit 
    { get {return m_units;} }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Add two Angle objects. The result is in degrees, wrapped to at most 360.</summary> 
    public static Angle operator + (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      // Unlike the other quantities, the sum is always produced in degrees, whatever unit lhs
      // holds.
      double d = lhs.GetValueAs(Units.degrees);
      d += rhs.GetValueAs(Units.degrees);
      // Only sums above 360 are reduced: exactly 360 stays 360, and negative sums are not raised.
      // Example: 350 + 20 = 370, which becomes 10. A sum of 800 passes twice and becomes 80.
      while(d > 360.0)
      {
        d -= 360.0;
      }
      return new Angle(d,Units.degrees);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Subtract a Angle object from another. The result is in degrees, wrapped to be non-negative.</summary>
    public static Angle operator - (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      double d = lhs.GetValueAs(Units.degrees);
      d -= rhs.GetValueAs(Units.degrees);
      // Only negative results are raised; results above 360 are not reduced. Example: 10 - 30 =
      // -20, which becomes 340, while 400 - 10 stays 390.
      while(d < 0.0)
      {
        d += 360.0;
      }
      return new Angle(d,Units.degrees);
    }

   /// <sa>	Angle::Angle(double t, Units u)</sa>	
   /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
    public static bool operator >  (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      Angle.Units u = lhs.m_units;
      // Compares the stored numbers with no wrapping, so 370 degrees > 10 degrees, and 360 is not
      // equal to 0.
      return lhs.m_value > rhs.GetValueAs(u); 
    }
		/// <sa>	Angle::Angle(double t, Units u)</sa>
	    /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
    public static bool operator <  (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      Angle.Units u = lhs.m_units;
      return lhs.m_value < rhs.GetValueAs(u); 
    }
  /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
    public static bool operator >= (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      Angle.Units u = lhs.m_units;
      return lhs.m_value >= rhs.GetValueAs(u); 
    }
  /// <sa>	Angle::Angle(double t, Units u)</sa>
   /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
    public static bool operator <= (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      Angle.Units u = lhs.m_units;
      return lhs.m_value <= rhs.GetValueAs(u); 
    }
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
    public static bool operator == (Angle lhs, Angle rhs) //inefficient no exchange constructor
    {
      Angle.Units u = lhs.m_units;
      // Exact double equality; because there is no wrapping, 360 and 0 compare unequal.
      return lhs.m_value == rhs.GetValueAs(u); 
    }
		
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Compare one Angle object with another in the units of the left hand value</summary>
		public static bool operator != (Angle lhs, Angle rhs) //inefficient no exchange constructor
		{
			Angle.Units u = lhs.m_units;
			// Defined as the negation of ==, so the two always give opposite answers.
			return !(lhs.m_value == rhs.GetValueAs(u)); 
		}

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary> Compare equality of this Angle object with another.</summary>
    /// <param name="obj"> value on RHS of comparison</param>
    public override bool Equals(object obj)
    {
      // A null obj or one that is not an Angle is never equal.
      if (!(obj is Angle))
        return false;
      
      // Compares the stored fields directly, with no conversion or wrapping.
      return (this.m_value == ((Angle)obj).m_value) && (this.m_units == ((Angle)obj).m_units);
    }
		
    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <returns>hash code for this Angle object</returns>
    public override int GetHashCode()
    {
      // The hash comes from the struct's fields, matching Equals rather than ==.
      return base.GetHashCode();
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
   	/// <summary>	Returns a list of unit names consistent with the unit order Angle.Units 
		/// to enable user selection. </summary>
		/// <remarks>	These names are locale dependent. If UK_English (the default) then British spellings apply
    /// If this executable runs on a non-english OS, the UI will provide the user with an
    /// automatic choice of language. For more information on localisation see CsLocaliseStrings.
		/// </remarks>
    public static string[] UnitNames
    {
      get
      {
        // A new array on each call, so callers may change it freely.
        int sz = Angle.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          ret[i] = Localise.Translate(m_Title[i]);
        }
        return ret;
      }
    }
 
    /// <sa>	Angle::Angle(double t, Units u)</sa>
   	/// <summary>	A single unit name consistent with the unit order Angle.Units 
		/// to enable user selection </summary>
		/// <remarks>	These names are locale dependent. If UK_English (the default) then British spellings apply
    /// If this executable runs on a non-english OS, the UI will provide the user with an
    /// automatic choice of language. For more information on localisation see CsLocaliseStrings.
		/// </remarks>
    public static string UnitName(Units u)
    {
      return Localise.Translate(m_Title[(int)u]);
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary>	Returns a single (non-localised) representation that is used for defaults programmatically.</summary>
    /// <remarks> This is as opposed to the localised UnitName() </remarks>
    public static string UnitRawName(Units u)
    {
      return System.Enum.GetName(typeof(Angle.Units),u); //unlocalised
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary>	Returns a list of non-localised unit names that correspond to 
		/// the unit order Angle.Units to enable default business logic. </summary>
    public static string[] UnitRawNames
    {
      get
      {
        int sz = Angle.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          // Passing an int to Enum.GetName relies on the members running from 0 in declaration
          // order.
          ret[i] = System.Enum.GetName(typeof(Angle.Units),i); //unlocalised
        }
        return ret;
      }
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary>	Returns the corresponding Angle.Units based on a non-localised string. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="name"> the non-localised corresponding string for a given unit
    /// </param>
    public static Angle.Units UnitFor(string name)
    {
      int numunits = System.Enum.GetNames(typeof(Angle.Units)).Length;
      int uix = -1;
      bool foundit = false;
      // Translated title, raw key and default-language title are tried per unit. The first unit
      // matching any of them wins.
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
      // The enum name "degrees" is tried only after every title form failed.
      if (!foundit)
      {
        string[] names = System.Enum.GetNames(typeof(Angle.Units));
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
        throw new System.ArgumentOutOfRangeException("Angle","Name " + name + " is not a known angle unit.");
      }
      return (Angle.Units)uix;
    }

    /// <sa>	Angle::Angle(double t, Units u)</sa>
    /// <summary>	Returns the Angle.Units based on an integer index, i.e. an enumeration index. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="ix"> index between 0 and number of standard units </param>
    public static Angle.Units UnitFor(int ix)
    {
      Array arr = Enum.GetValues(typeof(Angle.Units));
      // Correct only while the enum values are contiguous from 0; with one member, only 0 passes.
      if (ix >= 0 && ix < arr.Length)
      {
        return (Units)ix;
			}
      throw new System.ArgumentOutOfRangeException("Angle","Unit index " + ix + " is outside the set of angle units.");
    }
    #endregion

    #region Number of Decimal Places management operators

    /// <sa>Angle::Angle(double t, Units u)</sa>
		/// <summary>Returns the default number of decimals to use when displaying the value of a Angle Unit. </summary>
		/// <param name="u"> The unit to select. </param>
    public static int GetUnitDefaultDP(Units u)
    {
      int s = (int)u;
      int l = Angle.m_DefaultDP.Length;
      int ret = -1;
      // Rejects a Units value cast from an int other than 0.
      if (0 <= s && s < l)
      {
        ret = Angle.m_DefaultDP[s];
      }
      else
      {
        throw new System.ArgumentOutOfRangeException("Angle","Unit " + u + " is outside the set of Angle units.");
      }
      return ret; 
    }

    /// <sa>Angle::Angle(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the value of a Angle Unit. The correct
    /// number of decimal places for each unit of measurement should be selected so as to best display the value 
    /// and not mislead the user. E.g. a number between 0.01 and 1.0 Litres should be displayed in milliLitres 
    /// using 1 DP rather than say 225 mL either as 225 mL with 0 DPs or as 0.225 with 3 DPs. </summary>
		/// <param name="u"> The unit to select. </param>
    /// <param name="NumDPs"> number of decimal places, forced to the range of 0 to 10. </param>
    public static void SetUnitDefaultDP(Units u, int NumDPs)
    {
      int s = (int)u;
      int l = Angle.m_DefaultDP.Length;
      // The DP range is checked before the unit. The setting is static and process-wide.
      if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
      {
        if (0 <= s && s < l)
        {
          Angle.m_DefaultDP[s] = NumDPs;
        }
        else
        {
          throw new System.ArgumentOutOfRangeException("Angle","Unit " + u + " is outside the set of Angle units.");
        }
      }
      else
        throw new System.ArgumentOutOfRangeException("Angle",NumDPs + " is an inappropriate precision for Unit " + u);
    }

    /// <sa>Angle::Angle(double t, Units u)</sa>
		/// <summary>Returns an array of default decimals to use when displaying the values of any Angle Unit.</summary>
    /// <returns> number of Decimal places for each unit in the array </returns>
    public static int[] GetAllDefaultDP()
    {
      int[] retVal = new int[Angle.m_DefaultDP.Length];
      // Returns a copy; edits take effect only through SetAllDefaultDP.
      Array.Copy(Angle.m_DefaultDP,retVal,Angle.m_DefaultDP.Length);
      return retVal;
    }

    /// <sa>Angle::Angle(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the values of any Angle Unit. The correct
    /// number of decimal places for each unit of measurement should be selected 
    /// so as to best display the value and not mislead the user. E.g. a number between 0.01 and 
    /// 1.0 Litres should be displayed in millilitres using 1 DP rather than say 225.287653 mL either 
    /// as 225 mL with 0 DPs or as 0.225 with 3 DPs. Any entries in the array containing -1 will be left unchanged.</summary>
    /// <param name="NumDPs"> array containing numbers of decimals for each unit, forced to the range 0 to 10.</param>
    public static void SetAllDefaultDP(int[] NumDPs)
    {
      // A null NumDPs throws NullReferenceException. Any length but 1 throws
      // ArgumentOutOfRangeException and changes nothing.
      int[] dp = (int[])Angle.m_DefaultDP.Clone();
      if (Angle.m_DefaultDP.Length == NumDPs.Length)
      {
        for (int i = 0; i < NumDPs.Length; i++)
        {
          // -1 leaves the default as it is.
          if (NumDPs[i] != -1)
          {
            if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
            {
              dp[i] = NumDPs[i];
					  }
            else
              throw new System.ArgumentOutOfRangeException("Angle","Decimal places " + NumDPs[i] + " is inappropriate for Unit index " + i);
          }
        }
        Angle.m_DefaultDP = dp;
			}
      else
        throw new System.ArgumentOutOfRangeException("Angle"," Incorrect number of values " + NumDPs.Length 
          + " for Unit set ");
    }
    #endregion
  };//class Angle
}
