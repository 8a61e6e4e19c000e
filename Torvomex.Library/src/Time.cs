using System;
using System.Collections.Generic;

namespace Torvomex.Library
{
    /// <summary>
    /// A duration paired with its unit. The value is stored as given and converted only on request,
    /// so equal durations can be held in different units.
    /// </summary>
    public struct Time
    {
        private double m_value;		// Actual value
        private Units m_units;		// plus associated Units

        // ctors
        public Time(double t, Units u)
        {
            this.m_value = t;
            this.m_units = u;
        }

        public Time(double t, string un)
        {
            this.m_value = t;
            // UnitFor throws ArgumentOutOfRangeException for an unrecognised name, so construction
            // fails instead of defaulting the unit.
            this.m_units = UnitFor(un);
        }

        // Public utilities that allow a particular unit of Time (m_units) to be altered.
        // The specified value is stored and units converted appropriately.
        public void SetValueTo(double t, Units u)
        {
            // Stores the value as given in unit u, with no conversion of the old value. This
            // mutates the struct in place, so calling it on a copy, such as a property result or a
            // List element, leaves the original unchanged.
            this.m_value = t;
            this.m_units = u;
        }

        public void SetValueTo(double t, string un)
        {
            this.m_units = UnitFor(un);
            this.m_value = t;
        }

        // Converters from stored values, to a supplied unit (u)
        public double GetValueAs(Units u, int DecPlaces)
        {
            // Math.Round uses banker's rounding by default, so midpoints go to the even digit. It
            // throws ArgumentOutOfRangeException for DecPlaces outside 0 to 15.
            return Math.Round(GetValueAs(u), DecPlaces);
        }

        public double GetValueAs(Units u)
        {
            int fromIx = (int)this.m_units;
            int toIx = (int)u;

            double result;
            // The same unit returns the stored value untouched, with no multiply by 1.0.
            if (toIx != fromIx)
            {
                // slope is indexed [stored unit, target unit], with rows and columns in Units enum
                // order. Example: 2 Hours to Minutes uses slope[1, 2] = 60, giving 120.
                double coeff = slope[fromIx, toIx];
                result = coeff * this.m_value;
            }
            else
                result = this.m_value;

            return result;
        }



        // Converters to string
        // To string in default format, using member stored value and unit
        public override string ToString()
        {
            // Unlike Current and RotationalDelta, the number here uses the default double format,
            // not the unit's default decimal places.
            return m_value.ToString() + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringRaw() // unformatted
        {
            // Uses the enum member name, such as "Hours", which UnitFor accepts in its final
            // fallback search.
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        public string ToString(string format)
        {
            return this.m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringAs(Units u)
        {
            Time t = new Time(GetValueAs(u), u);
            // Converts first, then formats with the target unit's default places. Example: 90
            // Minutes as Hours gives 1.5, shown with 3 decimal places, the Hours default.
            return t.ToString(m_DefaultDP[(int)u]);
        }

        public string ToStringAs(Units u, int DecPlaces)
        {
            Time t = new Time(GetValueAs(u), u);
            return t.ToString(DecPlaces);
        }
        // Format used for saving and 'tag id' in Render
        public string ToStringTagId()
        {
            // The "@" key is written untranslated, so this text does not depend on the display
            // language. UnitFor accepts it back through its m_Title match. The number follows the
            // current culture's format.
            return m_value.ToString() + " " + m_Title[(int)m_units];
        }

        public string ToStringTagId(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        public string ToStringTagIdAs(Units u)
        {
            Time t = new Time(GetValueAs(u), u);
            return t.ToStringTagId(m_DefaultDP[(int)u]);
        }

        public string ToStringTagIdAs(Units u, int DecPlaces)
        {
            Time t = new Time(GetValueAs(u), u);
            return t.ToStringTagId(DecPlaces);
        }


        // Public accessor
        public Units Unit
        {
            get { return this.m_units; }
        }


        // Overloaded operators
        public static Time operator +(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return new Time(lhs.m_value + rhs.GetValueAs(u), u);
        }

        public static Time operator -(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return new Time(lhs.m_value - rhs.GetValueAs(u), u);
        }

        public static bool operator >(Time lhs, Time rhs)
        {
            // Only rhs is converted, into lhs's unit. lhs is compared exactly as stored.
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value > rhs.GetValueAs(u));
        }

        public static bool operator <(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value < rhs.GetValueAs(u));
        }

        public static bool operator >=(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value >= rhs.GetValueAs(u));
        }

        public static bool operator <=(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value <= rhs.GetValueAs(u));
        }

        public static bool operator ==(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value == rhs.GetValueAs(u));
        }

        public static bool operator !=(Time lhs, Time rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return !(lhs.m_value == rhs.GetValueAs(u));
        }

