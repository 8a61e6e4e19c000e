using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using Torvomex.Library;

namespace AllBenchEUI
{
    public partial class MainForm : Form
    {
        ProgVersion         m_ThisProg;
        HouseKeeping        m_houseKeeping;
        bool                IsLoadedOK;

        //============== public Methods ========================//

        public MainForm()
        {
            InitializeComponent();

            // No LED default color (ERROR RED can be confusing)
            dspACBStatus.Value = SimpleLED.States.OFF;
        }

        // Event handler when Main Form is first loaded !
        private void MainForm_Load( object sender, EventArgs e )
        {
            m_ThisProg = new ProgVersion();
            SplashPanel splash = new SplashPanel();
            // This stays false until every step below has finished. FormClosing relies on it to
            // tell whether the pages and m_houseKeeping exist.
            IsLoadedOK = false;

            try
            {
                splash.TopMost = true;
                splash.Show(this);
                splash.Refresh();

                // Load language
                LoadLanguage();

                // attach controls to our class handlers 
                AttachCmdButtons();
                AttachMessageBox();

                // construct the work areas
                ConstructInfoPanes();
                ConstructMainPages();

                // put basic details in the header
                UpdateFixedHeader();

                SetPageStyles();

                m_houseKeeping = new HouseKeeping();
                Localise.Translate(this);

                // for consistent handling of F-key presses, regardless of the control what has focus
                this.KeyPreview = true;

                // At 500 ms this gives two refreshes per second. It matches the designer value.
                tmrDataRefresh.Interval = 500;
                tmrDataRefresh.Enabled = true;

                // The clock loop starts the link tasks only once everything above is in place.
                m_houseKeeping.EnableTasks();

                IsLoadedOK = true;
            }
            catch (Exception ex)
            {
                string strMsg = "Failed to properly initialise the program structure.\n" + ex.Message;
                MessageBox.Show(strMsg, "Program Start-up", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                splash.Close();
                splash.Dispose();

                // Exit is requested only after the splash is closed. Because IsLoadedOK is still
                // false, FormClosing then skips the shutdown steps that need the pages and
                // m_houseKeeping.
                if (!IsLoadedOK)
                {
                    // not good when an exit is required due to failure 
                    Hide();
                    Application.Exit();
                }
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // if failed to load properly, we won't have a class for each page instantiated
            // as such, we cannot really do anything !
            if (IsLoadedOK)
            {
                // The timer is stopped before the end-test command, so no further tick touches the
                // pages during shutdown.
                this.KeyPreview = false;
                tmrDataRefresh.Enabled = false;
                ACBCommand.SendEndTest();
                m_houseKeeping.DisableTasks();
                // This adds a 100 ms pause before FormClosed runs and closes COMs.
                Thread.Sleep(100);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This runs even after a failed load, since it is not guarded by IsLoadedOK.
            COMs.Close();
        }

        // methods to handle F-keys, Cmd-Tabs and each page's own key handling (at this level)
        private void MainForm_KeyDown(object sender, KeyEventArgs e)
        {
            // The handlers run in a fixed order: F-keys first, then command tabs, then the active
            // page. Each later one runs only if no earlier one set Handled.
            FnKeys.KeyDownHandler(e);

            if (!e.Handled)
            {
                CmdTab.KeyDownHandler(e);
            }

            // The active page is asked only after both global handlers have passed on the key.
            if (!e.Handled)
            {
                BasePage.GetActivePage().DoKeyDownHandler(e);
            }

            // prevent the control button from closing the program
            if (!e.Handled && e.KeyCode == Keys.F4 && e.Alt && !e.Control && !e.Shift)
            {
                e.Handled = true; // for now, need to have a staged exit, for now trap attempt to exit
            }
        }

        // Timer event - to refresh alpha-numeric display from live data
        private void tmrDataRefresh_Tick(object sender, EventArgs e)
        {
            UpdateMainHeader();
            
            // The lamp follows COMs.linkOpen on each tick, so it can lag the link by up to one 500
            // ms interval.
            if (COMs.linkOpen)
                dspACBStatus.Value = SimpleLED.States.GREEN;
            else
                dspACBStatus.Value = SimpleLED.States.OFF;
            
            // This depends on an active page having been set in ConstructMainPages. Only the
            // visible page is refreshed.
            BasePage.GetActivePage().RefreshData();
        }

        //============= private Methods ========================//

        // request the pages detail the F-key usage 
        private void AttachCmdButtons()
        {
            // The array order CmdBtn1 to CmdBtn6 is the order passed to FnKeys.
            Button[] cmdBtn = new Button[6] {
                CmdBtn1, CmdBtn2, CmdBtn3, CmdBtn4, CmdBtn5, CmdBtn6
            };

            FnKeys.NotifyButtonSet(cmdBtn);
            CmdTab.NotifyTabControl(dspMainTabs);
        }

        private void ConstructMainPages()
        {
            // add user controls to Page-Array in order as tabbed (left-to-right) on Main Form
            PageView.Controls.Add(new MainTest());
            // Controls[0] becomes the first active page, so MainTest must stay the first page
            // added.
            PageView.Controls.Add(new OwnerInformation());
            PageView.Controls.Add(new TestplanInfo());
            PageView.Controls.Add(new ResultsSave());
            PageView.Controls.Add(new InjectorType());
            PageView.Controls.Add(new MachineSettings());
            PageView.Controls.Add(new Diagnostics());
            PageView.Controls.Add(new LogOn());
            PageView.Controls.Add(new Equipment());
            PageView.Controls.Add(new Cam());

            // Initial Settings all 'OFF'
            FnKeys.UndefineAll();
            CmdTab.UndefineAll();

            BasePage.PageTitleLabel = dspPageTitle;
            BasePage.NotifyPageSet(PageView.Controls);

            // initially make the first page active
            BasePage.SetActivePage(PageView.Controls[0].Name);
        }

        // Identify the info panes elements
        private void ConstructInfoPanes()
        {
        }

        // Identify the message box element where user narratives are to be sent
        private void AttachMessageBox()
        {
            Narrative.NotifyUI(dspOperatorMsg, btnMsgClear);
        }

        private void UpdateFixedHeader()
        {
            dspProgVersion.Text = m_ThisProg.ToString();
        }

        private void UpdateMainHeader()
        {
        }

        private void LoadLanguage()
        {
            string buffer;
            string strLanguage = Machineinfo.Language; 
            string language_path = ProgEnviron.LangPath; 

            // buffer holds the path here and is reused below for the error text.
            buffer = language_path;
        
            // File errors and content errors are reported but not rethrown, so start-up continues
            // with translations missing. Any other exception reaches the catch in MainForm_Load,
            // which ends the program.
            try
            {
                Localise.Initialise(buffer, strLanguage);
                if (!UpdateLangStyleSheets())
                    MessageBox.Show(ProgEnviron.StylesheetPath + "\nReports may not be in the chosen language", "Language Style Sheets", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (IOException ex)
            {
                buffer = ex.Message + "\nTranslations may not be done";
                MessageBox.Show(buffer, "Language File Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (ApplicationException ex)
            {
                buffer = ex.Message + "\nTranslations may be incomplete";
                MessageBox.Show(buffer, "Language File Content", MessageBoxButtons.OK, MessageBoxIcon.Information); 
            }
        }

        /// <summary>
        /// The folder is named by Localise.LanguageEnglishName, so this needs Localise.Initialise
        /// to have run first. Every file in the folder whose path contains ".xsl" is copied up one
        /// level and overwrites the file already there. For example,
        /// StylesheetPath\English\report.xsl becomes StylesheetPath\report.xsl. Returns false if
        /// the folder is missing or any copy fails.
        /// </summary>
        private bool UpdateLangStyleSheets()
        {
            bool resOK = true;
            string name = Localise.LanguageEnglishName;
            string path = ProgEnviron.StylesheetPath+@"\"+name;
            string[] files;
            string fileName;

            try
            {
                if (Directory.Exists(path))
                {
                    files = Directory.GetFiles(path);

                    foreach (string fileNext in files)
                    {
                        if (fileNext.Contains(".xsl"))
                        {
                            fileName = Path.GetFileName(fileNext);
                            File.Copy(fileNext, ProgEnviron.StylesheetPath + @"\" + fileName, true);
                        }
                    }
                }
                else
                    resOK = false;
            }
            catch (Exception)
            {
                // Files copied before the failure stay in place.
                resOK = false;
            }

            return resOK;
        }

        // current styles for the alpha-numeric pages
        private void SetPageStyles()
        {
            // Note; "Frame-colours" should be low brightness, select per background
            FnKeys.DefaultColour = Color.LightGray;
            FnKeys.DefaultTextColour = Color.Black;
            FnKeys.HighlightColour = Color.OrangeRed;
        }
    }
}
