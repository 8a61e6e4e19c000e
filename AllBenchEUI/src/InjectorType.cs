/*
 * Shows the injector data loaded with the test plan in a read-only grid with three columns: the
 * item, the actuator 1 value and the actuator 2 value. Each time the page is enabled, it binds the
 * view key, clears the message area and rebuilds the grid from AppDat. The view key opens the
 * manufacturer file in the browser.
 */
using System;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Injector details page: the injector data of the manufacturer file loaded with the test
    /// plan, the general items once and the actuator items for each actuator.
    /// </summary>
    public class InjectorType : BasePage
    {
        /// <summary>
        /// Key number given to FnKeys for the view action.
        /// </summary>
        const int Btn_View = 1;
        string ActionName_View = Localise.Translate("@ViewInjectorFile");

        private DataGridView dspInjectorGrid;
        private DataGridViewTextBoxColumn colItem;
        private DataGridViewTextBoxColumn colAct1;
        private DataGridViewTextBoxColumn colAct2;

        public InjectorType()
        {
            InitializeComponent();

            // The designer sets header texts to "@" ids, which are translated here;
            // InitializeComponent must run first because it creates the grid.
            foreach (DataGridViewColumn col in dspInjectorGrid.Columns)
            {
                col.HeaderText = Localise.Translate(col.HeaderText);
            }

            PageName = "InjectorType";
            PageLabel = Localise.Translate("@InjectorTypePageTitle");

            // The page starts disabled, and Page_EnabledChanged does its set-up on each enable;
            // disabling the page does nothing.
            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // The third argument is whether a manufacturer file name is set, so an empty
                // AppDat.InjFileName passes false for the view key.
                FnKeys.DefineKey(Btn_View, GetPageLabel(ActionName_View), AppDat.InjFileName != string.Empty, new ActionFn(ViewAction));
                Narrative.ClearAll();
                ShowInjectorData();
            }
        }

        private void ShowInjectorData()
        {
            // Cleared first so each enable rebuilds the grid instead of adding to it; with no file
            // the grid stays empty and only the message shows.
            dspInjectorGrid.Rows.Clear();
            if (AppDat.InjFileName == string.Empty)
            {
                Narrative.Message(Localise.Translate("@NoManufactFileFound"));
                return;
            }

            // Index 0 fills the first value column and index 1 the second.
            InjectorInfo i1 = AppDat.GetInjInfo(0);
            InjectorInfo i2 = AppDat.GetInjInfo(1);

            // General items come from the actuator 1 record only and leave the second column
            // blank.
            AddRow("@ManufacturerFile", AppDat.InjFileName, "");
            AddRow("@ManuType", i1.ManuType, "");
            AddRow("@SelectType", i1.SelectType, "");
            AddRow("@TypeName", i1.TypeName, "");
            AddRow("@TypeID", i1.TypeID, "");
            AddRow("@CamType", i1.CamType, "");
            AddRow("@CamPos", i1.CamPos, "");
            AddRow("@CableID", i1.CableID, "");
            AddRow("@IntegralPeriod", i1.IntegralPeriod, "");
            AddRow("@HeatFactor", i1.HeatFactor, "");
            AddRow("@CoolFactor", i1.CoolFactor, "");
            AddRow("@ResponseSD", i1.ResponseSD, "");
            AddRow("@ResponseMinimum", i1.ResponseMinimum, "");

            AddRow("@ActEnabled", i1.ActEnabled, i2.ActEnabled);
            AddRow("@Piezo", i1.Piezo, i2.Piezo);
            AddRow("@CamOff", i1.CamOff, i2.CamOff);
            AddRow("@SupplyVoltage", i1.SupplyVoltage, i2.SupplyVoltage);
            AddRow("@PullInCurrent", i1.PullInCurrent, i2.PullInCurrent);
            AddRow("@HoldCurrent", i1.HoldCurrent, i2.HoldCurrent);
            AddRow("@MaxPullInWidth", i1.MaxPullInWidth, i2.MaxPullInWidth);
            AddRow("@PiezoMaxCharVolts", i1.PiezoMaxCharVolts, i2.PiezoMaxCharVolts);
            AddRow("@PiezoCharDisCurrent", i1.PiezoCharDisCurrent, i2.PiezoCharDisCurrent);
            AddRow("@PiezoCharPhaseTimeOut", i1.PiezoCharPhaseTimeOut, i2.PiezoCharPhaseTimeOut);
            AddRow("@MinResist", i1.MinResist, i2.MinResist);
            AddRow("@MaxResist", i1.MaxResist, i2.MaxResist);
            AddRow("@MaxPulseAngle", i1.MaxPulseAngle, i2.MaxPulseAngle);
            AddRow("@MinOverlapAngle", i1.MinOverlapAngle, i2.MinOverlapAngle);
            AddRow("@MaxSpeed", i1.MaxSpeed, i2.MaxSpeed);
            AddRow("@ReactionTime", i1.ReactionTime, i2.ReactionTime);
        }

        private void AddRow(string itemId, object act1, object act2)
        {
            // Convert.ToString turns a null value into an empty cell.
            dspInjectorGrid.Rows.Add(Localise.Translate(itemId), Convert.ToString(act1), Convert.ToString(act2));
        }

        private void ViewAction()
        {
            try
            {
                // Quoted, so the path reaches the browser whole.
                System.Diagnostics.Process.Start("iexplore.exe", "\"" + AppDat.InjFileName + "\"");
            }
            catch (Exception ex)
            {
                // If iexplore.exe cannot be started, the exception text goes to the message area.
                Narrative.Message(ex.Message);
            }
        }

        private void InitializeComponent()
        {
            this.dspInjectorGrid = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAct1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colAct2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dspInjectorGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dspInjectorGrid
            // 
            this.dspInjectorGrid.AllowUserToAddRows = false;
            this.dspInjectorGrid.AllowUserToDeleteRows = false;
            this.dspInjectorGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dspInjectorGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem,
            this.colAct1,
            this.colAct2});
            this.dspInjectorGrid.Location = new System.Drawing.Point(40, 20);
            this.dspInjectorGrid.Name = "dspInjectorGrid";
            this.dspInjectorGrid.ReadOnly = true;
            this.dspInjectorGrid.RowHeadersVisible = false;
            this.dspInjectorGrid.Size = new System.Drawing.Size(760, 520);
            this.dspInjectorGrid.TabIndex = 0;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "@Item";
            this.colItem.Name = "colItem";
            this.colItem.Width = 240;
            // 
            // colAct1
            // 
            this.colAct1.HeaderText = "@Actuator1";
            this.colAct1.Name = "colAct1";
            this.colAct1.Width = 250;
            // 
            // colAct2
            // 
            this.colAct2.HeaderText = "@Actuator2";
            this.colAct2.Name = "colAct2";
            this.colAct2.Width = 250;
            // 
            // InjectorType
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspInjectorGrid);
            this.Name = "InjectorType";
            ((System.ComponentModel.ISupportInitialize)(this.dspInjectorGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
