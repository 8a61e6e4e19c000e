using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace AllBenchEUI
{
    public class TestPlanFile : GenericFile
    {
        const string m_TestplansDir = @"C:\Torvomex\Applications\HK1400-EUI-EUP\Testplans\";

        const string m_StyleSheet = @"type='text/xsl' href='file:///C:/Torvomex/Applications/HK1400-EUI-EUP/StyleSheets/TestPlan.xsl'";

        /// <summary>
        /// Shared by every call to FileSelectDialog; empty until a file has been picked, then holds
        /// the folder of the last chosen file.
        /// </summary>
        static string m_CurrDir = string.Empty;

        public TestPlanFile(string fileName)
            : base(fileName, "Testplans")
        {
            // The stylesheet instruction is added only when the base class flags the file as new,
            // so existing files are not given another one.
            if (bNewFile)
            {
                DF.AddProcessInstruction("xml-stylesheet", m_StyleSheet);
            }
        }

        public static void FileSelectDialog()
        {
            OpenFileDialog ofDlg = new OpenFileDialog();
            ofDlg.InitialDirectory = (m_CurrDir == string.Empty) ? m_TestplansDir : m_CurrDir;
            ofDlg.Filter = "Testplan Files |*.xml";

            if (ofDlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    string sFile = ofDlg.FileName;
                    // The folder is recorded before the launch, so a failed Process.Start still
                    // leaves the next dialog opening there.
                    m_CurrDir = Path.GetDirectoryName(sFile);
                    Process.Start( "iexplore.exe", sFile);
                }
                catch (Exception ex)
                {
                    // Launch failures are shown as a message instead of propagating to the caller.
                    Torvomex.Library.Narrative.Message(ex.Message);
                }
            }
        }
    }
}
