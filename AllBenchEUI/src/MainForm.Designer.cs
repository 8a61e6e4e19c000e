namespace AllBenchEUI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.IdentView = new System.Windows.Forms.Panel();
            this.dspProgVersion = new System.Windows.Forms.Label();
            this.picTorvomexLogo = new System.Windows.Forms.PictureBox();
            this.picDortalixLogo = new System.Windows.Forms.PictureBox();
            this.dspPageTitle = new System.Windows.Forms.Label();
            this.CmdBtnView = new System.Windows.Forms.Panel();
            this.CmdBtn6 = new System.Windows.Forms.Button();
            this.CmdBtn5 = new System.Windows.Forms.Button();
            this.CmdBtn4 = new System.Windows.Forms.Button();
            this.CmdBtn3 = new System.Windows.Forms.Button();
            this.CmdBtn2 = new System.Windows.Forms.Button();
            this.CmdBtn1 = new System.Windows.Forms.Button();
            this.dspOperatorMsg = new System.Windows.Forms.Label();
            this.PageView = new System.Windows.Forms.Panel();
            this.tmrDataRefresh = new System.Windows.Forms.Timer(this.components);
            this.btnMsgClear = new System.Windows.Forms.Button();
            this.dspMainTabs = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.dspACBStatus = new Torvomex.Library.SimpleLED();
            this.dspACBStatusLbl = new System.Windows.Forms.Label();
            this.IdentView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTorvomexLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDortalixLogo)).BeginInit();
            this.CmdBtnView.SuspendLayout();
            this.dspMainTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // IdentView
            // 
            this.IdentView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.IdentView.Controls.Add(this.dspProgVersion);
            this.IdentView.Controls.Add(this.picTorvomexLogo);
            this.IdentView.Controls.Add(this.picDortalixLogo);
            this.IdentView.Controls.Add(this.dspPageTitle);
            this.IdentView.Location = new System.Drawing.Point(0, 0);
            this.IdentView.Name = "IdentView";
            this.IdentView.Size = new System.Drawing.Size(1210, 38);
            this.IdentView.TabIndex = 0;
            // 
            // dspProgVersion
            // 
            this.dspProgVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.dspProgVersion.AutoSize = true;
            this.dspProgVersion.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspProgVersion.Location = new System.Drawing.Point(1119, 16);
            this.dspProgVersion.Name = "dspProgVersion";
            this.dspProgVersion.Size = new System.Drawing.Size(66, 16);
            this.dspProgVersion.TabIndex = 2;
            this.dspProgVersion.Text = "v1.99rc99";
            this.dspProgVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // picTorvomexLogo
            // 
            this.picTorvomexLogo.BackColor = System.Drawing.Color.Transparent;
            this.picTorvomexLogo.Image = global::AllBenchEUI.Properties.Resources.Torvomex_new_logo_cmyk;
            this.picTorvomexLogo.Location = new System.Drawing.Point(-1, -11);
            this.picTorvomexLogo.Name = "picTorvomexLogo";
            this.picTorvomexLogo.Size = new System.Drawing.Size(117, 50);
            this.picTorvomexLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picTorvomexLogo.TabIndex = 6;
            this.picTorvomexLogo.TabStop = false;
            // 
            // picDortalixLogo
            // 
            this.picDortalixLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picDortalixLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picDortalixLogo.Image = global::AllBenchEUI.Properties.Resources.magmah_sharp;
            this.picDortalixLogo.InitialImage = null;
            this.picDortalixLogo.Location = new System.Drawing.Point(1024, -11);
            this.picDortalixLogo.Name = "picDortalixLogo";
            this.picDortalixLogo.Size = new System.Drawing.Size(122, 42);
            this.picDortalixLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picDortalixLogo.TabIndex = 0;
            this.picDortalixLogo.TabStop = false;
            // 
            // dspPageTitle
            // 
            this.dspPageTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dspPageTitle.Font = new System.Drawing.Font("Arial", 17.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspPageTitle.Location = new System.Drawing.Point(122, 0);
            this.dspPageTitle.Name = "dspPageTitle";
            this.dspPageTitle.Size = new System.Drawing.Size(568, 31);
            this.dspPageTitle.TabIndex = 1;
            this.dspPageTitle.Text = "page title";
            // 
            // CmdBtnView
            // 
            this.CmdBtnView.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CmdBtnView.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.CmdBtnView.Controls.Add(this.CmdBtn6);
            this.CmdBtnView.Controls.Add(this.CmdBtn5);
            this.CmdBtnView.Controls.Add(this.CmdBtn4);
            this.CmdBtnView.Controls.Add(this.CmdBtn3);
            this.CmdBtnView.Controls.Add(this.CmdBtn2);
            this.CmdBtnView.Controls.Add(this.CmdBtn1);
            this.CmdBtnView.Location = new System.Drawing.Point(1035, 37);
            this.CmdBtnView.Name = "CmdBtnView";
            this.CmdBtnView.Size = new System.Drawing.Size(172, 250);
            this.CmdBtnView.TabIndex = 1;
            // 
            // CmdBtn6
            // 
            this.CmdBtn6.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn6.Enabled = false;
            this.CmdBtn6.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn6.Location = new System.Drawing.Point(2, 206);
            this.CmdBtn6.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn6.Name = "CmdBtn6";
            this.CmdBtn6.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn6.TabIndex = 0;
            this.CmdBtn6.TabStop = false;
            this.CmdBtn6.Text = "button with long text";
            this.CmdBtn6.UseVisualStyleBackColor = false;
            // 
            // CmdBtn5
            // 
            this.CmdBtn5.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn5.Enabled = false;
            this.CmdBtn5.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn5.Location = new System.Drawing.Point(1, 165);
            this.CmdBtn5.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn5.Name = "CmdBtn5";
            this.CmdBtn5.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn5.TabIndex = 0;
            this.CmdBtn5.TabStop = false;
            this.CmdBtn5.Text = "button with long text";
            this.CmdBtn5.UseVisualStyleBackColor = false;
            // 
            // CmdBtn4
            // 
            this.CmdBtn4.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn4.Enabled = false;
            this.CmdBtn4.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn4.Location = new System.Drawing.Point(1, 124);
            this.CmdBtn4.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn4.Name = "CmdBtn4";
            this.CmdBtn4.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn4.TabIndex = 0;
            this.CmdBtn4.TabStop = false;
            this.CmdBtn4.Text = "button with long text";
            this.CmdBtn4.UseVisualStyleBackColor = false;
            // 
            // CmdBtn3
            // 
            this.CmdBtn3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn3.Enabled = false;
            this.CmdBtn3.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn3.Location = new System.Drawing.Point(1, 83);
            this.CmdBtn3.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn3.Name = "CmdBtn3";
            this.CmdBtn3.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn3.TabIndex = 0;
            this.CmdBtn3.TabStop = false;
            this.CmdBtn3.Text = "button with long text";
            this.CmdBtn3.UseVisualStyleBackColor = false;
            // 
            // CmdBtn2
            // 
            this.CmdBtn2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn2.Enabled = false;
            this.CmdBtn2.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn2.Location = new System.Drawing.Point(1, 42);
            this.CmdBtn2.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn2.Name = "CmdBtn2";
            this.CmdBtn2.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn2.TabIndex = 0;
            this.CmdBtn2.TabStop = false;
            this.CmdBtn2.Text = "button with long text";
            this.CmdBtn2.UseVisualStyleBackColor = false;
            // 
            // CmdBtn1
            // 
            this.CmdBtn1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.CmdBtn1.Enabled = false;
            this.CmdBtn1.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CmdBtn1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.CmdBtn1.Location = new System.Drawing.Point(1, 1);
            this.CmdBtn1.Margin = new System.Windows.Forms.Padding(1);
            this.CmdBtn1.Name = "CmdBtn1";
            this.CmdBtn1.Size = new System.Drawing.Size(166, 39);
            this.CmdBtn1.TabIndex = 0;
            this.CmdBtn1.TabStop = false;
            this.CmdBtn1.Text = "button with long text";
            this.CmdBtn1.UseVisualStyleBackColor = false;
            // 
            // dspOperatorMsg
            // 
            this.dspOperatorMsg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dspOperatorMsg.BackColor = System.Drawing.SystemColors.ControlLight;
            this.dspOperatorMsg.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dspOperatorMsg.Font = new System.Drawing.Font("Arial", 12.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspOperatorMsg.Location = new System.Drawing.Point(1, 700);
            this.dspOperatorMsg.Margin = new System.Windows.Forms.Padding(3);
            this.dspOperatorMsg.Name = "dspOperatorMsg";
            this.dspOperatorMsg.Size = new System.Drawing.Size(1107, 27);
            this.dspOperatorMsg.TabIndex = 3;
            // 
            // PageView
            // 
            this.PageView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.PageView.Location = new System.Drawing.Point(4, 97);
            this.PageView.Name = "PageView";
            this.PageView.Size = new System.Drawing.Size(1206, 597);
            this.PageView.TabIndex = 0;
            // 
            // tmrDataRefresh
            // 
            this.tmrDataRefresh.Interval = 500;
            this.tmrDataRefresh.Tick += new System.EventHandler(this.tmrDataRefresh_Tick);
            // 
            // btnMsgClear
            // 
            this.btnMsgClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMsgClear.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnMsgClear.Location = new System.Drawing.Point(1114, 700);
            this.btnMsgClear.Name = "btnMsgClear";
            this.btnMsgClear.Size = new System.Drawing.Size(91, 27);
            this.btnMsgClear.TabIndex = 5;
            this.btnMsgClear.Text = "@Clear";
            this.btnMsgClear.UseVisualStyleBackColor = false;
            // 
            // dspMainTabs
            // 
            this.dspMainTabs.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dspMainTabs.Controls.Add(this.tabPage1);
            this.dspMainTabs.Controls.Add(this.tabPage2);
            this.dspMainTabs.Controls.Add(this.tabPage3);
            this.dspMainTabs.Controls.Add(this.tabPage4);
            this.dspMainTabs.Controls.Add(this.tabPage5);
            this.dspMainTabs.Controls.Add(this.tabPage6);
            this.dspMainTabs.Location = new System.Drawing.Point(5, 65);
            this.dspMainTabs.Name = "dspMainTabs";
            this.dspMainTabs.SelectedIndex = 0;
            this.dspMainTabs.Size = new System.Drawing.Size(1029, 26);
            this.dspMainTabs.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 23);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1021, 0);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "TabPage-1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1021, 0);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "TabPage-2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(1021, 0);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "TabPage-3";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(1021, 0);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "TabPage-4";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(1021, 0);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "TabPage-5";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage6
            // 
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(1021, 0);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "TabPage-6";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // dspACBStatus
            // 
            this.dspACBStatus.LedSize = 18;
            this.dspACBStatus.Location = new System.Drawing.Point(955, 34);
            this.dspACBStatus.Name = "dspACBStatus";
            this.dspACBStatus.RimSize = 2;
            this.dspACBStatus.Size = new System.Drawing.Size(54, 50);
            this.dspACBStatus.TabIndex = 7;
            this.dspACBStatus.Value = Torvomex.Library.SimpleLED.States.RED;
            // 
            // dspACBStatusLbl
            // 
            this.dspACBStatusLbl.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspACBStatusLbl.Location = new System.Drawing.Point(865, 41);
            this.dspACBStatusLbl.Name = "dspACBStatusLbl";
            this.dspACBStatusLbl.Size = new System.Drawing.Size(95, 38);
            this.dspACBStatusLbl.TabIndex = 8;
            this.dspACBStatusLbl.Text = "AE65/1 OK";
            this.dspACBStatusLbl.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.ClientSize = new System.Drawing.Size(1218, 741);
            this.Controls.Add(this.dspACBStatus);
            this.Controls.Add(this.dspACBStatusLbl);
            this.Controls.Add(this.dspMainTabs);
            this.Controls.Add(this.btnMsgClear);
            this.Controls.Add(this.CmdBtnView);
            this.Controls.Add(this.dspOperatorMsg);
            this.Controls.Add(this.PageView);
            this.Controls.Add(this.IdentView);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1226, 768);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "@AppName";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.MainForm_FormClosed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.IdentView.ResumeLayout(false);
            this.IdentView.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picTorvomexLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDortalixLogo)).EndInit();
            this.CmdBtnView.ResumeLayout(false);
            this.dspMainTabs.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel IdentView;

        private System.Windows.Forms.Panel CmdBtnView;

        private System.Windows.Forms.Button CmdBtn1;

        private System.Windows.Forms.Label dspOperatorMsg;
        private System.Windows.Forms.Panel PageView;
        private System.Windows.Forms.PictureBox picDortalixLogo;
        private System.Windows.Forms.Label dspProgVersion;
        private System.Windows.Forms.Label dspPageTitle;
        private System.Windows.Forms.Timer tmrDataRefresh;
        private System.Windows.Forms.PictureBox picTorvomexLogo;
        private System.Windows.Forms.Button CmdBtn6;
        private System.Windows.Forms.Button CmdBtn5;
        private System.Windows.Forms.Button CmdBtn4;
        private System.Windows.Forms.Button CmdBtn3;
        private System.Windows.Forms.Button CmdBtn2;
        private System.Windows.Forms.Button btnMsgClear;
        private System.Windows.Forms.TabControl dspMainTabs;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private Torvomex.Library.SimpleLED dspACBStatus;
        private System.Windows.Forms.Label dspACBStatusLbl;
    }
}
