namespace AllBenchEUI
{
    using Torvomex.Library;
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Page for operating a test step.
    /// </summary>
    public partial class MainTest : BasePage
    {
        /// <summary>
        /// Update the test plan from the test page DAQ grid cell.
        /// </summary>
        /// <param name="row">The row to update.</param>
        /// <param name="col">The pulse column to update (actuator index).</param>
        /// <param name="value">The new value plus DP format.</param>
        /// <param name="str">The step name.</param>
        /// <returns>True if an error occurred.</returns>
        private bool UpdateTPFromGridCell(int row, int col, double value, string str)
        {
            // Any exception while building or assigning values is reported as a true return.
            bool err = false;
            int currStep = m_CurrStep;
            DataGridViewRow driveRow = dspCurrTestGrid.Rows[(int)Row.Value];
            DataGridViewRow limRow = dspCurrTestGrid.Rows[(int)Row.MaxLimit];
            DataGridViewRow limLowrow = dspCurrTestGrid.Rows[(int)Row.MinLimit];
            AllBenchEUI.TestDataTypes.TPlanStep tpStep = AppDat.GetTPlanStep(currStep);
            
            try
            {
                switch (col)
                {
                    // Column 0 never changes the plan and is reported as success.
                    case (int)Column.Status:
                        return false;
                    case (int)Column.Description:
                        if (row == (int)Row.Value)
                        {
                            // The step name arrives in str; value is ignored for this column.
                            tpStep.StepName = str;
                            tpStep.StepNum = currStep;
                        }
                        break;
                    case (int)Column.DriveSpeedDMD:
                        if (row == (int)Row.Value)
                        {
                            Speed driveSpeed;
                            driveSpeed = new Speed(value, Speed.Units.rpm);
                            tpStep.DriveSpeedDMD = driveSpeed;
                            // Speed limits are derived again from every new demanded speed, and
                            // the grid is reloaded so the new limits are shown.
                            tpStep.DriveSpeedDAQLimits = CalculateSpeedLimits(driveSpeed);
                            LoadTPlanDAQGrid(currStep);
                        }
                        break;
                    case (int)Column.Act1PulseWdtDMD:
                        if (row == (int)Row.Value)
                        {
                            tpStep.Act1PulseWdtDMD = new Time(value, Time.Units.MicroSeconds);

                        }
                        break;
                    case (int)Column.Act2PulseWdtDMD:
                        if (row == (int)Row.Value)
                        {
                            tpStep.Act2PulseWdtDMD = new Time(value, Time.Units.MicroSeconds);

                        }
                        break;
                    case (int)Column.PulseDelayDMD:
                        if (row == (int)Row.Value)
                        {
                            tpStep.PulseDelayDMD = new Time(value, Time.Units.MicroSeconds);
                        }
                        break;


                    case (int)Column.P2ResponseTimeDAQ:
                        if (row != (int)Row.Value)
                        {
                            Time up, low;
                            if (row == (int)Row.MinLimit)
                            {
                                // On the minimum row the new value is stored as the lower
                                // bound, and the maximum row sets the upper bound. Each limit
                                // column from 8 to 11 follows this same mapping.
                                low = new Time(value, Time.Units.MicroSeconds);
                                up = tpStep.P2ResponseTimeDAQLimits.Upper;
                            }
                            else
                            {
                                low = tpStep.P2ResponseTimeDAQLimits.Lower;
                                up = new Time(value, Time.Units.MicroSeconds);
                            }
                            
                            // The step's bounds are rebuilt from both values, so the bound not
                            // being edited keeps its previous value.
                            tpStep.P2ResponseTimeDAQLimits = new SIBounds<Time>(up, low);
                        }
                        break;
                    case (int)Column.InjShotCountDAQ:
                        if (row != (int)Row.Value)
                        {
                            Natural low, up;
                            if (row == (int)Row.MinLimit)
                            {
                                low = new Natural(value);
                                up = tpStep.InjShotCountDAQLimits.Upper;
                            }
                            else
                            {
                                low = tpStep.InjShotCountDAQLimits.Lower;
                                up = new Natural(value);
                            }
                            tpStep.InjShotCountDAQLimits = new SIBounds<Natural>(up, low);
                        }
                        break;
                    case (int)Column.InjQuantityDAQ:
                        if (row != (int)Row.Value)
                        {
                            Delivery up, low;
                            if (row == (int)Row.MinLimit)
                            {
                                // 30.0 is passed as the second Delivery argument in both the upper
                                // and lower paths, so both bounds are built the same way.
                                low = new Delivery(value, 30.0);
                                up = tpStep.InjQuantityDAQLimits.Upper;
                            }
                            else
                            {
                                low = tpStep.InjQuantityDAQLimits.Lower;
                                up = new Delivery(value, 30.0);
                            }
                            tpStep.InjQuantityDAQLimits = new SIBounds<Delivery>(up, low);
                        }
                        break;

                    case (int)Column.CalInjQuantityDAQ:
                        if (row != (int)Row.Value)
                        {
                            Delivery up, low;
                            if (row == (int)Row.MinLimit)
                            {
                                // Unlike column 10, this column gives an explicit
                                // Delivery.Units.mm3perst unit.
                                low = new Delivery(value, 30.0, Delivery.Units.mm3perst);
                                up = tpStep.CalInjQuantityDAQLimits.Upper;
                            }
                            else
                            {
                                low = tpStep.CalInjQuantityDAQLimits.Lower;
                                up = new Delivery(value, 30.0, Delivery.Units.mm3perst);
                            }
                            tpStep.CalInjQuantityDAQLimits = new SIBounds<Delivery>(up, low);
                        }
                        break;
                }
            }
            catch (Exception)
            {
                err = true;
            }
            return err;
        }

