/*
 * Runs the per-step workflow of the main test page: checking entered demands against fixed bounds
 * and injector timing rules, running a selected step in two passes, grading each measured value
 * and the step, and rolling step results into one overall status. Plan steps from GetTPlanStep
 * hold demands and limits, and DAQ steps from GetTStepDAQ hold readings and statuses; both are
 * indexed by m_CurrStep or by a loop up to m_MaxSteps. Plan step 0 supplies the actuator
 * resistance limits for every step, and a pass on step 0 sets m_lockResistanceValues, which
 * ResetAllTestStatus clears. SetTPHardLimits must fill m_tpl before CheckCellsLimits reads it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

using Torvomex.Library;


namespace AllBenchEUI
{
    public partial class MainTest : BasePage
    {
        /// <summary>
        /// Leaves both grids with no edit in progress, no selected cells and no current cell.
        /// Setting CurrentCell to [0, 0] needs at least one row and column; on an empty grid the
        /// indexer throws, the catch swallows it, and any grid not yet handled keeps its selection.
        /// </summary>
        private void ClearGridSelection()
        {
            try
            {
                dspTestSeqGrid.CancelEdit();
                dspTestSeqGrid.ClearSelection();
                dspTestSeqGrid.CurrentCell = dspTestSeqGrid[0, 0];
                dspTestSeqGrid.CurrentCell = null;

                dspCurrTestGrid.CancelEdit();
                dspCurrTestGrid.ClearSelection();
                dspCurrTestGrid.CurrentCell = dspCurrTestGrid[0, 0];
                dspCurrTestGrid.CurrentCell = null;
            }
            catch (Exception) { }
        }


        // Sets the cell colours for failures
        private bool CheckTestStepLimits(bool bUpdateStatus)
        {
            // Compares the current step's readings with its limits and returns false if any check
            // fails. bOk is cleared only inside the bUpdateStatus branches, so with bUpdateStatus
            // false the method always returns true and only recolours the value row, green in
            // range and red out, leaving every stored status alone. AutoUpdateTPLimits calls it
            // that way. A limit pair of 0 and 0 means no limit and always passes.
            double
                lower,
                upper;

            bool bI;
            bool bSI;

            // The same index gives the readings with their per-item statuses (DAQ step) and the
            // limits they are judged against (plan step).
            TestDataTypes.TStepDAQ stepDAQ = AppDat.GetTStepDAQ(m_CurrStep);
            TestDataTypes.TPlanStep stepPLN = AppDat.GetTPlanStep(m_CurrStep);

            Speed speedDAQ = stepDAQ.DriveSpeedDAQ;
            // The measured speed in rpm is needed to express the delivery limits in mm3 per stroke
            // further down.
            double speedRPM = speedDAQ.GetValueAs(Speed.Units.rpm);

            DataGridViewRow valueRow = dspCurrTestGrid.Rows[(int)Row.Value];

            InjectorInfo injectorInf1 = AppDat.GetInjInfo(0);
            InjectorInfo injectorInf2 = AppDat.GetInjInfo(1);
            bool bOk = true;

            lower = stepPLN.DriveSpeedDAQLimits.Lower.GetValueAs(Speed.Units.rpm);
            upper = stepPLN.DriveSpeedDAQLimits.Upper.GetValueAs(Speed.Units.rpm);
            // Example: limits 0 and 0 pass whatever was read; limits 1000 to 1200 rpm with 1250
            // read fail and turn the cell red.
            bI = (lower == 0.0 && upper == 0.0) || stepPLN.DriveSpeedDAQLimits.InRange(stepDAQ.DriveSpeedDAQ);
            valueRow.Cells[(int)Column.DriveSpeedDAQ].Style.ForeColor = bI ? Color.Green : Color.Red;
            if (bUpdateStatus)
            {
                stepDAQ.DriveSpeedDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.DriveSpeedDAQStatus == FailTest) bOk = false;
            }

            // Resistance limits always come from plan step 0, whatever the current step, and are
            // tested against the locked readings rather than the DAQ step. These two checks set
            // statuses but colour no cell.
            TestDataTypes.TPlanStep plStep0 = AppDat.GetTPlanStep(0);
            lower = plStep0.Act1ResistDAQLimits.Lower.GetValueAs(Resistance.Units.ohms);
            upper = plStep0.Act1ResistDAQLimits.Upper.GetValueAs(Resistance.Units.ohms);
            bI = (lower == 0.0 && upper == 0.0) || plStep0.Act1ResistDAQLimits.InRange(m_LockedResistanceValue1);
            if (bUpdateStatus)
            {
                stepDAQ.Act1ResistDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.Act1ResistDAQStatus == FailTest) bOk = false;
            }

            // Actuator 2 is judged only when it is enabled; otherwise its stored status keeps
            // whatever value it had.
            if (injectorInf2.ActEnabled)
            {
                lower = plStep0.Act2ResistDAQLimits.Lower.GetValueAs(Resistance.Units.ohms);
                upper = plStep0.Act2ResistDAQLimits.Upper.GetValueAs(Resistance.Units.ohms);
                bSI = (lower == 0.0 && upper == 0.0) || plStep0.Act2ResistDAQLimits.InRange(m_LockedResistanceValue2);
                if (bUpdateStatus)
                {
                    stepDAQ.Act2ResistDAQStatus = bSI ? PassTest : FailTest;
                    if (stepDAQ.Act2ResistDAQStatus == FailTest) bOk = false;
                }
            }

            lower = stepPLN.P2ResponseTimeDAQLimits.Lower.GetValueAs(Time.Units.MicroSeconds);
            upper = stepPLN.P2ResponseTimeDAQLimits.Upper.GetValueAs(Time.Units.MicroSeconds);
            bI = (lower == 0.0 && upper == 0.0) || stepPLN.P2ResponseTimeDAQLimits.InRange(stepDAQ.P2ResponseTimeDAQ);
            valueRow.Cells[(int)Column.P2ResponseTimeDAQ].Style.ForeColor = bI ? Color.Green : Color.Red;
            if (bUpdateStatus)
            {
                stepDAQ.P2ResponseTimeDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.P2ResponseTimeDAQStatus == FailTest) bOk = false;
            }

            lower = stepPLN.InjShotCountDAQLimits.Lower.GetValueAs(Natural.Units.count);
            upper = stepPLN.InjShotCountDAQLimits.Upper.GetValueAs(Natural.Units.count);
            bI = (lower == 0.0 && upper == 0.0) || stepPLN.InjShotCountDAQLimits.InRange(stepDAQ.InjShotCountDAQ);
            valueRow.Cells[(int)Column.InjShotCountDAQ].Style.ForeColor = bI ? Color.Green : Color.Red;
            if (bUpdateStatus)
            {
                stepDAQ.InjShotCountDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.InjShotCountDAQStatus == FailTest) bOk = false;
            }

            lower = stepPLN.InjQuantityDAQLimits.Lower.GetValueAs(Delivery.Units.mm3perst, speedRPM);
            upper = stepPLN.InjQuantityDAQLimits.Upper.GetValueAs(Delivery.Units.mm3perst, speedRPM);
            // Both delivery bounds were converted at the measured speed, so a zero pair still
            // means no limit.
            bI = (lower == 0 && upper == 0) || stepPLN.InjQuantityDAQLimits.InRange(stepDAQ.InjQuantityDAQ);
            valueRow.Cells[(int)Column.InjQuantityDAQ].Style.ForeColor = bI ? Color.Green : Color.Red;
            if (bUpdateStatus)
            {
                stepDAQ.InjQuantityDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.InjQuantityDAQStatus == FailTest) bOk = false;
            }

            lower = stepPLN.CalInjQuantityDAQLimits.Lower.GetValueAs(Delivery.Units.mm3perst, speedRPM);
            upper = stepPLN.CalInjQuantityDAQLimits.Upper.GetValueAs(Delivery.Units.mm3perst, speedRPM);
            bI = (lower == 0.0 && upper == 0.0) || stepPLN.CalInjQuantityDAQLimits.InRange(stepDAQ.CalInjQuantityDAQ);
            valueRow.Cells[(int)Column.CalInjQuantityDAQ].Style.ForeColor = bI ? Color.Green : Color.Red;
            if (bUpdateStatus)
            {
                stepDAQ.CalInjQuantityDAQStatus = bI ? PassTest : FailTest;
                if (stepDAQ.CalInjQuantityDAQStatus == FailTest) bOk = false;
            }

            // One failing item fails the whole step, and the tick or cross is written to both
            // grids for the current step.
            if (bUpdateStatus)
            {
                stepDAQ.StepStatus = bOk ? PassTest : FailTest;
                dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.Status].Value = bOk ? m_TickImage : m_CrossImage;
                dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.Status].Value = bOk ? m_TickImage : m_CrossImage;
            }

            // Reads the stored status even when bUpdateStatus is false, so a step 0 that passed
            // earlier also sets the lock on a recolour-only call.
            if (m_CurrStep == 0)
            {
                if (stepDAQ.StepStatus == PassTest)
                {
                    m_lockResistanceValues = true;
                }
            }

            return bOk;
        }


        // Sends the current test info to the overall status GUI bitmap
        // 
        private int UpdateOverallStatus()
        {
            // Rolls every valid step into one code. The first valid step still at NotRunTest wins
            // and stops the scan; otherwise any FailTest gives FailTest. PassTest needs every
            // valid step passed, or no valid steps at all. Example: statuses Pass, Fail and NotRun
            // in steps 0 to 2 give NotRunTest even though step 1 failed. Invalid steps are skipped
            // rather than ending the scan.
            int intStatus = PassTest;
            int iStep = 0;
            for (iStep = 0; iStep < m_MaxSteps; iStep++)
            {
                TestDataTypes.TStepDAQ stepDAQ = AppDat.GetTStepDAQ(iStep);
                TestDataTypes.TPlanStep stepPLN = AppDat.GetTPlanStep(iStep);
                if (IsValidStep(iStep))
                {
                    if (stepDAQ.StepStatus == NotRunTest)
                    {
                        intStatus = NotRunTest;
                        break;
                    }

                    if (stepDAQ.StepStatus == FailTest)
                    {
                        intStatus = FailTest;
                    }
                }
            }

            Bitmap img;

            // Codes 4, 5 and 6 are taken to match PassTest, FailTest and NotRunTest; any
            // other code shows the blank image.
            switch (intStatus)
            {
                case PassTest: img = m_TickImage;
                    break;

                case FailTest: img = m_CrossImage;
                    break;

                case NotRunTest: img = m_BlankImage;
                    break;

                default: img = m_BlankImage;
                    break;
            }

            dspOverallStatus.Image = img;
            // The same code is written to both the test details and the results details.
            AppDat.GetTDetails().OverTestStatus = AppDat.GetResTDetails().OverTestStatus = intStatus;

            return intStatus;
        }


        // Returns TRUE if any sub-test has run
        //      
        private bool CheckAStepHasRun()
        {
            // Scans the valid steps and stops at the first whose status is anything but
            // NotRunTest. With no valid steps, or with every valid step not run, it returns false.
            // RunStepSeq stores the result in AppDat.GenResults.
            bool bOk = false;

            for (int iStep = 0; iStep < m_MaxSteps; iStep++)
            {
                if (IsValidStep(iStep))
                {
                    TestDataTypes.TPlanStep stepPLN = AppDat.GetTPlanStep(iStep);
                    // Reads the status from the DAQ step, which RunStepSeq writes.
                    int status = AppDat.GetTStepDAQ(iStep).StepStatus;
                    if (status != NotRunTest)
                    {
                        bOk = true;
                        break;
                    }
                }
            }

            return bOk;
        }



        // Called on loading a new testplan
        // Blanks all the sub-tests and clears all the readback
        private void ResetAllTestStatus()
        {
            // Resets every slot up to m_MaxSteps, valid or not, so no readings from the old plan
            // survive into the new one. Clearing m_lockResistanceValues lets step 0 lock fresh
            // resistance readings once it passes again.
            for (int iStep = 0; iStep < m_MaxSteps; iStep++)
            {
                TestDataTypes.TStepDAQ stepDAQ = AppDat.GetTStepDAQ(iStep);
                stepDAQ.StepStatus = NotRunTest;

                stepDAQ.ClearDAQvalues();
                stepDAQ.InitialiseDAQStatus();
            }

            AppDat.GetTDetails().OverTestStatus = NotRunTest;

            dspOverallStatus.Image = m_BlankImage;
            m_lockResistanceValues = false;
        }



        // Blank the tick/cross images for the current step
        private void ResetTestStepInfo()
        {
            // RunStepSeq calls this when a step starts, so the previous tick or cross does not
            // stay visible while values are entered.
            dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.Status].Value = m_BlankImage;
            dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.Status].Value = m_BlankImage;
        }

        // Run the current selected test step 
        private void RunStepSeq()
        {
            // Two-pass state machine driven by StepStage. From NotActive it checks the guard, the
            // cable, the timing overload, the thermal load and the resistance error; on success it
            // sends the step to the bench and moves to UserEntry. The next call reads the entered
            // values, grades the step and returns to NotActive. Nothing happens unless an injector
            // file is loaded, the page is in StepRunning and a step is selected.
            if ((AppDat.InjFileName != string.Empty) &&
                (TestStage == StageDefn.StepRunning))
            {
                if (m_StepSelected)
                {
                    try
                    {
                        switch (StepStage)
                        {
                            case StageStepDefn.NotActive:
                                // Only the first failing precondition is reported, and StepStage
                                // stays NotActive, so the operator can press again once the cause
                                // is cleared.
                                if (!AppDat.GuardClosed())
                                {
                                    Narrative.Message(Localise.Translate("@GuardOpenError"));
                                }
                                else if (!AppDat.CableIdOk())
                                {
                                    Narrative.Message(Localise.Translate("@IncorrectCableFitted"));
                                }
                                else if (CheckOverloadACB())
                                {
                                    // message printed in method
                                }
                                else
                                {
                                    // The thermal load must not exceed _thermalLoadWarn; an equal
                                    // value still lets the step start.
                                    if (m_ThermalLoadValue > _thermalLoadWarn)
                                    {
                                        Narrative.Message(Localise.Translate("@ThermalOverLoadError"));
                                    }
                                    else if (m_resistanceError)
                                    {
                                        Narrative.Message(Localise.Translate("@SolenoidOpen"));
                                    }
                                    else
                                    {
                                        Narrative.Message(Localise.Translate("@StartMeteringEnter"));
                                        SelectEditCells(true);

                                        // Bench settings are sent once, guarded by
                                        // m_bACBSetUpSent; the data for each step is sent every
                                        // time.
                                        if (!m_bACBSetUpSent)
                                        {
                                            AppDat.SendSettingsACB();
                                            m_bACBSetUpSent = true;
                                        }

                                        AppDat.SendTestStepACB(m_CurrStep);
                                        ResetResponseTimeSDParams();
                                        StepStage = StageStepDefn.UserEntry;
                                        ResetTestStepInfo();
                                    }
                                }
                                break;

                            case StageStepDefn.UserEntry:
                                SelectEditCells(true);

                                Narrative.Message(Localise.Translate("@OKRunStep"));

                                // The stage goes back to NotActive before the readback, so if
                                // anything below throws, the next call starts a new step instead
                                // of grading this one again.
                                StepStage = StageStepDefn.NotActive;

                                TestDataTypes.TStepDAQ stepDAQ = AppDat.GetTStepDAQ(m_CurrStep);
                                TestDataTypes.TPlanStep stepPLAN = AppDat.GetTPlanStep(m_CurrStep);
                                TestDataTypes.TestSettingsBase setBase = AppDat.GetTSetBase();

                                // The plan fields and the entered readings are copied from the
                                // grids into the plan and DAQ step first, so the limit check sees
                                // what the operator entered.
                                ReadTPlanFields(stepPLAN);
                                ReadTestStep(dspTestSeqGrid, stepDAQ, m_CurrStep);

                                // CheckTestStepLimits(true) has already written StepStatus; this
                                // branch stores the same verdict again.
                                if (CheckTestStepLimits(true))
                                {
                                    stepDAQ.StepStatus = PassTest;
                                }
                                else
                                {
                                    stepDAQ.StepStatus = FailTest;
                                }

                                // The grid is refreshed and the overall status is rolled up from
                                // the updated step before GenResults is recomputed from the step
                                // statuses.
                                AssignCurrToTestGrid();
                                UpdateOverallStatus();

                                AppDat.GenResults = CheckAStepHasRun();
                                ReadMainTestInfo(setBase);
                                ClearGridSelection();

                                // The bench is told the step is over only after grading succeeds;
                                // the catch sends the same command on failure.
                                ACBCommand.SendEndStep();
                                
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The bench is told to end the step and the operator is told why.
                        ACBCommand.SendEndStep();
                        Narrative.AddMessage(ex.Message);
                    }
                }
 
            }
            // Runs on every call, whether or not any branch above did anything, so the page
            // controls always reflect the current state.
            SetPageState(true);
        }

        // Initialises the test info on the main test page
        private void InitTestData()
        {
            // Does nothing until an injector file is loaded. Fills the header labels from injector
            // 1 and the plan file name, shows the resistance windows from plan step 0, then loads
            // the grids.
            if (AppDat.InjFileName != string.Empty)
            {
                InjectorInfo inj_i1 = AppDat.GetInjInfo(0);
                InjectorInfo inj_i2 = AppDat.GetInjInfo(1);
                TestDataTypes.TestSettingsBase setBase = AppDat.GetTSetBase();

                dspManuType.Text = inj_i1.ManuType;
                dspInjectorType.Text = inj_i1.SelectType;

                dspTestplan.Text = Path.GetFileName(AppDat.TPName);

                TestDataTypes.TPlanStep plStep0 = AppDat.GetTPlanStep(0);

                // Zero ohms on both bounds marks a plan limit as unset, and then the injector's
                // own resistance limits are used instead.
                Resistance infLow = new Resistance(0.0, Resistance.Units.ohms);

                Resistance lowRes = plStep0.Act1ResistDAQLimits.Lower;
                Resistance upRes = plStep0.Act1ResistDAQLimits.Upper;
                if (lowRes == infLow && upRes == infLow && inj_i1 != null)
                {
                    // SIBounds takes the upper bound first, as in SetTPHardLimits, so (upRes,
                    // lowRes) keeps the order. A new bounds object is stored on plan step 0 rather
                    // than changing the existing one.
                    lowRes = inj_i1.ResistanceLimits.Lower;
                    upRes = inj_i1.ResistanceLimits.Upper;
                    // We don't want to change the PlanStep by reference
                    plStep0.Act1ResistDAQLimits = new SIBounds<Resistance>(upRes, lowRes);
                }

                dspResistMin1.Text = lowRes.GetValueAs(Resistance.Units.ohms).ToString("0.00");
                dspResistMax1.Text = upRes.GetValueAs(Resistance.Units.ohms).ToString("0.00");
                // The resistance display is given the same bounds that CheckTestStepLimits later
                // tests against.
                dspResist1.ResistanceLimits = plStep0.Act1ResistDAQLimits;

                lowRes = plStep0.Act2ResistDAQLimits.Lower;
                upRes = plStep0.Act2ResistDAQLimits.Upper;
                if (lowRes == infLow && upRes == infLow && inj_i2 != null)
                {
                    lowRes = inj_i2.ResistanceLimits.Lower;
                    upRes = inj_i2.ResistanceLimits.Upper;
                    // We don't want to change the PlanStep by reference
                    plStep0.Act2ResistDAQLimits = new SIBounds<Resistance>(upRes, lowRes);
                }

                dspResistMin2.Text = lowRes.GetValueAs(Resistance.Units.ohms).ToString("0.00");
                dspResistMax2.Text = upRes.GetValueAs(Resistance.Units.ohms).ToString("0.00");
                dspResist2.ResistanceLimits = plStep0.Act2ResistDAQLimits;
                // Runs only after both step 0 bounds are settled, including any substitution from
                // the injector limits.
                CopyResist1LimitsAllSteps();
                dspResist1.MaxResistance = _maxSCVResistance;
                dspResist2.MaxResistance = _maxNCVResistance;

                // The speed feedback display gets no limits here; both are set to 0.
                dspSpeedFB.HighLimit = 0;
                dspSpeedFB.LowLimit = 0;

                LoadGridTestInfo(setBase);
            }
        }

        /// <summary>
        /// Rebuilds plan limits from the measured results. Starting at step 0, each valid step gets
        /// speed limits derived from its demanded speed. Its P2 time, injection quantity and
        /// calibrated quantity limits become the measured value plus or minus the dspGLimPercent
        /// percentage. Afterwards it reloads the current step's grid and recolours it without
        /// touching any status.
        /// </summary>
        private void AutoUpdateTPLimits()
        {
            for (int iStep = 0; iStep < m_MaxSteps; iStep++)
            {
                // Unlike UpdateOverallStatus, which skips gaps, this stops at the first invalid
                // step, so steps after a gap keep their old limits.
                if (!IsValidStep(iStep))
                    break;

                TestDataTypes.TPlanStep plStep = AppDat.GetTPlanStep(iStep);
                TestDataTypes.TStepDAQ daqStep = AppDat.GetTStepDAQ(iStep);
                double daqInjQ;
                double lower, upper;

                // Calculate limits
                plStep.DriveSpeedDAQLimits = CalculateSpeedLimits(plStep.DriveSpeedDMD);

                double daqP2time = daqStep.P2ResponseTimeDAQ.GetValueAs(Time.Units.MicroSeconds);
                // Example: 500 us measured at 10% gives 550 and 450 us. A reading of 0 gives
                // limits 0 and 0, which CheckTestStepLimits treats as no limit.
                CalcTolerance(out upper, out lower, daqP2time);
                plStep.P2ResponseTimeDAQLimits =
                    new SIBounds<Time>(
                        new Time(upper, Time.Units.MicroSeconds),
                        new Time(lower, Time.Units.MicroSeconds));

                double daqSpeed = daqStep.DriveSpeedDAQ.GetValueAs(Speed.Units.rpm);
                // The quantity is taken in mm3 per stroke at the measured speed, and the new
                // bounds are stored at that same speed.
                daqInjQ = daqStep.InjQuantityDAQ.GetValueAs(Delivery.Units.mm3perst, daqSpeed);
                CalcTolerance(out upper, out lower, daqInjQ);
                plStep.InjQuantityDAQLimits =
                    new SIBounds<Delivery>(
                        new Delivery(upper, daqSpeed, Delivery.Units.mm3perst),
                        new Delivery(lower, daqSpeed, Delivery.Units.mm3perst));

                daqSpeed = daqStep.DriveSpeedDAQ.GetValueAs(Speed.Units.rpm);
                daqInjQ = daqStep.CalInjQuantityDAQ.GetValueAs(Delivery.Units.mm3perst, daqSpeed);
                CalcTolerance(out upper, out lower, daqInjQ);
                plStep.CalInjQuantityDAQLimits =
                    new SIBounds<Delivery>(
                        new Delivery(upper, daqSpeed, Delivery.Units.mm3perst),
                        new Delivery(lower, daqSpeed, Delivery.Units.mm3perst));

            }
            // Update grids
            LoadTPlanDAQGrid(m_CurrStep);
            // false means the cells are recoloured against the new limits while stored pass or
            // fail results stay as they were.
            CheckTestStepLimits(false);
        }

        /// <summary>
        /// upper receives value plus the percentage and lower value minus it;
        /// the sum is value * (1 ± percentage / 100), then the minus side is clamped at
        /// zero.
        /// </summary>
        private void CalcTolerance(out double upper, out double lower, double value)
        {
            // The percentage is read from the control on every call. Example: value 20 at 5% gives
            // 21 and 19; at 150% the lower side would be -10 and is clamped to 0.
            double percentage = (double)dspGLimPercent.Value;
            upper = value + value * (percentage / 100.0);
            lower = value - value * (percentage / 100.0);
            if (lower < 0.0) lower = 0.0;
        }

        /// <summary>
        /// Switches the two grids, both panels and the Start, LoadTP, Edit, Results and OK keys
        /// together, so no key stays usable while its panels are disabled.
        /// </summary>
        private void EnableMainPanels(bool bEnabled)
        {
            dspTestSeqGrid.Enabled = bEnabled;
            dspCurrTestGrid.Enabled = bEnabled;
            dspSpeedFBPanel.Enabled = bEnabled;
            dspTestInfoPanel.Enabled = bEnabled;
            // The menu keys
            FnKeys.SetKeyState(Btn_Start, bEnabled);
            FnKeys.SetKeyState(Btn_LoadTP, bEnabled);
            FnKeys.SetKeyState(Btn_Edit, bEnabled);
            FnKeys.SetKeyState(Btn_Results, bEnabled);
            FnKeys.SetKeyState(Btn_OK, bEnabled);
        }

        /// <summary>
        /// Checks to see if the ACB would be overloaded with the wdt. 
        /// </summary>
        /// <returns>True if there is an overload problem.</returns>
        public bool CheckOverloadACB()
        {
            // Checks the current step's demanded pulse timing against injector angle limits and
            // returns true on the first problem found, after showing its message and stopping the
            // bench. It checks only when an ACB connection exists and a step is running; with a
            // demanded speed of 0 no angle is converted to time, so nothing is flagged.
            InjectorInfo injectorInf1 = AppDat.GetInjInfo(0);
            InjectorInfo injectorInf2 = AppDat.GetInjInfo(1);
            TestDataTypes.TPlanStep step = AppDat.GetTPlanStep(m_CurrStep);
            bool bOverload = false;
            double angle1 = 0.0;
            double angle2 = 0.0;
            if ((COMs.ACB != null) && (TestStage == StageDefn.StepRunning))
            {
                // note that all these values should have already been checked and within
                // their respective limits!
                double driveSpeedRPM = step.DriveSpeedDMD.GetValueAs(Speed.Units.rpm);
                double inj1PulseWtus = step.Act1PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds);
                double inj2PulseWtus = step.Act2PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds);
                double solDelayus = step.PulseDelayDMD.GetValueAs(Time.Units.MicroSeconds);

                if (driveSpeedRPM > 0.0)
                {
                    angle1 = injectorInf1.MaxPulseAngle.GetValueAs(Angle.Units.degrees);
                    RotationalDelta maxPulseWtAngle1 = new RotationalDelta(angle1, driveSpeedRPM, RotationalDelta.Units.degrees);
                    // As the code stands, maxPulseWtAngle2 is built from injector 2's
                    // MinOverlapAngle and minOverlapWdtAngle from injector 1's, with angle2 reused
                    // for both.
                    angle2 = injectorInf2.MinOverlapAngle.GetValueAs(Angle.Units.degrees);
                    RotationalDelta maxPulseWtAngle2 = new RotationalDelta(angle2, driveSpeedRPM, RotationalDelta.Units.degrees);
                    angle2 = injectorInf1.MinOverlapAngle.GetValueAs(Angle.Units.degrees);
                    RotationalDelta minOverlapWdtAngle = new RotationalDelta(angle2, driveSpeedRPM, RotationalDelta.Units.degrees);

                    double maxPulseWtusMicroSecs = maxPulseWtAngle1.GetValueAs(RotationalDelta.Units.microseconds, driveSpeedRPM);
                    double maxPulseWtusMicroSecs2 = maxPulseWtAngle2.GetValueAs(RotationalDelta.Units.microseconds, driveSpeedRPM);
                    double minOverlapWdtusMicroSecs = minOverlapWdtAngle.GetValueAs(RotationalDelta.Units.microseconds, driveSpeedRPM);
                    // Example: an actuator 2 width of 3000 us, a delay of 500 us and an actuator 1
                    // width of 2000 us give 1500 us, which must not fall below
                    // maxPulseWtusMicroSecs2.
                    double sumPeakToAct2End = inj2PulseWtus + solDelayus - inj1PulseWtus;

                    // Only the first failing condition in this chain is reported. The two overlap
                    // checks apply only when actuator 2 is enabled; the actuator 1 width check
                    // always applies.
                    if (solDelayus > minOverlapWdtusMicroSecs && injectorInf2.ActEnabled)
                    {

                        Narrative.Message(Localise.Translate("@MinOverlapError"));
                        bOverload = true;
                    }
                    else if (sumPeakToAct2End < maxPulseWtusMicroSecs2 && injectorInf2.ActEnabled)
                    {
                        Narrative.Message(Localise.Translate("@MinOverlapError"));
                        bOverload = true;
                    }
                    else if (inj1PulseWtus > maxPulseWtusMicroSecs)
                    {
                        Narrative.Message(Localise.Translate("@MaxPulseWidthError"));
                        bOverload = true;
                    }
                }

                if (bOverload)
                {
                    // The bench is stopped only when a problem was found.
                    AppDat.StopTestACB();
                }
            }

            return bOverload;
        }

        /// <summary>
        /// Fills m_tpl with the fixed bounds that CheckCellsLimits reads, so this must run before
        /// any cell is checked. Each SIBounds takes the upper bound first. Demanded speed is 120 to
        /// 2400 rpm, pulse widths 0 to 22000 us, delay 0 to 100000 us, measured speed 0 to 4000 rpm
        /// and resistance 0 to 200 ohms.
        /// </summary>
        private void SetTPHardLimits()
        {
            m_tpl = new TPLimits();
            m_tpl.DriveSpeedDMDLimits = new SIBounds<Speed>(
                        new Speed(2400.0, Speed.Units.rpm),
                        new Speed(120.0, Speed.Units.rpm));

            m_tpl.Act1PulseWdtDMDLimits = new SIBounds<Time>(
                new Time(22000.0, Time.Units.MicroSeconds),
                new Time(0.0, Time.Units.MicroSeconds));

            m_tpl.Act2PulseWdtDMDLimits = new SIBounds<Time>(
                new Time(22000.0, Time.Units.MicroSeconds),
                new Time(0.0, Time.Units.MicroSeconds));

            m_tpl.PulseDelayDMDLimits = new SIBounds<Time>(
                new Time(100000.0, Time.Units.MicroSeconds),
                new Time(0.0, Time.Units.MicroSeconds));

            m_tpl.DriveSpeedDAQLimits = new SIBounds<Speed>(
                new Speed(4000.0, Speed.Units.rpm),
                new Speed(0.0, Speed.Units.rpm));

            m_tpl.P1ResponseTimeDAQLimits = new SIBounds<Time>(
                new Time(9999.0, Time.Units.MicroSeconds),
                new Time(0.0, Time.Units.MicroSeconds));

            m_tpl.P2ResponseTimeDAQLimits = new SIBounds<Time>(
                new Time(9999.0, Time.Units.MicroSeconds),
                new Time(0.0, Time.Units.MicroSeconds));

            m_tpl.InjShotCountDAQLimits = new SIBounds<Natural>(
                new Natural(5000.0, Natural.Units.count),
                new Natural(0.0, Natural.Units.count));

            m_tpl.InjShotCountDAQLimits = new SIBounds<Natural>(
                new Natural(5000.0, Natural.Units.count),
                new Natural(0.0, Natural.Units.count));

            // The delivery bounds come from SIDataFactory defaults rather than fixed numbers.
            // CheckCellsLimits does not use them; it tests the quantity columns against 0 to
            // 1000000 directly.
            m_tpl.InjQuantityDAQLimits = new SIBounds<Delivery>(
                SIDataFactory.Create<Delivery>(), SIDataFactory.Create<Delivery>());

            m_tpl.CalInjQuantityDAQLimits = new SIBounds<Delivery>(
                SIDataFactory.Create<Delivery>(), SIDataFactory.Create<Delivery>());

            m_tpl.ResistanceDAQLimits = new SIBounds<Resistance>(
                new Resistance(200.0, Resistance.Units.ohms),
                new Resistance(0.0, Resistance.Units.ohms));
        }

        /// <summary>
        /// Check - checks the DataGrid (TestPlan) values for any out of bounds parameters. 
        /// 
        /// </summary>
        /// <returns>True if the value entered is OK correct, False if it exceeds system limits.</returns>
        private bool CheckCellsLimits(double value, int colId, ref string dpfmt, ref string outOfRangeMsg)
        {
            // Checks one value typed into column colId. It reports through the ref parameters the
            // number format for redisplay and the message to show when the value is out of range.
            // Demand columns get a translated message and measured columns an empty one.
            bool bOk = false;

            switch (colId)
            {
                case (int)Column.DriveSpeedDMD:
                    Speed speedDMD = new Speed(value, Speed.Units.rpm);
                    // Demanded speed must also stay at or below injector 1's MaxSpeed. Example:
                    // 2000 rpm is inside the 120 to 2400 rpm bounds but fails if the injector
                    // allows only 1800.
                    bOk = m_tpl.DriveSpeedDMDLimits.InRange(speedDMD) &&
                        speedDMD <= AppDat.GetInjInfo(0).MaxSpeed;
                    dpfmt = "F0";
                    outOfRangeMsg = Localise.Translate("@ID_Speed_Demand_Out_Of_range");
                    break;

                case (int)Column.Act1PulseWdtDMD:
                    Time act1PulseWdt = new Time(value, Time.Units.MicroSeconds);
                    bOk = m_tpl.Act1PulseWdtDMDLimits.InRange(act1PulseWdt);
                    dpfmt = "F0";
                    outOfRangeMsg = Localise.Translate("@ID_Actuator1_Pulse_Width_Out_Of_Range");
                    break;

                case (int)Column.Act2PulseWdtDMD:
                    Time act2PulseWdt = new Time(value, Time.Units.MicroSeconds);
                    bOk = m_tpl.Act2PulseWdtDMDLimits.InRange(act2PulseWdt);
                    dpfmt = "F0";
                    outOfRangeMsg = Localise.Translate("@ID_Actuator2_Pulse_Width_Out_Of_Range");
                    break;

                case (int)Column.PulseDelayDMD:
                    Time solenoidDelay = new Time(value, Time.Units.MicroSeconds);
                    bOk = m_tpl.PulseDelayDMDLimits.InRange(solenoidDelay);
                    dpfmt = "F0";
                    outOfRangeMsg = Localise.Translate("@ID_Actuator1_Delay_Range_Error");
                    break;

                case (int)Column.DriveSpeedDAQ:
                    Speed speed = new Speed(value, Speed.Units.rpm);
                    bOk = m_tpl.DriveSpeedDAQLimits.InRange(speed);
                    dpfmt = "F0";
                    outOfRangeMsg = "";
                    break;

                case (int)Column.P2ResponseTimeDAQ:
                    Time p2responeTime = new Time(value, Time.Units.MicroSeconds);
                    bOk = m_tpl.P2ResponseTimeDAQLimits.InRange(p2responeTime);
                    dpfmt = "F0";
                    outOfRangeMsg = "";
                    break;

                case (int)Column.InjShotCountDAQ:
                    Natural noShots = new Natural(value, Natural.Units.count);
                    bOk = m_tpl.InjShotCountDAQLimits.InRange(noShots);
                    dpfmt = "F0";
                    outOfRangeMsg = "";
                    break;

                case (int)Column.InjQuantityDAQ:
                    // The quantity columns accept 0 to 1000000. Injection quantity is shown with
                    // two decimals and calibrated quantity with one.
                    bOk = (value >= 0.0 && value <= 1000000.0);
                    dpfmt = "F2";
                    outOfRangeMsg = "";
                    break;

                case (int)Column.CalInjQuantityDAQ:
                    bOk = (value >= 0.0 && value <= 1000000.0);
                    dpfmt = "F1";
                    outOfRangeMsg = "";
                    break;

                // Any other column always passes and leaves dpfmt as the caller passed it.
                default:
                    bOk = true;
                    outOfRangeMsg = "";
                    break;
            }
            return bOk;
        }

        /// <summary>
        /// Converts an injector angle to microseconds at speed s by building a RotationalDelta at
        /// that speed in rpm.
        /// </summary>
        private double ConvertAngleToMicroSecs(Angle a, Speed s)
        {
            double degrees = a.GetValueAs(Angle.Units.degrees);
            double rpm = s.GetValueAs(Speed.Units.rpm);
            RotationalDelta rtl = new RotationalDelta(degrees, rpm, RotationalDelta.Units.degrees);
            return rtl.GetValueAs(RotationalDelta.Units.microseconds, rpm);
        }

        // Check to see if all the set parameters are within the bounds for a calibration point.
        private bool CheckSetPointLimits(int row, int col)
        {

            // Runs when the operator edits a demand cell (speed, either width or delay) on the
            // value row. It relies on those columns lying together between DriveSpeedDMD and
            // PulseDelayDMD in Column. It rechecks all four demands together and returns true
            // after reporting the first problem, because every later check is guarded by
            // bOverload.
            bool bOverload = false;
            InjectorInfo injectorInf1 = AppDat.GetInjInfo(0);
            InjectorInfo injectorInf2 = AppDat.GetInjInfo(1);
            TestDataTypes.TPlanStep step = AppDat.GetTPlanStep(m_CurrStep);
            TestDataTypes.TStepDAQ stepDAQ = AppDat.GetTStepDAQ(m_CurrStep);
            // Same upper pulse-width bound as the hard limits set in SetTPHardLimits.
            double max_W_Pulse_Width_Us = 22000.0;
            double driveSpeedRPM = 0.0;
            double inj1PulseWtus = 0.0;
            double inj2PulseWtus = 0.0;
            double solDelayus = 0.0;
            double solDelayus_2 = 0.0;

            if (row == (int)Row.Value &&
                col >= (int)Column.DriveSpeedDMD &&
                col <= (int)Column.PulseDelayDMD)
            {
                // A missing or unparsable cell counts as 0, so an empty speed cell fails the 120
                // rpm minimum below.
                Object value = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.DriveSpeedDMD].Value;
                if (value == null
                    || !double.TryParse(value.ToString(), out driveSpeedRPM))
                {
                    driveSpeedRPM = 0.0;
                }

                value = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.Act1PulseWdtDMD].Value;
                if (value == null
                    || !double.TryParse(value.ToString(), out inj1PulseWtus))
                    inj1PulseWtus = 0.0;

                value = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.Act2PulseWdtDMD].Value;
                if (value == null
                    || !double.TryParse(value.ToString(), out inj2PulseWtus))
                    inj2PulseWtus = 0.0;

                value = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.PulseDelayDMD].Value;
                if (value == null
                    || !double.TryParse(value.ToString(), out solDelayus))
                    solDelayus = 0.0;



                double maxSpeedRPM = injectorInf1.MaxSpeed.GetValueAs(Speed.Units.rpm);
                double injReactionTusMicroSecs = injectorInf2.ReactionTime.GetValueAs(Time.Units.MicroSeconds);
                // The angle-based times use the plan step's stored DriveSpeedDMD, not the speed
                // just read from the grid, so they follow a speed edit only once the plan step
                // holds the new value.
                double camOffsetMicroSecs = ConvertAngleToMicroSecs(injectorInf1.CamOff, step.DriveSpeedDMD);
                double maxPulseWtusMicroSecs = ConvertAngleToMicroSecs(injectorInf1.MaxPulseAngle, step.DriveSpeedDMD);
                double minOverlapWdtusMicroSecs = ConvertAngleToMicroSecs(injectorInf2.MinOverlapAngle, step.DriveSpeedDMD);
                // Example: an actuator 1 width of 3000 us and an actuator 2 width of 2000 us give
                // 1000 us, later compared with injector 2's minimum overlap time.
                double sumPeakToAct2End = inj1PulseWtus - inj2PulseWtus;

                // bOverload is still false here, so the test reduces to a speed below 120 rpm or
                // above injector 1's MaxSpeed.
                if (!bOverload && driveSpeedRPM < 120.0 || driveSpeedRPM > maxSpeedRPM)
                {

                    Narrative.Message(Localise.Translate("@ID_Speed_Demand_Out_Of_range"));
                    bOverload = true;
                }
                if (!bOverload)
                {
                    // A width of zero is allowed as "off"; otherwise it must lie between
                    // 100 and 22000 us.
                    if (inj1PulseWtus < 100.0 && inj1PulseWtus != 0 || inj1PulseWtus > max_W_Pulse_Width_Us)
                    {
                        Narrative.Message(Localise.Translate("@ID_Actuator1_Pulse_Width_Out_Of_Range"));
                        bOverload = true;
                    }
                    else
                    {
                        // The delay selector is the cam offset time minus injector 2's reaction
                        // time and must lie between 0 and 1000000 us. It is kept in solDelayus_2
                        // for the actuator 2 check.
                        double SolenoidDelaySelector = camOffsetMicroSecs - injReactionTusMicroSecs;
                        solDelayus_2 = SolenoidDelaySelector;
                        if (SolenoidDelaySelector < 0 || SolenoidDelaySelector > 1000000.0)
                        {

                            Narrative.Message(Localise.Translate("@ID_Actuator1_Delay_Range_Error"));
                            bOverload = true;
                        }
                    }
                }
                // The actuator 1 width must also fit inside the injector's maximum pulse angle,
                // converted at the plan step speed.
                if (!bOverload && inj1PulseWtus > maxPulseWtusMicroSecs)
                {
                    Narrative.Message(Localise.Translate("@ID_MaxPulseWidthError"));
                    bOverload = true;
                }
                // Actuator 2 checks run only when it is enabled. Its width follows the same rule
                // of 0 or 100 to 22000 us. The grid delay plus the selector must then lie between
                // 0 and 1000000 us, reported with the actuator 2 width message. Finally the
                // overlap is checked.
                if (!bOverload && injectorInf2.ActEnabled)
                {
                    if (inj2PulseWtus < 100.0 && inj2PulseWtus != 0 || inj2PulseWtus > max_W_Pulse_Width_Us)
                    {
                        Narrative.Message(Localise.Translate("@ID_Actuator2_Pulse_Width_Out_Of_Range"));
                        bOverload = true;
                    }

                    if (!bOverload)
                    {
                        double SolenoidDelaySelector_2 = solDelayus + solDelayus_2;
                        if (SolenoidDelaySelector_2 < 0.0 || SolenoidDelaySelector_2 > 1000000.0)
                        {
                             Narrative.Message(Localise.Translate("@ID_Actuator2_Pulse_Width_Out_Of_Range"));
                            bOverload = true;
                        }
                    }


                    if (!bOverload && sumPeakToAct2End < minOverlapWdtusMicroSecs)
                    {
                        Narrative.Message(Localise.Translate("@ID_MinOverlapError"));
                        bOverload = true;
                    }
                }
            }
            return bOverload;
        }

        /// <summary>
        /// GetNewTestStep returns the next step in sequences (i.e. the next empty row).
        /// 
        /// </summary>
        /// <returns>The first invalid step number</returns>
        private int GetNewTestStep()
        {
            // Returns the index of the first invalid step, where a new step would go, or
            // m_MaxSteps if every slot is valid. Example: steps 0 to 2 valid and step 3 unnamed
            // gives 3.
            int iStep;
            for (iStep = 0; iStep < m_MaxSteps; iStep++)
            {
                AppDat.GetTPlanStep(iStep);

                if (!IsValidStep(iStep))
                    break;
            }

            return iStep;
        }

        /// <summary>
        /// Checks to see if the given test step (0-based index) is valid.
        /// 
        /// </summary>
        /// <param name="sI">Step no.</param>
        /// <returns>True if valid.</returns>
        private bool IsValidStep(int sI)
        {
            // A step is valid when its StepNum is zero or more and its StepName is not empty.
            // Example: StepNum 4 with an empty name is invalid.
            TestDataTypes.TPlanStep stepPLAN = AppDat.GetTPlanStep(sI);
            return ((stepPLAN.StepNum >= 0) && (stepPLAN.StepName != string.Empty));
        }
    }
}
