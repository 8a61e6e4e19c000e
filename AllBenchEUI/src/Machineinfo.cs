using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using System.IO;
using System.Xml.Serialization;

using Torvomex.Library;
using AllBenchEUI.TestDataTypes;


namespace AllBenchEUI
{
    /// <summary>
    /// Loads / changes /Saves Machineinfo.XML file 
    /// read on start-up into public static variables
    /// Written on program closure.
    /// </summary>
    public static class Machineinfo
    {
        // The XML version to assume for this file.
        private const string XMLFILEVER = "1.01";
        private const string defaultLanguage = "EN";
        //======= EXTERNAL INTERFACING CONSTANTS ===========
        // The following strings reflect the between file node names 
        // and need to change only if the location of the value within
        // the file needs to change.
        
        // Machine config file Node Names.
        private const string N_IntegralPeriod = "IntegralPeriod";
        private const string N_HeatFactor = "HeatFactor";
        private const string N_CoolFactor = "CoolFactor";
        private const string N_IPAddress = "IPAddress";
        private const string N_NetPort = "NetPort";
        private const string N_LanguageID = "LanguageID";
        private const string N_ThermalLoadValue = "ThermalLoadValue";
        private const string N_ThermalSampleTime = "ThermalSampleTime";
        #region VARIABLES

        // Machine infomation

        private static string MachineFileName;
        public static double IntegralPeriod = 0.0;
        public static double HeatFactor = 0.0;
        public static double CoolFactor = 0.0;
        public static string IPAddress = "0.0.0.0";
        public static int NetPort = 0;
        public static string Language = defaultLanguage;
        #endregion VARIABLES

        #region CONSTRUCTION/CLOSE
        // read on start-up
        // Written on program closure.
        static Machineinfo()
        {
            // The file name must be set before LoadData, because the static constructor runs on
            // first access to any member of this class.
            MachineFileName = ProgEnviron.MachineFile;
            // The save is tied to application exit, so settings changed at run time are written
            // back only when the program closes, and only over a file that was read.
            if (LoadData())
                Application.ApplicationExit += new EventHandler(SaveOnApplicationExit);
        }
        #endregion CONSTRUCTION/CLOSE