        public override bool Equals(object obj)
        {
            // Strictly should compare by value, with units checked if values are the same
            if (!(obj is Time)) return false;
            Time other = (Time)obj;
            // Compares stored value and unit without conversion, so 60 Minutes and 1 Hours are ==
            // but not Equals.
            return (m_value == other.m_value && m_units == other.m_units);
        }

        public override int GetHashCode()	// obligatory when overriding Equals()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// The bounds are read from Render once, when the type is initialised.
        /// </summary>
        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;

        // Support for renditions of the unit enum
        // (From https://msdn.microsoft.com/en-us/library/system.enum%28v=vs.110%29.aspx)
        // Array of enum names as array of string
        // (return localised equivalent)
        /// <summary>
        /// ClockPulses counts ticks of the controller board's 2 MHz timer clock, 0.5 microseconds each.
        /// </summary>
        public enum Units { Days, Hours, Minutes, Seconds, Milliseconds, MicroSeconds, ClockPulses }
        /// <summary>
        /// Order must match the Units enum. This array, slope and m_DefaultDP are all indexed by
        /// (int)unit.
        /// </summary>
        private static string[] m_Title = { "@Days", "@Hours", "@Mins", "@Secs", "@mSecs", "@uSecs", "@ClockPulses" };
        public static string[] UnitNames	// as displayed to the user
        {
            get
            {
                // Built afresh on each call, so the names follow the language in force at that
                // moment.
                int len = m_Title.Length;
                string[] array = new string[len];
                for (int i = 0; i < len; i++)
                    array[i] = Localise.Translate(m_Title[i]);

                return array;
            }
        }

        public static string UnitName(Units u)
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        // (Format used for saving and tag id)
        public static string UnitRawName(Units u)
        {
            return (Enum.GetName(typeof(Units), u));
        }

        public static string[] UnitRawNames
        {
            get
            {
                int len = m_Title.Length;
                string[] array = new string[len];
                // Length comes from m_Title, so m_Title and Units must have the same count.
                for (int i = 0; i < len; i++)
                    array[i] = Enum.GetName(typeof(Units), i);

                return array;
            }
        }

        // Index of unit (as per the enum) associated with a given unit name
        // Will accept a unit's name, wherever it came from
        public static Units UnitFor(string name)
        {
            int Ends = Enum.GetNames(typeof(Units)).Length;	// one past last unit
            int j = -1;	// illegal
            bool found = false;

            // For each unit, see if it is a known Localised name,
            // or a value saved from current language (not the default),
            // or a localised default name
            for (j = 0; j < Ends; j++)
            {
                // For each unit, three forms are tried in this order: translated name, raw key,
                // default-language name. The first unit matching any form wins, and j stays at its
                // index. String == is ordinal and case-sensitive.
                if (name == Localise.Translate(m_Title[j]))
                {
                    found = true;
                    break;
                }
                if (name == m_Title[j])
                {
                    found = true;
                    break;
                }
                if (name == Localise.TranslateToDefault(m_Title[j]))
                {
                    found = true;
                    break;
                }
            }

            // or, maybe it is raw...
            if (!found)
            {
                string[] rawUnitNames = Enum.GetNames(typeof(Units));
                // Falls back to enum member names, such as "Seconds". If nothing matched, j ends
                // at Ends, which is never returned because the throw below fires.
                for (j = 0; j < Ends; j++)
                    if (name == rawUnitNames[j])	// then something is seriously wrong!
                    {
                        found = true;
                        break;
                    }
            }

            if (!found)
                throw new ArgumentOutOfRangeException("Time",
                    "Name " + name + " is not a known time unit.");

            return (Units)j;
        }

        // Name of unit (as displayed) for given index
        public static Units UnitFor(int ix)
        {
            Array array = Enum.GetValues(typeof(Units));

            // Relies on Units values running contiguously from 0, so the count of values bounds
            // the valid indexes.
            if (ix >= 0 && ix < array.Length)	// then ok...
                return (Units)ix;
            else
                throw new ArgumentOutOfRangeException("Time", "Unit index " + ix.ToString() + " is outside the set of time units.");
        }

