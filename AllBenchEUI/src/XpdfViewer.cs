/*
 * Shows a PDF inside a top-most form through an embedded Xpdf ActiveX viewer control, or shows a
 * red error message over it if loading fails. The constructor builds the controls, stores the path
 * and loads it only when the path is non-empty. A failed load is caught, its HRESULT is read and a
 * docked label is laid over the viewer. Closing the form tells the control to close the file.
 */
using System;
using System.Windows.Forms;
using Torvomex.Library;

namespace AllBenchEUI
{
    public class XpdfViewer : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private AxXpdfViewer.AxXpdfViewer axXpdfViewer1;

        private string m_pdfFile = "";
        /// <summary>
        /// Translated once, when the form is constructed, and used as the opening text of every
        /// load-failure message.
        /// </summary>
        private string errMsg = Torvomex.Library.Localise.Translate("@OpenPDFError");

        private enum m_errCodes
        {
            errBadCatalog = -2147220990,
            errBadPageNum = -2147220983,
            errBadPrinter = -2147220986,
            errBusy = -2147219989,
            errDamaged = -2147220989,
            errEncrypted = -2147220988,
            errFileIO = -2147220982,
            errHighlightFile = -2147220987,
            errOpenFile = -2147220991,
            errPermission = -2147220984,
            errPrinting = -2147220985,
        }

        public XpdfViewer(String pdfFile)
        {
            // Must run before LoadpdfFile, which uses the axXpdfViewer1 control created here.
            InitializeComponent();
            this.Text = Localise.Translate("@EquipmentSetup");
            m_pdfFile = pdfFile;
            // With an empty path no load is attempted, so the viewer stays blank and no error
            // label appears.
            if (m_pdfFile != "")
            {
                LoadpdfFile();
            }
        }

        private void LoadpdfFile()
        {
            try
            {
                axXpdfViewer1.loadFile(m_pdfFile);
            }
            catch (Exception ex)
            {
                // This is how to get the error code from a COM exception
                // It's probably not all that robust, but it works for this application.
                int errCode = System.Runtime.InteropServices.Marshal.GetHRForException(ex);

                String message = errMsg + "\n\n" + m_pdfFile + "\n\nError Code: " + errCode.ToString();
                showErrorLabel(message);
            }
        }

        private void showErrorLabel(String message)
        {
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            label.Text = message;
            label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            label.Font = new System.Drawing.Font("Arial", (float)15.75, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label.AutoSize = false;
            // Filling the client area means the Location set next does not decide where the label
            // shows.
            label.Dock = System.Windows.Forms.DockStyle.Fill;
            label.Location = new System.Drawing.Point(12, 315);
            label.ForeColor = System.Drawing.Color.Red;
            this.Controls.Add(label);
            // The viewer is also docked Fill, so the label must be raised above it to be seen.
            label.BringToFront();
        }

        private void XpdfViewer_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Runs from FormClosing, while the control still exists, so the file is released
            // before the form goes away.
            axXpdfViewer1.closeFile();
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AllBenchEUI.XpdfViewer));
            this.axXpdfViewer1 = new AxXpdfViewer.AxXpdfViewer();
            ((System.ComponentModel.ISupportInitialize)(this.axXpdfViewer1)).BeginInit();
            this.SuspendLayout();
            // 
            // axXpdfViewer1
            // 
            this.axXpdfViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axXpdfViewer1.Enabled = true;
            this.axXpdfViewer1.Location = new System.Drawing.Point(0, 0);
            this.axXpdfViewer1.Name = "axXpdfViewer1";
            this.axXpdfViewer1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axXpdfViewer1.OcxState")));
            this.axXpdfViewer1.Size = new System.Drawing.Size(593, 730);
            this.axXpdfViewer1.TabIndex = 0;
            // 
            // XpdfViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(593, 730);
            this.Controls.Add(this.axXpdfViewer1);
            this.Name = "XpdfViewer";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.XpdfViewer_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.axXpdfViewer1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
