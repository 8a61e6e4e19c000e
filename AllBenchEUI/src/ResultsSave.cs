/*
 * Lets the operator save the current test's results to a timestamped file, open a saved result, or
 * return to the main test page. Each time the page is enabled, it binds three function keys and
 * clears the file name shown. Save is available and highlighted only while AppDat.GenResults is
 * set. SaveAction first fills in the results' details and settings from the plan, the owner
 * details and the clock, then asks AppDat to write them. A successful save clears GenResults so
 * the same results cannot be saved again from this page, and Back clears it too.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Results page, reached from the main test page when a test has results: save them to a
    /// results file in the results folder, view a saved result, and go back to the main test
    /// page, which then starts afresh.
    /// </summary>
    public class ResultsSave : BasePage
    {
        const int Btn_Save = 1;
        const int Btn_View = 2;
        /// <summary>
        /// Back sits on key 6; keys 3 to 5 are not defined by this page.
        /// </summary>
        const int Btn_Back = 6;
        string ActionName_Save = Localise.Translate("@SaveResults");
        string ActionName_View = Localise.Translate("@ViewResults");
        string ActionName_Back = Localise.Translate("@MainTest");

        private Label label1;
        private Label dspResultFile;

        public ResultsSave()
        {
            InitializeComponent();

            PageName = "ResultsSave";
            PageLabel = Localise.Translate("@ResultsSavePageTitle");

            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Save's enabled state follows GenResults, so it is unavailable when the test has
                // produced no results.
                FnKeys.DefineKey(Btn_Save, GetPageLabel(ActionName_Save), AppDat.GenResults, new ActionFn(SaveAction));
                FnKeys.DefineKey(Btn_View, GetPageLabel(ActionName_View), true, new ActionFn(ViewAction));
                FnKeys.DefineKey(Btn_Back, GetPageLabel(ActionName_Back), true, new ActionFn(BackAction));
                FnKeys.Highlight(Btn_Save, AppDat.GenResults);
                // Cleared on every entry so a file name from an earlier save is not shown against
                // new results.
                dspResultFile.Text = string.Empty;
            }
        }

        private void SaveAction()
        {
            // Named after the plan and the time of saving, so no earlier result is overwritten.
            string name = Path.GetFileNameWithoutExtension(AppDat.TPName) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
            string file = Path.Combine(ProgEnviron.ResultsPath, name);

            // Must run before SaveResults so the written file carries the current plan, owner and
            // time.
            PutResultsTogether();
            // Success needs both SaveResults returning true and the file actually being present
            // afterwards.
            if (AppDat.SaveResults(file) && File.Exists(file))
            {
                dspResultFile.Text = file;
                // Clearing the flag and disabling the key stops the same results from being saved
                // a second time.
                AppDat.GenResults = false;
                FnKeys.SetKeyState(Btn_Save, false);
                FnKeys.Highlight(Btn_Save, false);
                Narrative.Message(Localise.Translate("@ResultsSaved"));
            }
            else
            {
                // On failure, GenResults and the Save key are left as they were, so the save can
                // be tried again.
                Narrative.Message(Localise.Translate("@ResultsNotSaved") + " " + file);
            }
        }

        /// <summary>
        /// The results' details are the loaded plan's, with the owner's details and the time of
        /// saving; the run's overall status stays. The results' settings take the plan's test
        /// settings as they stand on the main test page, beside the injector's.
        /// </summary>
        private static void PutResultsTogether()
        {
            TestDataTypes.TestDetails plan = AppDat.GetTDetails(), res = AppDat.GetResTDetails();
            res.CompanyName = plan.CompanyName;
            res.OwnerNum = plan.OwnerNum;
            res.MachineSN = plan.MachineSN;
            res.Operator = plan.Operator;
            res.TestPlan = plan.TestPlan;
            res.VehicleMan = plan.VehicleMan;
            res.InjectorType = plan.InjectorType;
            res.PlungerArea = plan.PlungerArea;
            res.CustomerName = plan.CustomerName;
            res.CustomerRef = plan.CustomerRef;
            res.TestComment = plan.TestComment;
            res.InjectorSN = plan.InjectorSN;
            res.VehicleMake = plan.VehicleMake;
            res.ModelRange = plan.ModelRange;
            res.EngineSize = plan.EngineSize;
            // Owner details come from OwnerInfo as last loaded or set; Building and WebAddress are
            // not copied.
            res.OwnerName = OwnerInfo.Name;
            res.Street = OwnerInfo.Street;
            res.Town = OwnerInfo.Town;
            res.County = OwnerInfo.County;
            res.PostCode = OwnerInfo.Postcode;
            res.ReferenceNum = OwnerInfo.RefNo;
            res.TelephoneNum = OwnerInfo.TelephoneNo;
            res.FaxNum = OwnerInfo.FaxNo;
            res.EmailAddress = OwnerInfo.EmailAddress;
            // The invariant culture keeps the slashes and colons fixed whatever the machine's
            // locale, with the day first.
            res.DateTime = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);

            // Only these four settings are copied from the plan's settings into the results'
            // settings.
            TestDataTypes.TestSettingsBase planSet = AppDat.GetTSetBase();
            TestDataTypes.TestSettings resSet = AppDat.GetTSettings();
            resSet.FuelSupplyPressure = planSet.FuelSupplyPressure;
            resSet.FuelSupplyTemperature = planSet.FuelSupplyTemperature;
            resSet.GLimitPercent = planSet.GLimitPercent;
            resSet.TimingUnits = planSet.TimingUnits;
        }

        private void ViewAction()
        {
            // Viewing does not depend on GenResults, so it is always available.
            ResultFile.FileSelectDialog();
        }

        private void BackAction()
        {
            // Unsaved results are dropped: the next Start begins a new test.
            AppDat.GenResults = false;
            // The main test page is entered with GenResults already cleared, so it sees no pending
            // results.
            SetActivePage("MainTest");
        }

        /// <summary>
        /// The file label is 720 by 48 pixels, leaving room for a long path to wrap onto a second
        /// line.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dspResultFile = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(60, 60);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "@ResultsFile";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspResultFile
            // 
            this.dspResultFile.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResultFile.Location = new System.Drawing.Point(60, 90);
            this.dspResultFile.Name = "dspResultFile";
            this.dspResultFile.Size = new System.Drawing.Size(720, 48);
            this.dspResultFile.TabIndex = 1;
            // 
            // ResultsSave
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dspResultFile);
            this.Name = "ResultsSave";
            this.ResumeLayout(false);
        }
    }
}
