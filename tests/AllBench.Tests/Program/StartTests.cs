/*
 * Drives the running program's main window through a shared bench fixture and checks its start-up,
 * its board link and its clock loop. Each test finds controls by name in the fixture's form,
 * raises keys by calling the form's protected OnKeyDown, and waits on conditions with
 * Bench.WaitFor. Tests that stop the board or change machine settings put them back in finally
 * blocks, so later tests in the Bench collection find a running board and the original values.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AllBenchEUI;
using Torvomex.Library;
using Xunit;

namespace AllBench.Tests.Program
{
    /// <summary>
    /// The program's start, its link to the board and its clock loop (jobs 1, 2 and 3).
    /// </summary>
    [Collection("Bench")]
    public class StartTests
    {
        readonly BenchFixture m_Bench;

        public StartTests(BenchFixture bench)
        {
            m_Bench = bench;
            // xUnit builds a new instance for each test, so this returns the shared window to the
            // main page before every test, whatever page the last test left active.
            if (BasePage.GetActivePage().Name != "MainTest")
                BasePage.SetActivePage("MainTest");
        }

        [Fact]
        public void StartShowsTheTranslatedWindowWithItsKeysTabsMessagesAndTheMainTestPage()
        {
            Assert.Equal(Localise.Translate("@MainTest"), Find<TabControl>("dspMainTabs").TabPages[0].Text);
            // Guards against a title that came back as the raw @ key.
            Assert.NotEqual("@MainTest", Find<TabControl>("dspMainTabs").TabPages[0].Text);
            Assert.Equal(new ProgVersion().ToString(), Find<Label>("dspProgVersion").Text);
            Assert.Equal(Localise.Translate("@MainTest"), Find<Label>("dspPageTitle").Text);
            Assert.Equal("MainTest", BasePage.GetActivePage().Name);
            for (int key = 1; key <= 6; key++)
            {
                Button button = Find<Button>("CmdBtn" + key);
                // The button's name is the failure message, so a failing assertion shows which of
                // CmdBtn1 to CmdBtn6 broke.
                Assert.True(button.Visible && button.Text.Length > 0 && !button.Text.StartsWith("@"), button.Name);
            }

            Narrative.Message("operator message");
            Find<Button>("btnMsgClear").PerformClick();
            // The clear button must leave the operator message label empty after a message was
            // posted.
            Assert.Equal(string.Empty, Find<Label>("dspOperatorMsg").Text);

            // F2 on the main page loads a test plan: the test plan page and its tab come up;
            // Ctrl+F1 chooses the first tab, which brings the main page back.
            KeyDown(Keys.F2);
            Assert.Equal("TestplanInfo", BasePage.GetActivePage().Name);
            Assert.Equal(1, Find<TabControl>("dspMainTabs").SelectedIndex);
            KeyDown(Keys.Control | Keys.F1);
            Assert.Equal("MainTest", BasePage.GetActivePage().Name);

            // The form's key handling must mark Alt+F4 as handled.
            Assert.True(KeyDown(Keys.Alt | Keys.F4).Handled);
        }

        [Fact]
        public void LinkIsLostWhenTheBoardStopsAlertsAfterThreeRoundsAndComesBackWithTheBoard()
        {
            SimpleLED lamp = Find<SimpleLED>("dspACBStatus");
            Assert.True(Bench.WaitFor(() => lamp.Value == SimpleLED.States.GREEN, 5));
            Assert.Equal(1, (int)COMs.ACB.Cable.InjID);        // the board's feedback image is read

            string alert = null;
            // Every 200 ms this timer notes the text of each open AlertMessage and closes it, so
            // an alert box cannot hold up the test. A Windows Forms timer raises Tick through the
            // message loop of the thread that owns it.
            Timer closer = new Timer { Interval = 200 };
            closer.Tick += delegate
            {
                // ToArray copies the list first, because closing a form changes
                // Application.OpenForms while it is being walked.
                foreach (AlertMessage box in Application.OpenForms.OfType<AlertMessage>().ToArray())
                {
                    alert = box.Text;
                    box.Close();
                }
            };
            closer.Start();
            try
            {
                m_Bench.StopBoard();
                Assert.True(Bench.WaitFor(() => lamp.Value == SimpleLED.States.OFF, 5));
                Assert.Contains(Localise.Translate("@CommsError:"), Narrative.Text);
                // Allows up to 40 seconds for the alert, to cover the three rounds.
                Assert.True(Bench.WaitFor(() => alert != null, 40), "no alert after three rounds");
                Assert.Equal(Localise.Translate("@AttemptConnect"), alert);
            }
            finally
            {
                // Both steps sit in finally, so a failed assertion still stops the timer and
                // restarts the board for later tests.
                closer.Dispose();
                m_Bench.StartBoard();
            }
            Assert.True(Bench.WaitFor(() => lamp.Value == SimpleLED.States.GREEN, 20));
        }

        [Fact]
        public void ClockLoopRunsTheLinkTasksAndTheThermalTimerAtTheirIntervals()
        {
            BasePage.SetActivePage("Diagnostics");          // a page that leaves the image flag alone
            int images = 0;
            // The predicate always returns false, so WaitFor polls for the full 3 seconds. Each
            // time the flag is seen set it is counted and cleared, so the next setting counts
            // again. At twice a second, 3 seconds gives about 6, and 4 to 8 allows for timing.
            Bench.WaitFor(() =>
            {
                if (COMs.ImageUpdate)
                {
                    images++;
                    COMs.ImageUpdate = false;
                }
                return false;
            }, 3);
            Assert.InRange(images, 4, 8);                    // twice a second

            // A clock whose thermal timer runs each second cools a loaded injector.
            double period = Machineinfo.IntegralPeriod, cool = Machineinfo.CoolFactor;
            Machineinfo.IntegralPeriod = 1;
            Machineinfo.CoolFactor = 1;
            HouseKeeping clock = new HouseKeeping();
            try
            {
                ACBCommand.SendEndStep();
                // A tick is 100 ns, so dividing by 10,000,000 gives the current time in whole
                // seconds.
                AppDat.LastSampleTime = DateTime.Now.Ticks / 10000000;
                AppDat.ThermalLoad = 50;
                clock.EnableTasks();
                // Starting from a load of 50, the loop must lower it within 3 seconds, and the
                // result must fall between 40 and 49.
                Assert.True(Bench.WaitFor(() => AppDat.ThermalLoad < 50, 3));
                Assert.InRange(AppDat.ThermalLoad, 40, 49);
            }
            finally
            {
                clock.DisableTasks();
                Machineinfo.IntegralPeriod = period;
                Machineinfo.CoolFactor = cool;
                AppDat.ThermalLoad = 0;
            }
        }

        T Find<T>(string name) where T : Control
        {
            // Searches every nested control. Single throws unless exactly one control has the
            // name, and the cast throws if that control is of another type.
            return (T)m_Bench.Form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A key pressed in the program's window.
        /// </summary>
        KeyEventArgs KeyDown(Keys keys)
        {
            KeyEventArgs e = new KeyEventArgs(keys);
            // OnKeyDown is protected, so it is called through reflection. Invoke still dispatches
            // virtually, so the form's own override runs, and the caller can read Handled from the
            // returned arguments.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(m_Bench.Form, new object[] { e });
            return e;
        }
    }
}