        //----------------------------------------------------
        // Control event handlers
        //----------------------------------------------------

        /// <summary>
        /// New step selected from the test sequence. Assign new test sequence step number to
        /// selected step.
        /// </summary>
        /// <param name="sender">Sequence grid.</param>
        /// <param name="e">Not used.</param>
        private void dspTestSeqGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            //********************
            // Make sure test plan cells are validated before selecting a new  step
            //********************
            bool ok = true;

            // A dirty cell is validated before the step can change; otherwise its edit could be
            // left unchecked when the grid is reloaded for the new step.
            if(dspCurrTestGrid.IsCurrentCellDirty)
            {
                string fmt = "F1";
                
                string s = dspCurrTestGrid.CurrentCell.EditedFormattedValue as string;
                double dummyDouble;

                ok = ValidateCell(s, dspCurrTestGrid.CurrentCell.ColumnIndex, out dummyDouble, ref fmt);
            }
            
            // A step can only be selected from the StepName column while a step is running and in
            // its Reset stage. Outside these states the click is ignored even if validation
            // failed.
            if ((TestStage == StageDefn.StepRunning) && (StepStage == StageStepDefn.Reset) 
                && (e.ColumnIndex == (int)Column.Description))
            {
                if (!ok)
                {
                    return;
                }

                int step = e.RowIndex;

                // A step that is not itself valid can still be chosen by a logged-in user, but
                // only if it is the step that GetNewTestStep returns.
                if (IsValidStep(step) || (LogOn.LoggedIn && GetNewTestStep() == step))
                {
                    dspCurrTestGrid.ClearSelection();
                    // The current cell is moved to the origin before the grid reloads, so an edit
                    // in progress is not applied to the newly selected step.
                    dspCurrTestGrid.CurrentCell = dspCurrTestGrid[0, 0];


                    m_StepSelected = true;

                    // The old row's state is cleared before m_CurrStep is overwritten, because
                    // after that the old index is no longer held.
                    SetRowState(m_CurrStep, false);
                    m_CurrStep = step;
                    AppDat.CurrStep = step;
                    SetRowState(step, true);
                    
                    LoadTPlanDAQGrid(m_CurrStep);
                    CheckTestStepLimits(false);                    
                    AssignCurrToTestGrid();
                    Narrative.Message(Localise.Translate("@OKRunStep"));

                    SetPageState(true);
                }
            }
        }