        #region IOMETHODS
        /// <summary>
        /// Load the machine info File.
        /// </summary>
        public static bool LoadData()
        {
            // Use the culture the settings XML file is formatted in,
            // whatever the current users settings are. The OS needs to know what version of culture
            // is required to decode the current contents of the XML file.

            CultureInfo origCulture = Thread.CurrentThread.CurrentCulture;
            
            bool result = true;
            try
            {
                string culture;
                // The file's own culture is applied while parsing, so decimal separators in the
                // doubles match the file and not the user's locale.
                culture = XMLHeaderInfo.GetCultureXMLFile(MachineFileName);
                Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                

                XMLHeaderInfo xmlHeader = new XMLHeaderInfo(MachineFileName, XMLHeaderInfo.FileType.Settings);


                // Values are read only from a file with a valid Settings signature. Otherwise the
                // defaults stay and the user is told.
                if (xmlHeader.ValidSignature())
                {
                    SettingsFile setData = new SettingsFile(MachineFileName);
                    GenericEntity<double> entityIntegralPeriod = new GenericEntity<double>();
                    entityIntegralPeriod.Xpath = N_IntegralPeriod;
                    setData.Add(entityIntegralPeriod);

                    GenericEntity<double> entityHeatFactor = new GenericEntity<double>();
                    entityHeatFactor.Xpath = N_HeatFactor;
                    setData.Add(entityHeatFactor);

                    GenericEntity<double> entityCoolFactor = new GenericEntity<double>();
                    entityCoolFactor.Xpath = N_CoolFactor;
                    setData.Add(entityCoolFactor);

                    GenericEntity<double> entityThermalLoad = new GenericEntity<double>();
                    entityThermalLoad.Xpath = N_ThermalLoadValue;
                    setData.Add(entityThermalLoad);

                    GenericEntity<double> entityThermalTime = new GenericEntity<double>();
                    entityThermalTime.Xpath = N_ThermalSampleTime;
                    setData.Add(entityThermalTime);

                    GenericEntity<string> entityIPAddress = new GenericEntity<string>();
                    entityIPAddress.Xpath = N_IPAddress;
                    setData.Add(entityIPAddress);

                    GenericEntity<int> entityNetPort = new GenericEntity<int>();
                    entityNetPort.Xpath = N_NetPort;
                    setData.Add(entityNetPort);

                    GenericEntity<string> entityLanguage = new GenericEntity<string>();
                    entityLanguage.Xpath = N_LanguageID;
                    setData.Add(entityLanguage);
                    // Every entity must be added before this single Read call fills them all.
                    setData.Read();



                    IntegralPeriod = entityIntegralPeriod.Entity;
                    HeatFactor = entityHeatFactor.Entity;
                    CoolFactor = entityCoolFactor.Entity;

                    // The two thermal values belong to AppDat, not to this class, but they are
                    // stored in the same file.
                    AppDat.ThermalLoad = entityThermalLoad.Entity;
                    AppDat.LastSampleTime = entityThermalTime.Entity;

                    IPAddress = entityIPAddress.Entity;
                    NetPort = entityNetPort.Entity;
                    Language = entityLanguage.Entity;                    
                    // A missing LanguageID node leaves the entity null. The code falls back to
                    // "EN" so later code never sees a null language.
                    if (Language == null)
                    {
                        // we cant have null strings.
                        Language = defaultLanguage;
                    }
                }
                else
                {
                    // Invalid signature.
                    result = false;
                    Narrative.Message(Localise.Translate("@XMLSignError"));
                }                
            }
             catch (Exception ex)
            {
                result = false;
                
                // Errors are shown to the user rather than rethrown, so a faulty file never stops
                // the static constructor.
                MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                
             }
            finally
            {
                // old culture.
                Thread.CurrentThread.CurrentCulture = origCulture;
            }
            
            return result;
        }
        #endregion IOMETHODS


        #region STOREMETHODS
        // Hard Settings
        /// <summary>
        /// Store the contents to file.
        /// </summary>
        public static void StoreData()
        {
            try
            {
                // The old file is deleted first so the new header and values start from an empty
                // file. If a later step fails, the old settings are already gone.
                if (File.Exists(MachineFileName))
                {
                    File.Delete(MachineFileName);
                }
                
                XMLHeaderInfo xmlHeader = new XMLHeaderInfo(MachineFileName, XMLHeaderInfo.FileType.Settings);
                xmlHeader.Version = XMLFILEVER;
                // The header must exist before SettingsFile opens the file to add the data.
                xmlHeader.SaveXMLHeader();

                SettingsFile setData = new SettingsFile(MachineFileName);
                // File exists now add data.
                
                setData.Add(new GenericEntity<double>(IntegralPeriod) { Xpath = N_IntegralPeriod });
                setData.Add(new GenericEntity<double>(HeatFactor) { Xpath = N_HeatFactor });
                setData.Add(new GenericEntity<double>(CoolFactor) { Xpath = N_CoolFactor });
                // Values are written in the current thread culture, not the culture restored in
                // LoadData.
                setData.Add(new GenericEntity<double>(AppDat.ThermalLoad) { Xpath = N_ThermalLoadValue });
                setData.Add(new GenericEntity<double>(AppDat.LastSampleTime) { Xpath = N_ThermalSampleTime });
                setData.Add(new GenericEntity<string>(IPAddress) { Xpath = N_IPAddress });
                setData.Add(new GenericEntity<int>(NetPort) { Xpath = N_NetPort });
                setData.Add(new GenericEntity<string>(Language) { Xpath = N_LanguageID });
                setData.Save();
             }
             catch (Exception ex)
            {
                // Unexpected error during the storage proceedure, display so can find out what the problem is.
                 MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
             }
                      
        }

        #endregion STOREMETHODS
        #region EVENTS

        /// <summary>
        /// Writes the machine file only on successful closure.
        /// </summary>
        private static void SaveOnApplicationExit(object sender, System.EventArgs e)
        {
            StoreData();
        }
        
        #endregion EVENTS




    }
}
