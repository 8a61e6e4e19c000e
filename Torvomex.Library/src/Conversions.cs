/*
 * Defines two value types, Inductance and Delivery, that each pair a double with a unit enum and
 * convert between units by multiplying with a static slope table indexed [from, to]. Arithmetic
 * and comparison operators first convert the right operand into the left operand's unit, and for
 * Delivery also at the left operand's speed, then combine the raw numbers. Rendering reads
 * per-unit default decimal places and unit titles from static arrays that every instance shares,
 * so changing a default affects all values at once; UnitFor maps names back to enum values.
 * Delivery adds a speed and a per-unit turns count from byTurns, which GetValueAs uses to rescale
 * between per-turn and per-time units. SetUserDefinedUnits rewrites the static tables for the
 * UserDefined unit, and values built before it keep the turns count they copied.
 */
namespace Torvomex.Library {
    /// <summary>
    /// Stores the magnitude exactly as given in m_units; nothing normalises it, so instances in
    /// different units keep their own numbers until they are converted or compared.
    /// </summary>
    public struct Inductance  {
  
    public Inductance(double t, Inductance.Units u) 
        {
            m_value = t;
        m_units = u;
        }
        /// <summary>
        /// UnitFor resolves the name and throws ArgumentOutOfRangeException when no unit matches
        /// it.
        /// </summary>
        public Inductance(double t, string un) 
        {
            m_value = t;
        m_units = UnitFor(un);
        }
        public void SetValueTo(double t, Inductance.Units u) {
            m_value = t;
            m_units = u;
        }
        public void SetValueTo(double t, string un) {
            // UnitFor runs before m_value is assigned, so an unknown name throws and leaves both
            // fields as they were. Being a struct method, it changes only the variable it is
            // called on, never a copy held elsewhere.
            m_units = UnitFor(un);
            m_value = t;
        }
        // real access functions
        public double GetValueAs(Inductance.Units u, int DecPlaces) 
        {
            // Rounding happens after conversion, so it applies in the target unit: 1234 µH as
            // Henry is 0.001234, which rounds to 0.0012 at 4 places. Midpoints go to even, the
            // default of System.Math.Round.
            return System.Math.Round(GetValueAs(u), DecPlaces);
        }
        public double GetValueAs(Inductance.Units u) // note if == use as-is
        {
            // Enum values double as row and column indices into slope, so the order of Units must
            // match the table's rows and columns.
            int fromIx = (int)m_units;
            int toIx = (int)u;
            if (toIx != fromIx) 
            {
                // slope[from, to] scales a value given in the from unit: 2500 µH to milliHenry
                // uses slope[0,1] = 1E-3, giving 2.5.
                double f = slope[fromIx, toIx];
                return f * m_value;
            } 
            else 
            {
                return m_value;
            }
        }     

        // string conversions