        // Multipliers/divisors...
        private static double[,] slope = 
        {
		    { 1.0		            , 24.00	                , 1440.00	            , 86400.0	            , 86.4e+6	, 86.4e+9, 172.8e+9 }, // <= days
		    { 0.04166666666666667	, 1.0	                , 60.00		            , 3600.0 	            , 3.6e+6    , 3.6e+9, 7.2e+9 },  // <= hours
	        { 0.0006944444444444444	, 0.01666666666666667	, 1.0	                , 60.000 	            , 60.000e+3	, 60.00e+6, 120.0e+6 }, // <= minutes
	        { 1.157407407407407e-05	, 0.0002777777777777778	, 0.01666666666666667	, 1.000 	            , 1000		, 1.0e+6, 2.0e+6 },   // <= seconds
	        { 1.157407407407407e-08	, 2.777777777777778e-07	, 1.666666666666667e-05	, 1.0e-3 	            , 1.0		, 1E+3, 2.0e+3 },    // <= milli seconds
	        { 1.157407407407407e-11 , 2.777777777777778e-10	, 1.666666666666667e-08	, 1.0e-6 	            , 1.0e-3	, 1.0, 2.0 },     // <= micro seconds
	        { 5.787037037037037e-12 , 1.388888888888889e-10	, 8.333333333333333e-09	, 5.0e-7 	            , 5.0e-4	, 0.5, 1.0 }     // <= clock pulses
        };

        // Default DecPlaces for each enum member, set-up for display of default values, etc.
        private static int[] m_DefaultDP = { 4, 3, 2, 3, 3, 1, 0 };

