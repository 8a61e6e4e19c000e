namespace AllBenchEUI
{
    partial class MainTest
    {
        #region Component Designer generated code

        /// <summary>
        /// Lays out the page (1206 x 597; its top right corner is left to the main form's F-key
        /// buttons): the test information, the speed feedback, the overall result and the thermal
        /// load along the top; the heading tables, the step grid (one row per plan step) and the
        /// current-step grid (maximum, value and minimum rows) in the same columns; the resistance
        /// limits table, the fuel supply settings and the general limits panel along the bottom.
        /// Texts are "@Id" strings, translated when the main form translates its pages; the
        /// grids' unit headers are set by IntialisePagecontent.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle seqHeaderStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.dspTestplan = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dspInjectorType = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dspTestSeqGrid = new System.Windows.Forms.DataGridView();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.dspCurrTestGrid = new System.Windows.Forms.DataGridView();
            this.dspManuType = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dspTableLayout = new System.Windows.Forms.TableLayoutPanel();
            this.dspSpeedFBPanel = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.dspResistLabel1 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.dspResistLabel2 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label20 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dspOverallStatus = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.dspFuelSupplyPress = new System.Windows.Forms.NumericUpDown();
            this.dspFuelSupplyTemp = new System.Windows.Forms.NumericUpDown();
            this.dspGenLimtsPanel = new System.Windows.Forms.Panel();
            this.label21 = new System.Windows.Forms.Label();
            this.dspGLimPercent = new System.Windows.Forms.NumericUpDown();
            this.dspButGLimOK = new System.Windows.Forms.Button();
            this.label22 = new System.Windows.Forms.Label();
            this.dspTestInfoPanel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.label31 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.dspNCVDelayLabel = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.dspNCVLabel = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.dspNCVPulseLabel = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.PassFail = new System.Windows.Forms.DataGridViewImageColumn();
            this.TestStepName = new System.Windows.Forms.DataGridViewButtonColumn();
            this.DmdSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DmdAct1PuslueWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DmdAct2PuslueWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQPulseDelay = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DummyDivider = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQSpeed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQAct2PuslueWidth = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQShotCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQInjDel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DAQCalInjDel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
            this.TestStepCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DummyDivider1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn9 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn10 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn11 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dspResist2 = new AllBenchEUI.CustomControls.ResistanceViewBox();
            this.dspThermLoad = new System.Windows.Forms.Label();
            this.dspSpeedFB = new Torvomex.Library.RangeViewBox();
            this.dspResistMax1 = new Torvomex.Library.FloatBox();
            this.dspResistMax2 = new Torvomex.Library.FloatBox();
            this.dspResistMin2 = new Torvomex.Library.FloatBox();
            this.dspResistMin1 = new Torvomex.Library.FloatBox();
            this.dspResist1 = new AllBenchEUI.CustomControls.ResistanceViewBox();
            ((System.ComponentModel.ISupportInitialize)(this.dspTestSeqGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspCurrTestGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspOverallStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspFuelSupplyPress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspFuelSupplyTemp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspGLimPercent)).BeginInit();
            this.dspTestInfoPanel.SuspendLayout();
            this.dspSpeedFBPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.dspTableLayout.SuspendLayout();
            this.panel3.SuspendLayout();
            this.dspGenLimtsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // dspTestInfoPanel
            // 
            this.dspTestInfoPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dspTestInfoPanel.Controls.Add(this.label1);
            this.dspTestInfoPanel.Controls.Add(this.dspTestplan);
            this.dspTestInfoPanel.Controls.Add(this.label2);
            this.dspTestInfoPanel.Controls.Add(this.dspManuType);
            this.dspTestInfoPanel.Controls.Add(this.label3);
            this.dspTestInfoPanel.Controls.Add(this.dspInjectorType);
            this.dspTestInfoPanel.Location = new System.Drawing.Point(4, 4);
            this.dspTestInfoPanel.Name = "dspTestInfoPanel";
            this.dspTestInfoPanel.Size = new System.Drawing.Size(560, 70);
            this.dspTestInfoPanel.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(118, 22);
            this.label1.TabIndex = 2;
            this.label1.Text = "@Testplan";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspTestplan
            // 
            this.dspTestplan.BackColor = System.Drawing.SystemColors.Window;
            this.dspTestplan.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspTestplan.Location = new System.Drawing.Point(126, 7);
            this.dspTestplan.Name = "dspTestplan";
            this.dspTestplan.Size = new System.Drawing.Size(424, 22);
            this.dspTestplan.TabIndex = 3;
            this.dspTestplan.ReadOnly = true;
            this.dspTestplan.TabStop = false;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(6, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(118, 22);
            this.label2.TabIndex = 4;
            this.label2.Text = "@Manufacturer";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspManuType
            // 
            this.dspManuType.BackColor = System.Drawing.SystemColors.Window;
            this.dspManuType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspManuType.Location = new System.Drawing.Point(126, 37);
            this.dspManuType.Name = "dspManuType";
            this.dspManuType.Size = new System.Drawing.Size(170, 22);
            this.dspManuType.TabIndex = 5;
            this.dspManuType.ReadOnly = true;
            this.dspManuType.TabStop = false;
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(302, 38);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(100, 22);
            this.label3.TabIndex = 6;
            this.label3.Text = "@InjectorType";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspInjectorType
            // 
            this.dspInjectorType.BackColor = System.Drawing.SystemColors.Window;
            this.dspInjectorType.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspInjectorType.Location = new System.Drawing.Point(404, 37);
            this.dspInjectorType.Name = "dspInjectorType";
            this.dspInjectorType.Size = new System.Drawing.Size(146, 22);
            this.dspInjectorType.TabIndex = 7;
            this.dspInjectorType.ReadOnly = true;
            this.dspInjectorType.TabStop = false;
            // 
            // dspSpeedFBPanel
            // 
            this.dspSpeedFBPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dspSpeedFBPanel.Controls.Add(this.label6);
            this.dspSpeedFBPanel.Controls.Add(this.dspSpeedFB);
            this.dspSpeedFBPanel.Controls.Add(this.label9);
            this.dspSpeedFBPanel.Location = new System.Drawing.Point(570, 4);
            this.dspSpeedFBPanel.Name = "dspSpeedFBPanel";
            this.dspSpeedFBPanel.Size = new System.Drawing.Size(180, 70);
            this.dspSpeedFBPanel.TabIndex = 8;
            // 
            // label6
            // 
            this.label6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(6, 4);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(166, 20);
            this.label6.TabIndex = 9;
            this.label6.Text = "@SpeedFeedback";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspSpeedFB
            // 
            this.dspSpeedFB.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspSpeedFB.Location = new System.Drawing.Point(8, 30);
            this.dspSpeedFB.Name = "dspSpeedFB";
            this.dspSpeedFB.Size = new System.Drawing.Size(162, 32);
            this.dspSpeedFB.TabIndex = 10;
            // 
            // label9
            // 
            this.label9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(116, 34);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(58, 24);
            this.label9.TabIndex = 11;
            this.label9.Text = "@rpm";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label9.Visible = false;
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.dspOverallStatus);
            this.panel2.Location = new System.Drawing.Point(756, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(140, 70);
            this.panel2.TabIndex = 12;
            // 
            // label18
            // 
            this.label18.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label18.Location = new System.Drawing.Point(6, 4);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(126, 20);
            this.label18.TabIndex = 13;
            this.label18.Text = "@OverallResult";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspOverallStatus
            // 
            this.dspOverallStatus.Location = new System.Drawing.Point(47, 25);
            this.dspOverallStatus.Name = "dspOverallStatus";
            this.dspOverallStatus.Size = new System.Drawing.Size(44, 40);
            this.dspOverallStatus.TabIndex = 14;
            this.dspOverallStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.dspOverallStatus.TabStop = false;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 120F));
            this.tableLayoutPanel6.Controls.Add(this.label22, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.dspThermLoad, 0, 1);
            this.tableLayoutPanel6.Location = new System.Drawing.Point(902, 4);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.Size = new System.Drawing.Size(120, 70);
            this.tableLayoutPanel6.TabIndex = 15;
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel6.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.dspTableLayout_CellPaint);
            // 
            // label22
            // 
            this.label22.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label22.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.Margin = new System.Windows.Forms.Padding(1);
            this.label22.Name = "label22";
            this.label22.TabIndex = 16;
            this.label22.Text = "@ThermalLoad (%)";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspThermLoad
            // 
            this.dspThermLoad.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspThermLoad.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspThermLoad.Margin = new System.Windows.Forms.Padding(1);
            this.dspThermLoad.Name = "dspThermLoad";
            this.dspThermLoad.TabIndex = 17;
            this.dspThermLoad.Text = "0";
            this.dspThermLoad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 212F));
            this.tableLayoutPanel5.Controls.Add(this.label7, 0, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(5, 80);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.Size = new System.Drawing.Size(212, 66);
            this.tableLayoutPanel5.TabIndex = 18;
            this.tableLayoutPanel5.RowCount = 1;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel5.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.dspTableLayout_CellPaint);
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Margin = new System.Windows.Forms.Padding(1);
            this.label7.Name = "label7";
            this.label7.TabIndex = 19;
            this.label7.Text = "@TestStep";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel1.Controls.Add(this.label8, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.label29, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label30, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.dspNCVLabel, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.label31, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.dspNCVPulseLabel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.dspNCVDelayLabel, 3, 2);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(217, 80);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Size = new System.Drawing.Size(328, 66);
            this.tableLayoutPanel1.TabIndex = 20;
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel1.SetColumnSpan(this.label8, 4);
            this.tableLayoutPanel1.SetRowSpan(this.label29, 2);
            this.tableLayoutPanel1.SetColumnSpan(this.dspNCVLabel, 2);
            this.tableLayoutPanel1.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.dspTableLayout_CellPaint);
            // 
            // label8
            // 
            this.label8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Margin = new System.Windows.Forms.Padding(1);
            this.label8.Name = "label8";
            this.label8.TabIndex = 21;
            this.label8.Text = "@Demand";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label29
            // 
            this.label29.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label29.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Margin = new System.Windows.Forms.Padding(1);
            this.label29.Name = "label29";
            this.label29.TabIndex = 22;
            this.label29.Text = "@DriveSpeed";
            this.label29.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label30
            // 
            this.label30.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label30.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Margin = new System.Windows.Forms.Padding(1);
            this.label30.Name = "label30";
            this.label30.TabIndex = 23;
            this.label30.Text = "SCV";
            this.label30.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspNCVLabel
            // 
            this.dspNCVLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspNCVLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspNCVLabel.Margin = new System.Windows.Forms.Padding(1);
            this.dspNCVLabel.Name = "dspNCVLabel";
            this.dspNCVLabel.TabIndex = 24;
            this.dspNCVLabel.Text = "NCV";
            this.dspNCVLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label31
            // 
            this.label31.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label31.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label31.Margin = new System.Windows.Forms.Padding(1);
            this.label31.Name = "label31";
            this.label31.TabIndex = 25;
            this.label31.Text = "@Pulse";
            this.label31.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspNCVPulseLabel
            // 
            this.dspNCVPulseLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspNCVPulseLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspNCVPulseLabel.Margin = new System.Windows.Forms.Padding(1);
            this.dspNCVPulseLabel.Name = "dspNCVPulseLabel";
            this.dspNCVPulseLabel.TabIndex = 26;
            this.dspNCVPulseLabel.Text = "@Pulse";
            this.dspNCVPulseLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspNCVDelayLabel
            // 
            this.dspNCVDelayLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspNCVDelayLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspNCVDelayLabel.Margin = new System.Windows.Forms.Padding(1);
            this.dspNCVDelayLabel.Name = "dspNCVDelayLabel";
            this.dspNCVDelayLabel.TabIndex = 27;
            this.dspNCVDelayLabel.Text = "@Delay";
            this.dspNCVDelayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 5;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 92F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 95F));
            this.tableLayoutPanel3.Controls.Add(this.label10, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.label33, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.label34, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.label37, 2, 1);
            this.tableLayoutPanel3.Controls.Add(this.label38, 3, 1);
            this.tableLayoutPanel3.Controls.Add(this.label27, 4, 1);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(555, 80);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.Size = new System.Drawing.Size(443, 66);
            this.tableLayoutPanel3.TabIndex = 28;
            this.tableLayoutPanel3.RowCount = 2;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel3.SetColumnSpan(this.label10, 5);
            this.tableLayoutPanel3.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.dspTableLayout_CellPaint);
            // 
            // label10
            // 
            this.label10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Margin = new System.Windows.Forms.Padding(1);
            this.label10.Name = "label10";
            this.label10.TabIndex = 29;
            this.label10.Text = "@Measured";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label33
            // 
            this.label33.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label33.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label33.Margin = new System.Windows.Forms.Padding(1);
            this.label33.Name = "label33";
            this.label33.TabIndex = 30;
            this.label33.Text = "@DriveSpeed";
            this.label33.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label34
            // 
            this.label34.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label34.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label34.Margin = new System.Windows.Forms.Padding(1);
            this.label34.Name = "label34";
            this.label34.TabIndex = 31;
            this.label34.Text = "@ResponseTime";
            this.label34.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label37
            // 
            this.label37.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label37.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Margin = new System.Windows.Forms.Padding(1);
            this.label37.Name = "label37";
            this.label37.TabIndex = 32;
            this.label37.Text = "@ShotCount";
            this.label37.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label38
            // 
            this.label38.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label38.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label38.Margin = new System.Windows.Forms.Padding(1);
            this.label38.Name = "label38";
            this.label38.TabIndex = 33;
            this.label38.Text = "@Quantity";
            this.label38.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label27
            // 
            this.label27.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label27.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label27.Margin = new System.Windows.Forms.Padding(1);
            this.label27.Name = "label27";
            this.label27.TabIndex = 34;
            this.label27.Text = "@CalQuantity";
            this.label27.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // seqHeaderStyle
            // 
            seqHeaderStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            seqHeaderStyle.BackColor = System.Drawing.SystemColors.Control;
            seqHeaderStyle.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            seqHeaderStyle.ForeColor = System.Drawing.SystemColors.WindowText;
            seqHeaderStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dspTestSeqGrid
            // 
            this.dspTestSeqGrid.AllowUserToAddRows = false;
            this.dspTestSeqGrid.AllowUserToDeleteRows = false;
            this.dspTestSeqGrid.AllowUserToResizeColumns = false;
            this.dspTestSeqGrid.AllowUserToResizeRows = false;
            this.dspTestSeqGrid.BackgroundColor = System.Drawing.Color.LightGray;
            this.dspTestSeqGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dspTestSeqGrid.ColumnHeadersDefaultCellStyle = seqHeaderStyle;
            this.dspTestSeqGrid.ColumnHeadersHeight = 24;
            this.dspTestSeqGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dspTestSeqGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.PassFail,
            this.TestStepName,
            this.DmdSpeed,
            this.DmdAct1PuslueWidth,
            this.DmdAct2PuslueWidth,
            this.DAQPulseDelay,
            this.DummyDivider,
            this.DAQSpeed,
            this.DAQAct2PuslueWidth,
            this.DAQShotCount,
            this.DAQInjDel,
            this.DAQCalInjDel});
            this.dspTestSeqGrid.EnableHeadersVisualStyles = false;
            this.dspTestSeqGrid.Location = new System.Drawing.Point(4, 146);
            this.dspTestSeqGrid.Name = "dspTestSeqGrid";
            this.dspTestSeqGrid.Size = new System.Drawing.Size(995, 261);
            this.dspTestSeqGrid.TabIndex = 35;
            this.dspTestSeqGrid.MultiSelect = false;
            this.dspTestSeqGrid.ReadOnly = true;
            this.dspTestSeqGrid.RowHeadersVisible = false;
            this.dspTestSeqGrid.RowTemplate.Height = 23;
            this.dspTestSeqGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dspTestSeqGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dspTestSeqGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dspTestSeqGrid_CellContentClick);
            this.dspTestSeqGrid.SelectionChanged += new System.EventHandler(this.dspTestSeqGrid_SelectionChanged);
            // 
            // PassFail
            // 
            this.PassFail.DefaultCellStyle.NullValue = null;
            this.PassFail.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.PassFail.HeaderText = "";
            this.PassFail.Name = "PassFail";
            this.PassFail.Width = 36;
            // 
            // TestStepName
            // 
            this.TestStepName.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.TestStepName.HeaderText = "";
            this.TestStepName.Name = "TestStepName";
            this.TestStepName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TestStepName.Width = 176;
            // 
            // DmdSpeed
            // 
            this.DmdSpeed.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DmdSpeed.HeaderText = "";
            this.DmdSpeed.Name = "DmdSpeed";
            this.DmdSpeed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DmdSpeed.Width = 82;
            // 
            // DmdAct1PuslueWidth
            // 
            this.DmdAct1PuslueWidth.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DmdAct1PuslueWidth.HeaderText = "";
            this.DmdAct1PuslueWidth.Name = "DmdAct1PuslueWidth";
            this.DmdAct1PuslueWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DmdAct1PuslueWidth.Width = 82;
            // 
            // DmdAct2PuslueWidth
            // 
            this.DmdAct2PuslueWidth.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DmdAct2PuslueWidth.HeaderText = "";
            this.DmdAct2PuslueWidth.Name = "DmdAct2PuslueWidth";
            this.DmdAct2PuslueWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DmdAct2PuslueWidth.Width = 82;
            // 
            // DAQPulseDelay
            // 
            this.DAQPulseDelay.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQPulseDelay.HeaderText = "";
            this.DAQPulseDelay.Name = "DAQPulseDelay";
            this.DAQPulseDelay.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQPulseDelay.Width = 82;
            // 
            // DummyDivider
            // 
            this.DummyDivider.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DummyDivider.HeaderText = "";
            this.DummyDivider.Name = "DummyDivider";
            this.DummyDivider.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DummyDivider.Width = 10;
            // 
            // DAQSpeed
            // 
            this.DAQSpeed.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQSpeed.HeaderText = "";
            this.DAQSpeed.Name = "DAQSpeed";
            this.DAQSpeed.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQSpeed.Width = 82;
            // 
            // DAQAct2PuslueWidth
            // 
            this.DAQAct2PuslueWidth.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQAct2PuslueWidth.HeaderText = "";
            this.DAQAct2PuslueWidth.Name = "DAQAct2PuslueWidth";
            this.DAQAct2PuslueWidth.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQAct2PuslueWidth.Width = 92;
            // 
            // DAQShotCount
            // 
            this.DAQShotCount.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQShotCount.HeaderText = "";
            this.DAQShotCount.Name = "DAQShotCount";
            this.DAQShotCount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQShotCount.Width = 82;
            // 
            // DAQInjDel
            // 
            this.DAQInjDel.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQInjDel.HeaderText = "";
            this.DAQInjDel.Name = "DAQInjDel";
            this.DAQInjDel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQInjDel.Width = 92;
            // 
            // DAQCalInjDel
            // 
            this.DAQCalInjDel.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DAQCalInjDel.HeaderText = "";
            this.DAQCalInjDel.Name = "DAQCalInjDel";
            this.DAQCalInjDel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DAQCalInjDel.Width = 95;
            // 
            // dspCurrTestGrid
            // 
            this.dspCurrTestGrid.AllowUserToAddRows = false;
            this.dspCurrTestGrid.AllowUserToDeleteRows = false;
            this.dspCurrTestGrid.AllowUserToResizeColumns = false;
            this.dspCurrTestGrid.AllowUserToResizeRows = false;
            this.dspCurrTestGrid.BackgroundColor = System.Drawing.Color.LightGray;
            this.dspCurrTestGrid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dspCurrTestGrid.ColumnHeadersVisible = false;
            this.dspCurrTestGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewImageColumn1,
            this.TestStepCol,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn5,
            this.DummyDivider1,
            this.dataGridViewTextBoxColumn6,
            this.dataGridViewTextBoxColumn8,
            this.dataGridViewTextBoxColumn9,
            this.dataGridViewTextBoxColumn10,
            this.dataGridViewTextBoxColumn11});
            this.dspCurrTestGrid.EnableHeadersVisualStyles = false;
            this.dspCurrTestGrid.Location = new System.Drawing.Point(4, 412);
            this.dspCurrTestGrid.Name = "dspCurrTestGrid";
            this.dspCurrTestGrid.Size = new System.Drawing.Size(995, 80);
            this.dspCurrTestGrid.TabIndex = 36;
            this.dspCurrTestGrid.MultiSelect = false;
            this.dspCurrTestGrid.RowHeadersVisible = false;
            this.dspCurrTestGrid.RowTemplate.Height = 26;
            this.dspCurrTestGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.dspCurrTestGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dspCurrTestGrid.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dspCurrTestGrid_CellValidating);
            this.dspCurrTestGrid.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dspCurrTestGrid_EditingControlShowing);
            this.dspCurrTestGrid.SelectionChanged += new System.EventHandler(this.dspCurrTestGrid_SelectionChanged);
            // 
            // dataGridViewImageColumn1
            // 
            this.dataGridViewImageColumn1.DefaultCellStyle.NullValue = null;
            this.dataGridViewImageColumn1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
            this.dataGridViewImageColumn1.HeaderText = "";
            this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
            this.dataGridViewImageColumn1.Width = 36;
            // 
            // TestStepCol
            // 
            this.TestStepCol.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.TestStepCol.HeaderText = "";
            this.TestStepCol.Name = "TestStepCol";
            this.TestStepCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TestStepCol.Width = 176;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn1.HeaderText = "";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 82;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn2.HeaderText = "";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 82;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn3.HeaderText = "";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 82;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn5.HeaderText = "";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.Width = 82;
            // 
            // DummyDivider1
            // 
            this.DummyDivider1.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.DummyDivider1.HeaderText = "";
            this.DummyDivider1.Name = "DummyDivider1";
            this.DummyDivider1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DummyDivider1.Width = 10;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn6.HeaderText = "";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Width = 82;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn8.HeaderText = "";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn8.Width = 92;
            // 
            // dataGridViewTextBoxColumn9
            // 
            this.dataGridViewTextBoxColumn9.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn9.HeaderText = "";
            this.dataGridViewTextBoxColumn9.Name = "dataGridViewTextBoxColumn9";
            this.dataGridViewTextBoxColumn9.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn9.Width = 82;
            // 
            // dataGridViewTextBoxColumn10
            // 
            this.dataGridViewTextBoxColumn10.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn10.HeaderText = "";
            this.dataGridViewTextBoxColumn10.Name = "dataGridViewTextBoxColumn10";
            this.dataGridViewTextBoxColumn10.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn10.Width = 92;
            // 
            // dataGridViewTextBoxColumn11
            // 
            this.dataGridViewTextBoxColumn11.DefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.dataGridViewTextBoxColumn11.HeaderText = "";
            this.dataGridViewTextBoxColumn11.Name = "dataGridViewTextBoxColumn11";
            this.dataGridViewTextBoxColumn11.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn11.Width = 95;
            // 
            // label11
            // 
            this.label11.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(4, 498);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(200, 20);
            this.label11.TabIndex = 37;
            this.label11.Text = "@Resistance (Ohm)";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspTableLayout
            // 
            this.dspTableLayout.ColumnCount = 4;
            this.dspTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.dspTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.dspTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 140F));
            this.dspTableLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 130F));
            this.dspTableLayout.Controls.Add(this.label15, 0, 0);
            this.dspTableLayout.Controls.Add(this.label12, 1, 0);
            this.dspTableLayout.Controls.Add(this.label13, 2, 0);
            this.dspTableLayout.Controls.Add(this.label14, 3, 0);
            this.dspTableLayout.Controls.Add(this.dspResistLabel1, 0, 1);
            this.dspTableLayout.Controls.Add(this.dspResistMin1, 1, 1);
            this.dspTableLayout.Controls.Add(this.dspResist1, 2, 1);
            this.dspTableLayout.Controls.Add(this.dspResistMax1, 3, 1);
            this.dspTableLayout.Controls.Add(this.dspResistLabel2, 0, 2);
            this.dspTableLayout.Controls.Add(this.dspResistMin2, 1, 2);
            this.dspTableLayout.Controls.Add(this.dspResist2, 2, 2);
            this.dspTableLayout.Controls.Add(this.dspResistMax2, 3, 2);
            this.dspTableLayout.Location = new System.Drawing.Point(4, 519);
            this.dspTableLayout.Name = "dspTableLayout";
            this.dspTableLayout.Size = new System.Drawing.Size(470, 75);
            this.dspTableLayout.TabIndex = 38;
            this.dspTableLayout.RowCount = 3;
            this.dspTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.dspTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.dspTableLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.dspTableLayout.CellPaint += new System.Windows.Forms.TableLayoutCellPaintEventHandler(this.dspTableLayout_CellPaint);
            // 
            // label15
            // 
            this.label15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label15.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.Margin = new System.Windows.Forms.Padding(1);
            this.label15.Name = "label15";
            this.label15.TabIndex = 39;
            this.label15.Text = "@Actuator";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label12
            // 
            this.label12.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label12.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Margin = new System.Windows.Forms.Padding(1);
            this.label12.Name = "label12";
            this.label12.TabIndex = 40;
            this.label12.Text = "@Minimum";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label13
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Margin = new System.Windows.Forms.Padding(1);
            this.label13.Name = "label13";
            this.label13.TabIndex = 41;
            this.label13.Text = "@Measured";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label14
            // 
            this.label14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label14.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.Margin = new System.Windows.Forms.Padding(1);
            this.label14.Name = "label14";
            this.label14.TabIndex = 42;
            this.label14.Text = "@Maximum";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspResistLabel1
            // 
            this.dspResistLabel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistLabel1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistLabel1.Margin = new System.Windows.Forms.Padding(1);
            this.dspResistLabel1.Name = "dspResistLabel1";
            this.dspResistLabel1.TabIndex = 43;
            this.dspResistLabel1.Text = "1";
            this.dspResistLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspResistLabel2
            // 
            this.dspResistLabel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistLabel2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistLabel2.Margin = new System.Windows.Forms.Padding(1);
            this.dspResistLabel2.Name = "dspResistLabel2";
            this.dspResistLabel2.TabIndex = 44;
            this.dspResistLabel2.Text = "2";
            this.dspResistLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // dspResistMin1
            // 
            this.dspResistMin1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistMin1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistMin1.Margin = new System.Windows.Forms.Padding(2);
            this.dspResistMin1.Name = "dspResistMin1";
            this.dspResistMin1.TabIndex = 45;
            this.dspResistMin1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dspResistMin1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dspResistLimits_KeyPress);
            this.dspResistMin1.Validating += new System.ComponentModel.CancelEventHandler(this.dspResistLimit_Validating);
            this.dspResistMin1.Validated += new System.EventHandler(this.dspResistLimits_Validated);
            // 
            // dspResist1
            // 
            this.dspResist1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResist1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResist1.Margin = new System.Windows.Forms.Padding(2);
            this.dspResist1.Name = "dspResist1";
            this.dspResist1.TabIndex = 46;
            // 
            // dspResistMax1
            // 
            this.dspResistMax1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistMax1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistMax1.Margin = new System.Windows.Forms.Padding(2);
            this.dspResistMax1.Name = "dspResistMax1";
            this.dspResistMax1.TabIndex = 47;
            this.dspResistMax1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dspResistMax1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dspResistLimits_KeyPress);
            this.dspResistMax1.Validating += new System.ComponentModel.CancelEventHandler(this.dspResistLimit_Validating);
            this.dspResistMax1.Validated += new System.EventHandler(this.dspResistLimits_Validated);
            // 
            // dspResistMin2
            // 
            this.dspResistMin2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistMin2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistMin2.Margin = new System.Windows.Forms.Padding(2);
            this.dspResistMin2.Name = "dspResistMin2";
            this.dspResistMin2.TabIndex = 48;
            this.dspResistMin2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dspResistMin2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dspResistLimits_KeyPress);
            this.dspResistMin2.Validating += new System.ComponentModel.CancelEventHandler(this.dspResistLimit_Validating);
            this.dspResistMin2.Validated += new System.EventHandler(this.dspResistLimits_Validated);
            // 
            // dspResist2
            // 
            this.dspResist2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResist2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResist2.Margin = new System.Windows.Forms.Padding(2);
            this.dspResist2.Name = "dspResist2";
            this.dspResist2.TabIndex = 49;
            // 
            // dspResistMax2
            // 
            this.dspResistMax2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dspResistMax2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspResistMax2.Margin = new System.Windows.Forms.Padding(2);
            this.dspResistMax2.Name = "dspResistMax2";
            this.dspResistMax2.TabIndex = 50;
            this.dspResistMax2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.dspResistMax2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dspResistLimits_KeyPress);
            this.dspResistMax2.Validating += new System.ComponentModel.CancelEventHandler(this.dspResistLimit_Validating);
            this.dspResistMax2.Validated += new System.EventHandler(this.dspResistLimits_Validated);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.label19);
            this.panel3.Controls.Add(this.dspFuelSupplyPress);
            this.panel3.Controls.Add(this.label20);
            this.panel3.Controls.Add(this.dspFuelSupplyTemp);
            this.panel3.Location = new System.Drawing.Point(484, 504);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(330, 70);
            this.panel3.TabIndex = 51;
            // 
            // label19
            // 
            this.label19.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label19.Location = new System.Drawing.Point(6, 8);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(220, 22);
            this.label19.TabIndex = 52;
            this.label19.Text = "@FuelSupplyPressure (bar)";
            this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspFuelSupplyPress
            // 
            this.dspFuelSupplyPress.DecimalPlaces = 1;
            this.dspFuelSupplyPress.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspFuelSupplyPress.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.dspFuelSupplyPress.Location = new System.Drawing.Point(230, 7);
            this.dspFuelSupplyPress.Name = "dspFuelSupplyPress";
            this.dspFuelSupplyPress.Size = new System.Drawing.Size(90, 22);
            this.dspFuelSupplyPress.TabIndex = 53;
            this.dspFuelSupplyPress.Maximum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
            this.dspFuelSupplyPress.ValueChanged += new System.EventHandler(this.TestInfo_ValueChanged);
            // 
            // label20
            // 
            this.label20.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.Location = new System.Drawing.Point(6, 38);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(220, 22);
            this.label20.TabIndex = 54;
            this.label20.Text = "@FuelSupplyTemperature (°C)";
            this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspFuelSupplyTemp
            // 
            this.dspFuelSupplyTemp.DecimalPlaces = 1;
            this.dspFuelSupplyTemp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspFuelSupplyTemp.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.dspFuelSupplyTemp.Location = new System.Drawing.Point(230, 37);
            this.dspFuelSupplyTemp.Name = "dspFuelSupplyTemp";
            this.dspFuelSupplyTemp.Size = new System.Drawing.Size(90, 22);
            this.dspFuelSupplyTemp.TabIndex = 55;
            this.dspFuelSupplyTemp.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.dspFuelSupplyTemp.Minimum = new decimal(new int[] {
            50,
            0,
            0,
            -2147483648});
            this.dspFuelSupplyTemp.ValueChanged += new System.EventHandler(this.TestInfo_ValueChanged);
            // 
            // dspGenLimtsPanel
            // 
            this.dspGenLimtsPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dspGenLimtsPanel.Controls.Add(this.label21);
            this.dspGenLimtsPanel.Controls.Add(this.dspGLimPercent);
            this.dspGenLimtsPanel.Controls.Add(this.dspButGLimOK);
            this.dspGenLimtsPanel.Location = new System.Drawing.Point(820, 504);
            this.dspGenLimtsPanel.Name = "dspGenLimtsPanel";
            this.dspGenLimtsPanel.Size = new System.Drawing.Size(200, 88);
            this.dspGenLimtsPanel.TabIndex = 56;
            this.dspGenLimtsPanel.Visible = false;
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(6, 6);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(186, 20);
            this.label21.TabIndex = 57;
            this.label21.Text = "@GeneralLimits (%)";
            this.label21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dspGLimPercent
            // 
            this.dspGLimPercent.DecimalPlaces = 1;
            this.dspGLimPercent.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspGLimPercent.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.dspGLimPercent.Location = new System.Drawing.Point(8, 34);
            this.dspGLimPercent.Name = "dspGLimPercent";
            this.dspGLimPercent.Size = new System.Drawing.Size(84, 22);
            this.dspGLimPercent.TabIndex = 58;
            this.dspGLimPercent.Maximum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            // 
            // dspButGLimOK
            // 
            this.dspButGLimOK.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspButGLimOK.Location = new System.Drawing.Point(100, 32);
            this.dspButGLimOK.Name = "dspButGLimOK";
            this.dspButGLimOK.Size = new System.Drawing.Size(90, 28);
            this.dspButGLimOK.TabIndex = 59;
            this.dspButGLimOK.Text = "@OK";
            this.dspButGLimOK.UseVisualStyleBackColor = true;
            this.dspButGLimOK.Click += new System.EventHandler(this.dspButGLimOK_Click);
            // 
            // MainTest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.dspTestInfoPanel);
            this.Controls.Add(this.dspSpeedFBPanel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.tableLayoutPanel6);
            this.Controls.Add(this.tableLayoutPanel5);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.tableLayoutPanel3);
            this.Controls.Add(this.dspTestSeqGrid);
            this.Controls.Add(this.dspCurrTestGrid);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.dspTableLayout);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.dspGenLimtsPanel);
            this.Name = "MainTest";
            this.Size = new System.Drawing.Size(1206, 597);
            ((System.ComponentModel.ISupportInitialize)(this.dspTestSeqGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspCurrTestGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspOverallStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspFuelSupplyPress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspFuelSupplyTemp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dspGLimPercent)).EndInit();
            this.dspTestInfoPanel.ResumeLayout(false);
            this.dspTestInfoPanel.PerformLayout();
            this.dspSpeedFBPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.dspTableLayout.ResumeLayout(false);
            this.dspTableLayout.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.dspGenLimtsPanel.ResumeLayout(false);
            this.dspGenLimtsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
