using System;
using System.Xml;
using System.Xml.Serialization;
using Torvomex.Library;

#pragma warning disable 1591

namespace Torvomex.Library
{
  /// \ingroup  gpGenVariableClasses
  /// <summary> Scalar value representing a volume quantity. </summary>
  /// For more information on this class, see \ref CsGenPhysicalQty.
  public struct Volume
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
      /// <summary> Measurement unit : cubic millimetre volume </summary>
      mm3, 
      /// <summary> Measurement unit : cubic centimetre volume </summary>
      cm3, 
      /// <summary> Measurement unit : cubic metre volume </summary>
      metre3, 
      /// <summary> Measurement unit : milli Litre volume </summary>	
      milliLitre, 
      /// <summary> Measurement unit : Litre volume </summary>
      Litre 
      };
    /// <summary>
    /// Entry i must belong to (Units)i. Its length is also taken as the unit count by UnitRawNames.
    /// </summary>
    private static string[] m_Title  = { "@mm3", "@cm3", "@metre3", "@milliLitre", "@Litre"};
    /// <summary>
    /// The row is the stored unit and the column is the wanted unit; the number is multiplied by
    /// the entry. The cm3 and milliLitre rows are identical because the factor between them is 1.
    /// Example: 2.5 Litre to milliLitre uses slope[4,3] = 1000, giving 2500; 0.5 metre3 to Litre
    /// uses slope[2,4] = 1000, giving 500.
    /// </summary>
    private static double[,]   slope = { 
      {1,          0.001,   0.000000001, 0.001,   0.000001 },
      {1000,       1,       0.000001,    1,       0.001 },
      {1000000000, 1000000, 1,           1000000, 1000 },
      {1000,       1,       0.000001,    1,       0.001 },
      {1000000,    1000,    0.001,       1000,    1 },
    };
    //stored as outside this range, OK for display by all forms
    private static int[] m_DefaultDP = { 1,     2,    6,   2,   3 }; 
    /// <summary>
    /// Kept in the unit given; 250 cm3 and 250 milliLitre stay as distinct field pairs.
    /// </summary>
    private double m_value;
    private Units m_units;
		#endregion
    
    #region basic object implementation :- constructor, operator = >, >=, <, <= , ==, !=, +-. and property, mutators, evaluators and Unit Names

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> constructor with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public Volume(double t, Units u)
    {
      m_value = t;
      m_units = u;            
    }

    /// \sa		Volume::Volume(double, string un)
    /// <summary> constructor with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public Volume(double t, string un)
    {
      m_value = t;
      m_units = UnitFor(un);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Redefine a value with a decimal number and a unit </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="u"> unit in which number has been quoted </param>
    public void SetValueTo (double t, Units u)
    {
       m_value = t;
      m_units = u;            
    }
   /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Redefine this value with a decimal number and a unit name </summary>
    /// <param name="t"> decimal number to be stored </param>
    /// <param name="un"> unit name in which number has been quoted </param>
    public void SetValueTo (double t, string un)
    {
      m_units = UnitFor(un);
      m_value = t;
    }
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> return this volume value in the given units </summary>
    /// <param name="u"> unit in which value required</param>
    /// <param name="DecPlaces"> round to this number of decimal places</param>
    /// <remarks>Values held by Volume.Volume objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs (Units u, int DecPlaces)
    {
      // Math.Round rounds midpoints to even by default and throws ArgumentOutOfRangeException for
      // DecPlaces outside 0 to 15.
      return Math.Round(GetValueAs(u),DecPlaces);
    }
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> return this volume value in the given units</summary>
    /// <param name="u"> unit in which value required</param>
    /// <remarks>Values held by Volume.Volume objects is a double type and will be silently converted to the nearest
    /// equivalent double when required in different units</remarks>
    public double GetValueAs(Units u)
    {
      int su = (int)m_units;
      int tu = (int)u;
      double val;
      // The diagonal entries are 1, so skipping the multiply gives the same result.
      if (tu != su)
      {
        double s = slope[su,tu];
        // Factors such as 0.000001 are not exact in binary, so a round trip through another unit
        // need not restore the stored number.
        val = s * m_value;
      }
      else
      {  
        val = m_value;
      }
      return val; 
    }
	  /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP().</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.
    /// </remarks>
    public override string ToString()
    {
      // Default DPs differ by unit (1, 2, 6, 2, 3 in enum order), so metre3 shows six decimals.
      // The table is static and shared by every Volume.
      return this.m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))
        + " " + Localise.Translate(m_Title[(int)m_units]);
    }
 /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals used for
    /// machine to machine communication.</summary>
    /// <remarks> see code for value as it is preferably max precision for this library. All operator do not report Raw text 
    /// in the local language. The string is the exact name of the unit of measurement without translation.
    /// </remarks>
    public string ToStringRaw()
    {
      // Appends the enum name, such as "metre3". The number has a decimal point whatever the
      // current culture.
      return this.m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
    }

	  /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a custom format, mainly for 
    /// applications like web pages. </summary>
    /// <param name="format"> format string specifier. </param>
    /// <remarks> See .Net Framework 2.0 Formatting in Miscellaneous topics for formatting details </remarks> 
    public string ToString(string format)
    {
      return this.m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All operator do not report out of range decimal places. They use closest decimal places value if outside
    /// range 0 - 10.
    /// </remarks>
		public string ToString(int DecPlaces)
		{
			return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
		}

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() in a given unit. This is effectively a shortcut for using a GetValueAs()
    /// and then a ToString().</summary>
    /// <param name="u"> unit required </param>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    /// range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    /// default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs.</remarks>
   public string ToStringAs(Units u)
    {
      Volume ANS = new Volume(GetValueAs(u),u);
      // Uses the target unit's default. Example: 0.25 Litre shown as milliLitre formats 250 with
      // milliLitre's 2 DP, not Litre's 3.
      return ANS.ToString(m_DefaultDP[(int)u]);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimal places with a 
    /// given unit. This is effectively a shortcut for using a GetValueAs() and then a calling ToString(DecPlaces).
    /// </summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10). </param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10.</remarks>
    public string ToStringAs(Units u, int DecPlaces)
    {
      Volume ANS = new Volume(GetValueAs(u),u);
      return ANS.ToString(DecPlaces);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous
    /// calls to SetUnitDefaultDP() adding a unit consistent tag Id. This is mainly used internally for error diagnostic
    /// reporting.</summary>
    /// <remarks> The default for this is set in the static constructor and can be changed. All operator do not report out of
    ///  range default DPs. They ignore the previous value and report the standard default for that unit. To change the
    ///  default, use these methods to change the default DP for a known range of magnitudes. Allowed range is 0-10 DPs. 
    ///  Output is in std. form (no unit names or local language). </remarks>
   public string ToStringTagId()
    {
      // Appends the untranslated title key with its "@", unlike ToStringRaw.
      return this.m_value.ToString() + " " + m_Title[(int)m_units];
    }
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with a given number of decimals appending a 
    /// unit consistent tag Id. This is mainly used internally for error diagnostic reporting.</summary>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language). </remarks>
    public string ToStringTagId(int DecPlaces)
    {
      return this.m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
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
      Volume ANS = new Volume(GetValueAs(u),u);
      return ANS.ToStringTagId(m_DefaultDP[(int)u]);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Convert this value to a string representation in decimal form with the number of decimals set by previous calls
    /// to SetUnitDefaultDP() in a given unit and then appending a unit consistent tag Id. This is mainly used internally
    /// for error diagnostic reporting.</summary>
    /// <param name="u"> unit required</param>
    /// <param name="DecPlaces"> number of decimal places (0-10).</param>
    /// <remarks> All these operator do not report out of range decimal places. They use closest decimal places value if
    /// outside range 0 - 10. Output is in std. form (no unit names or local language).</remarks>
    public string ToStringTagIdAs(Units u,int DecPlaces)
    {
      Volume ANS = new Volume(GetValueAs(u),u);
      return ANS.ToStringTagId(DecPlaces);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> This returns the current unit the volume is stored in. This value will be used 
    /// regardless of locale. </summary>
    public Units Unit 
    { get {return m_units;} }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Add two Volume objects. The result is in the units of the left hand side (lhs) value.</summary> 
    public static Volume operator + (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      // rhs is converted before adding. Example: 1 Litre + 250 milliLitre uses slope[3,4] = 0.001,
      // giving 1.25 Litre.
      return new Volume(lhs.m_value + rhs.GetValueAs(u),u);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Subtract a Volume object from another. The result is in the units of the left hand side value.</summary>
    public static Volume operator - (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      // No clamping: 250 cm3 minus 1 Litre gives -750 cm3.
      return new Volume(lhs.m_value - rhs.GetValueAs(u),u);
    }

   /// <sa>	Volume::Volume(double t, Units u)</sa>	
   /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
    public static bool operator >  (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      // Only rhs is converted, so a > b and b < a can rest on different rounded conversions.
      return lhs.m_value > rhs.GetValueAs(u); 
    }
		/// <sa>	Volume::Volume(double t, Units u)</sa>
	    /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
    public static bool operator <  (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      return lhs.m_value < rhs.GetValueAs(u); 
    }
  /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
    public static bool operator >= (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      return lhs.m_value >= rhs.GetValueAs(u); 
    }
  /// <sa>	Volume::Volume(double t, Units u)</sa>
   /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
    public static bool operator <= (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      return lhs.m_value <= rhs.GetValueAs(u); 
    }
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
    public static bool operator == (Volume lhs, Volume rhs) //inefficient no exchange constructor
    {
      Volume.Units u = lhs.m_units;
      // Exact double equality after converting rhs. 250 cm3 == 250 milliLitre holds because
      // slope[1,3] is 1, yet Equals is false.
      return lhs.m_value == rhs.GetValueAs(u); 
    }
		
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Compare one Volume object with another in the units of the left hand value</summary>
		public static bool operator != (Volume lhs, Volume rhs) //inefficient no exchange constructor
		{
			Volume.Units u = lhs.m_units;
			// Defined as the negation of ==, so the two always give opposite answers.
			return !(lhs.m_value == rhs.GetValueAs(u)); 
		}

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary> Compare equality of this Volume object with another.</summary>
    /// <param name="obj"> value on RHS of comparison</param>
    public override bool Equals(object obj)
    {
      // A null obj or one that is not a Volume is never equal.
      if (!(obj is Volume))
        return false;
      
      // Compares stored fields directly, so the same size in different units is not Equals.
      return (this.m_value == ((Volume)obj).m_value) && (this.m_units == ((Volume)obj).m_units);
    }
		
    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <returns>hash code for this Volume object</returns>
    public override int GetHashCode()
    {
      // The hash comes from the struct's fields, matching Equals rather than ==.
      return base.GetHashCode();
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
   	/// <summary>	Returns a list of unit names consistent with the unit order Volume.Units 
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
        int sz = Volume.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          ret[i] = Localise.Translate(m_Title[i]);
        }
        return ret;
      }
    }
 
    /// <sa>	Volume::Volume(double t, Units u)</sa>
   	/// <summary>	A single unit name consistent with the unit order Volume.Units 
		/// to enable user selection </summary>
		/// <remarks>	These names are locale dependent. If UK_English (the default) then British spellings apply
    /// If this executable runs on a non-english OS, the UI will provide the user with an
    /// automatic choice of language. For more information on localisation see CsLocaliseStrings.
		/// </remarks>
    public static string UnitName(Units u)
    {
      return Localise.Translate(m_Title[(int)u]);
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary>	Returns a single (non-localised) representation that is used for defaults programmatically.</summary>
    /// <remarks> This is as opposed to the localised UnitName() </remarks>
    public static string UnitRawName(Units u)
    {
      return System.Enum.GetName(typeof(Volume.Units),u); //unlocalised
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary>	Returns a list of non-localised unit names that correspond to 
		/// the unit order Volume.Units to enable default business logic. </summary>
    public static string[] UnitRawNames
    {
      get
      {
        int sz = Volume.m_Title.Length;
        string[] ret = new string[sz];
        for (int i = 0; i < sz; i++)
        {
          // Passing an int to Enum.GetName relies on the members running 0 to 4 in declaration
          // order.
          ret[i] = System.Enum.GetName(typeof(Volume.Units),i); //unlocalised
        }
        return ret;
      }
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary>	Returns the corresponding Volume.Units based on a non-localised string. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="name"> the non-localised corresponding string for a given unit
    /// </param>
    public static Volume.Units UnitFor(string name)
    {
      int numunits = System.Enum.GetNames(typeof(Volume.Units)).Length;
      int uix = -1;
      bool foundit = false;
      // Translated title, raw key and default-language title are tried per unit. The first unit
      // matching any of them wins, so a string shared by two units resolves to the lower index.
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
      // Enum names such as "metre3" are tried only after every title form failed.
      if (!foundit)
      {
        string[] names = System.Enum.GetNames(typeof(Volume.Units));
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
        throw new System.ArgumentOutOfRangeException("Volume","Name " + name + " is not a known Volume unit.");
      }
      return (Volume.Units)uix;
    }

    /// <sa>	Volume::Volume(double t, Units u)</sa>
    /// <summary>	Returns the Volume.Units based on an integer index, i.e. an enumeration index. If none exists,
    /// throws an ArgumentOutOfRangeException()</summary>
    /// <param name="ix"> index between 0 and number of standard units </param>
    public static Volume.Units UnitFor(int ix)
    {
      Array arr = Enum.GetValues(typeof(Volume.Units));
      // Correct only while the enum values are contiguous from 0.
      if (ix >= 0 && ix < arr.Length)
      {
        return (Units)ix;
			}
      throw new System.ArgumentOutOfRangeException("Volume","Unit index " + ix + " is outside the set of Volume units.");
    }
    #endregion

    #region Number of Decimal Places management operators

    /// <sa>Volume::Volume(double t, Units u)</sa>
		/// <summary>Returns the default number of decimals to use when displaying the value of a Volume Unit. </summary>
		/// <param name="u"> The unit to select. </param>
    public static int GetUnitDefaultDP(Units u)
    {
      int s = (int)u;
      int l = Volume.m_DefaultDP.Length;
      int ret = -1;
      // Rejects a Units value cast from an int outside the declared members.
      if (0 <= s && s < l)
      {
        ret = Volume.m_DefaultDP[s];
      }
      else
      {
        throw new System.ArgumentOutOfRangeException("Volume","Unit " + u + " is outside the set of Volume units.");
      }
      return ret; 
    }

    /// <sa>Volume::Volume(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the value of a Volume Unit. The correct
    /// number of decimal places for each unit of measurement should be selected so as to best display the value 
    /// and not mislead the user. E.g. a number between 0.01 and 1.0 Litres should be displayed in milliLitres 
    /// using 1 DP rather than say 225 mL either as 225 mL with 0 DPs or as 0.225 with 3 DPs. </summary>
		/// <param name="u"> The unit to select. </param>
    /// <param name="NumDPs"> number of decimal places, forced to the range of 0 to 10. </param>
    public static void SetUnitDefaultDP(Units u, int NumDPs)
    {
      int s = (int)u;
      int l = Volume.m_DefaultDP.Length;
      // The DP range is checked before the unit. The setting is static and applies to every Volume
      // in the process.
      if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
      {
        if (0 <= s && s < l)
        {
          Volume.m_DefaultDP[s] = NumDPs;
        }
        else
        {
          throw new System.ArgumentOutOfRangeException("Volume","Unit " + u + " is outside the set of Volume units.");
        }
      }
      else
        throw new System.ArgumentOutOfRangeException("Volume",NumDPs + " is an inappropriate precision for Unit " + u);
    }

    /// <sa>Volume::Volume(double t, Units u)</sa>
		/// <summary>Returns an array of default decimals to use when displaying the values of any Volume Unit.</summary>
    /// <returns> number of Decimal places for each unit in the array </returns>
    public static int[] GetAllDefaultDP()
    {
      int[] retVal = new int[Volume.m_DefaultDP.Length];
      // Returns a copy; edits take effect only through SetAllDefaultDP.
      Array.Copy(Volume.m_DefaultDP,retVal,Volume.m_DefaultDP.Length);
      return retVal;
    }

    /// <sa>Volume::Volume(double t, Units u)</sa>
		/// <summary>Sets the default number of decimals to use when displaying the values of any Volume Unit. The correct
    /// number of decimal places for each unit of measurement should be selected 
    /// so as to best display the value and not mislead the user. E.g. a number between 0.01 and 
    /// 1.0 Litres should be displayed in millilitres using 1 DP rather than say 225.287653 mL either 
    /// as 225 mL with 0 DPs or as 0.225 with 3 DPs. Any entries in the array containing -1 will be left unchanged.</summary>
    /// <param name="NumDPs"> array containing numbers of decimals for each unit, forced to the range 0 to 10.</param>
    public static void SetAllDefaultDP(int[] NumDPs)
    {
      // A null NumDPs throws NullReferenceException. Any length but 5 throws
      // ArgumentOutOfRangeException and changes nothing.
      int[] dp = (int[])Volume.m_DefaultDP.Clone();
      if (Volume.m_DefaultDP.Length == NumDPs.Length)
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
              throw new System.ArgumentOutOfRangeException("Volume","Decimal places " + NumDPs[i] + " is inappropriate for Unit index " + i);
          }
        }
        Volume.m_DefaultDP = dp;
			}
      else
        throw new System.ArgumentOutOfRangeException("Volume"," Incorrect number of values " + NumDPs.Length 
          + " for Unit set ");
    }
    #endregion
  };//class Volume
}
