/*
 * Wraps the generic XML file for the Results root. When the file is new, a stylesheet instruction
 * is added so the results render in a browser. FileSelectDialog lets the user pick a results file,
 * checks its signature and opens it in Internet Explorer. It also remembers the file's folder for
 * the next dialog.
 */
#region Using directives

using System;
using Torvomex.Library;
using System.Windows.Forms;

#endregion

namespace AllBenchEUI
{
  class ResultFile : GenericFile
  {
    public ResultFile(string fileName)
      : base(fileName, "Results")
    {

      // The stylesheet instruction is added only to new files, so reopening an existing file does
      // not add a duplicate.
      if (bNewFile)
      {
        DF.AddProcessInstruction("xml-stylesheet", m_StyleSheet);
      }
    }

    public static void FileSelectDialog()
    {
      OpenFileDialog m_Dlg = new OpenFileDialog();

      // Starts in the configured results folder until a valid file has been opened.
      m_Dlg.InitialDirectory = m_CurrDir == string.Empty ? ProgEnviron.ResultsPath : m_CurrDir;
      m_Dlg.Filter = "Result Files |*.xml";

      if (m_Dlg.ShowDialog() == DialogResult.OK)
      {
        try
        {
          string filename = m_Dlg.FileName;

          XMLHeaderInfo header = new XMLHeaderInfo(filename, XMLHeaderInfo.FileType.Results);

          if (header.ValidSignature())
          {
            m_CurrDir = System.IO.Path.GetDirectoryName(filename);

            System.Diagnostics.Process.Start("iexplore.exe", filename);
          }
          else
          {
            Narrative.Message(Localise.Translate("@XMLSignError"));
          }
        }
        catch (Exception ex)
        {
          Narrative.Message(ex.Message);
        }
      }
    }

    static string m_CurrDir = string.Empty;

    const string m_StyleSheet = "type='text/xsl' " +
      "href='file:///" + "C:/Torvomex/Applications/HK1400-EUI-EUP/StyleSheets/Results.xsl" + "'";

  }
}
