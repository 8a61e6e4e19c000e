/*
 * Drives the running program's main test page through its function keys, as an operator would,
 * against the board supplied by the shared BenchFixture. The constructor loads the example plan
 * with its manufacturer file, drops any log-on, clears the thermal load and makes MainTest the
 * active page, so every test starts from the same state. Tests select steps in the sequence grid,
 * press F6 to start and end a step and type into the current-step grid. They read the outcome from
 * grid cells, from AppDat and from the saved result files. Reflection is used where the page
 * offers no public way in. Membership of the "Bench" collection makes xUnit run these tests one
 * after another with the other bench tests.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AllBenchEUI;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Program
{
    [Collection("Bench")]
    public class MainTestTests
    {
        /// <summary>
        /// PassTest and FailTest are the status values the page stores in StepStatus and
        /// OverTestStatus. In the current-step grid, row Value holds the readings, while rows 0 and
        /// 2 hold the upper and lower limits: 1575 and 1425 around a 1500 rpm demand. Both grids
        /// share the column numbers.
        /// </summary>
        const int PassTest = 4, FailTest = 5;
        const int Value = 1, SpeedCol = 7, ResponseCol = 8, ShotsCol = 9, QuantityCol = 10, CalQuantityCol = 11;

        readonly BenchFixture m_Bench;
        readonly MainTest m_Page;
        readonly DataGridView m_Steps, m_Current;

        public MainTestTests(BenchFixture bench)
        {
            m_Bench = bench;
            m_Page = bench.Page;
            // Controls are searched anywhere under the page, and Single fails unless exactly one
            // matches the name.
            m_Steps = Find<DataGridView>("dspTestSeqGrid");
            m_Current = Find<DataGridView>("dspCurrTestGrid");
            if (LogOn.LoggedIn)
                LogOn.Logoff();
            // One test raises the thermal load, so it is reset here. The page reads it on
            // RefreshData.
            AppDat.ThermalLoad = 0;

            // A plan and its manufacturer file, loaded as the test plan page loads them; the main
            // test page takes it up when it is next shown.
            AppDat.TPName = Path.Combine(Environ.ConfigRoot, "Testplans", "Example.tp.xml");
            // False means both the plan and its manufacturer file loaded.
            Assert.False(AppDat.LoadTestFiles(), "plan or manufacturer file not loaded");
            // With GenResults false there are no pending results, so Stop does not go to saving.
            // TPChange makes the page reload the plan when it is next shown.
            AppDat.GenResults = false;
            AppDat.TPChange = true;
            BasePage.SetActivePage("MainTest");
            m_Page.RefreshData();                           // the page takes up the thermal load
            // The short pump lets the page's timers run once before the test starts.
            Pump(0.2);
        }

        // ---- job 4: start, run the steps on the board, stop and save -------------------------

        [Fact]
        public void StartRunsThePlanStepsOnTheBoardAndStopSavesTheResults()
        {
            StartTest();
            // Counts the named steps among the first ten plan steps. Each step's row number in the
            // sequence grid is its index.
            int steps = Enumerable.Range(0, 10).Count(i => AppDat.GetTPlanStep(i).StepName != string.Empty);
            Assert.True(steps > 0);
            for (int i = 0; i < steps; i++)
            {
                RunStep(i);

                // the board runs the step sent (its drive follows the demanded speed); the speed
                // and, once steady, the response time come back into both grids
                double demand = AppDat.GetTPlanStep(i).DriveSpeedDMD.GetValueAs(Speed.Units.rpm);
                // Waits up to 10 s for a speed within 1 rpm of the demand and a positive response
                // time. The message reports the last readings and the operator text.
                Assert.True(Bench.WaitFor(() => Math.Abs(Cell(m_Current, Value, SpeedCol) - demand) < 1
                                          && Cell(m_Current, Value, ResponseCol) > 0, 10),
                            "feedback " + Cell(m_Current, Value, SpeedCol) + " rpm, " + Cell(m_Current, Value, ResponseCol) + " us; " + Narrative.Text);
                // The sequence grid's row for the step mirrors the current readings.
                Assert.Equal(Cell(m_Current, Value, SpeedCol), Cell(m_Steps, i, SpeedCol));
                Assert.Equal(Cell(m_Current, Value, ResponseCol), Cell(m_Steps, i, ResponseCol));

                // the operator's shot count and quantity give the calibrated quantity per shot
                Assert.True(Enter(Value, ShotsCol, "500"));
                Assert.True(Enter(Value, QuantityCol, "12.5"));
                // 12.5 over 500 shots is 0.025, and the cell shows 25, a thousand times that.
                Assert.Equal(25.0, Cell(m_Current, Value, CalQuantityCol));

                Key(6);                                     // end of step: read, judge, stop firing
                Assert.Equal(PassTest, AppDat.GetTStepDAQ(i).StepStatus);
                // Column 0 of the step's row holds the status image, compared by identity with the
                // page's static bitmap.
                Assert.Same(PageImage("m_TickImage"), m_Steps[0, i].Value);
            }
            Assert.Equal(PassTest, AppDat.GetTDetails().OverTestStatus);
            Assert.Same(PageImage("m_TickImage"), Find<PictureBox>("dspOverallStatus").Image);

            Key(1);                                         // stop and save results
            Assert.Equal("ResultsSave", BasePage.GetActivePage().Name);
            // The results folder is listed before saving, so the saved file is the only new entry.
            string[] before = Results();
            // A second F1 on the ResultsSave page does the save.
            Key(1);
            string saved = Results().Except(before).Single();
            Assert.Contains("<TestStep", File.ReadAllText(saved));
            XmlDatFile result = new XmlDatFile(saved);       // the plan's details and settings, the date
            Assert.Equal("Example", result.GetValue<string>("/TestDetails[@TestDetails='1']/TestPlan/Value"));
            // The date is formatted with the invariant culture to match the stored form.
            // StartsWith is used because the stored value goes on past the date.
            Assert.StartsWith(DateTime.Now.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture),
                              result.GetValue<string>("/TestDetails[@TestDetails='1']/DateTime/Value"));
            // The pressures are compared with ==, as Pressure values.
            Assert.True(AppDat.GetTSetBase().FuelSupplyPressure
                        == result.GetValue<Pressure>("/TestSettings[@TestSettings='1']/FuelSupplyPressure/Value"));
            File.Delete(saved);
        }

        // ---- the rules the job rests on -------------------------------------------------------

        [Fact]
        public void AMeasuredValueOutsideTheLimitsSetForItFailsTheStepAndTheTest()
        {
            // Only a logged-on user can edit limits.
            LogOnThroughEdit();
            StartTest();
            SelectStep(0);
            // Row 0 of the response column is the upper limit, set here to 150 us.
            Assert.True(Enter(0, ResponseCol, "150"));      // response time at most 150 us
            Key(6);
            // The first F6 starts the step. The wait ends when a response above the limit arrives
            // and the speed shows green, that is, within its limits.
            Assert.True(Bench.WaitFor(() => Cell(m_Current, Value, ResponseCol) > 150
                                      && m_Current[SpeedCol, Value].Style.ForeColor == Color.Green, 10), "no feedback");
            // The out-of-limit reading is shown in red before the step is judged.
            Assert.Equal(Color.Red, m_Current[ResponseCol, Value].Style.ForeColor);
            // The second F6 ends the step and judges it. The response fails, which fails the step
            // and the whole test.
            Key(6);
            Assert.Equal(FailTest, AppDat.GetTStepDAQ(0).P2ResponseTimeDAQStatus);
            Assert.Equal(FailTest, AppDat.GetTStepDAQ(0).StepStatus);
            Assert.Same(PageImage("m_CrossImage"), m_Steps[0, 0].Value);
            Assert.Equal(FailTest, AppDat.GetTDetails().OverTestStatus);
        }

        [Fact]
        public void BenchSettingsAndTheStepAskedForGoToTheBoard()
        {
            // Sending the bench settings sets the response-time start to 1 for actuator 1 and 2
            // for actuator 2.
            Assert.True(AppDat.SendSettingsACB());
            Assert.Equal(1u, COMs.ACB.Actuator_1.ResponseTimeStart);
            Assert.Equal(2u, COMs.ACB.Actuator_2.ResponseTimeStart);

            // Step 1 copies step 0's speed, so only the pulse width is new.
            AppDat.GetTPlanStep(1).DriveSpeedDMD = AppDat.GetTPlanStep(0).DriveSpeedDMD;
            AppDat.GetTPlanStep(1).Act1PulseWdtDMD = new Time(1500, Time.Units.MicroSeconds);
            AppDat.CurrStep = 0;
            // With CurrStep at 0, step 1 is sent, and the board's actuator 1 width must read 1500
            // us.
            Assert.True(AppDat.SendTestStepACB(1));
            Assert.Equal(1500, COMs.ACB.Actuator_1.Width.GetValueAs(Time.Units.MicroSeconds));
            // The step is ended on the board so the next test finds it idle.
            ACBCommand.SendEndStep();
        }

        [Fact]
        public void AStepThatCannotStartForLackOfTheBoardIsReported()
        {
            StartTest();
            SelectStep(0);
            // Stopping the board makes the link close, which shows as COMs.ACB becoming null.
            m_Bench.StopBoard();
            try
            {
                Assert.True(Bench.WaitFor(() => COMs.ACB == null, 10), "link not closed");
                string before = Narrative.Text;
                Key(6);
                Assert.NotEqual(before, Narrative.Text);        // the reason, after the link's messages
            }
            finally
            {
                // The board is restarted, and the test waits up to 20 s for the link so later
                // tests have one.
                m_Bench.StartBoard();
                Assert.True(Bench.WaitFor(() => COMs.linkOpen, 20), "link not back");
            }
        }

        [Fact]
        public void EditNeedsALogOnAndRefusesADemandOutsideTheBenchLimits()
        {
            LogOnThroughEdit();
            StartTest();
            SelectStep(0);
            // Column 2 is the speed demand. EndEdit returns false when the entry is refused, and
            // the plan keeps its 1000 rpm.
            Assert.False(Enter(Value, 2, "3000"));          // above the bench's 2400 rpm
            Assert.Contains(Localise.Translate("@ID_Speed_Demand_Out_Of_range"), Narrative.Text);
            Assert.Equal(1000, AppDat.GetTPlanStep(0).DriveSpeedDMD.GetValueAs(Speed.Units.rpm));
            Assert.True(Enter(Value, 2, "1500"));
            Assert.Equal(1500, AppDat.GetTPlanStep(0).DriveSpeedDMD.GetValueAs(Speed.Units.rpm));
            // A 1500 rpm demand gives limits of 1500 plus and minus five percent: 1575 and 1425.
            Assert.Equal(1575, Cell(m_Current, 0, SpeedCol));
            Assert.Equal(1425, Cell(m_Current, 2, SpeedCol));

            Key(3);                                         // edit off: logged off, demands locked
            Assert.False(LogOn.LoggedIn);
            Assert.True(m_Current[2, Value].ReadOnly);
        }

        [Fact]
        public void SpeedLimitsAreTheDemandPlusMinusFivePercentWithinTheBenchRange()
        {
            // The plan step is changed directly, and LoadTestToGrid works out its limits again:
            // 1000 rpm gives 1050 and 950.
            var step = AppDat.GetTPlanStep(0);
            step.DriveSpeedDMD = new Speed(1000, Speed.Units.rpm);
            m_Page.LoadTestToGrid();
            Assert.Equal(1050, step.DriveSpeedDAQLimits.Upper.GetValueAs(Speed.Units.rpm), 6);
            Assert.Equal(950, step.DriveSpeedDAQLimits.Lower.GetValueAs(Speed.Units.rpm), 6);

            // at the bench's 2400 rpm maximum the band moves down instead of shrinking
            AppDat.GetInjInfo(0).MaxSpeed = new Speed(3000, Speed.Units.rpm);
            step.DriveSpeedDMD = new Speed(2400, Speed.Units.rpm);
            m_Page.LoadTestToGrid();
            // LoadTPlanDAQGrid puts step 0's limits into the current-step grid, where they are
            // read.
            m_Page.LoadTPlanDAQGrid(0);
            Assert.Equal(2400, Cell(m_Current, 0, SpeedCol));
            Assert.Equal(2160, Cell(m_Current, 2, SpeedCol));
        }

        [Fact]
        public void AHighThermalLoadStopsAStepStartingAndAFullLoadAbortsARunningOne()
        {
            StartTest();
            // On refresh, a load of 90 turns the thermal-load label red and keeps the next step
            // from starting.
            AppDat.ThermalLoad = 90;
            m_Page.RefreshData();
            Assert.Equal(Color.Red, Find<Label>("dspThermLoad").BackColor);
            SelectStep(0);
            Key(6);
            Assert.Contains(Localise.Translate("@ThermalOverLoadError"), Narrative.Text);
            // A read-only shots cell means no step is running.
            Assert.True(m_Current[ShotsCol, Value].ReadOnly, "step started");

            AppDat.ThermalLoad = 0;
            m_Page.RefreshData();
            // With the load back at 0, F6 starts the step, and the shots cell becomes editable.
            Key(6);
            Assert.False(m_Current[ShotsCol, Value].ReadOnly, "step not started");
            // A load of 100 aborts the running step at the next refresh.
            AppDat.ThermalLoad = 100;
            m_Page.RefreshData();
            Assert.Contains(Localise.Translate("@ThermalLoadAbort"), Narrative.Text);
            Assert.True(m_Current[ShotsCol, Value].ReadOnly, "step not stopped");
        }

        [Fact]
        public void TheResponseTimeIsShownOnlyOnceFiveSteadyReadingsAboveTheMinimumAreIn()
        {
            // the manufacturer file's rule: readings from 200 us, deviation under 20 us
            StartTest();
            SelectStep(0);
            // F6 goes straight to the handler with no pump, so the timers do not run and the only
            // readings are the ones fed in below.
            FnKeys.KeyDownHandler(new KeyEventArgs(Keys.F6));   // step running; no board feedback let in
            ACB2 board = new ACB2(null);
            // Each reading goes through UpdateDAQImageFeedback, as the board's feedback would.
            Action<double> read = us =>
            {
                board.Injector.Response[1] = new Time(us, Time.Units.MicroSeconds);
                m_Page.UpdateDAQImageFeedback(board);
            };
            read(50);                                       // below the minimum: not counted
            foreach (double us in new[] { 400.0, 410, 405, 400 })
                read(us);
            // Four steady readings are fewer than five, so nothing is shown.
            Assert.Equal(0, Cell(m_Current, Value, ResponseCol));
            read(405);
            // The fifth reading completes the set 400, 410, 405, 400, 405, whose average is 2020 /
            // 5 = 404.
            Assert.Equal(404, Cell(m_Current, Value, ResponseCol));
            read(600);                                      // unsteady: the last average stays
            Assert.Equal(404, Cell(m_Current, Value, ResponseCol));
            // Ends the running step.
            Key(6);
        }

        // ---- helpers ----------------------------------------------------------------------------

        /// <summary>Edit asks for a log-on; the password given there logs on and comes back.</summary>
        void LogOnThroughEdit()
        {
            Key(3);
            Assert.Equal("LogOn", BasePage.GetActivePage().Name);
            // The stored password is saved first, replaced with a known one and put back after the
            // log-on, so the setting stays as it was.
            string password = Environ.Load(LogOn.PasswordKey, string.Empty);
            Environ.Store(LogOn.PasswordKey, "bench");
            BasePage.GetActivePage().Controls.Find("dspPassword", true)[0].Text = "bench";
            // F1 on the LogOn page submits the password and returns to the calling page.
            Key(1);
            Environ.Store(LogOn.PasswordKey, password);
            Assert.True(LogOn.LoggedIn);
            Assert.Same(m_Page, BasePage.GetActivePage());
        }

        /// <summary>Start, through the equipment set-up (cam check, OK), back to this page.</summary>
        void StartTest()
        {
            // F1 starts a run and opens the Equipment page, and F2 there opens the cam check.
            Key(1);
            Assert.Equal("Equipment", BasePage.GetActivePage().Name);
            Key(2);
            Key(1);                                         // the cam is right
            Key(1);                                         // set-up OK
            Assert.True(AppDat.EquipmentSetupOK);
            Assert.Same(m_Page, BasePage.GetActivePage());
        }

        void SelectStep(int step)
        {
            // OnCellContentClick is protected, so it is invoked through reflection on column 1 of
            // the row, taking the same path as a click.
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(m_Steps, new object[] { new DataGridViewCellEventArgs(1, step) });
        }

        void RunStep(int step)
        {
            SelectStep(step);
            Key(6);
        }

        /// <summary>Edit-mode entry into the current-step grid, as typed; false when refused.</summary>
        bool Enter(int row, int col, string text)
        {
            // BeginEdit(true) selects all the text in the cell editor, so the value replaces the
            // cell's contents. EndEdit gives false when the grid refuses to commit the value.
            m_Current.CurrentCell = m_Current[col, row];
            m_Current.BeginEdit(true);
            m_Current.EditingControl.Text = text;
            return m_Current.EndEdit();
        }

        static void Key(int n)
        {
            // The Keys values F1 to F12 are consecutive, so n = 6 gives F6.
            FnKeys.KeyDownHandler(new KeyEventArgs(Keys.F1 + n - 1));
            Pump(0.1);
        }

        static double Cell(DataGridView g, int row, int col)
        {
            double d;
            // Empty or non-numeric cells give NaN, and every comparison with NaN is false.
            return double.TryParse(Convert.ToString(g[col, row].Value), out d) ? d : double.NaN;
        }

        T Find<T>(string name) where T : Control
        {
            return (T)m_Page.Controls.Find(name, true).Single();
        }

        Bitmap PageImage(string field)
        {
            // Reads a private static image field of MainTest for identity checks.
            return (Bitmap)typeof(MainTest).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        static string[] Results()
        {
            // Gives an empty list while the results folder does not exist yet.
            return Directory.Exists(ProgEnviron.ResultsPath) ? Directory.GetFiles(ProgEnviron.ResultsPath) : new string[0];
        }

        static void Pump(double seconds)
        {
            // The condition is never met, so WaitFor runs for the whole period.
            Bench.WaitFor(() => false, seconds);
        }
    }
}