        /// <summary>
        /// Prevent non-numeric key presses when editing values in the current test cell.
        /// </summary>
        /// <param name="sender">The current test cell.</param>
        /// <param name="e">Return Handled to prevent the keypress propagating.</param>
        private void dspCurrTestGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;
            int col = dspCurrTestGrid.CurrentCellAddress.X;
            int row = dspCurrTestGrid.CurrentCellAddress.Y;
            System.Globalization.NumberFormatInfo numberFormatInfo = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat;
            // Only the first character of the culture's decimal separator is accepted.
            char dp = numberFormatInfo.NumberDecimalSeparator.ToCharArray()[0];

            e.Handled = false;
            // Columns from DriveSpeedDMD onward accept only digits, the decimal separator and
            // Backspace, so minus signs and exponents cannot be typed.
            if (col >= (int)Column.DriveSpeedDMD)
            {
                bool isNumeric = Char.IsDigit(ch) || ch == dp || ch == (char)Keys.Back;
                e.Handled = !isNumeric;
            }
        }

        /// <summary>
        /// Register key press event handler.
        /// </summary>
        /// <param name="sender">The current test cell.</param>
        /// <param name="e">Cell editing control details.</param>
        private void dspCurrTestGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // The handler is removed before it is added because the editing control can be reused.
            // Without this the handler would be attached again each time editing starts.
            dspCurrTestGrid.EditingControl.KeyPress -=
                new KeyPressEventHandler(dspCurrTestGrid_KeyPress);
            dspCurrTestGrid.EditingControl.KeyPress +=
                new KeyPressEventHandler(dspCurrTestGrid_KeyPress);
        }

        /// <summary>
        /// Validate a cell value or stop the user leaving the grid with an invalid value.
        /// </summary>
        /// <param name="sender">The current test cell.</param>
        /// <param name="e">Return Cancel with true to prevent the cell being left.</param>
        private void dspCurrTestGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            double value = 0.0;
            // Numeric columns are checked only when the cell is editable and a step is running;
            // otherwise no limit check is made.
            if ((col >= (int)Column.DriveSpeedDMD) && 
                !dspCurrTestGrid.Rows[row].Cells[col].ReadOnly && (TestStage == StageDefn.StepRunning))
            {
                string fmt = "F1";
                string s = e.FormattedValue as string;
                bool ok = ValidateCell(s, col, out value, ref fmt);
                // The plan is updated before the cell text is rewritten in the format that the
                // limit check may have changed.
                if (!ok || UpdateTPFromGridCell(row, col, value, null))
                {
                    // Cancelling keeps focus in the cell until a valid value is entered.
                    e.Cancel = true;
                }
                else
                {
                    dspCurrTestGrid.Rows[row].Cells[col].Value = value.ToString(fmt);
                    // Update Sequence grid (Var P2, Shots, Inj Q) with the new Demanded parameters
                    if (row == (int)Row.Value)
                    {
                        // The demand row mirrors into the sequence grid's row for the current
                        // step, using the same column index.
                        dspTestSeqGrid.Rows[m_CurrStep].Cells[col].Value = value.ToString(fmt);
                        
                        // Calculation for expected Inj. Q/P2 given shot count and inj Q/P2T
                        double InjPPD = 0.0, ShotCount = 0.0;
                        bool ExpInjQStepCalc = false;
                        if (col == (int)Column.InjQuantityDAQ)
                        { 
                            InjPPD = value; //us
                            // The shot count is read back from the displayed text of the
                            // InjShotCountDAQ column on the demand row, so it is only as current as
                            // the last value written to that cell.
                            var ShotCountStr = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.InjShotCountDAQ].Value as string;
                            ExpInjQStepCalc = Double.TryParse(ShotCountStr, out ShotCount) && (ShotCount>0);
                        }
                        if(col == (int)Column.InjShotCountDAQ)
                        {
                            InjPPD = 0.0;
                            // The InjShotCountDAQ column on the demand row carries the shot count,
                            // so the newly entered value is used directly and InjQuantity is
                            // re-read from its cell.
                            ShotCount = value;
                            var InjPPDStr = dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.InjQuantityDAQ].Value as string;
                            ExpInjQStepCalc = Double.TryParse(InjPPDStr, out InjPPD) && (ShotCount > 0);
                        }

                        if (ExpInjQStepCalc)
                        {
                            // Expected quantity is InjQuantity times 1000 divided by the shot
                            // count, e.g. 12.5 and 50 shots give 12500 / 50 = 250.0. The shot
                            // count must be greater than zero, which rules out division by zero;
                            // without both values parsing the cell is left unchanged.
                            double InjQ = (InjPPD * 1000.0) / ShotCount;
                            dspCurrTestGrid.Rows[(int)Row.Value].Cells[(int)Column.CalInjQuantityDAQ].Value = InjQ.ToString("F1");
                            dspTestSeqGrid.Rows[m_CurrStep].Cells[(int)Column.CalInjQuantityDAQ].Value = InjQ.ToString("F1");
                        }
                    }

                    // Limit rows hold no values in the demand columns -> Make them blank
                    if((row == (int)Row.MaxLimit) || (row == (int)Row.MinLimit))
                    {
                        // On the limit rows, the demand columns up to PulseDel are cleared, so no
                        // value remains in them.
                        if(col <= (int)Column.PulseDelayDMD)
                        dspCurrTestGrid.Rows[row].Cells[col].Value = string.Empty;
                    }
                    dspCurrTestGrid.RefreshEdit();
                }
            }
            else if (row == (int)Row.Value && col == (int)Column.Description
                && !dspCurrTestGrid.Rows[row].Cells[col].ReadOnly)
            {
                string s = e.FormattedValue as string;
                UpdateTPFromGridCell(row, col, value, s);
                dspTestSeqGrid.Rows[m_CurrStep].Cells[col].Value = s;
            }
        }

        /// <summary>
        /// Check the cell value for validity.
        /// </summary>
        /// <param name="cellValue">The string value of the cell.</param>
        /// <param name="colIndex">The column containing the cell.</param>
        /// <param name="value">The returned value of the string.</param>
        /// <param name="dpFormat">Starts as a DP format but overwritten as required if limit check fails.</param>
        /// <returns>True if value is valid.</returns>
        private bool ValidateCell(string cellValue, int colIndex, out double value, ref string dpFormat)
        {
            bool valid = false;
            string msg = "";

            // Text that fails to parse gives 0, which then goes through the limit check like a
            // typed zero.
            double.TryParse(cellValue, out value);
            bool ok = CheckCellsLimits(value, colIndex, ref dpFormat, ref msg);
            // A failure with an empty message adds nothing and clears every narrative message.
            if (!ok && msg != "")
            {
                Narrative.AddMessage(msg);
            }
            else
            {
                Narrative.ClearAll();
            }
            // Negative values are rejected even if they pass the limit check.
            valid = (value >= 0.0) && ok;
            return valid;
        }

        //------------------------------------------------------
        // Event handlers for the test sequence grid
        //------------------------------------------------------

        /// <summary>
        /// Paint rectangles round each cell in a table layout.
        /// </summary>
        /// <param name="sender">The parent table layout panel.</param>
        /// <param name="e">Bounding retangle of the cell to be painted.</param>
        private void dspTableLayout_CellPaint(object sender, TableLayoutCellPaintEventArgs e)
        {
            TableLayoutPanel panel = sender as TableLayoutPanel;

            Rectangle bounds = e.CellBounds;
            using (Pen p = new Pen(Color.Gray, 1.0f))
            {
                p.Alignment = System.Drawing.Drawing2D.PenAlignment.Center;
                p.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                // The last row and last column are drawn one pixel smaller so their borders stay
                // inside the panel.
                if (e.Row == panel.RowCount - 1)
                {
                    bounds.Height -= 1;
                }

                if (e.Column == panel.ColumnCount - 1)
                {
                    bounds.Width -= 1;
                }
                e.Graphics.DrawRectangle(p, bounds);
            }
        }

        //------------------------------------------------------
        // Event handlers for the test limits panel
        //------------------------------------------------------

        /// <summary>
        /// Accept the new general test limits and perform the calculations.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void dspButGLimOK_Click(object sender, EventArgs e)
        {
            dspGenLimtsPanel.Visible = false;
            // The percentage is stored before the limits are recalculated, which uses the new
            // value.
            m_LimPercent = (double)dspGLimPercent.Value;
            EnableMainPanels(true);

            AllBenchEUI.TestDataTypes.TestSettingsBase tSetBase = AppDat.GetTSetBase();
            ReadMainTestInfo(tSetBase);
            AutoUpdateTPLimits();    
            SetPageState(true);
        }

        private void dspButGLimCancel_Click(object sender, EventArgs e)
        {
            dspGenLimtsPanel.Visible = false;
            // On cancel the control is reset to the stored percentage, which discards the edit.
            dspGLimPercent.Value = (decimal)m_LimPercent;
            EnableMainPanels(true);
            SetPageState(true);
        }

        /// <summary>
        /// Clear the cell selection in the test page parameter grid.
        /// </summary>
        /// <param name="sender">Test parameter grid.</param>
        /// <param name="e">Not used.</param>
        private void dspCurrTestGrid_SelectionChanged(object sender, EventArgs e)
        {
            dspCurrTestGrid.ClearSelection();
        }

        /// <summary>
        /// Clear the cell selection in th test sequence grid.
        /// </summary>
        /// <param name="sender">Test sequence grid.</param>
        /// <param name="e">Not used.</param>
        private void dspTestSeqGrid_SelectionChanged(object sender, EventArgs e)
        {
            dspTestSeqGrid.ClearSelection();
        }

        /// <summary>
        /// Retrieve hexadecimal settings and display values.
        /// </summary>
        /// <param name="sender">Not used.</param>
        /// <param name="e">Not used.</param>
        private void TestInfo_ValueChanged(object sender, EventArgs e)
        {
            if (LogOn.LoggedIn)
            {
                AllBenchEUI.TestDataTypes.TestSettingsBase tSetBase = AppDat.GetTSetBase();
                ReadMainTestInfo(tSetBase);
            }
        }

        /// <summary>
        /// Validate the resistance value entered.
        /// </summary>
        /// <param name="sender">A valid cell containing the current limits.</param>
        /// <param name="e">If returned with Cancel true then the focus is retained and
        /// the leaving action cancelled.</param>
        private void dspResistLimit_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //******************************************************
            // This event handler should not allow the cursor to 
            // leave the cell containing an invalid value
            //******************************************************

            if (LogOn.LoggedIn)
            {
                FloatBox fb = (FloatBox)sender;
                double val = 0.0;
                bool ok = double.TryParse(fb.Text, out val);
                if (ok)
                {
                    Resistance measured = new Resistance(val, Resistance.Units.ohms);
                    // The edited limit must itself lie within the current resistance DAQ limits;
                    // otherwise focus stays in the box.
                    if (!m_tpl.ResistanceDAQLimits.InRange(measured))
                    {
                        e.Cancel = true;
                    }
                }
                else
                {
                    // Text that does not parse also keeps focus, so an empty box cannot be left.
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Display the formatted value of the edited resistance value.
        /// </summary>
        /// <param name="sender">The resistance value edited.</param>
        /// <param name="e">Not used.</param>
        private void dspResistLimits_Validated(object sender, EventArgs e)
        {
            if (LogOn.LoggedIn)
            {
                FloatBox fb = (FloatBox)sender;
                double val = 0.0;
                bool ok = double.TryParse(fb.Text, out val);
                if (ok)
                {
                    // The limits are stored only after a value parses, and the text is shown with
                    // two decimals.
                    fb.Text = val.ToString("0.00");
                    StoreResistLimits();
                }
            }
        }

        /// <summary>
        /// Tab down the panel when the user hits an Enter key.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e">Always handled.</param>
        private void dspResistLimits_KeyPress(object sender, KeyPressEventArgs e)
        {
            char ch = e.KeyChar;
            // Enter is consumed and turned into navigation instead of being passed on.
            if (ch == (char)Keys.Enter)
            {
                e.Handled = true;
                InjectorInfo ij = AppDat.GetInjInfo(1);

                // When there is no info for injector 1, Enter is swallowed and nothing else
                // happens.
                if (ij != null)
                {
                    FloatBox fb = (FloatBox)sender;
                    // Enter on the last minimum box in use jumps to the first maximum box. That
                    // box is dspResistMin1 when the actuator is disabled and dspResistMin2 when it
                    // is enabled.
                    if ((fb == dspResistMin1 && !ij.ActEnabled) || (fb == dspResistMin2 && ij.ActEnabled))
                    {
                        dspResistMax1.Focus();
                    }
                    else
                    {
                        ProcessTabKey(true);
                    }
                }                
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