        public override string ToString() {
            // Uses the unit's current entry in the shared m_DefaultDP, so SetUnitDefaultDP changes
            // how every Inductance in that unit renders. The title is passed through
            // Localise.Translate.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))+" "+Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringRaw() {
            // Invariant culture plus the enum name gives text that ignores the current culture and
            // language: 2.5 in milliHenry renders as "2.5 milliHenry".
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture)+" "+UnitRawName(m_units);
        }
        public string ToString(string format) {
            // The caller's format string goes straight to double.ToString, which uses the current
            // culture.
            return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToString(int DecPlaces) 
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces))+" "+Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringAs(Inductance.Units u) 
        {
            // Converts into u first, then formats with u's default decimal places rather than
            // those of the stored unit.
            Inductance tmp = new Inductance(GetValueAs(u),u);
            return tmp.ToString(m_DefaultDP[(int)u]);
        }
        public string ToStringAs(Inductance.Units u, int DecPlaces) 
        {
            Inductance tmp = new Inductance(GetValueAs(u),u);
            return tmp.ToString(DecPlaces);
        }

        // string conversions for use I Tag IDs: no language flag, no DP override
        public string ToStringTagId() {
            // The title is used untranslated and the number gets no decimal-place format, so the
            // text does not depend on Localise's language; double.ToString still follows the
            // current culture.
            return m_value.ToString()+" "+m_Title[(int)m_units];
        }
        public string ToStringTagId(int DecPlaces) 
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces))+" "+m_Title[(int)m_units];
        }
        public string ToStringTagIdAs(Inductance.Units u) 
        {
            Inductance tmp = new Inductance(GetValueAs(u),u);
            // Formats the converted value with the target unit's default decimal places, keeping
            // the title untranslated.
            return tmp.ToStringTagId(m_DefaultDP[(int)u]);
        }
        public string ToStringTagIdAs(Inductance.Units u, int DecPlaces) 
        {
            Inductance tmp = new Inductance(GetValueAs(u),u);
            return tmp.ToStringTagId(DecPlaces);
        }
        
        // public property
        public Inductance.Units Unit { get { return m_units; } }

        // operator overloads
        public static Inductance operator+(Inductance lhs, Inductance rhs) {
            // The result takes the left operand's unit, and rhs is converted into it first: 1 mH +
            // 500 µH gives 1.5 mH, while 500 µH + 1 mH gives 1500 µH.
            Inductance.Units u = lhs.m_units;
            return new Inductance(lhs.m_value + rhs.GetValueAs(u), u);
        }
        public static Inductance operator-(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return new Inductance(lhs.m_value - rhs.GetValueAs(u), u);
        }
        /// <summary>
        /// Each comparison converts rhs into lhs's unit and then compares the two doubles directly.
        /// </summary>
        public static bool operator>(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return lhs.m_value > rhs.GetValueAs(u);
        }
        public static bool operator<(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return lhs.m_value < rhs.GetValueAs(u);
        }
        public static bool operator>=(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return lhs.m_value >= rhs.GetValueAs(u);
        }
        public static bool operator<=(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return lhs.m_value <= rhs.GetValueAs(u);
        }
        public static bool operator==(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            // Exact double equality after conversion, so the result depends on the converted
            // product matching lhs's stored number bit for bit.
            return lhs.m_value == rhs.GetValueAs(u);
        }
        public static bool operator!=(Inductance lhs, Inductance rhs) {
            Inductance.Units u = lhs.m_units;
            return !(lhs.m_value == rhs.GetValueAs(u));
        }
        public override bool Equals(object obj) {
            if (!(obj is Inductance)) {
                return false;
            }
            // Unlike ==, this requires the same unit as well as the same number, so 1 mH and 1000
            // µH are not Equals even when == holds.
            return m_value==((Inductance)obj).m_value && m_units==((Inductance)obj).m_units;
        }
        public override int GetHashCode() {
            return base.GetHashCode ();
        }      

        // method to get available unit array 
        public static string[] UnitNames {
            get 
            {
                // Entries follow m_Title order, which matches the Units enum, so index i names
                // unit i.
                int numUnits = m_Title.Length;
                string[] names = new string[numUnits];
                for (int i=0; i<numUnits; i++) 
                {
                    names[i] = Localise.Translate(m_Title[i]);
                }
                return names;
            }
        }	

        // method to get name by language
        public static string UnitName(Inductance.Units u) 
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        public static string UnitRawName(Inductance.Units u) 
        {
            // Gives the untranslated enum name, which is what ToStringRaw writes and what
            // UnitFor's fallback pass accepts.
            return System.Enum.GetName(typeof(Inductance.Units),u);
        }

        // method to get Raw (untranslated) array 
        public static string[] UnitRawNames {
            get 
            {
                int numUnits = m_Title.Length;
                string[] names = new string[numUnits];
                for (int i=0; i<numUnits; i++) 
                {
                    // Enum.GetName with the int i returns the member whose value is i. The count
                    // comes from m_Title, so m_Title must have one entry per enum member.
                    names[i] = System.Enum.GetName(typeof(Inductance.Units),i);
                }
                return names;
            }
        }

        // method to translate name to Units
        public static Inductance.Units UnitFor(string name) {
            // For each unit in index order, this tries the translated title, the raw m_Title
            // entry, then Localise.TranslateToDefault of it. The first unit with any match wins,
            // so a name shared by two units resolves to the lower index.
            int numUnits = System.Enum.GetNames(typeof(Inductance.Units)).Length;
            int found = -1;
            bool foundIt = false;
            for (found = 0; found<numUnits; found++) {
                if (name==Localise.Translate(m_Title[found])) {
                    foundIt = true;
                    break;
                }
                if (name==m_Title[found]) {
                    foundIt = true;
                    break;
                }
                if (name==Localise.TranslateToDefault(m_Title[found])) {
                    foundIt = true;
                    break;
                }
            }
            // The bare enum names are tried only when no title form matched, so "Henry" is still
            // accepted when the titles translate differently.
            if (!foundIt) {
                string[] names = System.Enum.GetNames(typeof(Inductance.Units));
                for (found = 0; found<numUnits; found++) {
                    if (name==names[found]) {
                        foundIt = true;
                        break;
                    }
                }
            }
            // An exhausted loop leaves found equal to the unit count, so the flag, not the index,
            // decides whether a unit was found.
            if (!foundIt) {
                throw new System.ArgumentOutOfRangeException("Inductance","Name "+name+" is not a known Inductance unit.");
            }
            return (Inductance.Units)found;
        }
        public static Inductance.Units UnitFor(int ix) 
        {
            // Accepts 0 up to count-1. Because the enum members are numbered 0, 1, 2 in order, the
            // index can be cast directly.
            System.Array a = System.Enum.GetValues(typeof(Inductance.Units));
            if (ix>=0 && ix<a.Length) 
            {
                return (Inductance.Units)ix;
            }
            throw new System.ArgumentOutOfRangeException("Inductance","Unit index "+ix.ToString()+" is outside the set of Inductance units.");
        }



        // class property to get actual DP used by a Unit
        public static int GetUnitDefaultDP(Inductance.Units u) 
        {
            int uix = (int)u;
            int numUnits = m_DefaultDP.Length;
            int defaultDP = -1;
            // C# allows casting any int to the enum, for example (Units)7, so the index is checked
            // against the array before it is used.
            if (0<=uix && uix<numUnits) 
            {
                defaultDP = m_DefaultDP[uix];
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Inductance","Unit "+u.ToString()+" is outside the set of Inductance units.");
            }
            return defaultDP;
        }

        // class property to set DP for a Unit
        public static void SetUnitDefaultDP(Inductance.Units u, int NumDPs) 
        {
            int uix = (int)u;
            int numUnits = m_DefaultDP.Length;
            // Precision is checked before the unit, so a bad precision throws even for an invalid
            // unit. The limits are Render.MinDecPlaces and MaxDecPlaces.
            if (NumDPs< m_minPrecision || NumDPs> m_maxPrecision) 
            {
                throw new System.ArgumentOutOfRangeException("Inductance",NumDPs.ToString()+" is an inappropriate precision for Unit "+u.ToString());
            } 
            if (0<=uix && uix<numUnits) 
            {
                // Writes the static array, which changes the default rendering of every Inductance
                // in that unit.
                m_DefaultDP[uix] = NumDPs;
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Inductance","Unit "+u.ToString()+" is outside the set of Inductance units.");
            }
        }

        // class property to get Array of DPs
        public static int[] GetAllDefaultDP() 
        {
            int[] dps = new int[m_DefaultDP.Length];
            // Returns a copy, so a caller can change it without affecting the stored defaults.
            System.Array.Copy(m_DefaultDP, dps, m_DefaultDP.Length);
            return dps;
        }
        // class property to set Array of DPs
        public static void SetAllDefaultDP(int[] NumDPs) 
        {
            // Changes go into a clone that replaces m_DefaultDP only after every entry has passed.
            // A null NumDPs throws NullReferenceException when Length is read.
            int[] dp = (int[])m_DefaultDP.Clone();
            // The length must equal the unit count: {2, -1, 4} sets microHenry to 2 and Henry to 4
            // and leaves milliHenry unchanged, provided 2 and 4 lie within Render's limits.
            if (m_DefaultDP.Length==NumDPs.Length) 
            {
                for (int i=0; i<NumDPs.Length; i++) 
                {
                    // -1 leaves that unit's precision unchanged. An out-of-range entry throws with
                    // no precision changed.
                    if (NumDPs[i]!=-1) 
                    {
                        if (NumDPs[i]< m_minPrecision || NumDPs[i]> m_maxPrecision) 
                        {
                            throw new System.ArgumentOutOfRangeException("Inductance","Decimal places "+NumDPs[i].ToString()+" is inappropriate for Unit index "+i.ToString());
                        }
                        dp[i] = NumDPs[i];
                    }
                }
                m_DefaultDP = dp;
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Inductance"," Incorrect number of values "+NumDPs.Length.ToString()+" for Unit set ");
            }
        }

        /// <summary>
        /// The member order sets each unit's index into m_Title, slope and m_DefaultDP, so a new
        /// unit needs a matching entry in each of them.
        /// </summary>
        public enum Units {microHenry, milliHenry, Henry};
        
    // private section

        // internal private constants
        private static int m_minPrecision = Torvomex.Library.Render.MinDecPlaces; 
        /// <summary>
        /// Both limits are read once when the type is initialised.
        /// </summary>
        private static int m_maxPrecision = Torvomex.Library.Render.MaxDecPlaces; 
        
    // conversion factors, essentially a table of conversions rom lhs to rhs, indexed by languages above
        private static string[] m_Title = new string[] { "@microHenry", "@milliHenry", "@Henry"};

        // This table converts between units directly
        private static double[,] slope = new double[,] {
           //                   microHenry milliHenry      Henry
           /* microHenry */ {          1.0,     1E-3,     1E-6 },
           /* milliHenry */ {       1000.0,      1.0,     1E-3 },
           /*      Henry */ {         1E+6,   1000.0,      1.0 },
           };

        // Save default precision used when rendering values.
        private static int[] m_DefaultDP = new int[] {1, 3, 5};

        // internal members
        private double m_value;  // stored value
        /// <summary>
        /// Together with m_value this is the whole state. A default Inductance holds 0 in
        /// microHenry, because microHenry is enum value 0.
        /// </summary>
        private Inductance.Units m_units;
    }

    /// <summary>
    /// Holds an amount, its unit, a speed and a turns count copied from byTurns for that unit. The
    /// turns count is copied when the value is built, so a later SetUserDefinedUnits does not
    /// change existing values.
    /// </summary>
    public struct Delivery  {

        /// <summary>
        /// The member order indexes m_Title, slope, byTurns and m_DefaultDP. UserDefined must stay
        /// last, because SetUserDefinedUnits updates every index except the final one.
        /// </summary>
        public enum Units {
            mm3perst, ccperMin, LperMin, LperHr, 
            ccper50, ccper100, ccper125, ccper200, ccper250, ccper300, ccper500, ccper1000, UserDefined
            };
        
        private void SharedInit() {
            // The cast truncates toward zero, so any speed strictly between -1 and 1, such as 0.5,
            // becomes 1, while 1.5 stays 1.5.
            if ((int)m_speed==0) {
                m_speed = 1;
            }
        }
    
        /// <summary>
        /// A delivery per stroke in mm3 at the given speed.
        /// </summary>
        public Delivery(double t, double s) : this(t, s, Units.mm3perst)
        {
        }

        public Delivery(double t, double s, Delivery.Units u) 
        {
            m_units = u;
            m_value = t;
            m_speed = s;
            // A positive entry makes GetValueAs rescale this value by speed when it is converted
            // to another unit; units with 0 skip that step.
            m_turns = byTurns[(int)m_units];
            // Runs last so the speed guard sees the speed that was just assigned.
            SharedInit();
        }

        public Delivery(double t, double s, string un) 
        {
            // UnitFor throws on an unknown name before any field is assigned.
            m_units = UnitFor(un);
            m_value = t;
            m_speed = s;
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }
        /// <summary>
        /// Sets the fields the same way the constructor does and re-reads byTurns, so calling it
        /// after SetUserDefinedUnits picks up the new UserDefined turns.
        /// </summary>
        public void SetValueTo(double t, double s, Delivery.Units u)  {
            m_units = u;
            m_value = t;
            m_speed = s;
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }
        public void SetValueTo(double t, double s, string un)  {
            m_units = UnitFor(un);
            m_value = t;
            m_speed = s;
            m_turns = byTurns[(int)m_units];
            SharedInit();
        }


        public Delivery RoundedTo(int DecPlaces) {
            // Keeps the speed and unit. Building through the constructor re-reads byTurns for the
            // unit and applies the speed guard again.
            return new Delivery(System.Math.Round(m_value,  DecPlaces), m_speed, m_units);
        }

        // real access functions
        public double GetValueAs(Delivery.Units u, double speed, int DecPlaces) 
        {
            // Rounds in the target unit after the speed-dependent conversion.
            return System.Math.Round(GetValueAs(u, speed), DecPlaces);
        }
        public double GetValueAs(Delivery.Units u, double speed) // note if == use as-is
        {
            int fromIx = (int)m_units;
            int toIx = (int)u;
            // When the units match, the stored value is returned and the speed argument is
            // ignored.
            if (toIx != fromIx) 
            {
                double f = slope[fromIx, toIx];
                double val;
                int turns;
                // Handle conversion to speed sensitive, before we apply any
                // speed dependent numeric multiplier factors.
                // rpm = ml/sec / ml/turn * 60 sec/min
                if ((int)speed==0) 
                {
                    speed = 1;
                }
                val = m_value;
                // A source unit with turns first becomes a per-time amount: 20 in mm3perst at
                // speed 1500 gives 20*1500/1000 = 30.
                if (m_turns>0) 
                {
                    val = (m_value*speed)/m_turns; // ml/sec * (turns/min)/(turns/ml) = turns/min
                }
                // slope only rescales volume and time, for example 0.001 into LperMin and 0.06
                // into LperHr. The rows of units with turns hold 1.0 among themselves because the
                // turns steps do that scaling.
                val *= f;

                // Handle conversion from speed sensitive
                turns = byTurns[toIx];
                // A target unit with turns divides back by speed: 30 into ccper100 at speed 1500
                // gives 30*100/1500 = 2, and into mm3perst gives 30*1000/1500 = 20.
                if (turns>0) 
                {
                    val = (val*turns)/speed;
                }
                return val;
            } 
            else 
            {
                return m_value;
            }
        }     

        // string conversions

        public override string ToString() {
            // Renders using the stored unit's shared default decimal places and its title passed
            // through Localise.Translate.
            return m_value.ToString(Render.ToDecPlaces(m_DefaultDP[(int)m_units]))+" "+Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringRaw() {
            return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture)+" "+UnitRawName(m_units);
        }
        public string ToString(string format) {
            return m_value.ToString(format) + " " + Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToString(int DecPlaces) 
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces))+" "+Localise.Translate(m_Title[(int)m_units]);
        }
        public string ToStringAs(Delivery.Units u, double speed) 
        {
            // Converts at the given speed, then formats with the target unit's default decimal
            // places; the temporary value's constructor also applies the speed guard.
            Delivery tmp = new Delivery(GetValueAs(u, speed), speed, u);
            return tmp.ToString(m_DefaultDP[(int)u]);
        }
        public string ToStringAs(Delivery.Units u, double speed, int DecPlaces) 
        {
            Delivery tmp = new Delivery(GetValueAs(u, speed), speed, u);
            return tmp.ToString(DecPlaces);
        }

        // string conversions for use I Tag IDs: no language flag, no DP override
        public string ToStringTagId() {
            // The title is used untranslated and the number gets no decimal-place format, so the
            // text does not depend on the language.
            return m_value.ToString()+" "+m_Title[(int)m_units];
        }
        public string ToStringTagId(int DecPlaces) 
        {
            return m_value.ToString(Render.ToDecPlaces(DecPlaces))+" "+m_Title[(int)m_units];
        }
        public string ToStringTagIdAs(Delivery.Units u, double speed) 
        {
            Delivery tmp = new Delivery(GetValueAs(u, speed), speed, u);
            return tmp.ToStringTagId(m_DefaultDP[(int)u]);
        }
        public string ToStringTagIdAs(Delivery.Units u, double speed, int DecPlaces) 
        {
            Delivery tmp = new Delivery(GetValueAs(u,speed), speed, u);
            return tmp.ToStringTagId(DecPlaces);
        }

        // public property
        public Delivery.Units Unit { get { return m_units; } }
        
        // operator overloads
        public static Delivery operator+(Delivery lhs, Delivery rhs) {
            // The result takes lhs's unit and speed, and rhs is converted at lhs's speed while its
            // own speed is ignored: 20 mm3perst at 1500 plus 30 ccperMin gives 20 + 20 = 40
            // mm3perst at 1500.
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return new Delivery(lhs.m_value + rhs.GetValueAs(u, speed), speed, u);
        }
        public static Delivery operator-(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return new Delivery(lhs.m_value - rhs.GetValueAs(u, speed), speed, u);
        }
        /// <summary>
        /// Each comparison converts rhs into lhs's unit at lhs's speed, then compares the doubles
        /// directly.
        /// </summary>
        public static bool operator>(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return lhs.m_value > rhs.GetValueAs(u, speed);
        }
        public static bool operator<(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return lhs.m_value < rhs.GetValueAs(u, speed);
        }
        public static bool operator>=(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return lhs.m_value >= rhs.GetValueAs(u, speed);
        }
        public static bool operator<=(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return lhs.m_value <= rhs.GetValueAs(u, speed);
        }
        public static bool operator==(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            // Exact double equality after conversion at lhs's speed; rhs's stored speed plays no
            // part.
            return lhs.m_value == rhs.GetValueAs(u, speed);
        }
        public static bool operator!=(Delivery lhs, Delivery rhs) {
            Delivery.Units u = lhs.m_units;
            double speed = lhs.m_speed;
            return !(lhs.m_value == rhs.GetValueAs(u, speed));
        }
        public override bool Equals(object obj) {
            if (!(obj is Delivery)) {
                return false;
            }
            // Compares only value and unit, so two deliveries that differ only in speed are
            // Equals.
            return m_value==((Delivery)obj).m_value && m_units==((Delivery)obj).m_units;
        }
        public override int GetHashCode() {
            // Hashes the same two fields that Equals compares, so values that are Equals get equal
            // hashes.
            return m_value.GetHashCode() ^ m_units.GetHashCode();
        }      

        // method to get available unit array 
        public static string[] UnitNames {
            get 
            {
                int numUnits = m_Title.Length;
                string[] names = new string[numUnits];
                for (int i=0; i<numUnits; i++) 
                {
                    // After SetUserDefinedUnits, the last entry is the caller's name passed
                    // through Localise.Translate.
                    names[i] = Localise.Translate(m_Title[i]);
                }
                return names;
            }
        }	

        // method to get name by language
        public static string UnitName(Delivery.Units u) 
        {
            return Localise.Translate(m_Title[(int)u]);
        }

        public static string UnitRawName(Delivery.Units u) 
        {
            return System.Enum.GetName(typeof(Delivery.Units),u);
        }

        // method to get Raw (untranslated) array 
        public static string[] UnitRawNames {
            get 
            {
                int numUnits = m_Title.Length;
                string[] names = new string[numUnits];
                for (int i=0; i<numUnits; i++) 
                {
                    // The last entry is always the enum name "UserDefined", whatever name
                    // SetUserDefinedUnits stored.
                    names[i] = System.Enum.GetName(typeof(Delivery.Units),i);
                }
                return names;
            }
        }

        // method to translate name to Units
        public static Delivery.Units UnitFor(string name) {
            int numUnits = System.Enum.GetNames(typeof(Delivery.Units)).Length;
            int found = -1;
            bool foundIt = false;
            // The name given to SetUserDefinedUnits can be matched here, because it replaces
            // m_Title's last entry.
            for (found = 0; found<numUnits; found++) {
                if (name==Localise.Translate(m_Title[found])) {
                    foundIt = true;
                    break;
                }
                if (name==m_Title[found]) {
                    foundIt = true;
                    break;
                }
                if (name==Localise.TranslateToDefault(m_Title[found])) {
                    foundIt = true;
                    break;
                }
            }
            if (!foundIt) {
                string[] names = System.Enum.GetNames(typeof(Delivery.Units));
                for (found = 0; found<numUnits; found++) {
                    if (name==names[found]) {
                        foundIt = true;
                        break;
                    }
                }
            }
            if (!foundIt) {
                throw new System.ArgumentOutOfRangeException("Delivery","Name "+name+" is not a known delivery unit.");
            }
            return (Delivery.Units)found;
        }
        public static Delivery.Units UnitFor(int ix) 
        {
            System.Array a = System.Enum.GetValues(typeof(Delivery.Units));
            // Accepts 0 to 12. The enum members are numbered consecutively from 0, so the index
            // casts directly.
            if (ix>=0 && ix<a.Length) 
            {
                return (Delivery.Units)ix;
            }
            throw new System.ArgumentOutOfRangeException("Delivery","Unit index "+ix.ToString()+" is outside the set of delivery units.");
        }


        /// <summary>
        /// Reconfigures the UserDefined unit in the static tables, which every Delivery shares.
        /// Existing UserDefined values keep their old turns count, so call this before building
        /// them.
        /// </summary>
        public static void SetUserDefinedUnits(string name, double factor, bool bySpeed) {

            double scale;
            int byTurn;
            int defaultUnit = (int)Torvomex.Library.Delivery.Units.mm3perst; 
            int named = (int)Torvomex.Library.Delivery.Units.UserDefined;
            // One less than the enum count, so the loop fills every row and column except the
            // UserDefined-to-UserDefined cell, which keeps its 1.0.
            int numUnits = System.Enum.GetValues(typeof(Delivery.Units)).Length-1;
          

            // Renames the unit for everything that reads m_Title: rendering, UnitNames and
            // UnitFor.
            m_Title[named] = name;
            if (bySpeed) {
                // Scales mm3perst's 1000 turns and truncates to int: 0.4 gives 400, and 0.4005
                // also gives 400. The slope entries are then copied from mm3perst's unchanged.
                byTurn = (int)(factor*byTurns[defaultUnit]);
                scale = 1;
            } else {
                // With no turns, GetValueAs applies no speed step for this unit, and the factor
                // scales mm3perst's slopes instead.
                byTurn = 0;
                scale = factor;
            }
            byTurns[named] = byTurn;
            for (int i=0; i < numUnits; i++) {
                // Each column entry is mm3perst's scaled by the factor, and the row holds its
                // reciprocal: factor 2 gives slope[LperMin, UserDefined] = 2000 and
                // slope[UserDefined, LperMin] = 0.0005. A factor of 0 gives zeros and infinite
                // reciprocals, as double division yields.
                slope[i,named] = scale*slope[i,defaultUnit];
                slope[named, i] = 1/slope[i,named];
            }

        }

        public static double UserFactor 
        { 
            get 
            {
                double factor;
                int named = (int)Torvomex.Library.Delivery.Units.UserDefined;
                int defaultUnit = (int)Torvomex.Library.Delivery.Units.mm3perst; 
                // Recovers the factor: with turns, 400/1000 gives 0.4, so by-speed factors come
                // back truncated to three decimals. Without turns, slope[mm3perst, mm3perst] is
                // 1.0, so the stored scale is returned.
                if (byTurns[named]>0) {
                    factor = ((double)byTurns[named]/(double)byTurns[defaultUnit]);
                } else {
                    factor = slope[defaultUnit,named]/slope[defaultUnit,defaultUnit];
                }
                return factor; 
            }
        }

        public static bool UserByRPM 
        { 
            get 
            {
                int named = (int)Torvomex.Library.Delivery.Units.UserDefined;
                // True after a by-speed setup with a factor of at least 0.001. It is also true
                // before any setup, because byTurns starts the user entry at 400.
                return (byTurns[named]>0); 
            }
        }

        // class property to get actual DP used by a Unit
        public static int GetUnitDefaultDP(Delivery.Units u) 
        {
            int uix = (int)u;
            int numUnits = m_DefaultDP.Length;
            int defaultDP = -1;
            // C# allows casting any int to the enum, so the index is checked against the 13-entry
            // array before it is used.
            if (0<=uix && uix<numUnits) 
            {
                defaultDP = m_DefaultDP[uix];
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Delivery","Unit "+u.ToString()+" is outside the set of Delivery units.");
            }
            return defaultDP;
        }

        // class property to set DP for a Unit
        public static void SetUnitDefaultDP(Delivery.Units u, int NumDPs) 
        {
            int uix = (int)u;
            int numUnits = m_DefaultDP.Length;
            // Precision is checked before the unit, against Render's limits.
            if (NumDPs< m_minPrecision || NumDPs> m_maxPrecision) 
            {
                throw new System.ArgumentOutOfRangeException("Delivery",NumDPs.ToString()+" is an inappropriate precision for Unit "+u.ToString());
            } 
            if (0<=uix && uix<numUnits) 
            {
                // Writes the static array, which changes the rendering of every Delivery in that
                // unit.
                m_DefaultDP[uix] = NumDPs;
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Delivery","Unit "+u.ToString()+" is outside the set of Delivery units.");
            }
        }

        // class property to get Array of DPs
        public static int[] GetAllDefaultDP() 
        {
            int[] dps = new int[m_DefaultDP.Length];
            // Returns a copy, so a caller can change it without affecting the stored defaults.
            System.Array.Copy(m_DefaultDP, dps, m_DefaultDP.Length);
            return dps;
        }
        // class property to set Array of DPs
        public static void SetAllDefaultDP(int[] NumDPs) 
        {
            int[] dp = (int[])m_DefaultDP.Clone();
            // NumDPs must hold one entry per unit, 13 in all; the clone replaces m_DefaultDP only
            // after every entry has passed.
            if (m_DefaultDP.Length==NumDPs.Length) 
            {
                for (int i=0; i<NumDPs.Length; i++) 
                {
                    // -1 leaves that unit unchanged. A bad entry throws with no entry stored.
                    if (NumDPs[i]!=-1) 
                    {
                        if (NumDPs[i]< m_minPrecision || NumDPs[i]> m_maxPrecision) 
                        {
                            throw new System.ArgumentOutOfRangeException("Delivery","Decimal places "+NumDPs[i].ToString()+" is inappropriate for Unit index "+i.ToString());
                        }
                        dp[i] = NumDPs[i];
                    }
                }
                m_DefaultDP = dp;
            } 
            else 
            {
                throw new System.ArgumentOutOfRangeException("Delivery"," Incorrect number of values "+NumDPs.Length.ToString()+" for Unit set ");
            }
        }

        // internal private constants
    private static int m_minPrecision = Torvomex.Library.Render.MinDecPlaces; 
        private static int m_maxPrecision = Torvomex.Library.Render.MaxDecPlaces; 
   
    // conversion factors, essentially a table of conversions rom lhs to rhs, indexed by languages above
        private static string[] m_Title = new string[] { 
            "@mm3perst",    "@ccperMin", "@LperMin",
        "@LperHr", "@ccper50",    "@ccper100",  "@ccper125",
        "@ccper200",    "@ccper250", "@ccper300", "@ccper500",
        "@ccper1000",   "UserDefined" };
        
        // This table converts between units directly; no speed considered
        private static double[,] slope = new double[,] {
           //    mm3perst   ccperMin   LperMin      LperHr    ccper50 ccper100   ccper125 ccper200   ccper250    ccper300 ccper500    ccper1000 UserDefined
        /* mm3perst   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccperMin   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* LperMin    */ { 1000.0,       1000.0,        1.0,        60.0,    1000.0,   1000.0,  1000.0,  1000.0,      1000.0,  1000.0,   1000.0,  1000.0,  1000.0 },
        /* LperHr     */ { 1.0/0.06,   (1.0/0.06), (1.0/60.0),      1.0, 1.0/0.06,  1.0/0.06, 1.0/0.06, 1.0/0.06,  1.0/0.06,1.0/0.06, 1.0/0.06, 1.0/0.06, 1.0/0.06 },
        /* ccper50    */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper100   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper125   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper200   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper250   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper300   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper500   */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* ccper1000  */ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        /* UserDefined*/ { 1.0,          1.0,        0.001,        0.06,       1.0,      1.0,     1.0,     1.0,         1.0,     1.0,      1.0,     1.0,     1.0 },
        };

        // converts between used turns per (volume or time?) units when these units are the speed basis for the turns
        // these depends on Speed 

        private static int[] byTurns = new int[] {
           /* mm3perst */                     1000,
           /* Direct units so turns NA */     0,0,0,
       /* MarkIII Cap volumes */   50,100,125,200,250,300,500,1000,
         /* UserDefined */        400
       };

        // default DPs
        private static int[] m_DefaultDP = new int[] { 1,1,2,2,1,1,1,1,1,1,1,1,1};

        // internal members
        private double m_value;  // stored value
        /// <summary>
        /// Used by the operators to convert the right operand; GetValueAs and the ToStringAs
        /// methods take a speed argument instead.
        /// </summary>
        private double m_speed;
        /// <summary>
        /// The byTurns entry for m_units, copied when the value was built or last set.
        /// </summary>
        private int m_turns;
        /// <summary>
        /// A default Delivery is built without running a constructor, so it holds mm3perst with
        /// zero speed and zero turns.
        /// </summary>
        private Delivery.Units m_units;
        
    }
   
}
