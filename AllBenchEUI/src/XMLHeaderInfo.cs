/*
 * Reads, writes and checks the header block of the bench's XML data files: version, a per-kind
 * signature string and the installed and current UI culture. The constructor picks the GenericFile
 * subclass and expected signature from the file kind. AddToList wraps the four string properties
 * in GenericEntity entries addressed under the FileHeader path and registers them with that file,
 * so loading registers then reads, and saving fills the culture strings, registers, then saves.
 * Two static helpers read version and culture straight from a file without building a header
 * object.
 */
using System;
using Torvomex.Library;
using AllBenchEUI.TestDataTypes;
using System.IO;
using System.Windows.Forms;
using System.Globalization;


namespace AllBenchEUI
{
    // Header information (version, signature and culture) of the
    // generic xml data files.
    //---------------------------------------------------------------------
    public class XMLHeaderInfo
    {
        // XML xpath
        private const string FileHeader =  "/FileHeader[@FileHeader='1']/";

        // XML element names
        private const string N_Version = "Version";
        private const string N_Signature = "Signature";
        private const string N_InstalledLang = "InstalledLang";
        private const string N_CurrentLang = "CurrentLang";

        // Curent exisiting Header signature definitions
        private const string TestPlanSignXML = "HK1400-EUI/EUP Test Plan File";
        private const string SettingsSignXML = "HK1400-EUI/EUP Settings File";
        private const string OwnerSignXML = "HK1400-EUI/EUP Owner File";
        private const string InjectorSignXML = "HK1400-EUI/EUP Injector File";
        private const string ResultSignXML = "HK1400-EUI/EUP Results File";

        public GenericFile gf;

        /// <summary>
        /// These strings only seed the entities on the next AddToList call; the constructor sets
        /// them empty, apart from Signature, which it sets to the kind's constant.
        /// </summary>
        public string Version { get; set; }
        public string Signature { get; set; }
        public string InstalledLang { get; set; }
        public string CurrentLang { get; set; }
        /// <summary>
        /// Replaced on every AddToList call; ValidSignature reads sig.Entity after gf.Read, so
        /// loaded header values are taken from these rather than from the string properties.
        /// </summary>
        public GenericEntity<string> ver { get; set; }
        public GenericEntity<string> sig { get; set; }
        public GenericEntity<string> instLang { get; set; }
        public GenericEntity<string> currLang { get; set; }

        public enum FileType { Injector, TestPlan, Results, Settings, Owner };
        /// <summary>
        /// Lets ValidSignature rebuild the expected signature from the kind instead of from the
        /// public, writable Signature property.
        /// </summary>
        private FileType m_FileType;
        //-----------------------------------
        public XMLHeaderInfo(string xfile, FileType fType)
        {
            Version = string.Empty;
            Signature = string.Empty;
            InstalledLang = string.Empty;
            CurrentLang = string.Empty;

            m_FileType = fType;

            // Choose file signature type
            switch (fType)
            {
                // The default branch leaves gf null and Signature empty; each declared FileType
                // has its own case.
                default:
                    break;
                case FileType.Injector:
                    gf = new InjectorFile(xfile);
                    Signature = InjectorSignXML;
                    break;
                case FileType.TestPlan:
                    gf = new TestPlanFile(xfile);
                    Signature = TestPlanSignXML;
                    break;
                case FileType.Results:
                    gf = new ResultFile(xfile);
                    Signature = ResultSignXML;
                    break;
                case FileType.Settings:
                    gf = new SettingsFile(xfile);
                    Signature = SettingsSignXML;
                    break;
                case FileType.Owner:
                    gf = new OwnerFile(xfile);
                    Signature = OwnerSignXML;
                    break;
            }
        }

