/*
 * Shows the board's feedback as a fixed list of translated labels, each with one value, in a
 * two-column read-only grid. The constructor builds the rows once, in m_ItemIds order. Each time
 * the page is enabled, Page_EnabledChanged clears the narrative and calls RefreshData. RefreshData
 * rebuilds a string array indexed like the rows and writes every cell from it, so a closed link
 * leaves only the link-state row filled.
 */
using System;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Diagnostics page: the board's live feedback from the last feedback image, and the state of
    /// the link, refreshed twice a second while the page is shown.
    /// </summary>
    public class Diagnostics : BasePage
    {
        // Row order of the grid; RefreshData fills the values in this order.
        static readonly string[] m_ItemIds = {
            "@LinkState", "@Speed", "@CycleCount",
            "@Resistance1", "@Resistance2", "@Resistance3", "@Resistance4",
            "@ResponseTime1", "@ResponseTime2", "@Guard", "@CableID", "@SupplyVoltage",
            "@Current1", "@Current2", "@RailPressure", "@FuelTemperature" };

        private DataGridView dspFeedbackGrid;
        private DataGridViewTextBoxColumn colItem;
        private DataGridViewTextBoxColumn colValue;

        public Diagnostics()
        {
            InitializeComponent();

            // The header texts set in InitializeComponent are translation keys, so they are
            // replaced once here with their translated text.
            foreach (DataGridViewColumn col in dspFeedbackGrid.Columns)
            {
                col.HeaderText = Localise.Translate(col.HeaderText);
            }
            foreach (string id in m_ItemIds)
            {
                // Rows are added in m_ItemIds order, so row i always matches values[i] in
                // RefreshData, and the grid always holds sixteen rows.
                dspFeedbackGrid.Rows.Add(Localise.Translate(id), "");
            }

            PageName = "Diagnostics";
            PageLabel = Localise.Translate("@DiagnosticsPageTitle");

            // The page starts disabled, so its first display goes through Page_EnabledChanged like
            // every later one.
            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                Narrative.ClearAll();
                RefreshData();
            }
        }

        public override void RefreshData()
        {
            ACB2 acb = COMs.ACB;
            // Entries that are never assigned stay null and are written as empty strings by the
            // last loop. For example, with the link closed only values[0] gets text.
            string[] values = new string[m_ItemIds.Length];

            values[0] = Localise.Translate(COMs.linkOpen ? "@Connected" : "@NotConnected");
            // Until the link is open the board object is missing or its feedback is stale.
            if (acb != null && COMs.linkOpen)
            {
                values[1] = acb.Drive.SpeedFeedBack.ToString();
                values[2] = acb.Injector.CycleCount.ToString();
                // The loop stops at four rows or at the array's end, whichever comes first. If
                // resistance holds two entries, values[5] and values[6] stay empty.
                for (int i = 0; i < 4 && i < acb.Injector.resistance.Length; i++)
                {
                    values[3 + i] = acb.Injector.resistance[i].ToString();
                }
                // The same bound applies here: at most two response times, in values[7] and
                // values[8].
                for (int i = 0; i < 2 && i < acb.Injector.Response.Length; i++)
                {
                    values[7 + i] = acb.Injector.Response[i].ToString();
                }
                // Digital input 0 is high while the guard is closed.
                values[9] = Localise.Translate(acb.IO.DigitalIn[0] ? "@GuardClosed" : "@GuardOpen");
                values[10] = acb.Cable.InjID.ToString();
                values[11] = acb.Injector.Supply.ToString();
                values[12] = acb.Actuator_1.current.ToString();
                values[13] = acb.Actuator_2.current.ToString();
                values[14] = acb.Rail.RailPress.ToString();
                values[15] = acb.Tank.FuelTemp.ToString();
            }

            for (int i = 0; i < values.Length; i++)
            {
                // Every cell is written on each refresh, so values left from an earlier open link
                // are cleared when the link drops.
                dspFeedbackGrid.Rows[i].Cells[1].Value = values[i] ?? string.Empty;
            }
        }

        private void InitializeComponent()
        {
            this.dspFeedbackGrid = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dspFeedbackGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dspFeedbackGrid
            // 
            this.dspFeedbackGrid.AllowUserToAddRows = false;
            this.dspFeedbackGrid.AllowUserToDeleteRows = false;
            this.dspFeedbackGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dspFeedbackGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem,
            this.colValue});
            this.dspFeedbackGrid.Location = new System.Drawing.Point(120, 30);
            this.dspFeedbackGrid.Name = "dspFeedbackGrid";
            this.dspFeedbackGrid.ReadOnly = true;
            this.dspFeedbackGrid.RowHeadersVisible = false;
            this.dspFeedbackGrid.Size = new System.Drawing.Size(540, 440);
            this.dspFeedbackGrid.TabIndex = 0;
            // 
            // colItem
            // 
            this.colItem.HeaderText = "@Item";
            this.colItem.Name = "colItem";
            this.colItem.Width = 260;
            // 
            // colValue
            // 
            this.colValue.HeaderText = "@Value";
            this.colValue.Name = "colValue";
            this.colValue.Width = 260;
            // 
            // Diagnostics
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspFeedbackGrid);
            this.Name = "Diagnostics";
            ((System.ComponentModel.ISupportInitialize)(this.dspFeedbackGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
