using System;
using System.IO;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Test plan page: choose and load a plan with its manufacturer file, create a default plan,
    /// save or delete the loaded plan (when logged on), and view a plan in the browser.
    /// </summary>
    public class TestplanInfo : BasePage
    {
        const int Btn_Load = 1;
        const int Btn_New = 2;
        const int Btn_Save = 3;
        const int Btn_Delete = 4;
        const int Btn_View = 5;
        string ActionName_Load = Localise.Translate("@LoadTestplan");
        string ActionName_New = Localise.Translate("@CreateDefaultTestplan");
        string ActionName_Save = Localise.Translate("@SaveTestplan");
        string ActionName_Delete = Localise.Translate("@DeleteTestplan");
        string ActionName_View = Localise.Translate("@ViewTestplan");

        /// <summary>
        /// Set by the main test page when it sends the user here to load a plan: after a good
        /// load the user goes straight back to it.
        /// </summary>
        public static bool returnToMainPage = false;

        // A first Delete press asks for the second one, which deletes.
        bool m_DeleteAsked = false;

        private DataGridView dspPlanGrid;
        private DataGridViewTextBoxColumn colItem;
        private DataGridViewTextBoxColumn colValue;

        public TestplanInfo()
        {
            InitializeComponent();

            foreach (DataGridViewColumn col in dspPlanGrid.Columns)
            {
                col.HeaderText = Localise.Translate(col.HeaderText);
            }

            PageName = "TestplanInfo";
            PageLabel = Localise.Translate("@TestplanPageTitle");

            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                FnKeys.DefineKey(Btn_Load, GetPageLabel(ActionName_Load), true, new ActionFn(LoadAction));
                FnKeys.DefineKey(Btn_New, GetPageLabel(ActionName_New), true, new ActionFn(NewAction));
                FnKeys.DefineKey(Btn_Save, GetPageLabel(ActionName_Save), false, new ActionFn(SaveAction));
                FnKeys.DefineKey(Btn_Delete, GetPageLabel(ActionName_Delete), false, new ActionFn(DeleteAction));
                FnKeys.DefineKey(Btn_View, GetPageLabel(ActionName_View), true, new ActionFn(ViewAction));
                FnKeys.Highlight(Btn_Load, returnToMainPage);
                Narrative.ClearAll();
                ShowDetails();
            }
        }

        /// <summary>
        /// Loads the plan file and the manufacturer file beside it; reports a missing or wrong
        /// file in the message area. True when both loaded.
        /// </summary>
        public bool LoadPlan(string planFile)
        {
            if (!File.Exists(planFile))
            {
                Narrative.Message(Localise.Translate("@FileNotFound") + " " + planFile);
                return false;
            }
            // Checked here as well, since the plan loader takes a file without a header for a
            // good one.
            try
            {
                if (!new XMLHeaderInfo(planFile, XMLHeaderInfo.FileType.TestPlan).ValidSignature())
                {
                    Narrative.Message(Localise.Translate("@XMLSignError") + " " + planFile);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Narrative.Message(Localise.Translate("@BadTestPlan") + ": " + ex.Message);
                return false;
            }

            string previous = AppDat.TPName;
            AppDat.TPName = planFile;
            bool loaded = !AppDat.LoadTestFiles();
            if (loaded)
            {
                // The main test page reloads its grids when it is next shown; it needs the
                // injector data as well as the plan.
                AppDat.TPChange = true;
            }
            else if (!AppDat.TestplanIsLoaded)
            {
                AppDat.TPName = previous;
            }
            ShowDetails();

            if (loaded && returnToMainPage)
            {
                returnToMainPage = false;
                SetActivePage("MainTest");
            }
            return loaded;
        }

        /// <summary>
        /// Writes a default plan (one step) to the file, replacing any file of that name, and
        /// loads it.
        /// </summary>
        public bool CreatePlan(string planFile)
        {
            try
            {
                File.Delete(planFile);
            }
            catch (Exception ex)
            {
                Narrative.Message(ex.Message);
                return false;
            }
            return AppDat.CreateDefaultTestplan(planFile) && LoadPlan(planFile);
        }

        private void LoadAction()
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Testplan Files |*.xml";
            dlg.InitialDirectory = PlanFolder();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                LoadPlan(dlg.FileName);
            }
        }

        private void NewAction()
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.Filter = "Testplan Files |*.xml";
            dlg.InitialDirectory = PlanFolder();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                CreatePlan(dlg.FileName);
            }
        }

        private void SaveAction()
        {
            if (AppDat.SaveTestplan())
                Narrative.Message(Localise.Translate("@TestplanSaved") + " " + AppDat.TPName);
        }

        private void DeleteAction()
        {
            if (!m_DeleteAsked)
            {
                m_DeleteAsked = true;
                FnKeys.Highlight(Btn_Delete, true);
                Narrative.Message(Localise.Translate("@PressAgainToDelete") + " " + AppDat.TPName);
                return;
            }

            // The plan's data stays on the main test page until another plan is loaded, but with
            // no file name it can no longer be saved here.
            string planFile = AppDat.TPName;
            try
            {
                File.Delete(planFile);
                AppDat.TPName = string.Empty;
                Narrative.Message(Localise.Translate("@TestplanDeleted") + " " + planFile);
            }
            catch (Exception ex)
            {
                Narrative.Message(ex.Message);
            }
            ShowDetails();
        }

        private void ViewAction()
        {
            TestPlanFile.FileSelectDialog();
        }

        /// <summary>
        /// The folder of the loaded plan, or the program's folder.
        /// </summary>
        private string PlanFolder()
        {
            return AppDat.TPName != string.Empty ? Path.GetDirectoryName(AppDat.TPName) : Environ.ConfigRoot;
        }

        private void ShowDetails()
        {
            bool loaded = AppDat.TestplanIsLoaded && AppDat.TPName != string.Empty;
            m_DeleteAsked = false;
            FnKeys.Highlight(Btn_Delete, false);
            FnKeys.SetKeyState(Btn_Save, loaded && LogOn.LoggedIn);
            FnKeys.SetKeyState(Btn_Delete, loaded && LogOn.LoggedIn);

            dspPlanGrid.Rows.Clear();
            if (!loaded)
            {
                return;
            }
            TestDataTypes.TestDetails td = AppDat.GetTDetails();
            AddRow("@TestplanFile", AppDat.TPName);
            AddRow("@ManufacturerFile", AppDat.InjFileName);
            if (AppDat.InjFileName != string.Empty)
            {
                AddRow("@ManuType", AppDat.GetInjInfo(0).ManuType);
                AddRow("@SelectType", AppDat.GetInjInfo(0).SelectType);
            }
            AddRow("@VehicleMake", td.VehicleMake);
            AddRow("@ModelRange", td.ModelRange);
            AddRow("@EngineSize", td.EngineSize.ToString());
            AddRow("@TestComment", td.TestComment);
            for (int i = 0; i < 10; i++)
            {
                TestDataTypes.TPlanStep step = AppDat.GetTPlanStep(i);
                if (step.StepNum >= 0)
                {
                    AddRow(Localise.Translate("@Step") + " " + (step.StepNum + 1), step.StepName);
                }
            }
        }

        private void AddRow(string itemId, string value)
        {
            dspPlanGrid.Rows.Add(Localise.Translate(itemId), value ?? string.Empty);
        }

        private void InitializeComponent()
        {
            this.dspPlanGrid = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dspPlanGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dspPlanGrid
            // 
            this.dspPlanGrid.AllowUserToAddRows = false;
            this.dspPlanGrid.AllowUserToDeleteRows = false;
            this.dspPlanGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dspPlanGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem,
            this.colValue});
            this.dspPlanGrid.Location = new System.Drawing.Point(40, 30);
            this.dspPlanGrid.Name = "dspPlanGrid";
            this.dspPlanGrid.ReadOnly = true;
            this.dspPlanGrid.RowHeadersVisible = false;
            this.dspPlanGrid.Size = new System.Drawing.Size(760, 440);
            this.dspPlanGrid.TabIndex = 0;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "@Item";
            this.colItem.Name = "colItem";
            this.colItem.Width = 240;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "@Value";
            this.colValue.Name = "colValue";
            this.colValue.Width = 500;
            // 
            // TestplanInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspPlanGrid);
            this.Name = "TestplanInfo";
            ((System.ComponentModel.ISupportInitialize)(this.dspPlanGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
