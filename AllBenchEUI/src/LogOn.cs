/*
 * Guards pages behind a password kept in the settings store. On a correct entry it sets a shared
 * logged-on flag and the LogOnPage flag, then returns to the previous page. The password box and
 * both keys are reset each time the page is enabled, and Enter acts like the log-on key.
 */
using System;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    /// <summary>
    /// Log-on page: pages that need a log-on send the user here and get control back once the
    /// password is right. The password is kept in the program's settings file (Environ) under
    /// PasswordKey; none is shipped, and with none set every log-on is refused.
    /// </summary>
    public class LogOn : BasePage
    {
        public const string PasswordKey = "LogOnPassword";

        const int Btn_LogOn = 1;
        const int Btn_Cancel = 6;
        string ActionName_LogOn = Localise.Translate("@LogOn");
        string ActionName_Cancel = Localise.Translate("@Cancel");

        private Label label1;
        private TextBox dspPassword;

        /// <summary>
        /// Static, so the log-on holds for every page until Logoff clears it.
        /// </summary>
        static bool m_LoggedIn = false;

        public static bool LoggedIn
        {
            get { return m_LoggedIn; }
        }

        /// <summary>
        /// Set when the user has just logged on here and been sent back; the page that asked
        /// reads and clears it.
        /// </summary>
        public static bool LogOnPage { get; set; }

        public static void Logoff()
        {
            m_LoggedIn = false;
        }

        public LogOn()
        {
            InitializeComponent();

            PageName = "LogOn";
            PageLabel = Localise.Translate("@LogOnPageTitle");

            Enabled = false;
            EnabledChanged += new EventHandler(Page_EnabledChanged);
        }

        void Page_EnabledChanged(object sender, EventArgs e)
        {
            if (Enabled)
            {
                // Clears text left from the last visit and focuses the box so the user can type at
                // once.
                dspPassword.Text = string.Empty;
                FnKeys.DefineKey(Btn_LogOn, GetPageLabel(ActionName_LogOn), true, new ActionFn(LogOnAction));
                FnKeys.DefineKey(Btn_Cancel, GetPageLabel(ActionName_Cancel), true, new ActionFn(CancelAction));
                dspPassword.Focus();
            }
        }

        public override void DoKeyDownHandler(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                LogOnAction();
                // Marked handled so Enter is not processed further.
                e.Handled = true;
            }
        }

        private void LogOnAction()
        {
            // Read on every attempt; an empty stored value refuses every entry.
            string password = Environ.Load<string>(PasswordKey, string.Empty);
            string entered = dspPassword.Text;
            // Emptied before checking, so the box is blank whether the entry passes or fails.
            dspPassword.Text = string.Empty;

            if (string.IsNullOrEmpty(password))
            {
                Narrative.Message(Localise.Translate("@NoPasswordSet"));
            }
            else if (entered != password)
            {
                Narrative.Message(Localise.Translate("@WrongPassword"));
            }
            else
            {
                // Both flags are set before BackToPreviousPage so the page returned to can read
                // them.
                m_LoggedIn = true;
                LogOnPage = true;
                Narrative.ClearAll();
                BackToPreviousPage();
            }
        }

        private void CancelAction()
        {
            // m_LoggedIn is left as it was, and LogOnPage is cleared so the page returned to does
            // not treat this visit as a fresh log-on.
            LogOnPage = false;
            BackToPreviousPage();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.dspPassword = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(120, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(220, 24);
            this.label1.TabIndex = 0;
            this.label1.Text = "@Password";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspPassword
            // 
            this.dspPassword.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspPassword.Location = new System.Drawing.Point(350, 78);
            this.dspPassword.Name = "dspPassword";
            this.dspPassword.PasswordChar = '*';
            this.dspPassword.Size = new System.Drawing.Size(220, 26);
            this.dspPassword.TabIndex = 1;
            // 
            // LogOn
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dspPassword);
            this.Name = "LogOn";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
