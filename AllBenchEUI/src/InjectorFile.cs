/*
 * Wraps the injector settings file, rooted at InjectorSettings, and adds an xml-stylesheet
 * processing instruction for the fixed XSL path, but only when the base class reports the file as
 * new.
 */
using Torvomex.Library;
using AllBenchEUI.TestDataTypes;

namespace AllBenchEUI
{
    //*************************************************************
    // InjectorFile.
    //
    public class InjectorFile : GenericFile
    {
        // render in Internet Explorer
        private const string m_StyleSheet = @"type='text/xsl' href='file:///C:/Torvomex/Applications/HK1400-EUI-EUP/StyleSheets/Injector.xsl'";
        public InjectorFile(string fileName)
            : base(fileName, "InjectorSettings") 
        {
            if (bNewFile)
            {
                DF.AddProcessInstruction("xml-stylesheet", m_StyleSheet);
            }
        }
    }
}
