/*
 * xUnit facts that pin down the library's range check and its three averaging types by feeding
 * them known values. SIBounds takes the upper limit first and the lower second; InRange converts
 * between units and includes both ends. For the averages, the same reading stream gives a
 * different value under each policy: a sliding window, completed blocks, or halving towards each
 * new reading.
 */
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Library
{
    /// <summary>Job 16: SIBounds.</summary>
    public class BoundsTests
    {
        [Fact]
        public void InRange_ChecksAQuantityAgainstLimitsGivenInOtherUnits()
        {
            // The upper limit comes first, so the range runs from 500 ohm to 2 kiloohm. 1500 ohm
            // passes, while 0.4 kiloohm (400 ohm) and 2001 ohm fall outside.
            SIBounds<Resistance> limits = new SIBounds<Resistance>(new Resistance(2, Resistance.Units.kiloohms),
                                                                   new Resistance(500, Resistance.Units.ohms));

            Assert.True(limits.InRange(new Resistance(1500, Resistance.Units.ohms)));
            Assert.False(limits.InRange(new Resistance(0.4, Resistance.Units.kiloohms)));
            Assert.False(limits.InRange(new Resistance(2001, Resistance.Units.ohms)));
        }

        [Fact]
        public void InRange_IncludesBothLimits()
        {
            SIBounds<Time> response = new SIBounds<Time>(new Time(250, Time.Units.MicroSeconds),
                                                         new Time(100, Time.Units.MicroSeconds));

            // 0.25 ms equals the 250 us upper limit, so the upper end is inclusive across units.
            Assert.True(response.InRange(new Time(0.25, Time.Units.Milliseconds)));
            Assert.True(response.InRange(new Time(100, Time.Units.MicroSeconds)));
        }

        [Fact]
        public void InRange_IsFalseForReversedLimitsAndForTypesItDoesNotKnow()
        {
            // With the upper limit first, (1, 5) is a reversed range, so 3 fails. Decimal and
            // string fail even with the upper limit first.
            Assert.False(new SIBounds<double>(1, 5).InRange(3));
            Assert.False(new SIBounds<decimal>(5, 1).InRange(3));
            Assert.False(new SIBounds<string>("z", "a").InRange("m"));
        }

        [Fact]
        public void FactoryBounds_HoldOnlyZero()
        {
            SIBounds<Speed> none = SIDataFactory.Bounds<Speed>();

            // The factory's bounds accept the value Create gives for Speed but reject 1 rpm.
            Assert.True(none.InRange(SIDataFactory.Create<Speed>()));
            Assert.False(none.InRange(new Speed(1, Speed.Units.rpm)));
        }
    }

    /// <summary>Job 17: averages (StdDevAvg is the program's and is tested there).</summary>
    public class AverageTests
    {
        [Fact]
        public void Averages_SmoothAStreamOfReadings()
        {
            RollingAvg rolling = new RollingAvg(3);
            BlockAvg block = new BlockAvg(3);
            PairAvg pair = new PairAvg();

            foreach (double reading in new double[] { 2, 4, 6, 8 })
            {
                rolling.Insert(reading);
                block.Insert(reading);
                pair.Insert(reading);
            }

            Assert.Equal(6, rolling.Value);     // 4, 6, 8
            Assert.Equal(4, block.Value);       // the block 2, 4, 6; 8 starts the next one
            // Each new value is the mean of the previous value and the reading: (2+4)/2 = 3,
            // (3+6)/2 = 4.5, (4.5+8)/2 = 6.25.
            Assert.Equal(6.25, pair.Value);     // 2, 3, 4.5, 6.25
        }

        [Fact]
        public void RollingAvg_AveragesOnlyTheReadingsSeenUntilItsWindowIsFull()
        {
            RollingAvg avg = new RollingAvg(4);

            avg.Insert(3);
            Assert.Equal(3, avg.Value);
            avg.Insert(5);
            // The sum is divided by the readings held, not by the window size of 4; otherwise
            // (3+5)/4 would give 2.
            Assert.Equal(4, avg.Value);
            Assert.Equal(2, avg.Count);
        }

        [Fact]
        public void BlockAvg_HoldsItsValueUntilTheNextBlockIsComplete()
        {
            BlockAvg avg = new BlockAvg(3);

            foreach (double reading in new double[] { 2, 4, 6, 8, 10 })
            {
                avg.Insert(reading);
            }
            // 8 and 10 wait in an incomplete block, so the value is still the mean of 2, 4 and 6.
            Assert.Equal(4, avg.Value);
            avg.Insert(12);
            // The reading 12 completes the block 8, 10, 12, whose mean is 10.
            Assert.Equal(10, avg.Value);
        }

        [Fact]
        public void Averages_OfOneSampleOrLessPassEachReadingThrough()
        {
            BlockAvg block = new BlockAvg(0);
            RollingAvg rolling = new RollingAvg(-3);

            block.Insert(5);
            block.Insert(7);
            rolling.Insert(5);
            rolling.Insert(7);

            // With a size of zero or below, each reading replaces the value, so 7 is the last
            // reading and not a mean.
            Assert.Equal(7, block.Value);
            Assert.Equal(7, rolling.Value);
        }

        [Fact]
        public void Clear_StartsTheAverageAfresh()
        {
            RollingAvg avg = new RollingAvg(3);
            avg.Insert(100);
            avg.Insert(200);

            avg.Clear();
            Assert.Equal(0, avg.Value);
            avg.Insert(9);

            // Clear discards 100 and 200; if they were kept, the window 100, 200, 9 would give
            // 103.
            Assert.Equal(9, avg.Value);
            Assert.Equal(1, avg.Count);
        }
    }
}
