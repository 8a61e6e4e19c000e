/*
 * Runs the main test screen of the bench. When the page is enabled it defines its function keys
 * and tabs, and reloads the step grid if a new test plan was taken up. RefreshData feeds live
 * speed, solenoid resistance, guard input and thermal load into the display. If the guard opens, a
 * resistance exceeds its maximum or the thermal load reaches its limit during user entry, it stops
 * the ACB and drops StepStage to NotActive. Start switches TestStage between WaitStart and
 * StepRunning and sends the user to the Equipment page before a run, and Page_EnabledChanged
 * handles the return.
 */
namespace AllBenchEUI
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.ComponentModel;
	using Torvomex.Library;
	using AllBenchEUI.CustomControls; 

	public partial class MainTest : Torvomex.Library.BasePage 
	{
		#region Local Consts

		/// <summary>
		/// Fixed number of rows in the step grid. Row 9 gets the thick divider, and
		/// CopyResist1LimitsAllSteps walks steps 1 to 9 from this value.
		/// </summary>
		const int m_MaxSteps = 10;

		// Action 
		private string ActionName_Start       = Localise.Translate("@Start");
		/// <summary>
		/// Translated once, when the page object is built. ActionName_Start and ActionName_Edit are
		/// later reassigned in SetPageState to switch between start/stop and edit/disable-edit
		/// wording.
		/// </summary>
		private string ActionName_LoadTP       = Localise.Translate("@LoadTestplan");
		private string ActionName_Edit        = Localise.Translate("@Edit");
		private string ActionName_SaveDelete  = Localise.Translate("@SaveDeleteTestplan");
		private string ActionName_Results       = Localise.Translate("@ViewResults");
		private string ActionName_OK   = Localise.Translate("@OK");

		// Key No
		const int Btn_Start       = 1;
		/// <summary>
		/// Key slots passed to FnKeys.DefineKey, SetKeyState, SetKeyLabel and Highlight; each
		/// number names one function key of this page.
		/// </summary>
		const int Btn_LoadTP       = 2;
		const int Btn_Edit        = 3;
		const int Btn_SaveDelete  = 4;
		const int Btn_Results       = 5;
		const int Btn_OK   = 6;

		// Tab Page Names
		private string TabName_Page_1 = Localise.Translate("@MainTest");
		private string TabName_Page_2 = Localise.Translate("@Testplan");
		private string TabName_Page_3 = Localise.Translate("@InjectorDetails");
		private string TabName_Page_4 = Localise.Translate("@OwnerDetails");
		private string TabName_Page_5 = Localise.Translate("@MachineSettings");
		private string TabName_Page_6 = Localise.Translate("@Diagnostics");

		// Tab Page No
		const int Tab_Page_1       = 1;
		/// <summary>
		/// Tab numbers passed to CmdTab.DefineTab and ActivateTab. Tab_Page_1 is this page's own
		/// tab, so it is the one kept active when StartAction disables the others.
		/// </summary>
		const int Tab_Page_2       = 2;
		const int Tab_Page_3       = 3;
		const int Tab_Page_4       = 4;
		const int Tab_Page_5       = 5;
		const int Tab_Page_6       = 6;

		const int	PassTest       = 4;
		const int	FailTest       = 5;
		const int	NotRunTest       = 6;

		/// <summary>
		/// Above 85 the thermal load label turns red and bold. At 100 or more
		/// UpdateThermalLoadValue returns false, and a step in user entry is aborted. For example,
		/// 90 gives a warning only, while 100 aborts.
		/// </summary>
		const double _thermalLoadWarn = 85;
		const double _thermalLoadMax = 100;

		/// <summary>
		/// Fraction of the demanded speed used as the tolerance band in CalculateSpeedLimits; 1000
		/// rpm gives 50 rpm.
		/// </summary>
		const double _spdTolerance = 0.05;

		// Use to hold the Stage that Test is on
		private int	m_CurrStep = 0;
		/// <summary>
		/// Also gates the image update in RefreshData and the OK key highlight in SetPageState.
		/// </summary>
		private bool m_StepSelected = false;	// Sets true when one of the Steps in the Grid has been selected

		// Keep this for end user to match
		private double m_LimPercent = 0;		// Default for now, but will use the value in the TestPlan

		// Define Images for adding to Grid
		static Bitmap m_TickImage;
		/// <summary>
		/// Static, so every instance shares them; IntialisePagecontent reassigns them and makes
		/// their corner colour transparent.
		/// </summary>
		static Bitmap m_CrossImage;
		static Bitmap m_BlankImage;

		// Create Instance of TPLimits for Progress 
		private static MainTest.TPLimits m_tpl;

		/// <summary>
		/// Number of accepted samples StdDevAvg needs before CheckResponseTimeMask compares its
		/// value with the injector's ResponseSD.
		/// </summary>
		private const int m_StdDevSampleCnt = 5;

		/// <summary>
		/// Cleared whenever a new test plan is taken up in Page_EnabledChanged.
		/// </summary>
		private bool m_bACBSetUpSent;

		/// <summary>
		/// While m_lockResistanceValues is true, UpdateResistance keeps showing the stored values
		/// instead of live ones. m_resistanceError is recomputed on each UpdateResistance call that
		/// gets past its early returns.
		/// </summary>
		private bool m_lockResistanceValues = false;
		private bool m_resistanceError = false;
		private Torvomex.Library.Resistance m_LockedResistanceValue1 = new Torvomex.Library.Resistance(0, 0);
		private Torvomex.Library.Resistance m_LockedResistanceValue2 = new Torvomex.Library.Resistance(0, 0);
		/// <summary>
		/// Upper resistance limits. A live channel-1 reading above the first one, or a channel-2
		/// reading above the second while actuator 2 is enabled, sets m_resistanceError.
		/// </summary>
		private Resistance _maxSCVResistance = new Resistance(240, 0);
		private Resistance _maxNCVResistance = new Resistance(60, 0);	

		/// <summary>
		/// Last thermal load read from AppDat, kept for the label and the limit test.
		/// </summary>
		private double m_ThermalLoadValue = 0;

		/// <summary>
		/// Created in IntialisePagecontent; ResetResponseTimeSDParams writes a separator line to it
		/// at each new test.
		/// </summary>
		private LogInfo m_logInfo;

		#endregion

		#region Designer Controls

		/// <summary>
		/// Created by InitializeComponent. Code in this page reaches grid cells through the Row and
		/// Column enum indices rather than through the column fields listed here.
		/// </summary>
		private IContainer components;
		private TextBox dspTestplan;
		private Label label1;
		private TextBox dspInjectorType;
		private Label label3;
		private DataGridView dspTestSeqGrid;
		private Label label7;
		private Label label8;
		private Label label10;
		private Label label11;
		private DataGridView dspCurrTestGrid;
		private TextBox dspManuType;
		private Label label2;
		private TableLayoutPanel dspTableLayout;
		private Panel dspSpeedFBPanel;
		private Label label6;
		private Label label9;
		private Label label12;
		private Label dspResistLabel1;
		private Label label13;
		private Label label15;
		private Label label14;
		private Label dspResistLabel2;
		private Label label18;
		private Label label19;
		private Label label20;
		private Panel panel2;
		private PictureBox dspOverallStatus;
		private Panel panel3;
		private NumericUpDown dspFuelSupplyPress;
		private NumericUpDown dspFuelSupplyTemp;
		private Panel dspGenLimtsPanel;
		private Label label21;
		private NumericUpDown dspGLimPercent;
		private Button dspButGLimOK;
		private Label label22;
		private Panel dspTestInfoPanel;
		private TableLayoutPanel tableLayoutPanel1;
		private TableLayoutPanel tableLayoutPanel3;
		private TableLayoutPanel tableLayoutPanel5;
		private TableLayoutPanel tableLayoutPanel6;
		private Label label31;
		private Label label27;
		private Label dspNCVDelayLabel;
		private Label label34;
		private Label label33;
		private Label dspNCVLabel;
		private Label label30;
		private Label label29;
		private Label label37;
		private Label dspNCVPulseLabel;
		private Label label38;
		private DataGridViewImageColumn PassFail;
		private DataGridViewButtonColumn TestStepName;
		private DataGridViewTextBoxColumn DmdSpeed;
		private DataGridViewTextBoxColumn DmdAct1PuslueWidth;
		private DataGridViewTextBoxColumn DmdAct2PuslueWidth;
		private DataGridViewTextBoxColumn DAQPulseDelay;
		private DataGridViewTextBoxColumn DummyDivider;
		private DataGridViewTextBoxColumn DAQSpeed;
		private DataGridViewTextBoxColumn DAQAct2PuslueWidth;
		private DataGridViewTextBoxColumn DAQShotCount;
		private DataGridViewTextBoxColumn DAQInjDel;
		private DataGridViewTextBoxColumn DAQCalInjDel;
		private DataGridViewImageColumn dataGridViewImageColumn1;
		private DataGridViewTextBoxColumn TestStepCol;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private DataGridViewTextBoxColumn DummyDivider1;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
		private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
		private AllBenchEUI.CustomControls.ResistanceViewBox dspResist2;
		private Label dspThermLoad;
		private Torvomex.Library.RangeViewBox dspSpeedFB;
		private Torvomex.Library.FloatBox dspResistMax1;
		private Torvomex.Library.FloatBox dspResistMax2;
		private Torvomex.Library.FloatBox dspResistMin2;
		private Torvomex.Library.FloatBox dspResistMin1;
		private AllBenchEUI.CustomControls.ResistanceViewBox dspResist1;

		#endregion

		#region Main page setup
		/// <summary>
		/// InitializeComponent must run before IntialisePagecontent, because the latter sizes and
		/// styles grids that the designer creates.
		/// </summary>
		public MainTest()
		{
			InitializeComponent();

			PageName = "MainTest";		// Page references, not displayed
			PageLabel = Localise.Translate("@MainTest");		// Displayed Page Title

			// initially remove all page access buttons
			base.Enabled = false;
			// The page starts disabled. Enabling it later fires Page_EnabledChanged, which sets up
			// keys and tabs each time the page is entered.
			EnabledChanged += new EventHandler(Page_EnabledChanged);
			IntialisePagecontent();

			SetPageState(true);
		}

		/// <summary>
		/// Builds the fixed parts of the page once: images, grid sizes, fonts, unit headers, the
		/// response-time sampler and the log.
		/// </summary>
		private void IntialisePagecontent()
		{
			// Setup Images
			m_TickImage = AllBenchEUI.Properties.Resources.Tick;
			// MakeTransparent uses the top-left pixel colour as the background to drop.
			m_TickImage.MakeTransparent(m_TickImage.GetPixel(0, 0));
			m_CrossImage = AllBenchEUI.Properties.Resources.Cross;
			m_CrossImage.MakeTransparent(m_CrossImage.GetPixel(0, 0));
			m_BlankImage = AllBenchEUI.Properties.Resources.Blank;
			m_BlankImage.MakeTransparent(m_BlankImage.GetPixel(0, 0));

			// Always 10 rows, however many steps the plan holds. The last row gets a 5-pixel
			// divider to set it apart.
			dspTestSeqGrid.RowCount = m_MaxSteps;		// Add in extra row for the 'Last test status' row
			dspTestSeqGrid.Rows[m_MaxSteps-1].DividerHeight = 5;

			// Setup fond type for Lists
			foreach (DataGridViewColumn dgvc in dspTestSeqGrid.Columns)
			{
				dgvc.DefaultCellStyle.Font = new Font("Arial", 12.5F, GraphicsUnit.Pixel);
			}
			// The current-test grid has one row per Row value up to MaxRows, such as Value,
			// MinLimit and MaxLimit.
			dspCurrTestGrid.RowCount = (int)Row.MaxRows;
			foreach (DataGridViewColumn dgvc in dspCurrTestGrid.Columns)
			{
				dgvc.DefaultCellStyle.Font = new Font("Arial", 12.5F, GraphicsUnit.Pixel);
			}
			// Disabling every row and then enabling m_CurrStep, which is 0 here, leaves only the
			// first step selectable, and that row is shaded grey.
			DisableAllRows();
			SetRowState(m_CurrStep, true);		// Allow current selection

			// Grid Cell Highlighting
			dspTestSeqGrid.Rows[0].DefaultCellStyle.BackColor = Color.LightGray;

			// Called here and again at the end of the constructor, so the key state and grid lock
			// reflect the initial stage.
			SetPageState(true);

			dspCurrTestGrid.Rows[(int)Row.MaxLimit].Cells[(int)Column.Description].Value = Localise.Translate("@Maximum");
			dspCurrTestGrid.Rows[(int)Row.MinLimit].Cells[(int)Column.Description].Value = Localise.Translate("@Minimum");

			// need some overides, here !!!
			dspTestSeqGrid.Columns[(int)Column.DriveSpeedDMD].HeaderText = Localise.Translate("@rpm");
			// The same Column enum indexes both grids, so these header overrides rely on the step
			// grid's column order matching it.
			dspTestSeqGrid.Columns[(int)Column.Act1PulseWdtDMD].HeaderText = Localise.Translate("@uSecs");
			dspTestSeqGrid.Columns[(int)Column.Act2PulseWdtDMD].HeaderText = Localise.Translate("@uSecs");
			dspTestSeqGrid.Columns[(int)Column.PulseDelayDMD].HeaderText = Localise.Translate("@uSecs");
			dspTestSeqGrid.Columns[(int)Column.DriveSpeedDAQ].HeaderText = Localise.Translate("@rpm");
			dspTestSeqGrid.Columns[(int)Column.P2ResponseTimeDAQ].HeaderText = Localise.Translate("@uSecs");
			dspTestSeqGrid.Columns[(int)Column.InjShotCountDAQ].HeaderText = Localise.Translate("@count");
			dspTestSeqGrid.Columns[(int)Column.InjQuantityDAQ].HeaderText = Localise.Translate("@cm3");
			dspTestSeqGrid.Columns[(int)Column.CalInjQuantityDAQ].HeaderText = Localise.Translate("@mm3perst");

			// Blank until a result sets the overall status image.
			dspOverallStatus.Image = m_BlankImage;

			SetTPHardLimits();

			// The sampler must exist before CheckResponseTimeMask or ResetResponseTimeSDParams
			// run.
			m_StdDev = new StdDevAvg(m_StdDevSampleCnt);

			m_logInfo = new LogInfo("HK1400.log");
		}
		#endregion

		#region Page Start/End
		/// <summary>
		/// Does nothing on disable. On enable it redefines all keys and tabs, because other pages
		/// may have redefined them while this page was away.
		/// </summary>
		private void Page_EnabledChanged(object sender, EventArgs e)
		{
			if (Enabled)
			{
				bool FromParent = BasePage.FromParent;
				bool FromChild = BasePage.FromChild;
				// Forces this page's tab to show as active on arrival.
				CmdTab.ActivateTab(Tab_Page_1);
				Narrative.ClearAll();

				// Page Fn keys
				FnKeys.DefineKey(Btn_Start, BasePage.GetPageLabel(ActionName_Start), true, new ActionFn(this.StartAction));
				FnKeys.DefineKey(Btn_LoadTP, BasePage.GetPageLabel(ActionName_LoadTP), true, new ActionFn(this.LoadTestplanAction));
				// Edit is offered only once a plan stage exists; it is re-checked below after a
				// new plan may have changed TestStage.
				FnKeys.DefineKey(Btn_Edit, BasePage.GetPageLabel(ActionName_Edit), TestStage != StageDefn.NotActive, new ActionFn(this.EditAction));
				// Defined disabled and with the raw label; SetPageState enables it only when
				// logged in with a test plan loaded.
				FnKeys.DefineKey(Btn_SaveDelete, ActionName_SaveDelete, false, new ActionFn(this.SaveDeleteTestplanAction));
				FnKeys.DefineKey(Btn_Results, BasePage.GetPageLabel(ActionName_Results), true, new ActionFn(this.ResultsAction));
				FnKeys.DefineKey(Btn_OK, BasePage.GetPageLabel(ActionName_OK), true, new ActionFn(this.OKAction));

				// Page tabs
				CmdTab.DefineTab(Tab_Page_1, TabName_Page_1, true, new ActionFn(Tab_1_Setup));
				CmdTab.DefineTab(Tab_Page_2, TabName_Page_2, true, new ActionFn(Tab_2_Setup));
				CmdTab.DefineTab(Tab_Page_3, TabName_Page_3, true, new ActionFn(Tab_3_Setup));
				CmdTab.DefineTab(Tab_Page_4, TabName_Page_4, true, new ActionFn(Tab_4_Setup));
				CmdTab.DefineTab(Tab_Page_5, TabName_Page_5, true, new ActionFn(Tab_5_Setup));
				CmdTab.DefineTab(Tab_Page_6, TabName_Page_6, true, new ActionFn(Tab_6_Setup));

				// A changed plan is taken up once. The grid is reloaded, statuses are reset,
				// TestStage becomes WaitStart, the ACB setup is marked unsent and the flag is
				// cleared so the next entry does not reload.
				if (AppDat.TPChange)
				{
					InitTestData();
					LoadTestToGrid();
					ResetAllTestStatus();
					TestStage = StageDefn.WaitStart;
					FnKeys.Highlight(Btn_LoadTP, false);
					m_bACBSetUpSent = false;
					AppDat.TPChange = false;
				}
					
				// Relies on the StageDefn order, so any stage at or after WaitStart enables Start.
				FnKeys.SetKeyState(Btn_Start, TestStage >= StageDefn.WaitStart);
				// Edit follows the stage set above too (its key was defined before the plan was taken up).
				FnKeys.SetKeyState(Btn_Edit, TestStage != StageDefn.NotActive);

				// StartAction sends the user to Equipment when a run starts. On the way back, a
				// failed setup drops to WaitStart, and a good one asks for a bench pressure and
				// temperature check.
				if (PreviousPage.Name == "Equipment")
				{
					if (FromChild)
					{
						if ( !AppDat.EquipmentSetupOK )
						{
							TestStage = StageDefn.WaitStart;
						}
						else
						{
							Narrative.AddMessage( Localise.Translate("@CheckBenchPressTemp") );
						}
					}
				}

				// Grid edit states are rebuilt only after returning from the LogOn page, because
				// that is when edit rights can have changed.
				bool	LogonRelatedChange = (PreviousPage.Name == "LogOn");

				SetPageState(LogonRelatedChange);
				if (LogonRelatedChange && LogOn.LoggedIn)
				{
					FnKeys.Highlight( Btn_Start, true );
					Narrative.AddMessage( Localise.Translate("@UseStartToBeginEdit") );
					Refresh();
				}
			}
		}

		/// <summary>
		/// Each check runs in a fixed order. After one abort sets StepStage to NotActive, the later
		/// abort conditions, which need UserEntry, cannot fire in the same pass.
		/// </summary>
		public override void RefreshData()
		{
			// If no step is selected, the ImageUpdate flag stays set and is consumed on the first
			// pass after a step is selected.
			if (COMs.ImageUpdate && m_StepSelected)		// May be moving about Testplan Materix, but if step not being shown, don't need the update
			{
				UpdateDAQImageFeedback(COMs.ACB);
				COMs.ImageUpdate = false;
			}

			UpdateResistance();
			// Here it is called for the speed display update; its result is not used by this
			// method.
			CheckRunningSpeed();
			if ( !CheckGuardState() )
			{
				AppDat.StopTestACB();
				Narrative.AddMessage( Localise.Translate("@GuardOpenAbort") );

				// Aborts keep TestStage at StepRunning and only drop StepStage, so the test stays
				// in progress while the step stops.
				TestStage = StageDefn.StepRunning;
				StepStage = StageStepDefn.NotActive;
				SetPageState(true);
			}
			if (m_resistanceError && TestStage == StageDefn.StepRunning && StepStage == StageStepDefn.UserEntry)
			{
				AppDat.StopTestACB();
				Narrative.AddMessage(Localise.Translate("@SolenoidOpen"));

				TestStage = StageDefn.StepRunning;
				StepStage = StageStepDefn.NotActive;
				SetPageState(true);
			}
			// UpdateThermalLoadValue is the left operand, so the label refreshes on every pass
			// even when no step is running.
			if (!UpdateThermalLoadValue() && TestStage == StageDefn.StepRunning && StepStage == StageStepDefn.UserEntry)
			{
				AppDat.StopTestACB();
				Narrative.AddMessage(Localise.Translate("@ThermalLoadAbort"));

				TestStage = StageDefn.StepRunning;
				StepStage = StageStepDefn.NotActive;
				SetPageState(true);
			}
		}

		/// <summary>
		/// Sets key state and, when bGridEditUpdate is true, grid and resistance edit rights from
		/// TestStage and login. Any exception is shown in the narrative rather than thrown, which
		/// matters because the constructor calls this too.
		/// </summary>
		private void SetPageState(bool bGridEditUpdate)
		{
			try
			{
				bool	Data_OK = LogOn.LoggedIn && AppDat.TestplanIsLoaded;
				FnKeys.SetKeyState(Btn_SaveDelete, Data_OK);

				if ((TestStage == StageDefn.NotActive) && (StepStage == StageStepDefn.NotActive))
				{
					// The Load key is highlighted only while both the test and the step are
					// inactive.
					FnKeys.Highlight(Btn_LoadTP, true);
				}

				switch (TestStage)
				{
					case StageDefn.NotActive : 
						if (bGridEditUpdate)
						{
							// With no active test, the current-test grid and its value and limit
							// rows are locked against editing.
							dspCurrTestGrid.ReadOnly = true;
							dspCurrTestGrid.Rows[(int)Row.Value].ReadOnly = true;
							dspCurrTestGrid.Rows[(int)Row.MinLimit].ReadOnly = true;
							dspCurrTestGrid.Rows[(int)Row.MaxLimit].ReadOnly = true;
						}
						break;

					case StageDefn.WaitStart :
					case StageDefn.StepRunning :
						// Start/Stop
						ActionName_Start = Localise.Translate( TestStage == StageDefn.WaitStart ? "@Start" : "@StopSaveResults" );
						FnKeys.SetKeyLabel(Btn_Start, ActionName_Start);

						// OK is highlighted only while running with a step selected, since
						// OKAction runs that step's sequence.
						FnKeys.Highlight(Btn_OK, m_StepSelected && TestStage != StageDefn.WaitStart);

						ActionName_Edit = Localise.Translate( LogOn.LoggedIn ? "@DisableEdit" : "@Edit");
						FnKeys.SetKeyLabel(Btn_Edit, ActionName_Edit);
						SelectEditCells(bGridEditUpdate);
						ResistMinMaxEditState();
						break;
				}
			}
			catch (Exception e)
			{
				Narrative.AddMessage(e.Message);
			}
		}

		#endregion

		#region Main Test Functions

		/// <summary>
		/// Returns false only during user entry, when the live speed lies outside the current
		/// step's DAQ speed limits. Without an ACB a default Speed is compared and the display is
		/// left unchanged.
		/// </summary>
		private bool CheckRunningSpeed()
		{
			bool SpeedOK = true;
			Speed	speed = new Speed();

			if (COMs.ACB != null)
			{
				speed = COMs.ACB.Drive.SpeedFeedBack;
    			dspSpeedFB.Value = speed.ToStringAs(Speed.Units.rpm);
			}

			if ((TestStage == StageDefn.StepRunning)
				&& (StepStage == StageStepDefn.UserEntry))
			{
				// Get min/max limits from test-step
				TestDataTypes.TPlanStep tpl = AppDat.GetTPlanStep(m_CurrStep);

				SpeedOK = tpl.DriveSpeedDAQLimits.InRange(speed);
			}
			return SpeedOK;
		}

		// Call this on a regular basis.
		private bool CheckGuardState()
		{
			// Outside a step in user entry, or with no ACB, the guard is reported as closed.
			// Otherwise the raw DigitalIn[0] value is returned, and false makes RefreshData abort.
			bool guardState = true;

			if ((COMs.ACB != null) 
				&& (TestStage == StageDefn.StepRunning)
				&& (StepStage == StageStepDefn.UserEntry))
			{
				// Digital input of ACB. 0 is pulled low when the gurad is closed.
				guardState = COMs.ACB.IO.DigitalIn[0];
			}

			return guardState;
		}

		/// <summary>
		/// Test the thermal load value from the ACB against the working limit.
		/// </summary>
		/// <returns>Returns true iff thermal load is less than working limit.</returns>
		private bool UpdateThermalLoadValue()
		{
			// Shown with no decimals, so 85.4 displays as 85 yet is already above the warning
			// level and shown red.
			m_ThermalLoadValue = AppDat.ThermalLoad;

			// Family and size are kept so that only the style toggles between bold and regular; a
			// new font is made only when the style changes.
			float fontSize = dspThermLoad.Font.Size;
			string fontFamily = dspThermLoad.Font.FontFamily.Name;

			dspThermLoad.Text = m_ThermalLoadValue.ToString("F0");
			if (m_ThermalLoadValue > _thermalLoadWarn)
			{
				dspThermLoad.ForeColor = Color.White;
				dspThermLoad.BackColor = Color.Red;

				if (!dspThermLoad.Font.Bold)
					dspThermLoad.Font = new Font(fontFamily,
						fontSize, FontStyle.Bold, GraphicsUnit.Point, 0);
			}
			else
			{
				dspThermLoad.ForeColor = SystemColors.WindowText;
				dspThermLoad.BackColor = SystemColors.Control;

				if (dspThermLoad.Font.Bold)
					dspThermLoad.Font = new Font(fontFamily,
						fontSize, FontStyle.Regular, GraphicsUnit.Point, 0);
			}

			// Strict comparison: 99.9 passes and 100.0 fails.
			return (m_ThermalLoadValue < _thermalLoadMax);
		}

		// this function was pinched from E28 - with modifications
		private SIBounds<Speed> CalculateSpeedLimits(Speed spdDemand)
		{
			double demand, hardmax, usermax, hardmin, margin, upper, lower;

			// Math.Round defaults to round-half-to-even. For example, 1230 rpm times 0.05 is 61.5,
			// which rounds to 62, and 1250 rpm gives 62.5, which also rounds to 62.
			double targetRPMTol = Math.Round(spdDemand.GetValueAs(Speed.Units.rpm) * _spdTolerance);

			// get these from EP
			// this should be the current injector selected
			hardmax = AppDat.GetInjInfo(0).MaxSpeed.GetValueAs(Speed.Units.rpm);

			// this value is set from the max of the current teststeps against the hardmax above
			usermax = m_tpl.DriveSpeedDMDLimits.Upper.GetValueAs(Speed.Units.rpm);
			// m_tpl is static, so every MainTest instance reads the same demand limits; its lower
			// bound becomes the floor for the result.
			hardmin = m_tpl.DriveSpeedDMDLimits.Lower.GetValueAs(Speed.Units.rpm);

			demand = spdDemand.GetValueAs(Speed.Units.rpm);
			upper = demand + targetRPMTol;
			lower = demand - targetRPMTol;

			margin = targetRPMTol;

			// Upper is the smallest of demand+tolerance, hardmax+margin and usermax. The hard
			// maximum may be exceeded by one margin, but the user maximum never.
			upper = Math.Min(upper, Math.Min(hardmax + margin, usermax));
			// Keeps the window at least 2*margin wide when the upper bound has been pulled down,
			// never below hardmin. Example: demand 1000 rpm, margin 50, hardmax 2000, usermax 1200
			// gives upper 1050 and lower min(950, 950) = 950. With usermax 1000, upper becomes 1000
			// and lower becomes min(900, 950) = 900, so the band shifts down instead of shrinking.
			lower = Math.Max(hardmin, Math.Min(upper - 2 * margin, lower));

			// keeping the user's range
			return new SIBounds<Speed>(new Speed(upper, Speed.Units.rpm), new Speed(lower, Speed.Units.rpm));
		}

		#endregion

		#region Tab Functions
		// Functions called when tabs are selected
		private void Tab_1_Setup()		// Main Test Display
		{
			// Each tab handler only switches the active page by name; the string must match that
			// page's PageName, as "MainTest" matches this one.
			SetActivePage("MainTest");
		}
		private void Tab_2_Setup()		// Testplan Info
		{
			SetActivePage("TestplanInfo");
		}
		private void Tab_3_Setup()		// Injector Details
		{
			SetActivePage("InjectorType");
		}
		private void Tab_4_Setup()		// Owner Details
		{
			SetActivePage("OwnerInformation");
		}
		private void Tab_5_Setup()		// Machine Settings
		{
			SetActivePage("MachineSettings");
		}
		private void Tab_6_Setup()		// Diagnostics
		{
			SetActivePage("Diagnostics");
		}
		#endregion	// Tabs

		#region Fn Key Functions

		private void StartAction()
		{
			// When results are pending, Start stops the ACB, opens the results save page, locks
			// the other tabs and returns to WaitStart instead of toggling.
			if (AppDat.GenResults )
			{
				// Reset - nothing updated
				AppDat.StopTestACB();
				Narrative.AddMessage( Localise.Translate("@TestplanInfo") );
				SetActivePage("ResultsSave");
				CmdTab.DisableAllOther(Tab_Page_1);
				TestStage = StageDefn.WaitStart;
			}
			else
			{
				// Without an injector file name the key has no effect.
				if (AppDat.InjFileName != string.Empty)
				{
					// Toggles between the two stages, so the same key starts and stops a run.
					TestStage = ( TestStage == StageDefn.WaitStart ? StageDefn.StepRunning : StageDefn.WaitStart );

					SetPageState(true);
                    if (TestStage == StageDefn.StepRunning)
                    {
                        // The grid is reloaded before Equipment is shown. Page_EnabledChanged then
                        // handles the return from that page.
                        LoadTestToGrid();
                        Narrative.ClearAll();

                        //make sure the EqptSetup is sent to the ACB before moving the machine
                        SetActivePage("Equipment");

                        ResetAllTestStatus();
                    }
				}
			}
		}

		private void AbortAction()
		{
			Narrative.Message( Localise.Translate("@OKRunStep") );
			TestStage = StageDefn.StepRunning;
			SetPageState(true);
		}

		/// <summary>
		/// Works as a toggle on login. A logged-in user is logged off and the grid relocked;
		/// otherwise the LogOn page opens, and returning from it rebuilds the edit state in
		/// Page_EnabledChanged.
		/// </summary>
		private void EditAction()
		{
			if (TestStage != StageDefn.NotActive)
			{
				if (LogOn.LoggedIn)
				{
					LogOn.Logoff();
					ClearGridSelection();
					SetPageState(true);
				}
				else
				{
					Narrative.AddMessage( Localise.Translate("@LogOn") );
					BasePage.SetActivePage("LogOn");
				}
			}
		}

		private void LoadTestplanAction()
		{
			// Both Load and Save/Delete open TestplanInfo; this flag is the only difference
			// between them.
			TestplanInfo.returnToMainPage = true;
			CmdTab.ActivateTab(Tab_Page_2);
			BasePage.SetActivePage("TestplanInfo");
		}

		private void SaveDeleteTestplanAction()
		{
			TestplanInfo.returnToMainPage = false;
			CmdTab.ActivateTab(Tab_Page_2);
			BasePage.SetActivePage("TestplanInfo");
		}
		
		/// <summary>
		/// Opens the result file selection dialog.
		/// </summary>
		private void ResultsAction()
		{
			ResultFile.FileSelectDialog();
		}

		/// <summary>
		/// Delegates to RunStepSeq for the selected step.
		/// </summary>
		private void OKAction()
		{
			RunStepSeq();
		}
		#endregion
		
		#region Set Testplan
		#endregion

		#region Update Results

		/// <summary>
		/// Relay ACB resistance measurements to the, possibly locked, display. Flag a resistance
		/// error if resistance exceeds the maximum limit values.
		/// </summary>
		private void UpdateResistance()
		{
			// With no ACB, no plan or injector name, or a piezo injector, nothing is shown and
			// m_resistanceError keeps its previous value.
			if (COMs.ACB == null)
			{
				return;
			}
			
			if (AppDat.TPName == "" || AppDat.InjFileName == "" || AppDat.GetInjInfo(0).Piezo)
			{
				return;
			}

			// AppDat chooses which of the ACB's resistance channels feed each display.
			int resist1Index = AppDat.resist1Index;
			int resist2Index = AppDat.resist2Index;
			Resistance resist1Value = COMs.ACB.Injector.resistance[resist1Index];
			Resistance resist2Value = COMs.ACB.Injector.resistance[resist2Index];
			bool	act2Enabled = AppDat.GetInjInfo(1).ActEnabled;

			// Unlocked, the stored values follow the live readings, so the display below shows
			// live data.
			if (!m_lockResistanceValues)
			{
				m_LockedResistanceValue1 = resist1Value;
				m_LockedResistanceValue2 = resist2Value;
			}

			dspResist1.SetResistanceValue(m_LockedResistanceValue1, "F2");
			// With actuator 2 disabled, dspResist2 keeps whatever it last showed.
			if (act2Enabled)
			{
				dspResist2.SetResistanceValue(m_LockedResistanceValue2, "F2");
			}

			// The error is judged on live readings, not locked ones, and is strict: exactly 240 is
			// not an error. An error clears the lock so live values show on the next call.
			if (m_resistanceError = ((resist1Value > _maxSCVResistance) || (act2Enabled &&  (resist2Value > _maxNCVResistance))))
			{
				m_lockResistanceValues = false;
			}
		}
		#endregion

		#region Display

		// Allow Resist Min/Max entry if logged in
		private void ResistMinMaxEditState()
		{
			// Injector info index 1 describes actuator 2. When it is disabled, its limits are
			// shown as zero.
			InjectorInfo injInfo = AppDat.GetInjInfo(1);
			if (injInfo != null)
			{
				if (!injInfo.ActEnabled)
				{
					dspResistMin2.Text = "0.00";
					dspResistMax2.Text = "0.00";
				}
			}
			// Actuator 1 limits are editable whenever logged in. Actuator 2 limits also need the
			// injector info to exist and actuator 2 to be enabled.
			dspResistMin1.ReadOnly = !LogOn.LoggedIn;
			dspResistMax1.ReadOnly = !LogOn.LoggedIn;

			dspResistMin2.ReadOnly = !LogOn.LoggedIn || injInfo == null || !injInfo.ActEnabled;
			dspResistMax2.ReadOnly = !LogOn.LoggedIn || injInfo == null || !injInfo.ActEnabled;

			dspResistMin1.Enabled = LogOn.LoggedIn;
			dspResistMax1.Enabled = LogOn.LoggedIn;

			dspResistMin2.Enabled = LogOn.LoggedIn && injInfo != null && injInfo.ActEnabled;
			dspResistMax2.Enabled = LogOn.LoggedIn && injInfo != null && injInfo.ActEnabled;
		}
		#endregion

		#region Button Events
		// Copy Resist 1 Limits to All Steps
		private void CopyResist1LimitsAllSteps()
		{
			// Assigns both actuator limit sets, not only resist 1, from step 0 to steps 1 through
			// m_MaxSteps minus 1.
			int	StepNo;
			TestDataTypes.TPlanStep step = null;
			int StepsLoop = m_MaxSteps;
			int CopyLoop = 1;

			step = AppDat.GetTPlanStep(0);	// Next step needs so correction

			for (CopyLoop = 1; CopyLoop < StepsLoop; ++CopyLoop)
			{
				StepNo = CopyLoop;
				step = AppDat.GetTPlanStep(StepNo);
				step.Act1ResistDAQLimits = AppDat.GetTPlanStep(0).Act1ResistDAQLimits;
				step.Act2ResistDAQLimits = AppDat.GetTPlanStep(0).Act2ResistDAQLimits;
			}
		}

		// This function checks if the current step being monitored has reached the max/min values
		// during the test to get a valid response time measurement.
		// If that is the case, it allows the standard deviation measurement to take place
		private bool CheckResponseTimeMask(double DAQValue)
		{
			// Returns true only when the injector info exists, the value reaches ResponseMinimum,
			// at least 5 samples are held and the StdDevAvg value is below ResponseSD. With a 200
			// µs minimum, a 150 µs reading is neither inserted nor counted.
			bool maskOK = true;

			InjectorInfo injInfo = AppDat.GetInjInfo(0);
			if (injInfo != null)
			{
				if (DAQValue >= injInfo.ResponseMinimum.GetValueAs(Time.Units.MicroSeconds))
				{
					m_StdDev.Insert(DAQValue);

					if ((m_StdDev.Count >= m_StdDevSampleCnt) && (m_StdDev.Value < injInfo.ResponseSD))
					{
						maskOK = false;
					}
				}
			}

			return !maskOK;
		}

		/// <summary>
		/// Zeroes the current step's response time in both grids and in the DAQ step, then empties
		/// the sampler so the next step starts its count from zero.
		/// </summary>
		private void ResetResponseTimeSDParams()
		{
			DataGridViewRow	gridRow     = dspTestSeqGrid.Rows[m_CurrStep];
			DataGridViewRow	gridRow1    = dspCurrTestGrid.Rows[(int)Row.Value];
			DataGridViewCell	cell        = gridRow.Cells[(int)Column.P2ResponseTimeDAQ];
			DataGridViewCell	cell1	   = gridRow1.Cells[(int)Column.P2ResponseTimeDAQ];
			TestDataTypes.TStepDAQ DAQStep;
			object val = "0";
			cell1.Value = val;
			cell.Value = val;

			dspTestSeqGrid.Refresh();
			dspCurrTestGrid.Refresh();

			DAQStep = AppDat.GetTStepDAQ(m_CurrStep);
			DAQStep.P2ResponseTimeDAQ = new  Time(0, Time.Units.MicroSeconds);
			m_StdDev.Reset();
			m_logInfo.WriteToLogFile("----------- New Test ------------");
		}

		#endregion

		#region Gridview Grid functions

		/// <summary>
		/// Shows plan settings in bar and °C. Assigning dspGLimPercent.Value outside the control's
		/// Minimum to Maximum range throws ArgumentOutOfRangeException before m_LimPercent is
		/// updated.
		/// </summary>
		public void LoadGridTestInfo(TestDataTypes.TestSettingsBase tsb)
		{
			dspFuelSupplyPress.Text = tsb.FuelSupplyPressure.GetValueAs( Pressure.Units.bar ).ToString();
			dspFuelSupplyTemp.Text = tsb.FuelSupplyTemperature.GetValueAs( Temperature.Units.degC ).ToString();

			this.dspGLimPercent.Value = (decimal)tsb.GLimitPercent;
			m_LimPercent = tsb.GLimitPercent;
		}

		/// <summary>
		/// Reverse of LoadGridTestInfo. Text that does not parse under the current culture leaves
		/// that tsb field unchanged, and any exception is swallowed.
		/// </summary>
		public void ReadMainTestInfo(TestDataTypes.TestSettingsBase tsb)
		{
			try 
			{
				double dblHolder;
				if (double.TryParse(dspFuelSupplyPress.Text, out dblHolder))
				{
					tsb.FuelSupplyPressure = new Pressure(dblHolder, Pressure.Units.bar);
				}
				if (double.TryParse(dspFuelSupplyTemp.Text, out dblHolder))
				{
					tsb.FuelSupplyTemperature = new Temperature(dblHolder, Temperature.Units.degC);
				}
				tsb.GLimitPercent =  m_LimPercent = ((double)dspGLimPercent.Value);
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Writes the measured speed and response time, rounded to whole numbers, into the current
		/// step's row and the current-test Value row, so 1234.6 rpm shows as 1235.
		/// </summary>
		private void GridFeedbackUpdate(TestDataTypes.TStepDAQ tstep)
		{
			DataGridViewRow	gridRow       = dspTestSeqGrid.Rows[m_CurrStep];
			DataGridViewRow	gridRow1      = dspCurrTestGrid.Rows[(int)Row.Value];
			InjectorInfo InjInfo0 = AppDat.GetInjInfo(0);
			InjectorInfo InjInfo1 = AppDat.GetInjInfo(1);

			DataGridViewCell	cell        = gridRow.Cells[(int)Column.DriveSpeedDAQ];
			DataGridViewCell	cell1	   = gridRow1.Cells[(int)Column.DriveSpeedDAQ];
			Speed speed = tstep.DriveSpeedDAQ;
			double val = speed.GetValueAs(Speed.Units.rpm);
			string strVal = val.ToString("F0");
			cell1.Value	   = strVal;
			cell.Value = strVal;

			// Values readin gird as uSecs
			DataGridViewCell	cell2       = gridRow.Cells[(int)Column.P2ResponseTimeDAQ];
			DataGridViewCell	cell3	   = gridRow1.Cells[(int)Column.P2ResponseTimeDAQ];
			Time DAQVal = tstep.P2ResponseTimeDAQ;
			double val1 = DAQVal.GetValueAs(Time.Units.MicroSeconds);
			string strVal1 = val1.ToString("F0");
			cell3.Value	   = strVal1;
			cell2.Value = strVal1;
		}
		#endregion
	}
}