        /// <summary>
        /// The range check catches Units values cast from out-of-range integers, which the enum
        /// type itself does not prevent.
        /// </summary>
        public static int GetUnitDefaultDP(Units u)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            int value = -1;
            if ((0 <= ixEnum) && (ixEnum < ixMax))
            {
                value = m_DefaultDP[ixEnum];
            }
            else
            {
                String msg = "Unit " + u.ToString() + " is outside the set of Time units.";
                throw (new ArgumentOutOfRangeException("Time", msg));
            }
            return value;
        }

        /// <summary>
        /// m_DefaultDP is static, so a change alters default formatting for every Time in the
        /// process.
        /// </summary>
        public static void SetUnitDefaultDP(Units u, int NumDPs)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            // Precision is checked before the unit, so a call wrong in both reports the precision.
            if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
            {
                if ((0 <= ixEnum) && (ixEnum < ixMax))
                    m_DefaultDP[ixEnum] = NumDPs;
                else
                {
                    String msg = "Unit " + u.ToString() + " is outside the set of Time units.";
                    throw (new ArgumentOutOfRangeException("Time", msg));
                }
            }
            else
            {
                String str = NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString();
                throw (new ArgumentOutOfRangeException("Time", str));
            }

        }

        public static int[] GetAllDefaultDP()
        {
            // Returns a copy, so callers cannot alter the defaults through it.
            int[] values = new int[m_DefaultDP.Length];
            m_DefaultDP.CopyTo(values, 0);
            return values;
        }

        public static void SetAllDefaultDP(int[] NumDPs)
        {
            // A null array throws NullReferenceException here. The length must equal the number of
            // units.
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length)
            {
                for (int i = 0; i < NumDPs.Length; i++)
                {
                    // -1 leaves that unit unchanged. An out-of-range entry throws with none
                    // applied.
                    if (NumDPs[i] != -1)	// then use it to alter corresponding unit
                    {
                        if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
                            dp[i] = NumDPs[i];
                        else
                        {
                            String str = "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString();
                            throw (new ArgumentOutOfRangeException("Time", str));
                        }
                    }
                }
                m_DefaultDP = dp;

            }
            else
            {
                String msg = " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ";
                throw (new ArgumentOutOfRangeException("Time", msg));
            }

        }

    }

    //////////////////////////////////////////////////////////////////////
    // RotationalDelta
    //////////////////////////////////////////////////////////////////////

    public struct RotationalDelta
    {
        /// <summary>
        /// An angular offset held in degrees or in microseconds. Converting between the two needs a
        /// speed in RPM.
        /// </summary>
        private double m_value;		// Actual value
        private Units m_units;		// plus associated Units
        private double m_speed;		// plus associated rotational speed in RPM (optional, only used for unit 'distance')

        // ctors
        public RotationalDelta(double t, double speed, Units u)
        {
            this.m_value = t;
            this.m_units = u;
            this.m_speed = speed;
            // A struct constructor must assign every field before calling an instance method, so
            // SharedInit has to come after all three assignments.
            SharedInit();
        }

        public RotationalDelta(double t, double speed, string un)
        {
            this.m_value = t;
            this.m_units = UnitFor(un);
            this.m_speed = speed;
            SharedInit();
        }

        private void SharedInit()
        {
            // The cast truncates toward zero, so any speed with magnitude under 1, such as 0.5 or
            // -0.9, becomes 1, not only an exact zero.
            if ((int)this.m_speed == 0)
                this.m_speed = 1;	// to avoid crashes in calculation it is set non-zero
        }

        // Public utilities that allow a particular unit of RotationalDelta (m_units) to be altered.
        // The specified value is stored and units converted appropriately.
        public void SetValueTo(double t, double s, Units u)
        {
            this.m_value = t;
            this.m_units = u;
            this.m_speed = s;
            SharedInit();
        }

        public void SetValueTo(double t, double s, string un)
        {
            this.m_units = UnitFor(un);
            this.m_value = t;
            this.m_speed = s;
            SharedInit();
        }

        // Converters from stored values, to a supplied unit (u)
        public double GetValueAs(Units u, double speed, int DecPlaces)
        {
            return Math.Round(GetValueAs(u, speed), DecPlaces);
        }

        public double GetValueAs(Units u, double speed)
        {
            int fromIx = (int)this.m_units;
            int toIx = (int)u;

            double result;
            if (toIx != fromIx)
            {
                double coeff = slope[fromIx, toIx];		// may be 'zero'
                // Factor decides how speed enters: DdivideS for degrees to microseconds, DmultS
                // for the reverse.
                Factor go = Multiplier[fromIx, toIx];
                switch (go)
                {
                    case Factor.DmultS:   // remainder after subtracting whole turns of 360 degrees
                        // Degrees from microseconds: 6.0e-6 × µs × RPM, then % 360. The * and %
                        // bind left to right, so the wrap applies to the product. Example: 100000
                        // µs at 1000 RPM gives 600, then 240 degrees. A negative input keeps its
                        // sign, so -600 gives -240.
                        result = coeff * (m_value * speed) % (360.00);
                        break;
                    case Factor.DdivideS:
                        // Microseconds from degrees: 166666.67 × deg / RPM, with no wrap. Example:
                        // 6 degrees at 1000 RPM gives 1000 µs. The speed argument is used as
                        // passed, since SharedInit does not touch it, so a zero speed here yields
                        // infinity or NaN from the double division.
                        result = coeff * (m_value / speed);
                        break;
                    case Factor.DscaleS:  // between the two time units, no speed needed
                        result = coeff * m_value;
                        break;
                    case Factor.DnullS:
                    default:	// unexpected
                        result = m_value;
                        break;
                }
            }
            else
                result = this.m_value;

            return result;
        }


        // Converters to string
        // To string in default format, using member stored value and unit
        public override string ToString()
        {
            // Uses the unit's current default decimal places, unlike Time.ToString.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringRaw() // unformatted
        {
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        public string ToString(string format)
        {
            return (m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]));
        }

        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringAs(Units u, double speed)
        {
            // Speed goes into the temporary only for the constructor. Formatting uses just value
            // and unit.
            RotationalDelta t = new RotationalDelta(GetValueAs(u, speed), speed, u);
            return t.ToString(m_DefaultDP[(int)u]);
        }

        public string ToStringAs(Units u, double speed, int DecPlaces)
        {
            RotationalDelta t = new RotationalDelta(GetValueAs(u, speed), speed, u);
            return t.ToString(DecPlaces);
        }
        // Format used for saving and 'tag id' in Render
        public string ToStringTagId()
        {
            return m_value.ToString() + " " + m_Title[(int)m_units];
        }

        public string ToStringTagId(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        public string ToStringTagIdAs(Units u, double speed)
        {
            RotationalDelta t = new RotationalDelta(GetValueAs(u, speed), speed, u);
            return t.ToStringTagId(m_DefaultDP[(int)u]);
        }

        public string ToStringTagIdAs(Units u, double speed, int DecPlaces)
        {
            RotationalDelta t = new RotationalDelta(GetValueAs(u, speed), speed, u);
            return t.ToStringTagId(DecPlaces);
        }


        // Public accessor
        public Units Unit
        {
            get { return this.m_units; }
        }


        // Overloaded operators
        public static RotationalDelta operator +(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            // Both the result and the conversion of rhs use the left operand's speed. The right
            // operand's stored speed takes no part, so swapping operands can change more than the
            // unit.
            double speed = lhs.m_speed;	// LHS speed preferred!
            return new RotationalDelta(lhs.m_value + rhs.GetValueAs(u, speed), speed, u);
        }

        public static RotationalDelta operator -(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return new RotationalDelta(lhs.m_value - rhs.GetValueAs(u, speed), speed, u);
        }

        public static bool operator >(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return (lhs.m_value > rhs.GetValueAs(u, speed));
        }

        public static bool operator <(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return (lhs.m_value < rhs.GetValueAs(u, speed));
        }

        public static bool operator >=(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return (lhs.m_value >= rhs.GetValueAs(u, speed));
        }

        public static bool operator <=(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return (lhs.m_value <= rhs.GetValueAs(u, speed));
        }

        public static bool operator ==(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            // rhs is converted with lhs's speed, so comparing degrees with microseconds depends on
            // which operand is on the left.
            return (lhs.m_value == rhs.GetValueAs(u, speed));
        }

        public static bool operator !=(RotationalDelta lhs, RotationalDelta rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            double speed = lhs.m_speed;	// LHS speed preferred!
            return !(lhs.m_value == rhs.GetValueAs(u, speed));
        }

        public override bool Equals(object obj)
        {
            // Strictly should compare by value, with units checked if values are the same
            if (!(obj is RotationalDelta)) return false;
            // Speed is not compared, so values with equal value and unit but different speeds are
            // Equals.
            RotationalDelta other = (RotationalDelta)obj;
            return (m_value == other.m_value && m_units == other.m_units);
        }

        public override int GetHashCode()	// obligatory when overriding Equals()
        {
            return m_value.GetHashCode() ^ m_units.GetHashCode();
        }

        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;

        // Support for renditions of the unit enum
        // (From https://msdn.microsoft.com/en-us/library/system.enum%28v=vs.110%29.aspx)
        // Array of enum names as array of string
        // (return localised equivalent)
        public enum Units { degrees, microseconds, ClockPulses }
        private static string[] m_Title = { "@degrees", "@microseconds", "@ClockPulses" };
        public static string[] UnitNames	// as displayed to the user
        {
            get
            {
                int len = m_Title.Length;
                string[] array = new string[len];
                for (int i = 0; i < len; i++)
                    array[i] = Localise.Translate(m_Title[i]);

                return array;
            }
        }

        public static string UnitName(Units u)
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        // (Format used for saving and tag id)
        public static string UnitRawName(Units u)
        {
            return (Enum.GetName(typeof(Units), u));
        }

        public static string[] UnitRawNames
        {
            get
            {
                int len = m_Title.Length;
                string[] array = new string[len];
                for (int i = 0; i < len; i++)
                    array[i] = Enum.GetName(typeof(Units), i);

                return array;
            }
        }

        // Index of unit (as per the enum) associated with a given unit name
        // Will accept a unit's name, wherever it came from
        public static Units UnitFor(string name)
        {
            int Ends = Enum.GetNames(typeof(Units)).Length;	// one past last unit
            int j = -1;	// illegal
            bool found = false;

            // For each unit, see if it is a known Localised name,
            // or a value saved from current language (not the default),
            // or a localised default name
            for (j = 0; j < Ends; j++)
            {
                if (name == Localise.Translate(m_Title[j]))
                {
                    found = true;
                    break;
                }
                if (name == m_Title[j])
                {
                    found = true;
                    break;
                }
                if (name == Localise.TranslateToDefault(m_Title[j]))
                {
                    found = true;
                    break;
                }
            }

            // or, maybe it is raw...
            if (!found)
            {
                string[] rawUnitNames = Enum.GetNames(typeof(Units));
                for (j = 0; j < Ends; j++)
                    if (name == rawUnitNames[j])	// then something is seriously wrong!
                    {
                        found = true;
                        break;
                    }
            }

            if (!found)
                throw new ArgumentOutOfRangeException("RotationalDelta",
                    "Name " + name + " is not a known RotationalDelta unit.");

            return (Units)j;
        }

        // Name of unit (as displayed) for given index
        public static Units UnitFor(int ix)
        {
            Array array = Enum.GetValues(typeof(Units));

            if (ix >= 0 && ix < array.Length)	// then ok...
                return (Units)ix;
            else
                throw new ArgumentOutOfRangeException("RotationalDelta", "Unit index " + ix.ToString() + " is outside the set of RotationalDelta units.");
        }

        // Multipliers/divisors...
        private static double[,] slope = 
        {
		    { 1.0		    , 166666.6666666667, 333333.3333333333 }, // <= degrees
		    { 6.0e-6	, 1.0, 2.0 },  // <= microseconds
		    { 3.0e-6	, 0.5, 1.0 }  // <= clock pulses (Time's 2 MHz clock)
        };

        // Type of factor numerator - to save lots of if-then-else
        private enum Factor
        {
            DmultS,
            DdivideS,
            DnullS,
            DscaleS
        }
        private static Factor[,] Multiplier;
        /// <summary>
        /// Factor table indexed [from, to] like slope. Entry [1, 0] (microseconds to degrees) is
        /// never assigned, so it keeps the enum default, DmultS, because that member has value 0.
        /// Reordering Factor would change that conversion.
        /// </summary>
        static RotationalDelta()
        {
            Factor[,] factors = new Factor[3, 3];
            factors[0, 0] = Factor.DnullS;
            factors[0, 1] = Factor.DdivideS;
            factors[1, 1] = Factor.DnullS;
            factors[0, 2] = Factor.DdivideS;
            factors[1, 2] = Factor.DscaleS;
            factors[2, 1] = Factor.DscaleS;
            factors[2, 2] = Factor.DnullS;
            Multiplier = factors;
        }

        // DecPlaces for each enum member, set-up for display of default values, etc.
        private static int[] m_DefaultDP = { 2, 0, 0 };

        public static int GetUnitDefaultDP(Units u)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            int value = -1;
            if ((0 <= ixEnum) && (ixEnum < ixMax))
            {
                value = m_DefaultDP[ixEnum];
            }
            else
            {
                String msg = "Unit " + u.ToString() + " is outside the set of RotationalDelta units.";
                throw (new ArgumentOutOfRangeException("RotationalDelta", msg));
            }
            return value;
        }

        public static void SetUnitDefaultDP(Units u, int NumDPs)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
            {
                if ((0 <= ixEnum) && (ixEnum < ixMax))
                    m_DefaultDP[ixEnum] = NumDPs;
                else
                {
                    String msg = "Unit " + u.ToString() + " is outside the set of RotationalDelta units.";
                    throw (new ArgumentOutOfRangeException("RotationalDelta", msg));
                }
            }
            else
            {
                String str = NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString();
                throw (new ArgumentOutOfRangeException("RotationalDelta", str));
            }

        }

        public static int[] GetAllDefaultDP()
        {
            int[] values = new int[m_DefaultDP.Length];
            m_DefaultDP.CopyTo(values, 0);
            return values;
        }

        public static void SetAllDefaultDP(int[] NumDPs)
        {
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length)
            {
                for (int i = 0; i < NumDPs.Length; i++)
                {
                    // -1 leaves that unit unchanged. An out-of-range entry throws with none
                    // applied.
                    if (NumDPs[i] != -1)	// then use it to alter corresponding unit
                    {
                        if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
                            dp[i] = NumDPs[i];
                        else
                        {
                            String str = "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString();
                            throw (new ArgumentOutOfRangeException("RotationalDelta", str));
                        }
                    }
                }
                m_DefaultDP = dp;

            }
            else
            {
                String msg = " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ";
                throw (new ArgumentOutOfRangeException("RotationalDelta", msg));
            }

        }

    }

    //////////////////////////////////////////////////////////////////////
    // Current
    //////////////////////////////////////////////////////////////////////

    public struct Current
    {
        /// <summary>
        /// A current held in Amps or milliAmps, converted only on request.
        /// </summary>
        private double m_value;		// Actual value
        private Units m_units;		// plus associated Units

        // ctors
        public Current(double t, Units u)
        {
            this.m_value = t;
            this.m_units = u;
        }

        public Current(double t, string un)
        {
            this.m_value = t;
            this.m_units = UnitFor(un);
        }

        // Public utilities that allow a particular unit of Current (m_units) to be altered.
        // The specified value is stored and units converted appropriately.
        public void SetValueTo(double t, Units u)
        {
            this.m_value = t;
            this.m_units = u;
        }

        public void SetValueTo(double t, string un)
        {
            this.m_units = UnitFor(un);
            this.m_value = t;
        }

        // Converters from stored values, to a supplied unit (u)
        public double GetValueAs(Units u, int DecPlaces)
        {
            return Math.Round(GetValueAs(u), DecPlaces);
        }

        public double GetValueAs(Units u)
        {
            int fromIx = (int)this.m_units;
            int toIx = (int)u;

            double result;
            if (toIx != fromIx)
            {
                // Example: 250 milliAmps to Amps uses slope[1, 0] = 0.001, giving 0.25.
                double coeff = slope[fromIx, toIx];
                result = coeff * this.m_value;
            }
            else
                result = this.m_value;

            return result;
        }


        // Converters to string
        // To string in default format, using member stored value and unit
        public override string ToString()
        {
            // Formats with the unit's current default decimal places, which SetUnitDefaultDP can
            // change.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units])) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringRaw() // unformatted
        {
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " " + UnitRawName(m_units);
        }

        public string ToString(string format)
        {
            return (m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]));
        }

        public string ToString(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + Localise.Translate(m_Title[(int)m_units]);
        }

        public string ToStringAs(Units u)
        {
            Current t = new Current(GetValueAs(u), u);
            return t.ToString(m_DefaultDP[(int)u]);
        }

        public string ToStringAs(Units u, int DecPlaces)
        {
            Current t = new Current(GetValueAs(u), u);
            return t.ToString(DecPlaces);
        }
        // Format used for saving and 'tag id' in Render
        public string ToStringTagId()
        {
            return m_value.ToString() + " " + m_Title[(int)m_units];
        }

        public string ToStringTagId(int DecPlaces)
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces)) + " " + m_Title[(int)m_units];
        }

        public string ToStringTagIdAs(Units u)
        {
            Current t = new Current(GetValueAs(u), u);
            return t.ToStringTagId(m_DefaultDP[(int)u]);
        }

        public string ToStringTagIdAs(Units u, int DecPlaces)
        {
            Current t = new Current(GetValueAs(u), u);
            return t.ToStringTagId(DecPlaces);
        }


        // Public accessor
        public Units Unit
        {
            get { return this.m_units; }
        }


        // Overloaded operators
        public static Current operator +(Current lhs, Current rhs)
        {
            // Both operands are converted to Amps, so the result is always in Amps whatever the
            // input units. Example: 500 milliAmps + 1 Amps gives 1.5 Amps.
            double sum = (lhs.GetValueAs(Units.Amps) + rhs.GetValueAs(Units.Amps));

            return new Current(sum, Units.Amps);
        }

        public static Current operator -(Current lhs, Current rhs)
        {
            // As with +, the difference is always returned in Amps.
            double sum = (lhs.GetValueAs(Units.Amps) - rhs.GetValueAs(Units.Amps));

            return new Current(sum, Units.Amps);
        }

        public static bool operator >(Current lhs, Current rhs)
        {
            // Unlike + and -, comparisons convert only rhs, into lhs's unit.
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value > rhs.GetValueAs(u));
        }

        public static bool operator <(Current lhs, Current rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value < rhs.GetValueAs(u));
        }

        public static bool operator >=(Current lhs, Current rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value >= rhs.GetValueAs(u));
        }

        public static bool operator <=(Current lhs, Current rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value <= rhs.GetValueAs(u));
        }

        public static bool operator ==(Current lhs, Current rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return (lhs.m_value == rhs.GetValueAs(u));
        }

        public static bool operator !=(Current lhs, Current rhs)
        {
            Units u = lhs.m_units;	// LHS units preferred
            return !(lhs.m_value == rhs.GetValueAs(u));
        }

        public override bool Equals(object obj)
        {
            // Strictly should compare by value, with units checked if values are the same
            if (!(obj is Current)) return false;
            Current other = (Current)obj;
            return (m_value == other.m_value && m_units == other.m_units);
        }

        public override int GetHashCode()	// obligatory when overriding Equals()
        {
            return base.GetHashCode();
        }

        private static int m_minPrecision = Render.MinDecPlaces;
        private static int m_maxPrecision = Render.MaxDecPlaces;

        // Support for renditions of the unit enum
        // (From https://msdn.microsoft.com/en-us/library/system.enum%28v=vs.110%29.aspx)
        // Array of enum names as array of string
        // (return localised equivalent)
        public enum Units { Amps, milliAmps, microAmps }
        private static string[] m_Title = { "@Amps", "@milliAmps", "@microAmps" };
        public static string[] UnitNames	// as displayed to the user
        {
            get
            {
                int len = m_Title.Length;
                string[] array = new string[len];
                for (int i = 0; i < len; i++)
                    array[i] = Localise.Translate(m_Title[i]);

                return array;
            }
        }

        public static string UnitName(Units u)
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        // (Format used for saving and tag id)
        public static string UnitRawName(Units u)
        {
            return (Enum.GetName(typeof(Units), u));
        }

        public static string[] UnitRawNames
        {
            get
            {
                int len = m_Title.Length;
                string[] array = new string[len];
                for (int i = 0; i < len; i++)
                    array[i] = Enum.GetName(typeof(Units), i);

                return array;
            }
        }

        // Index of unit (as per the enum) associated with a given unit name
        // Will accept a unit's name, wherever it came from
        public static Units UnitFor(string name)
        {
            int Ends = Enum.GetNames(typeof(Units)).Length;	// one past last unit
            int j = -1;	// illegal
            bool found = false;

            // For each unit, see if it is a known Localised name,
            // or a value saved from current language (not the default),
            // or a localised default name
            for (j = 0; j < Ends; j++)
            {
                if (name == Localise.Translate(m_Title[j]))
                {
                    found = true;
                    break;
                }
                if (name == m_Title[j])
                {
                    found = true;
                    break;
                }
                if (name == Localise.TranslateToDefault(m_Title[j]))
                {
                    found = true;
                    break;
                }
            }

            // or, maybe it is raw...
            if (!found)
            {
                string[] rawUnitNames = Enum.GetNames(typeof(Units));
                for (j = 0; j < Ends; j++)
                    if (name == rawUnitNames[j])	// then something is seriously wrong!
                    {
                        found = true;
                        break;
                    }
            }

            if (!found)
                throw new ArgumentOutOfRangeException("Current",
                    "Name " + name + " is not a known Current unit.");

            return (Units)j;
        }

        // Name of unit (as displayed) for given index
        public static Units UnitFor(int ix)
        {
            Array array = Enum.GetValues(typeof(Units));

            if (ix >= 0 && ix < array.Length)	// then ok...
                return (Units)ix;
            else
                throw new ArgumentOutOfRangeException("Current", "Unit index " + ix.ToString() + " is outside the set of Current units.");
        }

        // Multipliers/divisors...
        private static double[,] slope = { { 1.0, 1000.0, 1.0e6 }, { 0.001, 1.0, 1000.0 }, { 1.0e-6, 0.001, 1.0 } };
        // DecPlaces for each enum member, set-up for display of default values, etc.
        private static int[] m_DefaultDP = { 3, 0, 0 };

        public static int GetUnitDefaultDP(Units u)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            int value = -1;
            if ((0 <= ixEnum) && (ixEnum < ixMax))
            {
                value = m_DefaultDP[ixEnum];
            }
            else
            {
                String msg = "Unit " + u.ToString() + " is outside the set of Current units.";
                throw (new ArgumentOutOfRangeException("Current", msg));
            }
            return value;
        }

        public static void SetUnitDefaultDP(Units u, int NumDPs)
        {
            int ixEnum = (int)u;
            int ixMax = m_DefaultDP.Length;
            if (NumDPs >= m_minPrecision && NumDPs <= m_maxPrecision)
            {
                if ((0 <= ixEnum) && (ixEnum < ixMax))
                    m_DefaultDP[ixEnum] = NumDPs;
                else
                {
                    String msg = "Unit " + u.ToString() + " is outside the set of Current units.";
                    throw (new ArgumentOutOfRangeException("Current", msg));
                }
            }
            else
            {
                String str = NumDPs.ToString() + " is an inappropriate precision for Unit " + u.ToString();
                throw (new ArgumentOutOfRangeException("Current", str));
            }

        }

        public static int[] GetAllDefaultDP()
        {
            int[] values = new int[m_DefaultDP.Length];
            m_DefaultDP.CopyTo(values, 0);
            return values;
        }

        public static void SetAllDefaultDP(int[] NumDPs)
        {
            int[] dp = (int[])m_DefaultDP.Clone();
            if (m_DefaultDP.Length == NumDPs.Length)
            {
                for (int i = 0; i < NumDPs.Length; i++)
                {
                    // Same rule as the other types: -1 skips a unit, and none is applied if one
                    // throws.
                    if (NumDPs[i] != -1)	// then use it to alter corresponding unit
                    {
                        if (NumDPs[i] >= m_minPrecision && NumDPs[i] <= m_maxPrecision)
                            dp[i] = NumDPs[i];
                        else
                        {
                            String str = "Decimal places " + NumDPs[i].ToString() + " is inappropriate for Unit index " + i.ToString();
                            throw (new ArgumentOutOfRangeException("Current", str));
                        }
                    }
                }
                m_DefaultDP = dp;

            }
            else
            {
                String msg = " Incorrect number of values " + NumDPs.Length.ToString() + " for Unit set ";
                throw (new ArgumentOutOfRangeException("Current", msg));
            }

        }

    }

    //////////////////////////////////////////////////////////////////////
    // SigDigits
    //////////////////////////////////////////////////////////////////////

    public static class SigDigits
    {
        // Usage: ValueAsFormattedString = SigDigits.ToSigDigits(ValueEntered, n);
        // where n is the number of significant digits to retain.
        // This function returns a string, rather than a number
        // If the value cannot be parsed, an empty string is returned

        public static string
        ToSigDigits(double value, int numDigits)
        {
            // retVal only counts digits. The returned text is trimmed.
            string retVal = String.Empty;
            string trimmed = String.Empty;
            try
            {
                // "G" rounds to numDigits significant figures. Parsing back and reformatting as
                // F99 turns exponent forms such as "1.2E+03" into plain fixed-point digits.
                string numFormat = @"{0:G" + numDigits.ToString() + "}";
                trimmed = Convert.ToDouble(String.Format(numFormat, value)).ToString("F99");

                trimmed = trimmed.TrimEnd(new Char[] { '0' });
                // Counts the significant digits left by dropping the point, the sign and leading
                // zeros. Any shortfall from numDigits is padded back as zeros; with none, a bare
                // trailing point is dropped. Example: 1.5 with 3 digits trims to "1.5", counts 2,
                // and becomes "1.50"; 123 with 3 digits trims to "123." and becomes "123".
                string point = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                retVal = trimmed.Replace(point, "").TrimStart(new Char[] { '0' }).Replace("-", "").TrimStart(new Char[] { '0' });
                if (numDigits > retVal.Length)
                    trimmed += new String('0', numDigits - retVal.Length);
                else if (trimmed.EndsWith(point))
                    trimmed = trimmed.Substring(0, trimmed.Length - point.Length);
            }
            catch (Exception)
            {
                // Any failure to format or parse back, such as with a negative digit count, lands
                // here and yields an empty string.
                trimmed = String.Empty;
            }

            return trimmed;
        }

    }


}
