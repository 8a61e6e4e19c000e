/*
 * Runs the program's data layer against real files. Each test builds a default plan in its own
 * temp folder and points AppDat at it through TPName. It then loads the plan, changes values,
 * saves, reloads and checks that the values survive. AppDat, Narrative, OwnerInfo and Machineinfo
 * keep static state that every test shares, so the constructor and Dispose reset what the tests
 * touch, and the owner and machine tests put the shipped values back in finally blocks. Results,
 * culture handling, logging and the manufacturer file's minimum values are checked by reading the
 * written XML back directly. LoadTestFiles returns false when plan and manufacturer file both
 * loaded, and true when the run cannot go ahead.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using AllBenchEUI;
using AllBenchEUI.TestDataTypes;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Program
{
    /// <summary>
    /// Program data (jobs 5, 7, 8, 12, 13) through AppDat and the file classes, on the data
    /// files shipped beside the program.
    /// </summary>
    public class DataTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own GUID-named folder
        /// and no two tests share plan files.
        /// </summary>
        readonly string m_Dir = Path.Combine(Path.GetTempPath(), "DataTests-" + Guid.NewGuid().ToString("N"));

        public DataTests()
        {
            Directory.CreateDirectory(m_Dir);
            // The operator messages need a message area; the program's own one when a window is up.
            Narrative.Message("?");
            // The probe message is posted first. If Text does not echo it, no message area is
            // attached, so a throwaway Label and Button are given to Narrative. Otherwise every
            // later check on Narrative.Text would have nothing to read.
            if (Narrative.Text != "?")
            {
                Narrative.NotifyUI(new Label(), new Button());
            }
        }

        public void Dispose()
        {
            // TPName is cleared before the folder is deleted, so a later test never loads from or
            // saves into a path that no longer exists.
            AppDat.TPName = string.Empty;
            Directory.Delete(m_Dir, true);
        }

        /// <summary>A default plan in the temp folder, with the shipped manufacturer file beside it.</summary>
        void NewPlan(bool withManufacturer = true)
        {
            string plan = Path.Combine(m_Dir, "Plan.xml");
            // CreateDefaultTestplan writes a plan with one step named "Test Step". The first test
            // relies on that name.
            AppDat.CreateDefaultTestplan(plan);
            if (withManufacturer)
            {
                // The manufacturer file has to sit beside the plan, because the loader looks for
                // it in the plan's folder. Leaving it out gives the missing-file case.
                File.Copy(Path.Combine(Environ.ConfigRoot, "Testplans", "Manufacturer.inf.xml"), Path.Combine(m_Dir, "Manufacturer.inf.xml"));
            }
            // TPName is set only after both files exist, so AppDat is never pointed at a half-made
            // plan.
            AppDat.TPName = plan;
        }

        [Fact]
        public void TestPlanCreatedSavedAndLoadedWithItsManufacturerFile()
        {
            // The first load proves that the fresh default plan reads back. Values are then set on
            // a step, on the details and on the base settings before the save and the reload.
            NewPlan();
            Assert.False(AppDat.LoadTestFiles());
            Assert.Equal("Test Step", AppDat.GetTPlanStep(0).StepName);

            AppDat.GetTPlanStep(0).DriveSpeedDMD = new Speed(1200, Speed.Units.rpm);
            // The bounds are built from 3 and then 0.5, and the asserts below expect Upper 3 and
            // Lower 0.5.
            AppDat.GetTPlanStep(0).Act1ResistDAQLimits = new SIBounds<Resistance>(new Resistance(3, Resistance.Units.ohms), new Resistance(0.5, Resistance.Units.ohms));
            AppDat.GetTDetails().CustomerName = "Acme";
            AppDat.GetTSetBase().GLimitPercent = 12.5;
            AppDat.SaveTestplan();

            Assert.False(AppDat.LoadTestFiles());
            Assert.True(AppDat.TestplanIsLoaded);
            TPlanStep step = AppDat.GetTPlanStep(0);
            Assert.Equal(1200, step.DriveSpeedDMD.GetValueAs(Speed.Units.rpm));
            Assert.Equal(0.5, step.Act1ResistDAQLimits.Lower.GetValueAs(Resistance.Units.ohms));
            Assert.Equal(3, step.Act1ResistDAQLimits.Upper.GetValueAs(Resistance.Units.ohms));
            // Step 1 is unused in a default plan and reads back with StepNum -1.
            Assert.Equal(-1, AppDat.GetTPlanStep(1).StepNum);
            Assert.Equal("Acme", AppDat.GetTDetails().CustomerName);
            Assert.Equal(12.5, AppDat.GetTSetBase().GLimitPercent);
            // The manufacturer data reach the test settings.
            Assert.True(AppDat.GetInjInfo(0).ActEnabled);
            Assert.False(AppDat.GetInjInfo(1).ActEnabled);
            Assert.Equal(1, AppDat.GetTSettings().CableID);
            // The first actuator's peak current in the test settings must equal the injector's
            // pull-in current, compared in amps.
            Assert.Equal(AppDat.GetInjInfo(0).PullInCurrent.GetValueAs(Current.Units.Amps), AppDat.GetTSettings().Act1PeakCurrent.GetValueAs(Current.Units.Amps));
        }

        [Fact]
        public void PlanWithoutManufacturerFileLoadsButCancelsTheRun()
        {
            NewPlan(withManufacturer: false);

            // True here means the run is refused, yet the plan itself is loaded. InjFileName stays
            // empty and the translated no-manufacturer message is posted.
            Assert.True(AppDat.LoadTestFiles());
            Assert.True(AppDat.TestplanIsLoaded);
            Assert.Equal(string.Empty, AppDat.InjFileName);
            Assert.Equal(Localise.Translate("@NoManufactFileFound"), Narrative.Text);

            AppDat.TPName = string.Empty;                   // no plan path to find the file by
            // Without TPName there is no folder to search, so the load still reports true.
            Assert.True(AppDat.LoadTestFiles());
        }

        [Fact]
        public void FileOfAnotherTypeIsRejectedAndTheLoadedPlanKept()
        {
            NewPlan();
            AppDat.LoadTestFiles();
            // TPName now names the manufacturer file, whose header marks a different file type.
            AppDat.TPName = Path.Combine(m_Dir, "Manufacturer.inf.xml");

            // The signature check rejects the file: the load returns true and TestplanIsLoaded
            // drops to false. The earlier plan's data stay in memory, so step 0 still reads "Test
            // Step".
            Assert.True(AppDat.LoadTestFiles());
            Assert.False(AppDat.TestplanIsLoaded);
            Assert.Equal(Localise.Translate("@XMLSignError"), Narrative.Text);
            Assert.Equal("Test Step", AppDat.GetTPlanStep(0).StepName);
        }

        [Fact]
        public void PlanIsReadInTheCultureItWasWrittenIn()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // The plan is saved under de-DE, where the decimal separator is a comma, and read
                // back under en-GB. The value 1.5 ms must come back as 1500 us, so the stored
                // numbers cannot depend on the current culture.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                NewPlan();
                AppDat.LoadTestplan();
                AppDat.GetTPlanStep(0).Act1PulseWdtDMD = new Time(1.5, Time.Units.Milliseconds);
                AppDat.SaveTestplan();

                Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
                Assert.True(AppDat.LoadTestplan());
                // The last argument is the number of decimal places the comparison uses.
                Assert.Equal(1500, AppDat.GetTPlanStep(0).Act1PulseWdtDMD.GetValueAs(Time.Units.MicroSeconds), 6);
            }
            finally
            {
                // The thread culture is restored here, or later tests on this thread would parse
                // with de-DE.
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ResultsSavedAndReadBack()
        {
            NewPlan();
            AppDat.LoadTestFiles();
            TStepDAQ daq = AppDat.GetTStepDAQ(0);
            // The DAQ record for step 0 is filled in the way a run would leave it. Status 5 is the
            // value MainTestTests uses for a failed test.
            daq.StepNum = 0;
            daq.StepName = "Test Step";
            daq.StepStatus = 5;
            daq.Act1ResistDAQ = new Resistance(1.25, Resistance.Units.ohms);
            AppDat.GetResTDetails().CustomerRef = "JOB-42";
            // The Results subfolder does not exist yet, so this test also shows that SaveResults
            // creates it.
            string result = Path.Combine(m_Dir, "Results", "Result.xml");

            AppDat.SaveResults(result);

            // The header must carry a valid signature for the Results file type.
            Assert.True(new XMLHeaderInfo(result, XMLHeaderInfo.FileType.Results).ValidSignature());
            XmlDatFile file = new XmlDatFile(result);
            // Each data class is pointed at the saved file through XDoc and an XPath keyed on the
            // element's index attribute, then Read fills its fields. This reads the file without
            // going through AppDat.
            TStepDAQ readDaq = new TStepDAQ { XDoc = file, Xpath = "/TestStep[@TestStep='0']/" };
            TestDetails readDetails = new TestDetails { XDoc = file, Xpath = "/TestDetails[@TestDetails='1']/" };
            TestSettings readSettings = new TestSettings { XDoc = file, Xpath = "/TestSettings[@TestSettings='1']/" };
            readDaq.Read();
            readDetails.Read();
            readSettings.Read();
            Assert.Equal(5, readDaq.StepStatus);
            Assert.Equal(1.25, readDaq.Act1ResistDAQ.GetValueAs(Resistance.Units.ohms));
            Assert.Equal("JOB-42", readDetails.CustomerRef);
            // CableID 1 reaches the results through the test settings that were filled from the
            // manufacturer file.
            Assert.Equal(1, readSettings.CableID);
            // Only the plan's steps are written.
            XmlDocument doc = new XmlDocument();
            doc.Load(result);
            // Step 1 was unused in the plan, so no TestStep element with index 1 may appear.
            Assert.Null(doc.SelectSingleNode("//TestStep[@TestStep='1']"));
        }

        [Fact]
        public void PlanAndResultsThatCannotBeWrittenAreReportedNotSaved()
        {
            NewPlan();
            AppDat.LoadTestFiles();
            Narrative.ClearAll();
            // Failure comes back as false with a message posted, not as an exception. ClearAll
            // beforehand makes the non-empty check meaningful.
            Assert.False(AppDat.SaveResults(Path.Combine(AppDat.TPName, "Result.xml")));  // a file where the folder goes
            Assert.NotEqual(string.Empty, Narrative.Text);

            // The folder "Gone" does not exist, and the false result shows that SaveTestplan does
            // not create it.
            AppDat.TPName = Path.Combine(m_Dir, "Gone", "Plan.xml");
            Narrative.ClearAll();
            Assert.False(AppDat.SaveTestplan());
            Assert.NotEqual(string.Empty, Narrative.Text);
        }

        [Fact]
        public void ResultsAreNotWrittenWithoutAPlan()
        {
            string result = Path.Combine(m_Dir, "Result.xml");
            AppDat.TPName = string.Empty;

            // Only whether a file exists is checked here. The return value is not asserted.
            AppDat.SaveResults(result);

            Assert.False(File.Exists(result));
        }

        [Fact]
        public void OwnerDetailsStoredAndLoaded()
        {
            // OwnerInfo is static and backed by the program's own file, so the current values are
            // captured first and written back in finally. Otherwise later runs would see the
            // test's values.
            Assert.True(OwnerInfo.LoadData());
            string name = OwnerInfo.Name, postcode = OwnerInfo.Postcode, town = OwnerInfo.Town;
            try
            {
                OwnerInfo.Name = "Bench Owner Ltd";
                OwnerInfo.Postcode = "AB1 2CD";
                OwnerInfo.StoreData();
                // Every field is overwritten in memory, so the reload has to take its values from
                // the file. Town was never changed before StoreData, so it must reload as the
                // original.
                OwnerInfo.Name = OwnerInfo.Postcode = OwnerInfo.Town = "changed";

                Assert.True(OwnerInfo.LoadData());
                Assert.Equal("Bench Owner Ltd", OwnerInfo.Name);
                Assert.Equal("AB1 2CD", OwnerInfo.Postcode);
                Assert.Equal(town, OwnerInfo.Town);
            }
            finally
            {
                OwnerInfo.Name = name;
                OwnerInfo.Postcode = postcode;
                OwnerInfo.Town = town;
                OwnerInfo.StoreData();
            }
        }

        [Fact]
        public void MachineSettingsStoredAndLoaded()
        {
            // Same capture-and-restore pattern as the owner test, with the machine file.
            Assert.True(Machineinfo.LoadData());
            double heat = Machineinfo.HeatFactor;
            int port = Machineinfo.NetPort;
            string address = Machineinfo.IPAddress;
            try
            {
                Machineinfo.HeatFactor = 2.5;
                Machineinfo.NetPort = 5000;
                Machineinfo.StoreData();
                // Zeroing the values before the reload makes sure 2.5 and 5000 really come from
                // the file.
                Machineinfo.HeatFactor = 0;
                Machineinfo.NetPort = 0;

                Assert.True(Machineinfo.LoadData());
                Assert.Equal(2.5, Machineinfo.HeatFactor);
                Assert.Equal(5000, Machineinfo.NetPort);
                // IPAddress was never set, so storing must not change a field that was left alone.
                Assert.Equal(address, Machineinfo.IPAddress);
            }
            finally
            {
                Machineinfo.HeatFactor = heat;
                Machineinfo.NetPort = port;
                Machineinfo.StoreData();
            }
        }

        [Fact]
        public void MachineSettingsWithoutLanguageFallBackToEnglish()
        {
            Machineinfo.LoadData();
            string file = ProgEnviron.MachineFile, language = Machineinfo.Language;
            try
            {
                Machineinfo.Language = "DE";
                Machineinfo.StoreData();
                XmlDocument doc = new XmlDocument();
                doc.Load(file);
                // The LanguageID element is cut out of the stored file by hand, which gives a
                // machine file that has no language.
                XmlNode node = doc.SelectSingleNode("//LanguageID");
                node.ParentNode.RemoveChild(node);
                doc.Save(file);

                Assert.True(Machineinfo.LoadData());
                // With the element missing, loading sets the language to "EN".
                Assert.Equal("EN", Machineinfo.Language);
            }
            finally
            {
                Machineinfo.Language = language;
                // Storing again writes LanguageID back with the original language.
                Machineinfo.StoreData();
            }
        }

        [Fact]
        public void LogLinesWrittenOnlyWhenLoggingIsEnabled()
        {
            // The name given to LogInfo ends up under ProgEnviron.LogFilesPath, which is where the
            // file is read back from.
            string log = Path.Combine(ProgEnviron.LogFilesPath, "HK1400.log");
            // Fresh GUIDs make each line unique, so text left by earlier runs cannot match either
            // check.
            string on = Guid.NewGuid().ToString("N"), off = Guid.NewGuid().ToString("N");
            LogInfo enabled = null;
            try
            {
                // The setting is stored before each LogInfo is created: disabled for the line that
                // must not appear, enabled for the one that must.
                Environ.Store("LoggingEnabled", false);
                new LogInfo("HK1400.log").WriteToLogFile(off);
                Environ.Store("LoggingEnabled", true);
                enabled = new LogInfo("HK1400.log");
                enabled.WriteToLogFile(on);
            }
            finally
            {
                Environ.Store("LoggingEnabled", false);
                // Closed as the program closes it on exit (a log left open to the finaliser can
                // fail when the process ends).
                if (enabled != null)
                {
                    // SaveOnApplicationExit is private and takes event-handler arguments, so it is
                    // called through reflection with a null sender and EventArgs.Empty.
                    typeof(LogInfo).GetMethod("SaveOnApplicationExit", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(enabled, new object[] { null, EventArgs.Empty });
                }
            }

            string text = File.ReadAllText(log);
            // A written line is six digits, a dot, three digits, a hyphen, eight digits, a colon
            // and two spaces, then the text.
            Assert.Matches(@"\d{6}\.\d{3}-\d{8}:  " + on, text);
            Assert.DoesNotContain(off, text);
        }

        [Fact]
        public void ManufacturerFileRaisesCableIdAndPiezoTimeOut()
        {
            string inf = Path.Combine(m_Dir, "Manufacturer.inf.xml");
            // The file is written with values below the minimums: CableID 0 and a 20 ms timeout.
            InjectorInfo written = new InjectorInfo(inf)
            {
                CableID = 0,
                PiezoCharPhaseTimeOut = new Time(20, Time.Units.Milliseconds),
                ResponseSD = 15,
            };
            // The data are stored under both numbers, 1 and 2, as the plan tests do.
            written.StoreData(1);
            written.StoreData(2);

            InjectorInfo read = new InjectorInfo(inf);
            // Loading raises CableID to 1 and the timeout to 100 ms, while ResponseSD comes back
            // unchanged at 15. Only those two values are raised.
            Assert.True(read.LoadData(1));
            Assert.Equal(1, read.CableID);
            Assert.Equal(100, read.PiezoCharPhaseTimeOut.GetValueAs(Time.Units.Milliseconds));
            Assert.Equal(15, read.ResponseSD);
        }
    }
}