        //--------------------------------------------
        public bool ValidSignature()
        {
            string strSig = string.Empty;

            Narrative.ClearAll();
            // Loading must come first, because it creates the sig entity that the comparison at
            // the end reads.
            LoadXMLHeader();

            switch (m_FileType)
            {
                case FileType.Injector:
                    strSig = InjectorSignXML;
                    break;
                case FileType.TestPlan:
                    strSig = TestPlanSignXML;
                    break;
                case FileType.Results:
                    strSig = ResultSignXML;
                    break;
                case FileType.Settings:
                    strSig = SettingsSignXML;
                    break;
                case FileType.Owner:
                    strSig = OwnerSignXML;
                    break;
            }
            // Ordinal, case-sensitive equality, so a header holding another kind's signature text
            // returns false.
            return (sig.Entity == strSig);
        }

        //---------------------------------------------
        public void LoadXMLHeader()
        {
            // Entities are registered before Read so the file has targets to fill; each call adds
            // a fresh set of four.
            AddToList();
            gf.Read();
        }
        //---------------------------------------------
        public void SaveXMLHeader()
        {
            // Set before AddToList because each GenericEntity is built from the property's value
            // at that moment; the result is a culture name, a space and its LCID, such as "en-US
            // 1033". Version is not set here, so callers set it beforehand.
            InstalledLang = System.Globalization.CultureInfo.InstalledUICulture.Name +
                            " " + System.Globalization.CultureInfo.InstalledUICulture.LCID;
            CurrentLang = System.Globalization.CultureInfo.CurrentCulture.Name +
                            " " + System.Globalization.CultureInfo.CurrentCulture.LCID;
            AddToList();
            gf.Save();
        }
        //---------------------------------------------
        public void AddToList()
        {
            // generic entry format:
            // xpath/element/text(), attribute, type, extra
            try
            {
                // Each path is the FileHeader prefix plus an element name, e.g.
                // /FileHeader[@FileHeader='1']/Version. Any exception here is swallowed, so
                // entities after the failing step keep their earlier objects or stay null.
                ver = new GenericEntity<string>(Version);
                ver.Xpath = FileHeader + N_Version;
                gf.Add(ver);

                sig = new GenericEntity<string>(Signature);
                sig.Xpath = FileHeader + N_Signature;
                gf.Add(sig);

                instLang = new GenericEntity<string>(InstalledLang);
                instLang.Xpath = FileHeader + N_InstalledLang;
                gf.Add(instLang);

                currLang = new GenericEntity<string>(CurrentLang);
                currLang.Xpath = FileHeader + N_CurrentLang;
                gf.Add(currLang);

            }
            catch (Exception)
            {
            }
        }

        //---------------------------------------------
        /// <summary> Reads the file, extracts culture information 
        ///           value and returns the culture. </summary>
        /// <param name="file"> The file being read in. </param>
        /// <returns> Current culture used for writing current xml file.
        ///           Otherwise empty.</returns>
        public static string 
            GetCultureXMLFile(string file)
        {
            // pick out the culture value used for writing the xml file.
            XmlDatFile xdat = new XmlDatFile(file);
            // Unlike FileHeader, this path has no attribute filter; the stored "name LCID" value
            // is split on spaces and only the name is returned, so "en-US 1033" yields "en-US",
            // and an empty value yields an empty string.
            string sText = xdat.GetValue<string>("/FileHeader/CurrentLang");
            string[] sArray = sText.Split(' ');
            return sArray[0];
        }
        
        //---------------------------------------------
        /// <summary> Reads the file, extracts version information 
        ///           value and returns the version number. </summary>
        /// <param name="file"> The file being read in. </param>
        /// <returns> Current version value. Otherwise zero.</returns>
        public static double
            GetVersionXMLFile(string file)
        {
            double dResult = 0;
            XmlDatFile xdat = new XmlDatFile(file);
            string sVal = xdat.GetValue<string>("/FileHeader/Version");
            // TryParse uses the current culture's number format; a missing or unparseable version
            // gives 0.
            if (!Double.TryParse(sVal, out dResult))
            {
                dResult = 0;
            }
            return dResult;
        }
    }
}
