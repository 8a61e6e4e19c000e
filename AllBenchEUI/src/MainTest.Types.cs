/*
 * Shared state and enumerations for the MainTest page. Column and Row give the grid indexes,
 * StageDefn and StageStepDefn track the test and step stages in static fields, and TPLimits groups
 * the bounds for each measured quantity.
 */
using System.Drawing;

using Torvomex.Library;

namespace AllBenchEUI
{
   public partial class MainTest : Torvomex.Library.BasePage
   {

      /// <summary>
      /// FromArgb with three arguments gives an opaque colour (alpha 255) with 248 in each channel.
      /// </summary>
      private static System.Drawing.Color LiteLiteGrey = System.Drawing.Color.FromArgb(248, 248, 248);
      /// <summary>
      /// Values follow declaration order from 0, so reordering members changes every column index.
      /// The DMD columns sit before DummyDivider and the DAQ columns after it.
      /// </summary>
      private enum Column
      {
         Status,
         Description,
         DriveSpeedDMD,
         Act1PulseWdtDMD,
         Act2PulseWdtDMD,
         PulseDelayDMD,
         DummyDivider,
         DriveSpeedDAQ,
         P2ResponseTimeDAQ,
         InjShotCountDAQ,
         InjQuantityDAQ,
         CalInjQuantityDAQ,
         /// <summary>
         /// Must stay last: its value (12) is the number of columns before it, so new columns go
         /// above it.
         /// </summary>
         MaxColumns
      }
      /// <summary>
      /// MaxRows is 3, the row count, because it follows the three real rows.
      /// </summary>
      private enum Row
      {
         MaxLimit,
         Value,
         MinLimit,
         MaxRows
      }
      /// <summary>
      /// Static, so one test stage is shared by every MainTest instance.
      /// </summary>
      private static StageDefn TestStage = StageDefn.NotActive;
      private enum StageDefn
      {
         NotActive,
         WaitStart,
         StepRunning
      }
      private static StageStepDefn StepStage = StageStepDefn.NotActive;
      private enum StageStepDefn
      {
         /// <summary>
         /// Reset reuses 0, so UserEntry takes 1 and the numbering after it is unchanged.
         /// </summary>
         NotActive,
         /// <summary>
         /// The stage between steps, when a step may be chosen from the sequence grid: the same
         /// stage as NotActive, which RunStepSeq and LoadTestToGrid return to.
         /// </summary>
         Reset = NotActive,
         UserEntry,
         SpeedSet,
         PumpPriming,
         HTVLightedHTFDelay,
         SampleDelay,
         PumpNeedle,
         DAQacq,
         LTVLightedLTFDelay,
         MeteringComplete,
         CalcResults,
         CalcResponseTime,
         Finished
      }
      /// <summary>
      /// Null until assigned; callers must create it before use.
      /// </summary>
      private static StdDevAvg m_StdDev = null;
      /// <summary>
      /// Holds bounds for some quantities with no Column, such as P1ResponseTimeDAQ and
      /// ResistanceDAQ.
      /// </summary>
      public struct TPLimits
      {
         public Torvomex.Library.SIBounds<Torvomex.Library.Speed> DriveSpeedDMDLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Time> Act1PulseWdtDMDLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Time> Act2PulseWdtDMDLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Time> PulseDelayDMDLimits;

         public Torvomex.Library.SIBounds<Torvomex.Library.Speed> DriveSpeedDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Natural> InjCycleDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Time> P1ResponseTimeDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Time> P2ResponseTimeDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Natural> InjShotCountDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Delivery> InjQuantityDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Delivery> CalInjQuantityDAQLimits;
         public Torvomex.Library.SIBounds<Torvomex.Library.Resistance> ResistanceDAQLimits;
      }
   }
}
