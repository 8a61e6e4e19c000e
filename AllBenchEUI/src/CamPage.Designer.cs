namespace AllBenchEUI
{
    partial class Cam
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Cam));
            this.dspCamPicture = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dspCamType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.dspCamPos = new System.Windows.Forms.NumericUpDown();
            this.CamPosLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dspCamPicture)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dspCamPos)).BeginInit();
            this.SuspendLayout();
            // 
            // dspCamPicture
            // 
            this.dspCamPicture.Image = ((System.Drawing.Image)(resources.GetObject("dspCamPicture.Image")));
            this.dspCamPicture.Location = new System.Drawing.Point(20, 20);
            this.dspCamPicture.Name = "dspCamPicture";
            this.dspCamPicture.Size = new System.Drawing.Size(460, 490);
            this.dspCamPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.dspCamPicture.TabIndex = 0;
            this.dspCamPicture.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dspCamType);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(488, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(351, 115);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // dspCamType
            // 
            this.dspCamType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dspCamType.Font = new System.Drawing.Font("Arial", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspCamType.FormattingEnabled = true;
            this.dspCamType.Items.AddRange(new object[] {
            "A242A114",
            "A242A131"});
            this.dspCamType.Location = new System.Drawing.Point(96, 55);
            this.dspCamType.Name = "dspCamType";
            this.dspCamType.Size = new System.Drawing.Size(157, 41);
            this.dspCamType.TabIndex = 3;
            this.dspCamType.SelectedIndexChanged += new System.EventHandler(this.dspCamType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(118, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(111, 22);
            this.label1.TabIndex = 0;
            this.label1.Text = "@CamType";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.dspCamPos);
            this.groupBox2.Controls.Add(this.CamPosLabel);
            this.groupBox2.Location = new System.Drawing.Point(489, 128);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(349, 382);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // dspCamPos
            // 
            this.dspCamPos.BackColor = System.Drawing.Color.White;
            this.dspCamPos.Font = new System.Drawing.Font("Arial Narrow", 60F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dspCamPos.Location = new System.Drawing.Point(121, 103);
            this.dspCamPos.Maximum = new decimal(new int[] {
            11,
            0,
            0,
            0});
            this.dspCamPos.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.dspCamPos.Name = "dspCamPos";
            this.dspCamPos.Size = new System.Drawing.Size(99, 99);
            this.dspCamPos.TabIndex = 2;
            this.dspCamPos.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.dspCamPos.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // CamPosLabel
            // 
            this.CamPosLabel.AutoSize = true;
            this.CamPosLabel.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CamPosLabel.Location = new System.Drawing.Point(118, 23);
            this.CamPosLabel.Name = "CamPosLabel";
            this.CamPosLabel.Size = new System.Drawing.Size(103, 22);
            this.CamPosLabel.TabIndex = 1;
            this.CamPosLabel.Text = "@CamPos";
            // 
            // Cam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(186)))), ((int)(((byte)(190)))));
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.dspCamPicture);
            this.Name = "Cam";
            this.Size = new System.Drawing.Size(856, 531);
            ((System.ComponentModel.ISupportInitialize)(this.dspCamPicture)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dspCamPos)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox dspCamPicture;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label CamPosLabel;
        private System.Windows.Forms.NumericUpDown dspCamPos;
        private System.Windows.Forms.ComboBox dspCamType;
    }
}
