/*
 * Checks the SI quantity types: conversion between units, comparison and arithmetic, text formats,
 * parsing and the per-unit decimal places. Convert, ConvertAtSpeed and Relation turn a type name
 * from InlineData into the matching constructor that takes a unit name as text. Each type's
 * UnitFor then picks the target unit, so one theory covers many types. Every conversion is checked
 * in both directions within a relative tolerance. Default decimal places are static for each type,
 * so the tests that change them restore them in a finally block. en-GB fixes the decimal point
 * used in the expected texts.
 */
using System;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Library
{
    /// <summary>
    /// Job 15: SI quantities. Texts here use the untranslated "@" unit ids, so they do not depend
    /// on the language loaded; translated names are in LocaliseTests.
    /// </summary>
    [UseCulture("en-GB")]
    public class QuantityTests
    {
        [Fact]
        public void Quantity_IsConvertedComparedCombinedSavedAndReadBack()
        {
            Power heater = new Power(1500, Power.Units.watts);
            // 1 kW plus 1500 W is 2.5 kW, since the sum keeps the left side's unit.
            Power total = new Power(1, Power.Units.kilowatts) + heater;

            Assert.Equal(1.5, heater.GetValueAs(Power.Units.kilowatts));
            Assert.True(total > heater);
            // Converted to watts with 0 places, 2.5 kW becomes "2500 @W".
            string saved = total.ToStringTagIdAs(Power.Units.watts, 0);
            Assert.Equal("2500 @W", saved);

            // SIparts splits the saved text into its number and its unit id. The constructor that
            // takes a unit name accepts the "@W" form.
            SIparts parts = new SIparts(saved);
            Assert.True(new Power(parts.Number, parts.UnitName) == total);
        }

        // One row per quantity: each has its own table, read here both ways.
        [Theory]
        [InlineData("Advance", 10, "mmA", "DPA", 12.658)]
        [InlineData("Capacitance", 4700, "picoFarad", "microFarad", 0.0047)]
        [InlineData("Current", 250, "milliAmps", "Amps", 0.25)]
        [InlineData("Distance", 25, "millimetres", "centimetres", 2.5)]
        [InlineData("EventRate", 2, "ips", "ipm", 120)]
        [InlineData("Fraction", 0.25, "scalar", "percentage", 25)]
        [InlineData("Frequency", 1.5, "kilohertz", "hertz", 1500)]
        [InlineData("Inductance", 5, "microHenry", "milliHenry", 0.005)]
        [InlineData("Power", 1500, "watts", "kilowatts", 1.5)]
        [InlineData("Pressure", 2, "bar", "psi", 29.00752354)]
        [InlineData("Resistance", 2, "kiloohms", "ohms", 2000)]
        [InlineData("Temperature", 100, "degC", "degF", 212)]
        [InlineData("Time", 90, "Minutes", "Hours", 1.5)]
        [InlineData("Voltage", 1.2, "Volts", "millivolts", 1200)]
        [InlineData("Volume", 0.5, "metre3", "Litre", 500)]
        public void Convert_GivesTheSameQuantityInEitherUnit(string type, double value, string from, string to, double expected)
        {
            // Temperature is a case with an offset: 100 degC gives 212 degF, and 212 degF must
            // give 100 back.
            AssertClose(expected, Convert(type, value, from, to));
            // Converting the expected value back checks the inverse conversion as well, not only
            // the forward one.
            AssertClose(value, Convert(type, expected, to, from));
        }

        // 50 mm3 a stroke at 1500 rpm is 75 cc a minute; 6 degrees at 1000 rpm last 1000 us.
        [Theory]
        [InlineData("Delivery", 50, "mm3perst", 1500, "ccperMin", 75)]
        [InlineData("Flow", 30, "ccper1000", 1500, "ccperMin", 45)]
        [InlineData("RotationalDelta", 6, "degrees", 1000, "microseconds", 1000)]
        public void Convert_UsesTheSpeedForPerStrokeUnits(string type, double value, string from, double rpm, string to, double expected)
        {
            // Flow works the same way: 30 ccper1000 at 1500 rpm is 30*1500/1000 = 45 ccperMin. The
            // speed is passed both to the constructor and to GetValueAs.
            AssertClose(expected, ConvertAtSpeed(type, value, from, rpm, to));
            AssertClose(value, ConvertAtSpeed(type, expected, to, rpm, from));
        }

        [Fact]
        public void RotationalDelta_DegreesFromTimeWrapToOneTurn()
        {
            // At 1000 rpm one turn takes 60000 us, so 100000 us is 600 degrees, which wraps to 600
            // - 360 = 240.
            RotationalDelta delay = new RotationalDelta(100000, 1000, RotationalDelta.Units.microseconds);

            AssertClose(240, delay.GetValueAs(RotationalDelta.Units.degrees, 1000));
        }

        // Each quantity's six operators, the right side converted into the left side's unit.
        [Theory]
        [InlineData("Power", 2, "kilowatts", 1500, "watts", ">")]
        [InlineData("Pressure", 1, "bar", 15, "psi", "<")]
        [InlineData("Temperature", 10, "degC", 51, "degF", "<")]
        [InlineData("Time", 90, "Minutes", 1.5, "Hours", "==")]
        public void Operators_CompareAcrossUnits(string type, double a, string ua, double b, string ub, string expected)
        {
            // For example, 10 degC is 50 degF, which is below 51 degF. 1 bar is about 14.5 psi,
            // which is below 15. 90 minutes equals 1.5 hours.
            Assert.Equal(expected, Relation(type, a, ua, b, ub));
        }

        [Fact]
        public void Combine_KeepsTheLeftUnit_AndEqualsAlsoComparesUnits()
        {
            // 2 s minus 500 ms is 1.5 s, given in seconds, the left side's unit.
            Time left = new Time(2, Time.Units.Seconds) - new Time(500, Time.Units.Milliseconds);
            Power kilo = new Power(1, Power.Units.kilowatts);
            Power watts = new Power(1000, Power.Units.watts);

            Assert.Equal("1.5 @Secs", left.ToStringTagId());
            // == compares values across units, while Equals also needs the same unit, so 1 kW and
            // 1000 W differ there.
            Assert.True(kilo == watts);
            Assert.False(kilo.Equals(watts));
        }

        [Fact]
        public void Angle_SumsAndDifferencesStayWithinOneTurn()
        {
            Angle.Units deg = Angle.Units.degrees;

            // 350+20 = 370 wraps to 10, and 10-20 = -10 wraps to 350. A sum of exactly 300+60
            // stays at 360 rather than 0, and is compared with no precision given.
            Assert.Equal(10, (new Angle(350, deg) + new Angle(20, deg)).GetValueAs(deg), 9);
            Assert.Equal(350, (new Angle(10, deg) - new Angle(20, deg)).GetValueAs(deg), 9);
            Assert.Equal(360, (new Angle(300, deg) + new Angle(60, deg)).GetValueAs(deg));
        }

        [Fact]
        public void CountsRatesAndFractions_AddAndSubtractWithoutWrapping()
        {
            Natural.Units n = Natural.Units.count;
            EventRate.Units ips = EventRate.Units.ips, ipm = EventRate.Units.ipm;
            Fraction.Units f = Fraction.Units.scalar;

            // These types do not wrap: counts reach 400 or go below zero. 2+5 = 7 ips is 420 ipm,
            // and 1-4 = -3 ips is -180 ipm.
            Assert.Equal(400, (new Natural(300, n) + new Natural(100, n)).GetValueAs(n), 9);
            Assert.Equal(-5, (new Natural(5, n) - new Natural(10, n)).GetValueAs(n), 9);
            Assert.Equal(420, (new EventRate(2, ips) + new EventRate(5, ips)).GetValueAs(ipm), 9);
            Assert.Equal(-180, (new EventRate(1, ips) - new EventRate(4, ips)).GetValueAs(ipm), 9);
            Assert.Equal(400, (new Fraction(300, f) + new Fraction(100, f)).GetValueAs(f), 9);
            Assert.Equal(-0.25, (new Fraction(0.25, f) - new Fraction(0.5, f)).GetValueAs(f), 9);
        }

        [Fact]
        public void Equals_WithAnotherType_IsFalse()
        {
            // A boxed double with the same number still is not equal. The type name is the failure
            // message, so a failing type is named.
            foreach (object q in OneOfEach())
                Assert.False(q.Equals(1.5), q.GetType().Name);
        }

        // Raw text is for other machines, so it keeps the decimal point under any culture.
        [Fact, UseCulture("de-DE")]
        public void ToStringRaw_WritesADecimalPointUnderACommaCulture()
        {
            // Reflection is used because OneOfEach holds unrelated types with no shared
            // declaration of ToStringRaw. Under de-DE, culture formatting would write "1,5".
            foreach (object q in OneOfEach())
                Assert.StartsWith("1.5 ", (string)q.GetType().GetMethod("ToStringRaw").Invoke(q, null));
        }

        // The examples in Power's own comments.
        [Fact]
        public void Power_FormatsAsItsCommentsShow()
        {
            Power p = new Power(1500, Power.Units.watts);

            // Raw text uses the enum name. TagIdAs without a place count uses the target unit's
            // default, 5 places for megawatts here, while 8 is given explicitly below.
            Assert.Equal("1500 watts", p.ToStringRaw());
            Assert.Equal("1500.0 @W", p.ToStringTagId(1));
            Assert.Equal("0.00150 @MW", p.ToStringTagIdAs(Power.Units.megawatts));
            Assert.Equal("0.00150000 @MW", p.ToStringTagIdAs(Power.Units.megawatts, 8));
        }

        [Fact]
        public void UnitFor_RejectsUnknownNamesAndIndexes()
        {
            // There are four units, indexes 0 to 3, and "kw" is not one of the names.
            Assert.Throws<ArgumentOutOfRangeException>(() => Power.UnitFor("kw"));
            Assert.Throws<ArgumentOutOfRangeException>(() => Power.UnitFor(-1));
            Assert.Throws<ArgumentOutOfRangeException>(() => Power.UnitFor(4));
            Assert.Equal(Power.Units.megawatts, Power.UnitFor(3));
        }

        [Fact]
        public void SetUnitDefaultDP_TakesPlacesWithinRenderLimitsOnly_AndFormatsWithThem()
        {
            // The default places are shared by every Power in the process, so the old value is put
            // back in finally.
            int before = Power.GetUnitDefaultDP(Power.Units.kilowatts);
            try
            {
                Assert.Throws<ArgumentOutOfRangeException>(() => Power.SetUnitDefaultDP(Power.Units.kilowatts, Render.MinDecPlaces - 1));
                Assert.Throws<ArgumentOutOfRangeException>(() => Power.SetUnitDefaultDP(Power.Units.kilowatts, Render.MaxDecPlaces + 1));
                // Both rejected values leave the stored places unchanged.
                Assert.Equal(before, Power.GetUnitDefaultDP(Power.Units.kilowatts));
                Power.SetUnitDefaultDP(Power.Units.kilowatts, Render.MaxDecPlaces);
                // Fifteen digits after the point show that the MaxDecPlaces just set is used when
                // no places are given.
                Assert.Equal("1.500000000000000 @kW", new Power(1500, Power.Units.watts).ToStringTagIdAs(Power.Units.kilowatts));
            }
            finally
            {
                Power.SetUnitDefaultDP(Power.Units.kilowatts, before);
            }
        }

        [Fact]
        public void SetAllDefaultDP_KeepsMinusOneEntries_AndRejectsWrongLength()
        {
            int[] before = Power.GetAllDefaultDP();
            try
            {
                // Each -1 leaves that unit's current places unchanged. The array must hold one
                // entry per unit, four here.
                Power.SetAllDefaultDP(new[] { -1, 3, -1, -1 });
                Assert.Equal(new[] { before[0], 3, before[2], before[3] }, Power.GetAllDefaultDP());
                Assert.Throws<ArgumentOutOfRangeException>(() => Power.SetAllDefaultDP(new[] { 1, 2 }));
            }
            finally
            {
                Power.SetAllDefaultDP(before);
            }
        }

        [Theory]
        [InlineData("12.5", typeof(IndexOutOfRangeException))]
        [InlineData("twelve @mmA", typeof(FormatException))]
        public void SIparts_RejectsTextWithoutNumberAndUnit(string text, Type error)
        {
            // Text with no unit part gives IndexOutOfRangeException, and a number that cannot be
            // parsed gives FormatException.
            Assert.Throws(error, () => new SIparts(text));
        }

        // The factory's units differ from default(T)'s: Days, mm3perst and scalar.
        [Fact]
        public void SIDataFactory_MakesZeroInEachTypesChosenUnit()
        {
            Assert.Equal("0 @Secs", SIDataFactory.Create<Time>().ToStringTagId());
            Assert.Equal("0 @ccperMin", SIDataFactory.Create<Delivery>().ToStringTagId());
            Assert.Equal("0 @percentage", SIDataFactory.Create<Fraction>().ToStringTagId());
            // For a type that is not a quantity, such as int, Create gives 0.
            Assert.Equal(0, SIDataFactory.Create<int>());
        }

        // 1.5 of each quantity, in one of its units.
        static object[] OneOfEach()
        {
            // The per-stroke types also take a speed of 1000 rpm as their second argument.
            return new object[]
            {
                new Advance(1.5, Advance.Units.mmA), new Angle(1.5, Angle.Units.degrees),
                new Capacitance(1.5, Capacitance.Units.picoFarad), new Inductance(1.5, Inductance.Units.microHenry),
                new Delivery(1.5, 1000, Delivery.Units.mm3perst), new EventRate(1.5, EventRate.Units.ips),
                new Flow(1.5, 1000, Flow.Units.ccperMin), new Fraction(1.5, Fraction.Units.scalar),
                new Temperature(1.5, Temperature.Units.degC), new Distance(1.5, Distance.Units.millimetres),
                new Natural(1.5, Natural.Units.count), new Resistance(1.5, Resistance.Units.ohms),
                new Frequency(1.5, Frequency.Units.hertz), new Power(1.5, Power.Units.watts),
                new Pressure(1.5, Pressure.Units.bar), new Ramp(1.5, Ramp.Units.rpmsec),
                new Speed(1.5, Speed.Units.rpm), new Time(1.5, Time.Units.Seconds),
                new RotationalDelta(1.5, 1000, RotationalDelta.Units.degrees), new Current(1.5, Current.Units.Amps),
                new Voltage(1.5, Voltage.Units.Volts), new Volume(1.5, Volume.Units.Litre),
            };
        }

        /// <summary>
        /// An unknown type name throws, so a misspelt row fails instead of passing unchecked.
        /// </summary>
        static double Convert(string type, double value, string from, string to)
        {
            switch (type)
            {
                case "Advance": return new Advance(value, from).GetValueAs(Advance.UnitFor(to));
                case "Capacitance": return new Capacitance(value, from).GetValueAs(Capacitance.UnitFor(to));
                case "Current": return new Current(value, from).GetValueAs(Current.UnitFor(to));
                case "Distance": return new Distance(value, from).GetValueAs(Distance.UnitFor(to));
                case "EventRate": return new EventRate(value, from).GetValueAs(EventRate.UnitFor(to));
                case "Fraction": return new Fraction(value, from).GetValueAs(Fraction.UnitFor(to));
                case "Frequency": return new Frequency(value, from).GetValueAs(Frequency.UnitFor(to));
                case "Inductance": return new Inductance(value, from).GetValueAs(Inductance.UnitFor(to));
                case "Power": return new Power(value, from).GetValueAs(Power.UnitFor(to));
                case "Pressure": return new Pressure(value, from).GetValueAs(Pressure.UnitFor(to));
                case "Resistance": return new Resistance(value, from).GetValueAs(Resistance.UnitFor(to));
                case "Temperature": return new Temperature(value, from).GetValueAs(Temperature.UnitFor(to));
                case "Time": return new Time(value, from).GetValueAs(Time.UnitFor(to));
                case "Voltage": return new Voltage(value, from).GetValueAs(Voltage.UnitFor(to));
                case "Volume": return new Volume(value, from).GetValueAs(Volume.UnitFor(to));
                default: throw new ArgumentException(type);
            }
        }

        static double ConvertAtSpeed(string type, double value, string from, double rpm, string to)
        {
            switch (type)
            {
                case "Delivery": return new Delivery(value, rpm, from).GetValueAs(Delivery.UnitFor(to), rpm);
                case "Flow": return new Flow(value, rpm, from).GetValueAs(Flow.UnitFor(to), rpm);
                case "RotationalDelta": return new RotationalDelta(value, rpm, from).GetValueAs(RotationalDelta.UnitFor(to), rpm);
                default: throw new ArgumentException(type);
            }
        }

        /// <summary>
        /// Both sides are built from unit names, so each row compares values held in different
        /// units.
        /// </summary>
        static string Relation(string type, double a, string ua, double b, string ub)
        {
            switch (type)
            {
                case "Power": { Power x = new Power(a, ua), y = new Power(b, ub); return Rel(x > y, x < y, x >= y, x <= y, x == y, x != y); }
                case "Pressure": { Pressure x = new Pressure(a, ua), y = new Pressure(b, ub); return Rel(x > y, x < y, x >= y, x <= y, x == y, x != y); }
                case "Temperature": { Temperature x = new Temperature(a, ua), y = new Temperature(b, ub); return Rel(x > y, x < y, x >= y, x <= y, x == y, x != y); }
                case "Time": { Time x = new Time(a, ua), y = new Time(b, ub); return Rel(x > y, x < y, x >= y, x <= y, x == y, x != y); }
                default: throw new ArgumentException(type);
            }
        }

        // The relation the six operators agree on; fails if any one disagrees.
        static string Rel(bool gt, bool lt, bool ge, bool le, bool eq, bool ne)
        {
            // gt wins, then lt, then eq. For 90 minutes against 1.5 hours only eq is true, giving
            // "==" and the expected array {false, false, true, true, true, false}.
            string rel = gt ? ">" : lt ? "<" : eq ? "==" : "none";
            Assert.Equal(new[] { rel == ">", rel == "<", rel != "<", rel != ">", rel == "==", rel != "==" },
                         new[] { gt, lt, ge, le, eq, ne });
            return rel;
        }

        static void AssertClose(double expected, double actual)
        {
            // The tolerance is relative to the expected value: 29.00752354 psi allows about
            // ±0.0029. An expected value of 0 would need an exact match.
            Assert.True(Math.Abs(actual - expected) <= 1e-4 * Math.Abs(expected), "expected " + expected + ", got " + actual);
        }
    }
}
