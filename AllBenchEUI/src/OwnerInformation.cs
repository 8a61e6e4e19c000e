/*
 * Shows the owner's details in eleven labelled text boxes and writes any edits back to OwnerInfo.
 * Each time the page is enabled, it binds the Save key, clears the narrative and refills the boxes
 * from a fresh load of the owner file. Save copies the boxes back into OwnerInfo by position and
 * stores them. The boxes, the values array in ShowFields and the assignments in SaveAction all
 * follow the order of m_FieldIds, so adding a field means changing all three together.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Owner details page: OwnerInfo's fields, shown from the owner file on every visit, edited
    /// in place and written back with Save.
    /// </summary>
    public class OwnerInformation : BasePage
    {
        /// <summary>
        /// Function key slot that this page uses for Save.
        /// </summary>
        const int Btn_Save = 1;
        string ActionName_Save = Localise.Translate("@Save");

        // One text box per OwnerInfo field, in the order of the field names below.
        static readonly string[] m_FieldIds = {
            "@Name", "@Building", "@Street", "@Town", "@County", "@Postcode",
            "@RefNo", "@TelephoneNo", "@FaxNo", "@EmailAddress", "@WebAddress" };
        private TextBox[] dspFields;
        private Label[] dspLabels;

        public OwnerInformation()
        {
            InitializeComponent();

            PageName = "OwnerInformation";
            PageLabel = Localise.Translate("@OwnerInfoPageTitle");

            // The page starts disabled, and its content is set up on each change to enabled rather
            // than at construction.
            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Save is offered on every visit, even when no owner file exists yet, because
                // SaveAction creates the file on first use.
                FnKeys.DefineKey(Btn_Save, GetPageLabel(ActionName_Save), true, new ActionFn(SaveAction));
                Narrative.ClearAll();
                // Filled last and on every entry, so the boxes always show the stored values and
                // any unsaved edits from an earlier visit are dropped.
                ShowFields();
            }
        }

        private void ShowFields()
        {
            // OwnerInfo reads its file when first used; a missing file is reported here instead.
            if (!File.Exists(ProgEnviron.OwnerInfoFile))
            {
                Narrative.Message(Localise.Translate("@NoOwnerFile") + " " + ProgEnviron.OwnerInfoFile);
                // Returning here leaves the boxes as they were: empty on a first visit, or the
                // values shown last time.
                return;
            }
            OwnerInfo.LoadData();
            string[] values = {
                OwnerInfo.Name, OwnerInfo.Building, OwnerInfo.Street, OwnerInfo.Town,
                OwnerInfo.County, OwnerInfo.Postcode, OwnerInfo.RefNo, OwnerInfo.TelephoneNo,
                OwnerInfo.FaxNo, OwnerInfo.EmailAddress, OwnerInfo.WebAddress };
            // values has eleven entries, one per box, and index i pairs with m_FieldIds[i].
            for (int i = 0; i < dspFields.Length; i++)
            {
                // A null field shows as an empty box rather than failing.
                dspFields[i].Text = values[i] ?? string.Empty;
            }
        }

        private void SaveAction()
        {
            // OwnerInfo reads its file when first used and shows a message box when the file is
            // missing, so a first save starts the file with its header.
            if (!File.Exists(ProgEnviron.OwnerInfoFile))
            {
                new XMLHeaderInfo(ProgEnviron.OwnerInfoFile, XMLHeaderInfo.FileType.Owner).SaveXMLHeader();
            }
            // Indices follow m_FieldIds, so index 0 is @Name and index 10 is @WebAddress.
            OwnerInfo.Name = dspFields[0].Text;
            OwnerInfo.Building = dspFields[1].Text;
            OwnerInfo.Street = dspFields[2].Text;
            OwnerInfo.Town = dspFields[3].Text;
            OwnerInfo.County = dspFields[4].Text;
            OwnerInfo.Postcode = dspFields[5].Text;
            OwnerInfo.RefNo = dspFields[6].Text;
            OwnerInfo.TelephoneNo = dspFields[7].Text;
            OwnerInfo.FaxNo = dspFields[8].Text;
            OwnerInfo.EmailAddress = dspFields[9].Text;
            OwnerInfo.WebAddress = dspFields[10].Text;
            OwnerInfo.StoreData();
            Narrative.Message(Localise.Translate("@OwnerInfoSaved"));
        }

        private void InitializeComponent()
        {
            this.dspFields = new TextBox[m_FieldIds.Length];
            this.dspLabels = new Label[m_FieldIds.Length];
            this.SuspendLayout();
            for (int i = 0; i < m_FieldIds.Length; i++)
            {
                this.dspLabels[i] = new System.Windows.Forms.Label();
                this.dspLabels[i].Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.dspLabels[i].Location = new System.Drawing.Point(100, 40 + 34 * i);
                this.dspLabels[i].Name = "label" + i;
                this.dspLabels[i].Size = new System.Drawing.Size(180, 22);
                this.dspLabels[i].Text = m_FieldIds[i];
                this.dspLabels[i].TextAlign = System.Drawing.ContentAlignment.MiddleRight;

                this.dspFields[i] = new System.Windows.Forms.TextBox();
                this.dspFields[i].Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.dspFields[i].Location = new System.Drawing.Point(300, 40 + 34 * i);
                this.dspFields[i].Name = "dsp" + m_FieldIds[i].Substring(1);
                this.dspFields[i].Size = new System.Drawing.Size(360, 22);
                this.dspFields[i].TabIndex = i;

                this.Controls.Add(this.dspLabels[i]);
                this.Controls.Add(this.dspFields[i]);
            }
            // 
            // OwnerInformation
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Name = "OwnerInformation";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
