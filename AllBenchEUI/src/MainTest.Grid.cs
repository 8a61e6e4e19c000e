/*
 * Moves test-step data between two DataGridViews on the main test page and the AppDat plan and
 * acquisition records, and sets which cells are editable and how they are coloured. The
 * current-test grid has a value row plus maximum and minimum limit rows, while the sequence grid
 * has one row per plan step, with m_CurrStep selecting the active one. LoadTestToGrid fills the
 * sequence grid and clears the current grid, LoadTPlanDAQGrid copies one plan step and its
 * acquired data into both grids, and ReadTPlanFields and ReadTestStep parse the edited text back
 * into TPlanStep and TStepDAQ objects. UpdateDAQImageFeedback takes a snapshot from the ACB2
 * record and, in the UserEntry stage, pushes it through the grids and back into the stored step.
 * SelectEditCells recomputes read-only flags and back colours from LogOn.LoggedIn, StepStage and
 * whether the second actuator is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Torvomex.Library;
using AllBenchEUI.TestDataTypes;

namespace AllBenchEUI
{
    public partial class MainTest : BasePage
    {
        /// <summary>
        /// Parses one row of the given grid into tstep. Each numeric cell is read as text and
        /// copied only when double.TryParse succeeds, so empty or non-numeric cells leave the
        /// earlier tstep value in place. Resistances come from the live dspResist1 and dspResist2
        /// displays rather than the grid. An index outside 0 to RowCount-1 makes the call do
        /// nothing, and any exception is swallowed, leaving tstep partly updated.
        /// </summary>
        public void ReadTestStep(DataGridView g, TStepDAQ tstep, int index)
        {
            InjectorInfo    injInfo1 = AppDat.GetInjInfo(0);
            InjectorInfo    injInfo2 = AppDat.GetInjInfo(1);

			// ensure valid row is being defined
            if (0 <= index && index < g.RowCount)
            {
                try
                {
                    double		d;
                    DataGridViewRow g_row = g.Rows[index];
                    // The tick is placed before any parsing, so it stays on the row even if a
                    // later cell throws.
                    g_row.Cells[(int)Column.Status].Value = m_TickImage;
                    object value = g_row.Cells[(int)Column.Description].Value;
                    // A null description leaves the previous StepName unchanged, whereas
                    // ReadTPlanFields substitutes an empty string.
                    if (value != null) 	tstep.StepName = value.ToString();
                    
                    value = g_row.Cells[(int)Column.DriveSpeedDMD].Value;				// converted to rpm
                    // TryParse uses the current culture; a cell holding "1500" gives 1500 rpm,
                    // while a blank or null cell skips the assignment.
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.DriveSpeedDMD = new Speed(d, Speed.Units.rpm);

                    value = g_row.Cells[(int)Column.Act1PulseWdtDMD].Value;			// converted to μsec
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.Act1PulseWdtDMD = new Time(d, Time.Units.MicroSeconds);

                    value = g_row.Cells[(int)Column.Act2PulseWdtDMD].Value;			// converted to μsec
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.Act2PulseWdtDMD = new Time(d, Time.Units.MicroSeconds);

                    value = g_row.Cells[(int)Column.PulseDelayDMD].Value;			// converted to μsec
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.PulseDelayDMD = new Time(d, Time.Units.MicroSeconds);

                    value = g_row.Cells[(int)Column.DriveSpeedDAQ].Value;			// converted to rpm
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.DriveSpeedDAQ = new Speed(d, Speed.Units.rpm);

                    // The second actuator's resistance is taken only when the second injector info
                    // reports ActEnabled; otherwise Act2ResistDAQ keeps its earlier value.
                    tstep.Act1ResistDAQ = dspResist1.getResistanceValue;
                    if (injInfo2.ActEnabled)
                        tstep.Act2ResistDAQ = dspResist2.getResistanceValue;

                    value = g_row.Cells[(int)Column.P2ResponseTimeDAQ].Value;		// converted to μsec
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.P2ResponseTimeDAQ = new Time(d, Time.Units.MicroSeconds);

                    value = g_row.Cells[(int)Column.InjShotCountDAQ].Value;			// unitless
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.InjShotCountDAQ = new Natural(d, Natural.Units.count);

                    value = g_row.Cells[(int)Column.InjQuantityDAQ].Value;		// converted to mm3/inj cycle
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.InjQuantityDAQ = new Delivery(d, 0, Delivery.Units.mm3perst);

                    value = g_row.Cells[(int)Column.CalInjQuantityDAQ].Value;	// converted to mm3
                    if (value != null && double.TryParse(value.ToString(), out d))
                        tstep.CalInjQuantityDAQ = new Delivery(d, 0, Delivery.Units.mm3perst);
                    // StepNum comes from m_CurrStep, not from index, so the two agree only when
                    // the caller passes the current step, as UpdateDAQImageFeedback does.
                    tstep.StepNum = m_CurrStep;
                }
                catch (Exception)
                {
                }
            }
        }

		/// <summary>
		/// This method transfers the manually entered TPlanStep values from the Screen to the 
		/// relevant member(s) of the AllBenchEUI.TestDataTypes.TPlanStep structure.
		/// </summary>
		/// <param name="tpStep">data structure containing plan values</param>
		/// <returns>success flag</returns>
        public bool ReadTPlanFields(AllBenchEUI.TestDataTypes.TPlanStep tpStep)
        {
            // Stays true unless an exception is thrown; cells that fail to parse are skipped
            // silently and do not clear the flag.
            bool        success = true;

            // The value row supplies the demand columns, and the max and min rows supply the
            // bounds for the DAQ columns.
            DataGridViewRow g_row   = dspCurrTestGrid.Rows[(int)Row.Value];
            DataGridViewRow gmax_row = dspCurrTestGrid.Rows[(int)Row.MaxLimit];
            DataGridViewRow gmin_row = dspCurrTestGrid.Rows[(int)Row.MinLimit];

            InjectorInfo    injInfo1 = AppDat.GetInjInfo(0);
            InjectorInfo    injInfo2 = AppDat.GetInjInfo(1);

            try
            {
                // first the DMD data
                double		d;
                object		value  = g_row.Cells[(int)Column.Description].Value;
                // ensure a value is defined!
                tpStep.StepName = (value != null) ? value.ToString() : string.Empty;

                //DriveSpeedDMD
                value = g_row.Cells[(int)Column.DriveSpeedDMD].Value;				// in rpm
                if (value != null && double.TryParse(value.ToString(), out d))
                    tpStep.DriveSpeedDMD = new Speed(d, Speed.Units.rpm);

                //Actuator 1 Pulse Width DMD
                value = g_row.Cells[(int)Column.Act1PulseWdtDMD].Value;			// in μsec
                if (value != null && double.TryParse(value.ToString(), out d))
                    tpStep.Act1PulseWdtDMD = new Time(d, Time.Units.MicroSeconds);

                //Actuator 2 Pulse Width DMD
                value = g_row.Cells[(int)Column.Act2PulseWdtDMD].Value;			// in μsec
                if (value != null && double.TryParse(value.ToString(), out d))
                    tpStep.Act2PulseWdtDMD = new Time(d, Time.Units.MicroSeconds);

                //Pulses Delay
                value = g_row.Cells[(int)Column.PulseDelayDMD].Value;			// in μsec
                if (value != null && double.TryParse(value.ToString(), out d))
                    tpStep.PulseDelayDMD = new Time(d, Time.Units.MicroSeconds);

                //DriveSpeedDAQ - in rpm
                {
                    // Each limit block keeps its own upper and lower locals in a nested scope. A
                    // bound pair is replaced only when both the max and the min cell parse, so one
                    // blank cell keeps the old bounds; a null cell becomes an empty string, which
                    // never parses.
                    double upper;
                    double lower;
                    value = gmax_row.Cells[(int)Column.DriveSpeedDAQ].Value;
                    string sValMax = (value != null ? value.ToString() : string.Empty);
                    value = gmin_row.Cells[(int)Column.DriveSpeedDAQ].Value;
                    string sValMin = (value != null ? value.ToString() : string.Empty);
                    // Example: a max cell of "1550" and a min cell of "1450" give SIBounds with
                    // 1550 rpm passed first as the upper and 1450 rpm as the lower.
                    if (double.TryParse(sValMax, out upper) && double.TryParse(sValMin, out lower))
                        tpStep.DriveSpeedDAQLimits = new SIBounds<Speed>(new Speed(upper, Speed.Units.rpm),
                                                                         new Speed(lower, Speed.Units.rpm)
																		);
				}

                //Response time DAQ - in μsec
                {
                    double upper;
                    double lower;
                    value = gmax_row.Cells[(int)Column.P2ResponseTimeDAQ].Value;
                    string sValMax = (value != null ? value.ToString() : string.Empty);
                    value = gmin_row.Cells[(int)Column.P2ResponseTimeDAQ].Value;
                    string sValMin = (value != null ? value.ToString() : string.Empty);
                    if (double.TryParse(sValMax, out upper) && double.TryParse(sValMin, out lower))
                        tpStep.P2ResponseTimeDAQLimits = new SIBounds<Time>(new Time(upper, Time.Units.MicroSeconds),
                                                                            new Time(lower, Time.Units.MicroSeconds)
                                                                           );
                }

                //Injector Cycle Count DAQ
                {
                    double upper;
                    double lower;
                    value = gmax_row.Cells[(int)Column.InjShotCountDAQ].Value;
                    string sValMax = (value != null ? value.ToString() : string.Empty);
                    value = gmin_row.Cells[(int)Column.InjShotCountDAQ].Value;
                    string sValMin = (value != null ? value.ToString() : string.Empty);
                    // Shot-count bounds are parsed as double and wrapped in Natural with the count
                    // unit, the same way the measured count is handled in ReadTestStep.
                    if (double.TryParse(sValMax, out upper) && double.TryParse(sValMin, out lower))
                        tpStep.InjShotCountDAQLimits = new SIBounds<Natural>(new Natural(upper, Natural.Units.count),
                                                                             new Natural(lower, Natural.Units.count)
                                                                            );
                }

                //Injector Quantity DAQ
                {
                    double upper;
                    double lower;
                    value = gmax_row.Cells[(int)Column.InjQuantityDAQ].Value;
                    string sValMax = (value != null ? value.ToString() : string.Empty);
                    value = gmin_row.Cells[(int)Column.InjQuantityDAQ].Value;
                    string sValMin = (value != null ? value.ToString() : string.Empty);
                    // Quantity bounds use 30 as the second Delivery argument, unlike the measured
                    // quantities in ReadTestStep, which use 0.
                    if (double.TryParse(sValMax, out upper) && double.TryParse(sValMin, out lower))
                        tpStep.InjQuantityDAQLimits = new SIBounds<Delivery>(new Delivery(upper, 30, Delivery.Units.mm3perst),
                                                                                                        new Delivery(lower, 30, Delivery.Units.mm3perst)
                                                                                            );
                }

                //Calibrated Injector Quantity DAQ
                {
                    double upper;
                    double lower;
                    value = gmax_row.Cells[(int)Column.CalInjQuantityDAQ].Value;
                    string sValMax = (value != null ? value.ToString() : string.Empty);
                    value = gmin_row.Cells[(int)Column.CalInjQuantityDAQ].Value;
                    string sValMin = (value != null ? value.ToString() : string.Empty);
                    if (double.TryParse(sValMax, out upper) && double.TryParse(sValMin, out lower))
                        tpStep.CalInjQuantityDAQLimits = new SIBounds<Delivery>(new Delivery(upper, 30, Delivery.Units.mm3perst),
                                                                                                         new Delivery(lower, 30, Delivery.Units.mm3perst)
                                                                                                        );
                }

                // Resistance limits come from the separate text boxes, not the grid, and are
                // written to plan step 0 rather than tpStep. The return value is ignored, so a
                // failed resistance parse leaves success unchanged.
                StoreResistLimits();       // transfers entered values to TPlanStep

                // StepNum is set only after every field has been read, so when an exception occurs
                // the catch sets it to -1 instead.
                tpStep.StepNum = m_CurrStep;
            }
            catch (Exception)
            {
                // -1 marks the step as not read; fields assigned before the exception stay in
                // tpStep.
                tpStep.StepNum = -1;
                success = false;
            }
            return success;
        }
        /// <summary>
        /// Parses the min and max resistance text boxes into ohm bounds on plan step 0, gives the
        /// same bounds to the matching resistance displays, then calls CopyResist1LimitsAllSteps.
        /// Returns true when at least one pair parsed. The actuator 2 pair is considered only when
        /// the second injector is ActEnabled, and any exception returns false.
        /// </summary>
        private bool StoreResistLimits()
        {
            InjectorInfo    injInfo2 = AppDat.GetInjInfo(1);
            TPlanStep		step0 = AppDat.GetTPlanStep(0);
            double			v;
            double			vmax;
            bool            success = false;

            try
            {
                // Both boxes must parse before anything is stored; v holds the minimum.
                if (double.TryParse(this.dspResistMax1.Text, out vmax) && 
					double.TryParse(this.dspResistMin1.Text, out v))
                {   //Injector 1 Actuator 1 Resistance 
                    step0.Act1ResistDAQLimits = new SIBounds<Resistance>(new Resistance(vmax, Resistance.Units.ohms),
                                                                           new Resistance(v,    Resistance.Units.ohms)
                                                                        );
                    // The display receives exactly the bounds just stored in step 0, so the two
                    // stay equal.
                    dspResist1.ResistanceLimits = step0.Act1ResistDAQLimits;
					success = true;
                }
                if (injInfo2.ActEnabled && 
                    double.TryParse(this.dspResistMax2.Text, out vmax) && 
					double.TryParse(this.dspResistMin2.Text, out v))
                {   //Injector 1 Actuator 2 Resistance 
                    step0.Act2ResistDAQLimits = new SIBounds<Resistance>(new Resistance(vmax, Resistance.Units.ohms),
                                                                           new Resistance(v,    Resistance.Units.ohms)
                                                                        );
                   dspResist2.ResistanceLimits = step0.Act2ResistDAQLimits;                    
                   success = true;
                }
                // Called whether or not either pair parsed; because it sits inside the try, an
                // exception from it makes the method return false.
                CopyResist1LimitsAllSteps();
            }
			catch
			{
				success = false;
			}
			return success;
        }

        /// <summary>
        /// Writes plan step stepId into the current-test grid and its matching sequence-grid row,
        /// fills the limit rows, shows the stored acquisition values in the value row, and reloads
        /// the resistance text boxes from plan step 0. Numbers use fixed decimals: F0 for speed,
        /// time and counts, F2 for injection quantity and resistance, F1 for calibrated quantity.
        /// Returns true even when an exception stops the fill partway.
        /// </summary>
        public bool LoadTPlanDAQGrid(int stepId)
        {
	        TPlanStep   TPStep   = AppDat.GetTPlanStep(stepId);
            TStepDAQ    tstepDAQ = AppDat.GetTStepDAQ(stepId);
            InjectorInfo ini1 = AppDat.GetInjInfo(0);
            InjectorInfo ini2 = AppDat.GetInjInfo(1);

            DataGridViewRow g_row    = dspCurrTestGrid.Rows[(int)Row.Value];
            DataGridViewRow g2_row   = dspCurrTestGrid.Rows[(int)Row.MinLimit];
            DataGridViewRow gmax_row = dspCurrTestGrid.Rows[(int)Row.MaxLimit];
            // These lookups run before the try, so an out-of-range stepId or a missing row throws
            // to the caller instead of being swallowed.
            DataGridViewRow g_trow   = dspTestSeqGrid.Rows[stepId];

            double dmin;
            double dmax;
            // The planned speed in rpm is used when converting the quantity limits; before the
            // measured quantities are shown it is replaced with the measured speed.
            double speedRPM = TPStep.DriveSpeedDMD.GetValueAs(Speed.Units.rpm);
            double fval;
            TPlanStep   tpstep;

            try
            {
                // The chained assignment writes the same value to the current grid and to the
                // sequence-grid row.
                g_row.Cells[(int)Column.Description].Value = g_trow.Cells[(int)Column.Description].Value = TPStep.StepName;

                g_row.Cells[(int)Column.DriveSpeedDMD].Value = g_trow.Cells[(int)Column.DriveSpeedDMD].Value = TPStep.DriveSpeedDMD.GetValueAs(Speed.Units.rpm).ToString("F0");

                g_row.Cells[(int)Column.Act1PulseWdtDMD].Value = g_trow.Cells[(int)Column.Act1PulseWdtDMD].Value = TPStep.Act1PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0");
                // Second-actuator demand cells are written only when the second injector is
                // ActEnabled; otherwise they keep their previous text.
                if (ini2.ActEnabled)
                {
                    g_row.Cells[(int)Column.Act2PulseWdtDMD].Value = g_trow.Cells[(int)Column.Act2PulseWdtDMD].Value = TPStep.Act2PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0");
                    g_row.Cells[(int)Column.PulseDelayDMD].Value = g_trow.Cells[(int)Column.PulseDelayDMD].Value = TPStep.PulseDelayDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0");
                }

                dmax = TPStep.DriveSpeedDAQLimits.Upper.GetValueAs(Speed.Units.rpm);
                dmin = TPStep.DriveSpeedDAQLimits.Lower.GetValueAs(Speed.Units.rpm);
                gmax_row.Cells[(int)Column.DriveSpeedDAQ].Value         = dmax.ToString("F0");
                g2_row.Cells[(int)Column.DriveSpeedDAQ].Value           = dmin.ToString("F0");
				// record these high & low values for speed feedback display
				dspSpeedFB.HighLimit = dmax;
				dspSpeedFB.LowLimit  = dmin;

                gmax_row.Cells[(int)Column.P2ResponseTimeDAQ].Value   = TPStep.P2ResponseTimeDAQLimits.Upper.GetValueAs(Time.Units.MicroSeconds).ToString("F0");
                g2_row.Cells[(int)Column.P2ResponseTimeDAQ].Value     = TPStep.P2ResponseTimeDAQLimits.Lower.GetValueAs(Time.Units.MicroSeconds).ToString("F0");

                fval = TPStep.InjShotCountDAQLimits.Upper.GetValueAs(Natural.Units.count);
                gmax_row.Cells[(int)Column.InjShotCountDAQ].Value       = fval.ToString("F0");
                fval = TPStep.InjShotCountDAQLimits.Lower.GetValueAs(Natural.Units.count);
                g2_row.Cells[(int)Column.InjShotCountDAQ].Value         = fval.ToString("F0");

                // The quantity limits are converted with the rpm value passed as an extra
                // argument; here that is the planned speed.
                fval = TPStep.InjQuantityDAQLimits.Upper.GetValueAs(Delivery.Units.mm3perst, speedRPM);
                gmax_row.Cells[(int)Column.InjQuantityDAQ].Value   = fval.ToString("F2");
                fval = TPStep.InjQuantityDAQLimits.Lower.GetValueAs(Delivery.Units.mm3perst, speedRPM);
                g2_row.Cells[(int)Column.InjQuantityDAQ].Value     = fval.ToString("F2");

                fval = TPStep.CalInjQuantityDAQLimits.Upper.GetValueAs(Delivery.Units.mm3perst, speedRPM);
                gmax_row.Cells[(int)Column.CalInjQuantityDAQ].Value= fval.ToString("F1");
                fval = TPStep.CalInjQuantityDAQLimits.Lower.GetValueAs(Delivery.Units.mm3perst, speedRPM);
                g2_row.Cells[(int)Column.CalInjQuantityDAQ].Value  = fval.ToString("F1");

                g_row.Cells[(int)Column.DriveSpeedDAQ].Value				= tstepDAQ.DriveSpeedDAQ.GetValueAs(Speed.Units.rpm).ToString("F0");
                g_row.Cells[(int)Column.P2ResponseTimeDAQ].Value        = tstepDAQ.P2ResponseTimeDAQ.GetValueAs(Time.Units.MicroSeconds).ToString("F0");
                g_row.Cells[(int)Column.InjShotCountDAQ].Value            = tstepDAQ.InjShotCountDAQ.GetValueAs(Natural.Units.count).ToString("F0");
				// Measured quantities are converted with the measured drive speed, unlike the
				// limits above, which used the planned one.
				speedRPM = tstepDAQ.DriveSpeedDAQ.GetValueAs(Speed.Units.rpm);
                g_row.Cells[(int)Column.InjQuantityDAQ].Value        = tstepDAQ.InjQuantityDAQ.GetValueAs(Delivery.Units.mm3perst,speedRPM).ToString("F2");
                g_row.Cells[(int)Column.CalInjQuantityDAQ].Value     = tstepDAQ.CalInjQuantityDAQ.GetValueAs(Delivery.Units.mm3perst,speedRPM).ToString("F1");

                //Resist 1
                tpstep = AppDat.GetTPlanStep(0);
                // Resistance limits are always read from plan step 0, the step StoreResistLimits
                // writes, so every stepId shows the same values.
                dspResistMin1.Text = tpstep.Act1ResistDAQLimits.Lower.GetValueAs(Resistance.Units.ohms).ToString("F2");
                dspResistMax1.Text = tpstep.Act1ResistDAQLimits.Upper.GetValueAs(Resistance.Units.ohms).ToString("F2");

                //Resist 2
                if (ini2.ActEnabled)
                {
                    dspResistMin2.Text = tpstep.Act2ResistDAQLimits.Lower.GetValueAs(Resistance.Units.ohms).ToString("F2");
                    dspResistMax2.Text = tpstep.Act2ResistDAQLimits.Upper.GetValueAs(Resistance.Units.ohms).ToString("F2");
                }
            }
            catch (Exception)
            {
            }
            return true;
        }
        /// <summary>
        /// Copies each cell value and foreground colour of the current grid's value row, for
        /// columns from Description up to but not including MaxColumns, into the sequence-grid row
        /// of m_CurrStep.
        /// </summary>
        private void AssignCurrToTestGrid()
        {
            DataGridViewRow g   = dspCurrTestGrid.Rows[(int)Row.Value];
            DataGridViewRow tst = dspTestSeqGrid.Rows[m_CurrStep];

            for (int col = (int)Column.Description; col < (int)Column.MaxColumns; col++)
            {
                tst.Cells[col].Value = g.Cells[col].Value;
                tst.Cells[col].Style.ForeColor =  g.Cells[col].Style.ForeColor;
            }
        }
        /// <summary>
        /// Builds TestSettings and TStepDAQ snapshots from the ACB2 record. The raw second response
        /// time is accepted only when CheckResponseTimeMask passes, and then the rolling average
        /// from m_StdDev is stored; otherwise the previously stored P2 response time is carried
        /// forward. The grids are changed only in the UserEntry stage.
        /// </summary>
        public void UpdateDAQImageFeedback(ACB2 acb)
        {
            TestSettings        TestSets = new TestSettings();
            TStepDAQ            tsDAQ = new TStepDAQ();
            TStepDAQ            pstep = new TStepDAQ();

            TestSets.ActuatorVoltage =          acb.Injector.Supply;
            TestSets.PiezoAct1Current =         acb.Actuator_1.current;
            TestSets.PiezoAct2Current =         acb.Actuator_2.current;
            TestSets.FuelSupplyTemperature =    acb.Tank.FuelTemp;
            TestSets.FuelSupplyPressure =       acb.Rail.RailPress;
            TestSets.Act1PeakCurrent =          acb.Actuator_1.PeakCurrent;
            TestSets.Act2PeakCurrent =          acb.Actuator_2.PeakCurrent;
            TestSets.Act1HoldCurrent =          acb.Actuator_1.HoldCurrent;
            TestSets.Act2HoldCurrent =          acb.Actuator_2.HoldCurrent;
            TestSets.CableID =                  (int)acb.Cable.InjID;

            tsDAQ.DriveSpeedDAQ = acb.Drive.SpeedFeedBack;
            // Resistances come from the locked values held on the page, not from the ACB2 record.
            tsDAQ.Act1ResistDAQ = m_LockedResistanceValue1;
            tsDAQ.Act2ResistDAQ = m_LockedResistanceValue2;
            tsDAQ.P1ResponseTimeDAQ = acb.Injector.Response[0];
			// dValue is the raw second response reading in microseconds, and it is what
			// CheckResponseTimeMask tests.
			double dValue = acb.Injector.Response[1].GetValueAs(Time.Units.MicroSeconds);
            pstep = AppDat.GetTStepDAQ(m_CurrStep);
            // This is the default, so a reading rejected by the mask leaves the stored P2 value
            // unchanged.
            tsDAQ.P2ResponseTimeDAQ = pstep.P2ResponseTimeDAQ;
            if (CheckResponseTimeMask(dValue))
            {
				// The stored and logged value is m_StdDev.RollingAvgValue, not the raw reading.
				dValue = m_StdDev.RollingAvgValue;
                tsDAQ.P2ResponseTimeDAQ = new Time(dValue, Time.Units.MicroSeconds);

                // Logging happens only when a log is open; each value is written followed by a
                // comma.
                if (m_logInfo != null)
                    m_logInfo.WriteToLogFile(dValue.ToString() + ",");
            }
            tsDAQ.InjCycleDAQ = new Natural(acb.Injector.CycleCount, Natural.Units.count);

            //Update image for current test if pressed.
            if (StepStage == StageStepDefn.UserEntry)
            {              
                GridFeedbackUpdate(tsDAQ);
                TStepDAQ DataDAQ = AppDat.GetTStepDAQ(m_CurrStep);
                // Order matters: the grid is updated first, then parsed back into the stored step
                // for m_CurrStep, and only then is CheckTestStepLimits called, so it runs after
                // the stored step holds the new values.
                ReadTestStep(this.dspTestSeqGrid, DataDAQ, m_CurrStep);
                CheckTestStepLimits(false);
                AssignCurrToTestGrid();
                // ReadTestStep put a tick on the sequence row; these two lines replace both status
                // cells with the blank image.
                dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.Status].Value = m_BlankImage; 
                dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.Status].Value = m_BlankImage;
            }
        }   // UpdateDAQImageFeedback
        /// <summary>
        /// Greys every row of both grids and blanks their status images. rid advances in step with
        /// the foreach, so Rows[rid] is the same row as r.
        /// </summary>
        public void DisableAllRows()
        {
            int rid = 0;

            foreach (DataGridViewRow r in dspTestSeqGrid.Rows)
            {
                dspTestSeqGrid.Rows[rid++].DefaultCellStyle.BackColor = Color.LightGray;
                r.Cells[(int)Column.Status].Value = m_BlankImage;
            }
            rid = 0;
            foreach (DataGridViewRow r in this.dspCurrTestGrid.Rows)
            {
                this.dspCurrTestGrid.Rows[rid++].DefaultCellStyle.BackColor = Color.LightGray;
                r.Cells[(int)Column.Status].Value = m_BlankImage;
            }
        }
        /// <summary>
        /// Clears ReadOnly on the grid, on rows 0 to Row.MaxRows-1 and on columns 0 to
        /// Column.MaxColumns-1, so the grid must have at least that many of each. SelectEditCells
        /// calls it first and then sets the read-only cells again.
        /// </summary>
        void ResetEditableCells()
        {
            int i = 0;
            dspCurrTestGrid.ReadOnly = false;
            for (i = 0; i < (int)Row.MaxRows; i++)
                dspCurrTestGrid.Rows[i].ReadOnly = false;
            for (i = 0; i < (int)Column.MaxColumns; i++)
                dspCurrTestGrid.Columns[i].ReadOnly = false;
        }
        /// <summary>
        /// Resets back colours over every column below MaxColumns: light grey for both limit rows
        /// and LiteLiteGrey for the value row.
        /// </summary>
        void DefaultCellColours()
        {
            for (int i = 0; i < (int)Column.MaxColumns; i++)
            {
                dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].Style.BackColor = System.Drawing.Color.LightGray;
                dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].Style.BackColor = System.Drawing.Color.LightGray;
                dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].Style.BackColor = LiteLiteGrey;
            }
        }
        /// <summary>
        /// Lightens or greys one sequence row and selects its Description cell only when active;
        /// the value row of the current grid is set to LiteLiteGrey either way.
        /// </summary>
        public void SetRowState(int rowID, bool active)
        {
            dspTestSeqGrid.Rows[rowID].DefaultCellStyle.BackColor = active ? LiteLiteGrey : Color.LightGray;
            dspTestSeqGrid.Rows[rowID].Cells[(int)Column.Description].Selected = active;
            dspCurrTestGrid.Rows[(int)Row.Value].DefaultCellStyle.BackColor = LiteLiteGrey;
        }
        /// <summary>
        /// Fills the first m_MaxSteps sequence rows from the plan, blanking the fields of any step
        /// IsValidStep rejects, and empties all DAQ cells. It then clears the current grid apart
        /// from the translated Maximum and Minimum labels, deactivates the current row, clears the
        /// selection flag, sets the stage to NotActive and adjusts the layout for the injector
        /// type. It always returns true.
        /// </summary>
        public bool LoadTestToGrid()
        {
            //used for Loading Test settings to grid and setting none editable options / colours
            int i, j;
            DataGridViewRow r;
            TPlanStep step;
            bool            valid;

            //Step Grid
            for (i = 0; i < m_MaxSteps; i++)
            {
               // At the end of each pass DriveSpeedDAQLimits are recalculated from the demanded
               // speed, for valid and invalid steps alike.
               r = dspTestSeqGrid.Rows[i];
               step = AppDat.GetTPlanStep(i);
               valid = IsValidStep(i); 
               r.Cells[(int)Column.Status].Value = m_BlankImage;
               r.Cells[(int)Column.Description].Value = (valid ? step.StepName                        : "");
               r.Cells[(int)Column.DriveSpeedDMD].Value = (valid ? step.DriveSpeedDMD.GetValueAs(Speed.Units.rpm).ToString("F0")            : "");
               r.Cells[(int)Column.Act1PulseWdtDMD].Value = (valid ? step.Act1PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0")   : "");
               r.Cells[(int)Column.Act2PulseWdtDMD].Value = (valid ? step.Act2PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0")   : "");
               r.Cells[(int)Column.PulseDelayDMD].Value = (valid? step.PulseDelayDMD.GetValueAs(Time.Units.MicroSeconds).ToString("F0")     : "");
               // DAQ columns run from DriveSpeedDAQ up to MaxColumns and are emptied for every
               // step, valid or not.
               for (j = (int)Column.DriveSpeedDAQ; j < (int)Column.MaxColumns; j++)
                   r.Cells[j].Value = "";
               // calculate speed limits for each step
               step.DriveSpeedDAQLimits = CalculateSpeedLimits(step.DriveSpeedDMD);
            }

            // clear all rows of the Current Test grid
            for (i = 0; i < (int)Row.MaxRows; i++)
            {
                r = dspCurrTestGrid.Rows[i];
                r.Cells[(int)Column.Status].Value = m_BlankImage;
                for (j = (int)Column.Description; j < (int)Column.MaxColumns; j++)
                    r.Cells[j].Value = "";
            }
            // The labels are set after the clearing loop, which would otherwise blank them.
            dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[(int)Column.Description].Value = Localise.Translate("@Maximum");
            dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[(int)Column.Description].Value = Localise.Translate("@Minimum");

            // m_CurrStep's row is greyed and deselected before the stage is reset to NotActive.
            SetRowState(m_CurrStep, false);
            m_StepSelected = false;
            StepStage = StageStepDefn.NotActive;

			// Runs last so the layout reflects the injector info after the grid reload.
			SetInjSpecificPageLayout();

            return true;
        }
		/// <summary>
		/// Sets labels and enables the resistance controls from the two InjectorInfo records. When
		/// the second injector is ActEnabled, both resistance groups are enabled and the method
		/// returns early, so the Piezo check on the first injector is skipped. Otherwise the NCV
		/// labels and the second group are cleared and disabled, and the first group is disabled
		/// and cleared only when the first injector is Piezo.
		/// </summary>
		private void SetInjSpecificPageLayout()
		{
            InjectorInfo ini0 = AppDat.GetInjInfo(0);
            InjectorInfo ini1 = AppDat.GetInjInfo(1);

            // Labels are restored on each call because the single-actuator branch below blanks
            // them.
            this.dspResistLabel1.Text = "1";
            this.dspResistLabel2.Text = "2";
            this.dspNCVLabel.Text      = "NCV";
            this.dspNCVPulseLabel.Text = Localise.Translate("@Pulse");
            this.dspNCVDelayLabel.Text = Localise.Translate("@Delay");
            // A null second info counts as single actuator here, but SelectEditCells reads
            // injInfo2.ActEnabled with no null check.
            if (ini1 != null && ini1.ActEnabled)
            {
                this.dspResistLabel1.Enabled = true;
                this.dspResistMax1.Enabled = true;
                this.dspResist1.Enabled = true;
                this.dspResistMin1.Enabled = true;

                this.dspResistLabel2.Enabled = true;
                this.dspResistMax2.Enabled = true;
                this.dspResist2.Enabled = true;
                this.dspResistMin2.Enabled = true;
                return;
            }
            else
            {
                this.dspNCVLabel.Text      = string.Empty;
                this.dspNCVPulseLabel.Text = string.Empty;
                this.dspNCVDelayLabel.Text = string.Empty;
                this.dspResistLabel2.Enabled = false;
                this.dspResistMax2.Enabled = false;
                this.dspResist2.Reset();
                this.dspResist2.Enabled = false;
                this.dspResistMin2.Enabled = false;
                this.dspResistLabel2.Text  = 
                this.dspResistMin2.Text    =
                this.dspResistMax2.Text    = string.Empty;
            }
            // A null first info counts as not Piezo, which leaves group 1 enabled.
            if (ini0 != null && ini0.Piezo)
            {
                this.dspResistLabel1.Enabled = false;
                this.dspResistMax1.Enabled = false;
                this.dspResist1.Reset();
                this.dspResist1.Enabled = false;
                this.dspResistMin1.Enabled = false;
                this.dspResistLabel1.Text  = 
                this.dspResistMin1.Text    =
                this.dspResistMax1.Text    = string.Empty;
            }
            else
            {
                this.dspResistLabel1.Enabled = true;
                this.dspResistMax1.Enabled = true;
                this.dspResist1.Enabled = true;
                this.dspResistMin1.Enabled = true;
            }
		}
        /// <summary>
        /// Recomputes which current-grid cells are editable and how they are coloured. Most
        /// ReadOnly changes are made only when bGridEditUpdate is true, while back colours, the
        /// fuel supply controls, the second-actuator headers and values and the panel visibility
        /// are refreshed on every call. Demands depend on LogOn.LoggedIn and StepStage, limits on
        /// LogOn.LoggedIn, measured quantities on StepStage, and the second-actuator columns on the
        /// second injector's ActEnabled.
        /// </summary>
        void SelectEditCells(bool bGridEditUpdate)
        {
            int i = 0;

            if (bGridEditUpdate)
            {
                // first set all editable
                this.ResetEditableCells();
                // force the limit rows of the demand columns and the actual row of the feedback columns to read only
                for (i = 0; i < (int)Column.MaxColumns; i++)
                {
                    switch (i)
                    {
                        case (int)Column.Status:
                        case (int)Column.Description:
                        case (int)Column.DriveSpeedDMD:
                        case (int)Column.Act1PulseWdtDMD:
                        case (int)Column.Act2PulseWdtDMD:
                        case (int)Column.PulseDelayDMD: 
                        case (int)Column.InjShotCountDAQ:
                            // appropriate rows/cells
                            dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].ReadOnly = true;
                            dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].ReadOnly = true;
                            break;
                        case (int)Column.DriveSpeedDAQ:
                        case (int)Column.P2ResponseTimeDAQ:
                            dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].ReadOnly = true;
                            break;
                        default:
                            // cells not affected
                            break;
                    }
                }
                dspCurrTestGrid.Columns[(int)Column.Status].ReadOnly =       // prog/dds flag
                dspCurrTestGrid.Columns[(int)Column.DummyDivider].ReadOnly = true; // blank column
            }
            // Without a login both limit rows are locked as whole rows, on top of the per-cell
            // settings above.
            if (!LogOn.LoggedIn)
            {
                // all bottom row to be read only
                if (bGridEditUpdate)
                {
                    dspCurrTestGrid.Rows[(int)Row.MinLimit].ReadOnly = true;
                    dspCurrTestGrid.Rows[(int)Row.MaxLimit].ReadOnly = true;
                    dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.DriveSpeedDAQ].ReadOnly = 
                    dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.P2ResponseTimeDAQ].ReadOnly = true;
                }
                // These colours are applied even when bGridEditUpdate is false.
                dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.DriveSpeedDAQ].Style.BackColor = 
                    dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.P2ResponseTimeDAQ].Style.BackColor = LiteLiteGrey;
            }

            // Both fuel supply controls follow the login state.
            dspFuelSupplyPress.Enabled = 
            dspFuelSupplyTemp.Enabled = LogOn.LoggedIn;

            for (i = 0; i < (int)Column.MaxColumns; i++)
            {
                switch (i)
                {
                    case (int)Column.Status:
                    case (int)Column.Description:
                    case (int)Column.DriveSpeedDMD:
                    case (int)Column.Act1PulseWdtDMD:
                    case (int)Column.Act2PulseWdtDMD:
                    case (int)Column.PulseDelayDMD:
                        // Demand cells are editable only when logged in with StepStage NotActive;
                        // for example, being logged in during UserEntry still leaves them
                        // read-only and LiteLiteGrey.
                        if (bGridEditUpdate)
                            dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].ReadOnly =    !LogOn.LoggedIn      || 
                                                                            StepStage != StageStepDefn.NotActive;
                        dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].Style.BackColor = (LogOn.LoggedIn && StepStage == StageStepDefn.NotActive)
                                                                        ? Color.White 
                                                                        : LiteLiteGrey;
                        break;
                    case (int)Column.DriveSpeedDAQ:
                        // Speed limit cells are always locked and light grey, whatever the login
                        // and even when bGridEditUpdate is false; the bounds shown there come from
                        // the plan's DriveSpeedDAQLimits.
                        dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].ReadOnly =  
                        dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].ReadOnly = true;
                        dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].Style.BackColor = 
                        dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].Style.BackColor = Color.LightGray;
                        break;
                    case (int)Column.P2ResponseTimeDAQ:
                    case (int)Column.InjQuantityDAQ:
                    case (int)Column.CalInjQuantityDAQ:
                        // These limit columns can be edited only by a logged-in user, who also
                        // sees them in white.
                        if (bGridEditUpdate)
                            dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].ReadOnly =  
                            dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].ReadOnly = !LogOn.LoggedIn;
                        dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[i].Style.BackColor = 
                        dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[i].Style.BackColor = LogOn.LoggedIn 
                                                                        ? Color.White 
                                                                        : Color.LightGray;
                        break;
                    default:
                        // others not active - these are only infomative
                        // done in loop cos of default case
                        break;
                }
            }
            // Measured quantity value cells become editable and white only in the UserEntry stage.
            bool sel = StepStage == StageStepDefn.UserEntry;
            for (i = 0; i < (int)Column.MaxColumns; i++)
            {
                switch (i)
                {
                    case (int)Column.InjShotCountDAQ:
                    case (int)Column.InjQuantityDAQ:
                    case (int)Column.CalInjQuantityDAQ:
                        if (bGridEditUpdate)
                            dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].ReadOnly = !sel;
                        dspCurrTestGrid.Rows[(int)Row.Value].Cells[i].Style.BackColor = sel ? Color.White : LiteLiteGrey;
                        break;
                    default:
                        break;
                }
            }
            // When the user is neither logged in nor in UserEntry, every colour set above on the
            // three rows is overwritten with the default greys.
            if (!LogOn.LoggedIn && StepStage != StageStepDefn.UserEntry)
            {
                DefaultCellColours();
            }
            // column 6 of current test grid is a gap - for visual only
            dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.DummyDivider].Style.BackColor = System.Drawing.Color.LightGray;

            // dead duration depends on number of actuators
            InjectorInfo    injInfo1 = AppDat.GetInjInfo(0);
            // The μs header on both second-actuator columns appears only when the second actuator
            // is enabled.
            InjectorInfo    injInfo2 = AppDat.GetInjInfo(1);
            dspTestSeqGrid.Columns[(int)Column.Act2PulseWdtDMD].HeaderText =
            dspTestSeqGrid.Columns[(int)Column.PulseDelayDMD].HeaderText = injInfo2.ActEnabled ? "μs" : string.Empty;
            if (!injInfo2.ActEnabled)
            {
                if (bGridEditUpdate)
                {
                    // Whole columns are locked, which lasts until the next ResetEditableCells.
                    dspCurrTestGrid.Columns[(int)Column.Act2PulseWdtDMD].ReadOnly = true;
                    dspCurrTestGrid.Columns[(int)Column.PulseDelayDMD].ReadOnly = true;
                }
                // Second-actuator values are blanked in every sequence row and every current-grid
                // row, so values written earlier by LoadTestToGrid are no longer shown.
                for (i = 0; i < m_MaxSteps; i++)
                {
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.Act2PulseWdtDMD].Value = string.Empty;
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.PulseDelayDMD].Value = string.Empty;
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.Act2PulseWdtDMD].Style.BackColor = 
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.PulseDelayDMD].Style.BackColor = System.Drawing.Color.LightGray;
                }
                for (i = 0; i < (int)Row.MaxRows; i++)
                {
                    dspCurrTestGrid.Rows[i].Cells[(int)Column.Act2PulseWdtDMD].Value = 
                    dspCurrTestGrid.Rows[i].Cells[(int)Column.PulseDelayDMD].Value = string.Empty;
                    dspCurrTestGrid.Rows[i].Cells[(int)Column.Act2PulseWdtDMD].Style.BackColor = 
                    dspCurrTestGrid.Rows[i].Cells[(int)Column.PulseDelayDMD].Style.BackColor = System.Drawing.Color.LightGray;
                }
            }
            else
            {
                // dual actuation needed for these columns
                for (i = 0; i < m_MaxSteps; i++)
                {
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.Act2PulseWdtDMD].Style.BackColor = 
                    dspTestSeqGrid.Rows[i].Cells[(int)Column.PulseDelayDMD].Style.BackColor = Color.LightGray;
                }
                // Only the selected step's second-actuator cells are lightened; all other rows
                // keep light grey there.
                if (m_StepSelected)
                {
                    dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.Act2PulseWdtDMD].Style.BackColor = 
                    dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.PulseDelayDMD].Style.BackColor = LiteLiteGrey;
                }
            }
            // The general limits panel is visible only to a logged-in user.
            dspGenLimtsPanel.Visible = LogOn.LoggedIn;
        }
    }
}
