// Stand-in for the ActiveX PDF viewer control AxXpdfViewer.AxXpdfViewer (the Xpdf ActiveX viewer
// is not available here). It renders nothing: a readable PDF shows its name and size; a missing,
// unreadable or non-PDF file fails like the real control, with a COM error whose HResult is one
// of the viewer's error codes (see XpdfViewer.cs), so Marshal.GetHRForException gives it.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace AxXpdfViewer
{
    public class AxXpdfViewer : Control, ISupportInitialize
    {
        public const int errOpenFile = -2147220991;     // couldn't open the file
        public const int errDamaged = -2147220989;      // not a PDF file, or a damaged one

        private readonly Label m_info = new Label();

        public AxXpdfViewer()
        {
            m_info.Dock = DockStyle.Fill;
            m_info.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(m_info);
        }

        /// <summary>The ActiveX control's saved state; kept, not used.</summary>
        public AxHost.State OcxState { get; set; }

        public void loadFile(string fileName)
        {
            byte[] head = new byte[5];
            int read;
            try
            {
                using (FileStream fs = File.OpenRead(fileName))
                {
                    read = fs.Read(head, 0, head.Length);
                }
            }
            catch (Exception ex)
            {
                throw new COMException("couldn't open the PDF file: " + ex.Message, errOpenFile);
            }
            if (read < head.Length || Encoding.ASCII.GetString(head) != "%PDF-")
            {
                throw new COMException("not a PDF file: " + fileName, errDamaged);
            }
            m_info.Text = Path.GetFileName(fileName) + "\n" + new FileInfo(fileName).Length + " bytes";
        }

        public void closeFile()
        {
            m_info.Text = string.Empty;
        }

        public void BeginInit() { }

        public void EndInit() { }
    }
}
