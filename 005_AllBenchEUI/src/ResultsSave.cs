using System;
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
                FnKeys.DefineKey(Btn_Save, GetPageLabel(ActionName_Save), AppDat.GenResults, new ActionFn(SaveAction));
                FnKeys.DefineKey(Btn_View, GetPageLabel(ActionName_View), true, new ActionFn(ViewAction));
                FnKeys.DefineKey(Btn_Back, GetPageLabel(ActionName_Back), true, new ActionFn(BackAction));
                FnKeys.Highlight(Btn_Save, AppDat.GenResults);
                dspResultFile.Text = string.Empty;
            }
        }

        private void SaveAction()
        {
            // Named after the plan and the time of saving, so no earlier result is overwritten.
            string name = Path.GetFileNameWithoutExtension(AppDat.TPName) + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".xml";
            string file = Path.Combine(ProgEnviron.ResultsPath, name);

            AppDat.SaveResults(file);
            if (File.Exists(file))
            {
                dspResultFile.Text = file;
                AppDat.GenResults = false;
                FnKeys.SetKeyState(Btn_Save, false);
                FnKeys.Highlight(Btn_Save, false);
                Narrative.Message(Localise.Translate("@ResultsSaved"));
            }
            else
            {
                Narrative.Message(Localise.Translate("@ResultsNotSaved") + " " + file);
            }
        }

        private void ViewAction()
        {
            ResultFile.FileSelectDialog();
        }

        private void BackAction()
        {
            // Unsaved results are dropped: the next Start begins a new test.
            AppDat.GenResults = false;
            SetActivePage("MainTest");
        }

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
