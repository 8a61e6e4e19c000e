/*
 * Shows and edits machine settings (language, network address and port, and thermal factors) on a
 * page run by the Torvomex page framework. Each time the page becomes enabled, Page_EnabledChanged
 * reloads the controls from Machineinfo, binds the two function keys and logs staff off unless the
 * page is returning from the LogOn page. The network and thermal groups are enabled only while
 * logged in. Save copies every control back into Machineinfo through GetDataFields and stores it.
 * The language is handled apart: a change in the combo box is stored at once by SetPageState, with
 * or without log-on, and a restart message is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace AllBenchEUI
{
    public class MachineSettings : Torvomex.Library.BasePage
    {
        /// <summary>
        /// Function key slots passed to FnKeys; key 1 toggles log-on and log-off, and key 2 saves.
        /// </summary>
        const int Btn_Logon = 1;
        const int Btn_Save = 2;
        private IContainer components;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown dspIntegralPeriod;
        private System.Windows.Forms.NumericUpDown dspHeatFactor;
        private System.Windows.Forms.NumericUpDown dspCoolFactor;
        private System.Windows.Forms.GroupBox dspGroupBoxTherm;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox dspGroupBoxNet;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.NumericUpDown dspPort;
        private System.Windows.Forms.NumericUpDown dspAdd1;
        private System.Windows.Forms.NumericUpDown dspAdd4;
        private System.Windows.Forms.NumericUpDown dspAdd3;
        private System.Windows.Forms.NumericUpDown dspAdd2;
        private System.Windows.Forms.GroupBox dspGroupBoxLang;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox dspLanguage;
        /// <summary>
        /// Translated once when the page is built; SetPageState later overwrites it with the log-on
        /// or log-off label.
        /// </summary>
        string ActionName_Logon = Torvomex.Library.Localise.Translate("@Logon");
        string ActionName_Save = Torvomex.Library.Localise.Translate("@Save");
        string m_LangIdent = "EN";

        public MachineSettings()
        {
            InitializeComponent();

            PageName = "MachineSettings";
            PageLabel = Torvomex.Library.Localise.Translate("@MachineSettingPageTitle");

            // Enabled is set false before the handler is attached, so the first enable by the page
            // framework runs Page_EnabledChanged.
            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
            IntialisePagecontent();
            // The thermal group stays hidden even after logon; only its Enabled state follows the
            // logon.
            dspGroupBoxTherm.Visible = false;
        }

        /// <summary>
        /// Reset to false whenever data is loaded or read back; DoStore sets it true before its
        /// check.
        /// </summary>
        private bool HasChanged;
        /// <summary>
        /// When true, SetPageState(string) adds the range text to the invalid-data message;
        /// otherwise it sends an empty message.
        /// </summary>
        private bool IsInvalid;

        private void IntialisePagecontent()
        {
            SetDataFields();
        }

        private void SetDataFields()
        {
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside the control's Minimum
            // and Maximum, so stored values must fit those ranges (for example, an integral period
            // of 0 to 60).
            dspIntegralPeriod.Value = (decimal)Machineinfo.IntegralPeriod;
            dspHeatFactor.Value = (decimal)Machineinfo.HeatFactor;
            dspCoolFactor.Value = (decimal)Machineinfo.CoolFactor;
            dspPort.Value = (decimal)Machineinfo.NetPort;

            ShowLanguages();
            m_LangIdent = Torvomex.Library.Localise.LangID;

            ParseIPAddress();

            HasChanged = false;
        }

        private void ParseIPAddress()
        {
            try
            {
                decimal[] vals = { 0, 0, 0, 0 };
                string[] segs = Machineinfo.IPAddress.Split('.');

                int indcnt = segs.Count();
                if (indcnt != 4) throw new Exception();
                for (int ind = 0; ind < 4; ind++)
                {
                    vals[ind] = int.Parse(segs[ind]);
                    if ((vals[ind] < 0) || (vals[ind] > 255)) throw new Exception();
                }
                dspAdd1.Value = vals[0];
                dspAdd2.Value = vals[1];
                dspAdd3.Value = vals[2];
                dspAdd4.Value = vals[3];
            }
            catch (Exception)
            {
                dspAdd1.Value = dspAdd2.Value = dspAdd3.Value = dspAdd4.Value = 0;
            }
        }

        private void GetDataFields()
        {
            Machineinfo.IntegralPeriod = (double)dspIntegralPeriod.Value;
            Machineinfo.HeatFactor = (double)dspHeatFactor.Value;
            Machineinfo.CoolFactor = (double)dspCoolFactor.Value;

            // The language is stored as the ID of the name shown in the combo box, not as the
            // name.
            Machineinfo.Language = Torvomex.Library.Localise.IDforLanguage(dspLanguage.Text);

            Machineinfo.IPAddress =
                dspAdd1.Value.ToString() + "." +
                dspAdd2.Value.ToString() + "." +
                dspAdd3.Value.ToString() + "." +
                dspAdd4.Value.ToString();

            Machineinfo.NetPort = (int)dspPort.Value;

            HasChanged = false;
            IsInvalid = false;
        }

        /// <summary>
        /// Overload taking a range message; it writes the validation message, while the
        /// parameterless overload handles keys and language.
        /// </summary>
        private void SetPageState(string RangeMsg)
        {
            Torvomex.Library.Narrative.Message(IsInvalid ? (Torvomex.Library.Localise.Translate("@InvalidDataRange") + " " + RangeMsg) : "");
        }

        /// <summary>
        /// Runs on both enable and disable. On disable only SetPageState and the flag reset take
        /// place.
        /// </summary>
        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Reloads from storage on every enable, so unsaved edits are discarded when the
                // page is left.
                IntialisePagecontent();

                // Rebinds both keys on each enable: key 1 to LogOnAction and key 2 to DoStore.
                Torvomex.Library.FnKeys.DefineKey(Btn_Logon, GetPageLabel(ActionName_Logon), true, new Torvomex.Library.ActionFn(LogOnAction));
                Torvomex.Library.FnKeys.DefineKey(Btn_Save, GetPageLabel(ActionName_Save), true, new Torvomex.Library.ActionFn(DoStore));

                // Staff are logged off unless the page was re-enabled on return from the LogOn
                // page. The flag is cleared below, so any later entry from elsewhere logs off
                // again.
                if (!LogOn.LogOnPage) LogOn.Logoff();
                // Read after the possible log-off above, so entering from another page always
                // leaves both groups disabled.
                dspGroupBoxNet.Enabled = LogOn.LoggedIn;
                dspGroupBoxTherm.Enabled = LogOn.LoggedIn;
            }
            SetPageState();
            LogOn.LogOnPage = false;
        }

        /// <summary>
        /// Left empty, so the controls are refreshed only through Page_EnabledChanged.
        /// </summary>
        public override void RefreshData()
        {
            //do nothing
        }

        /// <summary>
        /// Writes every field through GetDataFields and Machineinfo.StoreData, then calls
        /// SetPageState, which may store again to show the restart message.
        /// </summary>
        private void DoStore()
        {
            // HasChanged is forced true, so Save always writes all fields, whether or not anything
            // was edited.
            HasChanged = true;
            IsInvalid = false;
            if (HasChanged)
            {
                GetDataFields();
                Machineinfo.StoreData();
            }
            SetPageState();
        }

        /// <summary>
        /// Toggles the session. When logged out it opens the LogOn page; the LogOnPage flag then
        /// keeps the log-on when this page is enabled again.
        /// </summary>
        private void LogOnAction()
        {
            if (!LogOn.LoggedIn)
            {
                Torvomex.Library.Narrative.AddMessage(Torvomex.Library.Localise.Translate("@LogOn"));
                SetActivePage("LogOn");
            }
            else
            {
                // Groups are disabled before logging off, so no field stays editable once logged
                // out.
                dspGroupBoxNet.Enabled = false;
                dspGroupBoxTherm.Enabled = false;
                LogOn.Logoff();
                SetPageState();
            }

        }

        /// <summary>
        /// Updates the key labels and states for the log-on state, and persists the language.
        /// Example: the running LangID is "EN" and the user picks a language whose ID is "DE". The
        /// second test is true, so "DE" is stored and the restart message is shown. After that,
        /// LangID "EN" still differs from the stored "DE", so the message appears on each later
        /// call until the running language matches.
        /// </summary>
        private void SetPageState()
        {
            bool IsLoggedIn = LogOn.LoggedIn;
            ActionName_Logon = Torvomex.Library.Localise.Translate(IsLoggedIn ? "@LogOff" : "@LogOn");
            Torvomex.Library.FnKeys.SetKeyLabel(Btn_Logon, ActionName_Logon);
            //changes to the language will only fully take effect after restarting the machine, so we show a message in this case
            bool LangChanged = (Torvomex.Library.Localise.LangID != Machineinfo.Language) || (Torvomex.Library.Localise.IDforLanguage(dspLanguage.Text) != Machineinfo.Language);
            // Save is active only while logged in.
            Torvomex.Library.FnKeys.SetKeyState(Btn_Save, IsLoggedIn);
            if (LangChanged)
            {
                // Only the language is taken from the page; the other settings need a log-on and
                // Save.
                Machineinfo.Language = Torvomex.Library.Localise.IDforLanguage(dspLanguage.Text);
                Machineinfo.StoreData();
            }
            string LangMsg = LangChanged ? Torvomex.Library.Localise.Translate("@RestartToChangeLang") : "";
            Torvomex.Library.Narrative.Message(LangMsg);
        }

        /// <summary>
        /// Selecting a language calls SetPageState, which stores the choice straight away and needs
        /// no Save.
        /// </summary>
        private void dspLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPageState();
        }

        private void dspLanguage_DropDown(object sender, EventArgs e)
        {
            // Rebuilding on each open resets the selection to the running language before the user
            // picks.
            ShowLanguages();
        }

        /// <summary>
        /// Fills the combo box from Localise.LanguageList and selects the running language. With
        /// the list "English", "Deutsch" and the current name "Deutsch", curInd ends at 1.
        /// </summary>
        private void ShowLanguages()
        {
            string[] langs = Torvomex.Library.Localise.LanguageList();

            string curLang = Torvomex.Library.Localise.LanguageName;
            int curInd = 0;

            dspLanguage.Items.Clear();
            dspLanguage.Text = curLang;
            for (int i = 0; i < langs.Length; i++)
            {
                dspLanguage.Items.Add(langs[i]);
                if (langs[i] == curLang)
                    curInd = i;
            }


            // curInd starts at 0, so if the running language is not in the list, the first entry
            // is selected. Setting SelectedIndex raises SelectedIndexChanged, which runs
            // SetPageState and may store.
            if (curInd >= 0)
                dspLanguage.SelectedIndex = curInd;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls. Integral period is 0 to 60 with two decimals. The heat and cool
        /// factors keep NumericUpDown's default range of 0 to 100, with three decimals and a start
        /// value of 1.00 (scale 2 on 100). The octet boxes are 0 to 255, matching the check in
        /// ParseIPAddress, and the port is 0 to 65535. The network and thermal groups start
        /// disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dspIntegralPeriod = new System.Windows.Forms.NumericUpDown();
            this.dspHeatFactor = new System.Windows.Forms.NumericUpDown();
            this.dspCoolFactor = new System.Windows.Forms.NumericUpDown();
            this.dspGroupBoxTherm = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dspGroupBoxNet = new System.Windows.Forms.GroupBox();
            this.dspAdd4 = new System.Windows.Forms.NumericUpDown();
            this.dspPort = new System.Windows.Forms.NumericUpDown();
            this.dspAdd3 = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.dspAdd2 = new System.Windows.Forms.NumericUpDown();
            this.dspAdd1 = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.dspGroupBoxLang = new System.Windows.Forms.GroupBox();
            this.dspLanguage = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dspIntegralPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspHeatFactor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspCoolFactor)).BeginInit();
            this.dspGroupBoxTherm.SuspendLayout();
            this.dspGroupBoxNet.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspPort)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd1)).BeginInit();
            this.dspGroupBoxLang.SuspendLayout();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(69, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(203, 19);
            this.label3.TabIndex = 32;
            this.label3.Text = "@CoolFactor";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(69, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(203, 19);
            this.label2.TabIndex = 30;
            this.label2.Text = "@HeatFactor";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(69, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(203, 19);
            this.label1.TabIndex = 28;
            this.label1.Text = "@IntegralPeriod (s)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dspIntegralPeriod
            // 
            this.dspIntegralPeriod.DecimalPlaces = 2;
            this.dspIntegralPeriod.Location = new System.Drawing.Point(312, 47);
            this.dspIntegralPeriod.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.dspIntegralPeriod.Name = "dspIntegralPeriod";
            this.dspIntegralPeriod.Size = new System.Drawing.Size(120, 20);
            this.dspIntegralPeriod.TabIndex = 34;
            this.dspIntegralPeriod.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // dspHeatFactor
            // 
            this.dspHeatFactor.DecimalPlaces = 3;
            this.dspHeatFactor.Location = new System.Drawing.Point(312, 82);
            this.dspHeatFactor.Name = "dspHeatFactor";
            this.dspHeatFactor.Size = new System.Drawing.Size(120, 20);
            this.dspHeatFactor.TabIndex = 35;
            this.dspHeatFactor.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // dspCoolFactor
            // 
            this.dspCoolFactor.DecimalPlaces = 3;
            this.dspCoolFactor.Location = new System.Drawing.Point(312, 118);
            this.dspCoolFactor.Name = "dspCoolFactor";
            this.dspCoolFactor.Size = new System.Drawing.Size(120, 20);
            this.dspCoolFactor.TabIndex = 36;
            this.dspCoolFactor.Value = new decimal(new int[] {
            100,
            0,
            0,
            131072});
            // 
            // dspGroupBoxTherm
            // 
            this.dspGroupBoxTherm.Controls.Add(this.label4);
            this.dspGroupBoxTherm.Controls.Add(this.label1);
            this.dspGroupBoxTherm.Controls.Add(this.dspCoolFactor);
            this.dspGroupBoxTherm.Controls.Add(this.label2);
            this.dspGroupBoxTherm.Controls.Add(this.dspHeatFactor);
            this.dspGroupBoxTherm.Controls.Add(this.label3);
            this.dspGroupBoxTherm.Controls.Add(this.dspIntegralPeriod);
            this.dspGroupBoxTherm.Enabled = false;
            this.dspGroupBoxTherm.Location = new System.Drawing.Point(119, 262);
            this.dspGroupBoxTherm.Name = "dspGroupBoxTherm";
            this.dspGroupBoxTherm.Size = new System.Drawing.Size(539, 151);
            this.dspGroupBoxTherm.TabIndex = 37;
            this.dspGroupBoxTherm.TabStop = false;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(27, 22);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(203, 19);
            this.label4.TabIndex = 37;
            this.label4.Text = "@ThermalMang";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspGroupBoxNet
            // 
            this.dspGroupBoxNet.Controls.Add(this.dspAdd4);
            this.dspGroupBoxNet.Controls.Add(this.dspPort);
            this.dspGroupBoxNet.Controls.Add(this.dspAdd3);
            this.dspGroupBoxNet.Controls.Add(this.label7);
            this.dspGroupBoxNet.Controls.Add(this.dspAdd2);
            this.dspGroupBoxNet.Controls.Add(this.dspAdd1);
            this.dspGroupBoxNet.Controls.Add(this.label6);
            this.dspGroupBoxNet.Controls.Add(this.label5);
            this.dspGroupBoxNet.Enabled = false;
            this.dspGroupBoxNet.Location = new System.Drawing.Point(119, 152);
            this.dspGroupBoxNet.Name = "dspGroupBoxNet";
            this.dspGroupBoxNet.Size = new System.Drawing.Size(539, 92);
            this.dspGroupBoxNet.TabIndex = 38;
            this.dspGroupBoxNet.TabStop = false;
            // 
            // dspAdd4
            // 
            this.dspAdd4.Location = new System.Drawing.Point(396, 32);
            this.dspAdd4.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dspAdd4.Name = "dspAdd4";
            this.dspAdd4.Size = new System.Drawing.Size(50, 20);
            this.dspAdd4.TabIndex = 44;
            this.dspAdd4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dspPort
            // 
            this.dspPort.Location = new System.Drawing.Point(240, 58);
            this.dspPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.dspPort.Name = "dspPort";
            this.dspPort.Size = new System.Drawing.Size(74, 20);
            this.dspPort.TabIndex = 40;
            this.dspPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dspAdd3
            // 
            this.dspAdd3.Location = new System.Drawing.Point(344, 32);
            this.dspAdd3.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dspAdd3.Name = "dspAdd3";
            this.dspAdd3.Size = new System.Drawing.Size(50, 20);
            this.dspAdd3.TabIndex = 43;
            this.dspAdd3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label7
            // 
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(113, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(117, 19);
            this.label7.TabIndex = 39;
            this.label7.Text = "@Port";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspAdd2
            // 
            this.dspAdd2.Location = new System.Drawing.Point(292, 32);
            this.dspAdd2.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dspAdd2.Name = "dspAdd2";
            this.dspAdd2.Size = new System.Drawing.Size(50, 20);
            this.dspAdd2.TabIndex = 42;
            this.dspAdd2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // dspAdd1
            // 
            this.dspAdd1.Location = new System.Drawing.Point(240, 32);
            this.dspAdd1.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.dspAdd1.Name = "dspAdd1";
            this.dspAdd1.Size = new System.Drawing.Size(50, 20);
            this.dspAdd1.TabIndex = 41;
            this.dspAdd1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(113, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(94, 19);
            this.label6.TabIndex = 38;
            this.label6.Text = "@IPAddress";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(27, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(203, 19);
            this.label5.TabIndex = 37;
            this.label5.Text = "@Network";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspGroupBoxLang
            // 
            this.dspGroupBoxLang.Controls.Add(this.dspLanguage);
            this.dspGroupBoxLang.Controls.Add(this.label10);
            this.dspGroupBoxLang.Location = new System.Drawing.Point(120, 52);
            this.dspGroupBoxLang.Name = "dspGroupBoxLang";
            this.dspGroupBoxLang.Size = new System.Drawing.Size(539, 82);
            this.dspGroupBoxLang.TabIndex = 39;
            this.dspGroupBoxLang.TabStop = false;
            // 
            // dspLanguage
            // 
            this.dspLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dspLanguage.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspLanguage.FormattingEnabled = true;
            this.dspLanguage.Location = new System.Drawing.Point(130, 39);
            this.dspLanguage.Name = "dspLanguage";
            this.dspLanguage.Size = new System.Drawing.Size(220, 25);
            this.dspLanguage.TabIndex = 59;
            this.dspLanguage.SelectedIndexChanged += new System.EventHandler(this.dspLanguage_SelectedIndexChanged);
            this.dspLanguage.DropDown += new System.EventHandler(this.dspLanguage_DropDown);
            // 
            // label10
            // 
            this.label10.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(23, 17);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(203, 19);
            this.label10.TabIndex = 37;
            this.label10.Text = "@Language";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MachineSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspGroupBoxLang);
            this.Controls.Add(this.dspGroupBoxNet);
            this.Controls.Add(this.dspGroupBoxTherm);
            this.Enabled = true;
            this.Name = "MachineSettings";
            ((System.ComponentModel.ISupportInitialize)(this.dspIntegralPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspHeatFactor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspCoolFactor)).EndInit();
            this.dspGroupBoxTherm.ResumeLayout(false);
            this.dspGroupBoxNet.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspPort)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspAdd1)).EndInit();
            this.dspGroupBoxLang.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
