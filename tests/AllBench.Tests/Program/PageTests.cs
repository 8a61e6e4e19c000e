/*
 * Walks the program's pages as a user would, switching pages with Ctrl+F-key tabs and pressing
 * function keys on the active page. Each test checks the page shown, the operator message and the
 * files written. Plans and manufacturer files go under a folder in the config root that every
 * test's constructor deletes. The constructor also drops the log-on and makes MainTest active, so
 * each test starts on the main page. Settings held in the program's own files (owner details,
 * machine settings, password) are captured before a test changes them and restored after.
 * Membership of the "Bench" collection makes xUnit run these tests one after another with the
 * board-driven tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Xsl;
using AllBenchEUI;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Program
{
    [Collection("Bench")]
    public class PageTests
    {
        /// <summary>Where the tests make their plans and manufacturer files.</summary>
        static readonly string Files = Path.Combine(Environ.ConfigRoot, "PageTestFiles");

        public PageTests()
        {
            // Deleting the folder means no test sees plans or manufacturer files left by an
            // earlier one.
            if (Directory.Exists(Files))
                Directory.Delete(Files, true);
            if (LogOn.LoggedIn)
                LogOn.Logoff();
            if (Page.Name != "MainTest")
                BasePage.SetActivePage("MainTest");
        }

        /// <summary>
        /// Key presses change the active page, so Page is read again on every use.
        /// </summary>
        static BasePage Page { get { return BasePage.GetActivePage(); } }

        static void Key(int n) { FnKeys.KeyDownHandler(new KeyEventArgs(Keys.F1 + n - 1)); }

        /// <summary>
        /// Ctrl plus a function key goes to the tab handler, which switches pages. Plain function
        /// keys act on the current page.
        /// </summary>
        static void Tab(int n) { CmdTab.KeyDownHandler(new KeyEventArgs(Keys.Control | (Keys.F1 + n - 1))); }

        static string T(string id) { return Localise.Translate(id); }

        static T Find<T>(string name) where T : Control { return (T)Page.Controls.Find(name, true).Single(); }

        /// <summary>
        /// Column 1 of each row holds the value.
        /// </summary>
        static string Cell(string grid, int row) { return Convert.ToString(Find<DataGridView>(grid).Rows[row].Cells[1].Value); }

        static string GridText(string grid)
        {
            // Every cell is joined with "|" so one Contains can search the whole grid.
            return string.Join("|", Find<DataGridView>(grid).Rows.Cast<DataGridViewRow>()
                .SelectMany(r => r.Cells.Cast<DataGridViewCell>()).Select(c => Convert.ToString(c.Value)));
        }

        /// <summary>Runs the window's timers until done, at most 20 s.</summary>
        static void PumpUntil(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets the window's timers fire between the checks. The final assert
                // fails the test if the 20 s pass first.
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        static string NewFolder()
        {
            // Each call gets its own subfolder, so a plan never finds another test's manufacturer
            // file beside it.
            string dir = Path.Combine(Files, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>A manufacturer file, as the injector maker ships it, for cable 1.</summary>
        static void WriteManufacturerFile(string dir, int cable)
        {
            // The data are stored under both numbers, 1 and 2, with the cable number given by the
            // caller.
            InjectorInfo inj = new InjectorInfo(Path.Combine(dir, "Manufacturer.inf.xml"));
            inj.ManuType = "Torvomex";
            inj.SelectType = "EUI-T1";
            inj.CableID = cable;
            inj.CamType = "A242A114";
            inj.CamPos = 3;
            inj.ActEnabled = true;
            inj.StoreData(1);
            inj.StoreData(2);
        }

        /// <summary>
        /// As a new user: Load test plan on the main test page, and a new default plan made
        /// beside a manufacturer file (the page's code below its file dialog).
        /// </summary>
        static string LoadNewPlan(int cable)
        {
            string dir = NewFolder();
            WriteManufacturerFile(dir, cable);
            // F2 on the main page opens TestplanInfo.
            Key(2);
            Assert.Equal("TestplanInfo", Page.Name);
            string plan = Path.Combine(dir, "Plan.xml");
            // CreatePlan returns true when the plan loads with its manufacturer file. The page
            // then goes back to MainTest, as the next test checks.
            Assert.True(((TestplanInfo)Page).CreatePlan(plan));
            return plan;
        }

        [Fact]
        public void PlanLoadedFromTheMainPageReturnsThereAndShowsItsInjector()
        {
            LoadNewPlan(1);

            Assert.Equal("MainTest", Page.Name);
            Assert.True(AppDat.TestplanIsLoaded);
            // Tab 3 is the injector type page, which lists the manufacturer file's selected type.
            Tab(3);
            Assert.Equal("InjectorType", Page.Name);
            Assert.Contains("EUI-T1", GridText("dspInjectorGrid"));
        }

        [Fact]
        public void PlanLoadReportsMissingAndWrongFiles()
        {
            string dir = NewFolder();
            Tab(2);
            TestplanInfo page = (TestplanInfo)Page;

            // A missing file is refused with the file-not-found message.
            Assert.False(page.LoadPlan(Path.Combine(dir, "None.xml")));
            Assert.Contains(T("@FileNotFound"), Narrative.Text);

            // A manufacturer file is not a plan, nor is a file without a header.
            WriteManufacturerFile(dir, 1);
            Assert.False(page.LoadPlan(Path.Combine(dir, "Manufacturer.inf.xml")));
            Assert.Contains(T("@XMLSignError"), Narrative.Text);
            // Bare.xml has plan-like content but no header, so the signature check fails. ClearAll
            // makes sure the second message comes from this load.
            File.WriteAllText(Path.Combine(dir, "Bare.xml"), "<Testplans><TestStep TestStep=\"0\"/></Testplans>");
            Narrative.ClearAll();
            Assert.False(page.LoadPlan(Path.Combine(dir, "Bare.xml")));
            Assert.Contains(T("@XMLSignError"), Narrative.Text);

            // A plan without a manufacturer file beside it loads, but the user stays to see why
            // it cannot be run.
            TestplanInfo.returnToMainPage = true;
            string lone = NewFolder();
            Assert.False(page.CreatePlan(Path.Combine(lone, "Plan.xml")));
            Assert.Contains(T("@NoManufactFileFound"), Narrative.Text);
            Assert.Equal("TestplanInfo", Page.Name);
            // The injector page repeats the missing-file message.
            Tab(3);
            Assert.Contains(T("@NoManufactFileFound"), Narrative.Text);
            TestplanInfo.returnToMainPage = false;
            Tab(1);
            Assert.Equal("MainTest", Page.Name);
        }

        [Fact]
        public void LogOnIsRefusedWithoutAPasswordOrWithAWrongOne()
        {
            Tab(5);
            Assert.Equal("MachineSettings", Page.Name);
            // F1 on MachineSettings asks for a log-on first.
            Key(1);
            Assert.Equal("LogOn", Page.Name);

            // With no stored password, any entry is refused with the no-password message.
            Environ.Store(LogOn.PasswordKey, "");
            Find<TextBox>("dspPassword").Text = "";
            Key(1);
            Assert.Contains(T("@NoPasswordSet"), Narrative.Text);

            Environ.Store(LogOn.PasswordKey, "bench");
            // "Bench" differs from the stored "bench" only in case, and it is refused.
            Find<TextBox>("dspPassword").Text = "Bench";
            Key(1);
            Assert.Contains(T("@WrongPassword"), Narrative.Text);
            Assert.Equal("LogOn", Page.Name);
            Assert.False(LogOn.LoggedIn);

            Find<TextBox>("dspPassword").Text = "bench";
            // Enter submits the password the same way F1 does and returns to MachineSettings.
            Page.DoKeyDownHandler(new KeyEventArgs(Keys.Enter));
            Assert.Equal("MachineSettings", Page.Name);
            Assert.True(LogOn.LoggedIn);
            // F1 on MachineSettings while logged on logs off.
            Key(1);
            Assert.False(LogOn.LoggedIn);
        }

        [Fact]
        public void ALanguageWaitingForARestartIsStoredAloneWithoutALogOn()
        {
            string address = Machineinfo.IPAddress, language = Machineinfo.Language;
            try
            {
                // Both values are set only in memory, and the address is not yet on the page.
                Machineinfo.IPAddress = "127.0.0.2";        // not yet shown on the page
                Machineinfo.Language = "XX";
                Tab(5);
                Assert.Equal("MachineSettings", Page.Name);
                // Showing the page resets the language to the one in use, Localise.LangID, and
                // leaves the address in memory as it was set.
                Assert.Equal(Localise.LangID, Machineinfo.Language);
                Assert.Equal("127.0.0.2", Machineinfo.IPAddress);
            }
            finally
            {
                Machineinfo.IPAddress = address;
                Machineinfo.Language = language;
                // The restored values are written back so the machine file matches what it was
                // before.
                Machineinfo.StoreData();
            }
        }

        [Fact]
        public void LoggedOnUserSavesAndDeletesThePlan()
        {
            string plan = LoadNewPlan(1);
            Environ.Store(LogOn.PasswordKey, "bench");
            // Edit asks for a log-on, and giving the password returns to MainTest.
            Key(3);                                     // Edit asks for the log-on
            Find<TextBox>("dspPassword").Text = "bench";
            Key(1);
            Assert.Equal("MainTest", Page.Name);

            Key(4);                                     // Save/Delete test plan
            Assert.Equal("TestplanInfo", Page.Name);
            // The plan is deleted, so the F3 save has to write it again, which the signature check
            // below confirms.
            File.Delete(plan);
            Key(3);
            Assert.True(new XMLHeaderInfo(plan, XMLHeaderInfo.FileType.TestPlan).ValidSignature());

            Key(4);
            Assert.True(File.Exists(plan));             // the first press only asks
            Key(4);
            Assert.False(File.Exists(plan));
            LogOn.Logoff();
        }

        [Fact]
        public void OwnerDetailsAreStoredAndReadBack()
        {
            // The file's bytes are kept so the original can be written back exactly.
            string file = ProgEnviron.OwnerInfoFile;
            byte[] shipped = File.ReadAllBytes(file);
            try
            {
                File.Delete(file);                      // a new bench has none
                Tab(4);
                Assert.Equal("OwnerInformation", Page.Name);
                Assert.Contains(T("@NoOwnerFile"), Narrative.Text);

                Find<TextBox>("dspName").Text = "Bench Owner Ltd";
                Find<TextBox>("dspTown").Text = "Leeds";
                // F1 stores the details typed into the page.
                Key(1);
                // The name is blanked, then the test tabs away and back, so the reload shows what
                // was stored in the file.
                Find<TextBox>("dspName").Text = "";
                Tab(1);
                Tab(4);

                Assert.Equal("Bench Owner Ltd", Find<TextBox>("dspName").Text);
                Assert.Equal("Leeds", Find<TextBox>("dspTown").Text);
                Assert.True(new XMLHeaderInfo(file, XMLHeaderInfo.FileType.Owner).ValidSignature());
            }
            finally
            {
                File.WriteAllBytes(file, shipped);
                // Reloading brings the in-memory details back in line with the restored file.
                OwnerInfo.LoadData();
            }
        }

        [Fact]
        public void BoardFeedbackShowsOnDiagnostics()
        {
            Tab(6);
            Assert.Equal("Diagnostics", Page.Name);
            // Waits until row 10 shows cable 1, which means feedback has arrived. Row 0 shows the
            // connection, row 9 the guard and row 3 the first resistance.
            PumpUntil(() => Cell("dspFeedbackGrid", 10) == "1");     // cable id
            Assert.Equal(T("@Connected"), Cell("dspFeedbackGrid", 0));
            Assert.Equal(T("@GuardClosed"), Cell("dspFeedbackGrid", 9));
            Assert.StartsWith("2.5", Cell("dspFeedbackGrid", 3));   // resistance 1
        }

        [Fact]
        public void EquipmentIsNotConfirmedWithoutTheCamCheckOrWithTheWrongCable()
        {
            // The plan's manufacturer file asks for cable 2, while the board has cable 1 fitted.
            LoadNewPlan(2);                             // the board has cable 1 fitted
            Key(1);                                     // Start
            Assert.Equal("Equipment", Page.Name);

            // No set-up sheet for this injector type: the viewer says so.
            Key(3);
            XpdfViewer viewer = Application.OpenForms.OfType<XpdfViewer>().Single();
            // The viewer is found among the open forms, and one of its labels must show this code.
            Assert.Contains(viewer.Controls.OfType<Label>(), l => l.Text.Contains("-2147220991"));

            // F1 does not confirm the equipment before the cam check is done.
            Key(1);
            Assert.Equal("Equipment", Page.Name);       // confirming needs the cam check first
            Key(2);
            Assert.Equal("Cam", Page.Name);
            Key(1);                                     // the cam position is right
            Assert.Equal("Equipment", Page.Name);
            // After the cam check, F1 is refused because the wrong cable is fitted, and the page
            // stays on Equipment.
            Key(1);
            Assert.Contains(T("@IncorrectCableFitted"), Narrative.Text);
            Assert.Equal("Equipment", Page.Name);

            // F6 leaves without confirming the equipment and closes the viewer.
            Key(6);
            Assert.Equal("MainTest", Page.Name);
            Assert.False(AppDat.EquipmentSetupOK);
            Assert.Empty(Application.OpenForms.OfType<XpdfViewer>());
        }

        [Fact]
        public void ResultsAreSavedOnceAndTheMainPageStartsANewTest()
        {
            LoadNewPlan(1);
            // With GenResults true, Stop goes to the ResultsSave page.
            AppDat.GenResults = true;                   // as after a step has run
            Key(1);                                     // Stop and save results
            Assert.Equal("ResultsSave", Page.Name);
            // F1 saves. The file goes into ProgEnviron.ResultsPath, and its name is shown on the
            // page.
            Key(1);
            Assert.Contains(T("@ResultsSaved"), Narrative.Text);
            string result = Find<Label>("dspResultFile").Text;
            Assert.Equal(Path.GetFullPath(ProgEnviron.ResultsPath), Path.GetDirectoryName(Path.GetFullPath(result)));
            Assert.True(new XMLHeaderInfo(result, XMLHeaderInfo.FileType.Results).ValidSignature());
            int saved = Directory.GetFiles(ProgEnviron.ResultsPath).Length;
            // A second F1 does not save again, so the file count stays the same.
            Key(1);
            Assert.Equal(saved, Directory.GetFiles(ProgEnviron.ResultsPath).Length);
            File.Delete(result);

            Key(6);
            Assert.Equal("MainTest", Page.Name);
            // After going back with F6, Start opens Equipment for a new test instead of the old
            // results.
            Key(1);
            Assert.Equal("Equipment", Page.Name);       // a new test, not the old results
            // F6 leaves the Equipment page again.
            Key(6);
        }

        [Fact]
        public void StyleSheetsCopiedAtStartRenderThePlanInjectorAndResultsFiles()
        {
            string plan = LoadNewPlan(1);
            string result = Path.Combine(Path.GetDirectoryName(plan), "Result.xml");
            // Results are saved beside the plan, so all three files are rendered from one folder.
            AppDat.SaveResults(result);
            // Each stylesheet is paired with the file it renders.
            string[,] sheets = {
                { "TestPlan.xsl", plan },
                { "Injector.xsl", Path.Combine(Path.GetDirectoryName(plan), "Manufacturer.inf.xml") },
                { "Results.xsl", result } };
            for (int i = 0; i < sheets.GetLength(0); i++)
            {
                XslCompiledTransform xsl = new XslCompiledTransform();
                xsl.Load(Path.Combine(ProgEnviron.StylesheetPath, sheets[i, 0]));
                StringWriter html = new StringWriter();
                xsl.Transform(sheets[i, 1], null, html);
                // Each rendering must produce a table and the program's heading text.
                Assert.Contains("<table", html.ToString());
                Assert.Contains("HK1400-EUI/EUP", html.ToString());
            }
        }
    }
}
