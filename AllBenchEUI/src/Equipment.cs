/*
 * Runs the bench set-up step as a grid of checks plus four function keys. m_CamChecked records
 * whether the cam check is done. It is cleared when the page is entered from its parent and set
 * when the user comes back from the Cam page, and it alone enables the OK key. OKAction checks the
 * link, guard and cable again before it sends the settings, sets AppDat.EquipmentSetupOK and
 * returns. The Sheet key opens one PDF viewer that the page owns, and CloseViewer closes it before
 * any reopen or exit.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Equipment page, shown by the main test page on Start: the user sets the bench up from the
    /// set-up sheet (a PDF named after the injector type, in the SetupSheets folder under the
    /// configuration root), checks the cam on the Cam page, and confirms. Confirming sends the
    /// set-up to the board and goes back with AppDat.EquipmentSetupOK set.
    /// </summary>
    public class Equipment : BasePage
    {
        /// <summary>
        /// Key slot numbers passed to FnKeys.DefineKey and FnKeys.Highlight.
        /// </summary>
        const int Btn_OK = 1;
        const int Btn_Cam = 2;
        const int Btn_Sheet = 3;
        const int Btn_Cancel = 6;
        /// <summary>
        /// Tab index passed to CmdTab.DisableAllOther, which leaves only that tab usable while this
        /// page is shown.
        /// </summary>
        const int Tab_MainTest = 1;
        /// <summary>
        /// The key captions are translated once, when the page object is built.
        /// </summary>
        string ActionName_OK = Localise.Translate("@SetupOK");
        string ActionName_Cam = Localise.Translate("@CamCheck");
        string ActionName_Sheet = Localise.Translate("@SetupSheet");
        string ActionName_Cancel = Localise.Translate("@Cancel");

        /// <summary>
        /// RefreshData's values array must list its entries in this same order, because row i takes
        /// values[i].
        /// </summary>
        static readonly string[] m_ItemIds = {
            "@InjectorType", "@SetupSheet", "@CamCheck", "@LinkState", "@Guard", "@CableID" };

        /// <summary>
        /// Gates the OK key and decides which key is highlighted. It is set only on return from the
        /// Cam page.
        /// </summary>
        bool m_CamChecked = false;
        /// <summary>
        /// The set-up sheet viewer opened by SheetAction, or null when none is open.
        /// </summary>
        XpdfViewer m_Viewer = null;

        private DataGridView dspSetupGrid;
        private DataGridViewTextBoxColumn colItem;
        private DataGridViewTextBoxColumn colValue;

        public Equipment()
        {
            InitializeComponent();

            foreach (DataGridViewColumn col in dspSetupGrid.Columns)
            {
                col.HeaderText = Localise.Translate(col.HeaderText);
            }
            foreach (string id in m_ItemIds)
            {
                dspSetupGrid.Rows.Add(Localise.Translate(id), "");
            }

            PageName = "Equipment";
            PageLabel = Localise.Translate("@EquipmentSetup");

            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        /// <summary>
        /// The set-up sheet for the loaded injector type.
        /// </summary>
        public static string SetupSheetFile
        {
            get
            {
                // With no injector file loaded the type is empty, so the name is just the
                // extension. With type "X100" the result is ConfigRoot\SetupSheets\X100.pdf.
                string type = AppDat.InjFileName != string.Empty ? AppDat.GetInjInfo(0).SelectType : string.Empty;
                return Path.Combine(Path.Combine(Environ.ConfigRoot, "SetupSheets"), type + ".pdf");
            }
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Coming back from any other child leaves m_CamChecked as it was.
                if (FromChild && PreviousPage.Name == "Cam")
                {
                    // The Cam page only returns once the user has said the cam is right.
                    m_CamChecked = true;
                }
                else if (FromParent)
                {
                    // A fresh entry from the parent starts the set-up over, so both the cam check
                    // and the overall OK flag are cleared.
                    m_CamChecked = false;
                    AppDat.EquipmentSetupOK = false;
                }

                // OK is enabled only after the cam check, and Cam only when an injector file is
                // loaded. Sheet and Cancel are always enabled.
                FnKeys.DefineKey(Btn_OK, GetPageLabel(ActionName_OK), m_CamChecked, new ActionFn(OKAction));
                FnKeys.DefineKey(Btn_Cam, GetPageLabel(ActionName_Cam), AppDat.InjFileName != string.Empty, new ActionFn(CamAction));
                FnKeys.DefineKey(Btn_Sheet, GetPageLabel(ActionName_Sheet), true, new ActionFn(SheetAction));
                FnKeys.DefineKey(Btn_Cancel, GetPageLabel(ActionName_Cancel), true, new ActionFn(CancelAction));
                // Highlights the next step the user should take: Cam until it is checked, then OK.
                FnKeys.Highlight(m_CamChecked ? Btn_OK : Btn_Cam, true);
                CmdTab.DisableAllOther(Tab_MainTest);
                RefreshData();
            }
        }

        public override void RefreshData()
        {
            // With the link closed, acb is null, so the guard and cable rows are left blank
            // instead of being queried.
            ACB2 acb = COMs.linkOpen ? COMs.ACB : null;
            string[] values = {
                AppDat.InjFileName != string.Empty ? AppDat.GetInjInfo(0).SelectType : Localise.Translate("@NoManufactFileFound"),
                SetupSheetFile,
                Localise.Translate(m_CamChecked ? "@Yes" : "@No"),
                Localise.Translate(acb != null ? "@Connected" : "@NotConnected"),
                acb == null ? "" : Localise.Translate(AppDat.GuardClosed() ? "@GuardClosed" : "@GuardOpen"),
                acb == null ? "" : Localise.Translate(AppDat.CableIdOk() ? "@CableOK" : "@IncorrectCableFitted") };
            for (int i = 0; i < values.Length; i++)
            {
                dspSetupGrid.Rows[i].Cells[1].Value = values[i];
            }
        }

        private void OKAction()
        {
            // The checks run in this order and only the first failure is reported. On any failure
            // nothing is sent, the flag stays false and the page stays open.
            if (!COMs.linkOpen || COMs.ACB == null)
            {
                Narrative.Message(Localise.Translate("@NotConnected"));
            }
            else if (!AppDat.GuardClosed())
            {
                Narrative.Message(Localise.Translate("@GuardOpenError"));
            }
            else if (!AppDat.CableIdOk())
            {
                Narrative.Message(Localise.Translate("@IncorrectCableFitted"));
            }
            else
            {
                // The settings are sent before the flag is set and before the page is left.
                AppDat.SendSettingsACB();
                AppDat.EquipmentSetupOK = true;
                CloseViewer();
                BackToPreviousPage();
            }
        }

        private void CamAction()
        {
            // When the Cam page returns, Page_EnabledChanged sees FromChild with PreviousPage
            // "Cam" and sets m_CamChecked.
            SetActivePage("Cam");
        }

        private void SheetAction()
        {
            // Any earlier viewer is closed first, so at most one sheet viewer is open at a time.
            CloseViewer();
            // A missing or unreadable sheet shows the viewer's error text in the viewer.
            m_Viewer = new XpdfViewer(SetupSheetFile);
            m_Viewer.Show();
        }

        private void CancelAction()
        {
            // Cancel clears the flag even if an earlier OK had set it.
            AppDat.EquipmentSetupOK = false;
            CloseViewer();
            BackToPreviousPage();
        }

        private void CloseViewer()
        {
            // The IsDisposed check covers a viewer the user has already closed from its own
            // window.
            if (m_Viewer != null && !m_Viewer.IsDisposed)
            {
                m_Viewer.Close();
            }
            // The reference is cleared on every path, so a later call does nothing.
            m_Viewer = null;
        }

        private void InitializeComponent()
        {
            this.dspSetupGrid = new System.Windows.Forms.DataGridView();
            this.colItem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dspSetupGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dspSetupGrid
            // 
            this.dspSetupGrid.AllowUserToAddRows = false;
            this.dspSetupGrid.AllowUserToDeleteRows = false;
            this.dspSetupGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dspSetupGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colItem,
            this.colValue});
            this.dspSetupGrid.Location = new System.Drawing.Point(40, 30);
            this.dspSetupGrid.Name = "dspSetupGrid";
            this.dspSetupGrid.ReadOnly = true;
            this.dspSetupGrid.RowHeadersVisible = false;
            this.dspSetupGrid.Size = new System.Drawing.Size(760, 200);
            this.dspSetupGrid.TabIndex = 0;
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
            // Equipment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspSetupGrid);
            this.Name = "Equipment";
            ((System.ComponentModel.ISupportInitialize)(this.dspSetupGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
