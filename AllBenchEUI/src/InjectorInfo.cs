/*
 * Holds one injector's settings and moves them to and from an XML injector file whose path is
 * fixed at construction. LoadData switches the thread culture to the file's culture and checks the
 * header signature. It then registers typed entities for the General section at instance 1 and the
 * Actuator section at instance vID, reads them in one pass, copies them into the properties, and
 * adjusts the cable ID and the piezo charge time-out. StoreData writes the header first and then
 * registers the same entries with the current values and saves them; the General entries are
 * written only when vID is 1. Both methods catch every exception and show it in a message box
 * instead of throwing.
 */
using System;
using Torvomex.Library;
using AllBenchEUI.TestDataTypes;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;

namespace AllBenchEUI
{
    //************************************************************
    // Injector data.
    public class InjectorInfo
    {
        /// <summary>
        /// Version written into the header by StoreData. LoadData compares the version it reads
        /// against 1.01 to decide whether RespSD and RespMin exist.
        /// </summary>
        private const string XMLFILEVER = "1.01";

        // name of the generic file entries
        private const string General = "General";
        /// <summary>
        /// Section name for the per-actuator entries, whose instance index is the vID passed to
        /// LoadData or StoreData.
        /// </summary>
        private const string Actuator = "Actuator";

        // minimum piezo charge phase time-out in ms
        private const double MinPiezoCharGatePhase = 100;

        // Members
        private double m_FileVersion;
        /// <summary>
        /// The one path used by both LoadData and StoreData. It is set only by the constructor.
        /// </summary>
        private string mInjFilePath = string.Empty;

        public string ManuType { get; set; }
        public string SelectType { get; set; }
        public string TypeName { get; set; }
        public int TypeID { get; set; }
        public string CamType { get; set; }
        public int CamPos { get; set; }
        public int CableID { get; set; }
        public Time  IntegralPeriod { get; set; }
        public double HeatFactor { get; set; }
        public double CoolFactor { get; set; }
        public string FileName { get; set; }

        // Actuator ID Specific
        public bool ActEnabled { get; set; }
        /// <summary>
        /// This and the properties below are read from the Actuator section for the given vID, so
        /// one object carries a single actuator's data together with the General data.
        /// </summary>
        public bool Piezo { get; set; }
        public Angle CamOff { get; set; }
        public Voltage SupplyVoltage { get; set; }
        public Current PullInCurrent { get; set; }
        public Current HoldCurrent { get; set; }
        public Time MaxPullInWidth { get; set; }
        public Voltage PiezoMaxCharVolts { get; set; }
        public Current PiezoCharDisCurrent { get; set; }
        /// <summary>
        /// After a successful load this is never below 100 ms, because LoadData raises smaller
        /// values.
        /// </summary>
        public Time PiezoCharPhaseTimeOut { get; set; }
        public Resistance MaxResist { get; set; }
        public Resistance MinResist { get; set; }
        public Angle MaxPulseAngle { get; set; }
        public Angle MinOverlapAngle { get; set; }
        public Speed MaxSpeed { get; set; }
        public Time ReactionTime { get; set; }
        /// <summary>
        /// ResponseSD and ResponseMinimum are set by LoadData only for files of version 1.01 or
        /// later. With older files they keep whatever they held before.
        /// </summary>
        public double ResponseSD { get; set; }
        public Time ResponseMinimum { get; set; }
        /// <summary>
        /// Holds the library's default bounds until a successful LoadData replaces them with bounds
        /// built from MaxResist and MinResist.
        /// </summary>
        public SIBounds<Resistance> ResistanceLimits { get; set; }

        //---------------------------------------------------------------------
        public InjectorInfo(string injFilePath)
        {
            // The path is not checked here. A missing or bad file shows up only when LoadData or
            // StoreData runs.
            mInjFilePath = injFilePath;
            ResistanceLimits = SIDataFactory.Bounds<Resistance>();
        }

        //---------------------------------------------------------------------
        public bool LoadData(int vID)
        {
            // The caller's culture is captured here and restored in the finally block, so the
            // thread culture only changes while this file is being read.
            CultureInfo cul = Thread.CurrentThread.CurrentCulture;
            // Stays true unless the signature check fails or an exception is caught.
            bool bOK = true;
            try
            {
                //------------------------------------------------
                // Check whether to update culture using current
                // injector data file culture information.
                string sCulture = XMLHeaderInfo.GetCultureXMLFile(mInjFilePath);
                // Values in the file are parsed under the culture it was written with, so a file
                // saved with a decimal comma reads back correctly on a machine that uses a decimal
                // point. An empty or unknown culture name makes this constructor throw, which ends
                // up in the catch below and fails the load.
                Thread.CurrentThread.CurrentCulture = new CultureInfo(sCulture);

                //------------------------------------------------
                // Get version information
                m_FileVersion = XMLHeaderInfo.GetVersionXMLFile(mInjFilePath);

                // The header object is built for the Injector file type, which is the type
                // ValidSignature checks against.
                XMLHeaderInfo xi = new XMLHeaderInfo(mInjFilePath,
                    XMLHeaderInfo.FileType.Injector);

                // ValidSignature reads the header itself, so the file is opened once for the
                // header and again below for the data entries.
                if (xi.ValidSignature())
                {
                    // Each entity is registered with its section, instance index and element name
                    // before Read; Read then fills every registered entity in one pass, so an
                    // entity added after Read keeps its default value.
                    InjectorFile injFile = new InjectorFile(mInjFilePath);

                    //------------------------------------------------
                    // general data items
                    GenericEntity<string> ManuTypeEntity = new GenericEntity<string>(
                        General, 1, "ManuType", Entity.FT.None);
                    // Every General entry is registered at instance 1 whatever vID is, so all
                    // actuators of a file share one set of general data.
                    injFile.Add(ManuTypeEntity);

                    GenericEntity<string> SelectTypeEntity = new GenericEntity<string>(
                        General, 1, "SelectType", Entity.FT.None);
                    injFile.Add(SelectTypeEntity);

                    GenericEntity<string> TypeNameEntity = new GenericEntity<string>(
                        General, 1, "TypeName", Entity.FT.None);
                    injFile.Add(TypeNameEntity);

                    GenericEntity<int> TypeIDEntity = new GenericEntity<int>(
                        General, 1, "TypeID", Entity.FT.None);
                    injFile.Add(TypeIDEntity);

                    GenericEntity<string> CamTypeEntity = new GenericEntity<string>(
                        General, 1, "CamType", Entity.FT.None);
                    injFile.Add(CamTypeEntity);
                
                    GenericEntity<int> CamPosEntity = new GenericEntity<int>(
                        General, 1, "CamPos", Entity.FT.None);
                    injFile.Add(CamPosEntity);

                    GenericEntity<int> CableIDEntity = new GenericEntity<int>(
                        General, 1, "CableID", Entity.FT.None);
                    injFile.Add(CableIDEntity);

                    GenericEntity<Time> IntegralPeriodEntity = new GenericEntity<Time>(
                        General, 1, "IntegralPeriod", Entity.FT.None);
                    injFile.Add(IntegralPeriodEntity);

                    GenericEntity<double> HeatFactorEntity = new GenericEntity<double>(
                        General, 1, "HeatFactor", Entity.FT.None);
                    injFile.Add(HeatFactorEntity);

                    GenericEntity<double> CoolFactorEntity = new GenericEntity<double>(
                        General, 1, "CoolFactor", Entity.FT.None);
                    injFile.Add(CoolFactorEntity);

                    GenericEntity<string> FileNameEntity = new GenericEntity<string>(
                        General, 1, "FileName", Entity.FT.None);
                    injFile.Add(FileNameEntity);

                    // New Data Entries Added in Version 1.01
                    GenericEntity<double> RespSdEntity = null;
                    GenericEntity<Time> RespMinEntity = null;
                    // The check is on the numeric version from the header. A 1.0 file skips this
                    // block, both entities stay null, and the same condition at the copy step
                    // keeps them from being read.
                    if (m_FileVersion >= 1.01)
                    {
                        RespSdEntity = new GenericEntity<double>(
                            General, 1, "RespSD", Entity.FT.None);
                        injFile.Add(RespSdEntity);

                        RespMinEntity = new GenericEntity<Time>(
                            General, 1, "RespMin", Entity.FT.None);
                        injFile.Add(RespMinEntity);
                    }

                    // injector actuator data (actuator specific data)
                    GenericEntity<Voltage> SupplyVoltageEntity = new GenericEntity<Voltage>(
                        Actuator, vID, "SupplyVoltage", Entity.FT.None);
                    // Actuator entries use vID as their instance index, so LoadData(2) reads the
                    // second actuator's entries while the General data still comes from instance
                    // 1.
                    injFile.Add(SupplyVoltageEntity);

                    GenericEntity<bool> ActEnabledEntity = new GenericEntity<bool>(
                        Actuator, vID, "ActEnabled", Entity.FT.None);
                    injFile.Add(ActEnabledEntity);

                    GenericEntity<bool> PiezoEntity = new GenericEntity<bool>(
                        Actuator, vID, "Piezo", Entity.FT.None);
                    injFile.Add(PiezoEntity);

                    GenericEntity<Angle> CamOffEntity = new GenericEntity<Angle>(
                        Actuator, vID, "CamOff", Entity.FT.None);
                    injFile.Add(CamOffEntity);

                    GenericEntity<Current> PullInCurrentEntity = new GenericEntity<Current>(
                        Actuator, vID, "PullInCurrent", Entity.FT.None);
                    injFile.Add(PullInCurrentEntity);

                    GenericEntity<Current> HoldCurrentEntity = new GenericEntity<Current>(
                        Actuator, vID, "HoldCurrent", Entity.FT.None);
                    injFile.Add(HoldCurrentEntity);

                    GenericEntity<Time> MaxPullInWidthEntity = new GenericEntity<Time>(
                        Actuator, vID, "MaxPullInWidth", Entity.FT.None);
                    injFile.Add(MaxPullInWidthEntity);

                    GenericEntity<Voltage> PiezoMaxCharVoltsEntity = new GenericEntity<Voltage>(
                        Actuator, vID, "PiezoMaxCharVolts", Entity.FT.None);
                    injFile.Add(PiezoMaxCharVoltsEntity);

                    GenericEntity<Current> PiezoCharDisCurrentEntity = new GenericEntity<Current>(
                        Actuator, vID, "PiezoCharDisCurrent", Entity.FT.None);
                    injFile.Add(PiezoCharDisCurrentEntity);

                    GenericEntity<Time> PiezoCharPhaseTimeOutEntity = new GenericEntity<Time>(
                        Actuator, vID, "PiezoCharPhaseTimeOut", Entity.FT.None);
                    injFile.Add(PiezoCharPhaseTimeOutEntity);

                    GenericEntity<Resistance> MaxResistEntity = new GenericEntity<Resistance>(
                        Actuator, vID, "MaxResist", Entity.FT.None);
                    injFile.Add(MaxResistEntity);

                    GenericEntity<Resistance> MinResistEntity = new GenericEntity<Resistance>(
                        Actuator, vID, "MinResist", Entity.FT.None);
                    injFile.Add(MinResistEntity);

                    GenericEntity<Angle> MaxPulseAngleEntity = new GenericEntity<Angle>(
                        Actuator, vID, "MaxPulseAngle", Entity.FT.None);
                    injFile.Add(MaxPulseAngleEntity);

                    GenericEntity<Angle> MinOverlapAngleEntity = new GenericEntity<Angle>(
                        Actuator, vID, "MinOverlapAngle", Entity.FT.None);
                    injFile.Add(MinOverlapAngleEntity);

                    GenericEntity<Speed> MaxSpeedEntity = new GenericEntity<Speed>(
                        Actuator, vID, "MaxSpeed", Entity.FT.None);
                    injFile.Add(MaxSpeedEntity);

                    GenericEntity<Time> ReactionTimeEntity = new GenericEntity<Time>(
                        Actuator, vID, "ReactionTime", Entity.FT.None);
                    injFile.Add(ReactionTimeEntity);

                    // Read has to run after every Add and before any Entity value is copied out
                    // below.
                    injFile.Read();

                    // These are plain copies of what Read filled in. An entity that Read did not
                    // fill keeps its default value, such as null for strings or 0 for ints.
                    ManuType = ManuTypeEntity.Entity;
                    SelectType = SelectTypeEntity.Entity;
                    TypeName = TypeNameEntity.Entity;
                    TypeID = TypeIDEntity.Entity;
                    CamType = CamTypeEntity.Entity;
                    CamPos = CamPosEntity.Entity;
                    CableID = CableIDEntity.Entity;
                    IntegralPeriod = IntegralPeriodEntity.Entity;
                    HeatFactor = HeatFactorEntity.Entity;
                    CoolFactor = CoolFactorEntity.Entity;
                    FileName = FileNameEntity.Entity;
                    
                    // Actuator values are copied in the same way. A failed load leaves the
                    // properties as they were, because every failure path skips this block.
                    SupplyVoltage = SupplyVoltageEntity.Entity;
                    ActEnabled = ActEnabledEntity.Entity;
                    Piezo = PiezoEntity.Entity;
                    CamOff = CamOffEntity.Entity;
                    PullInCurrent = PullInCurrentEntity.Entity;
                    HoldCurrent = HoldCurrentEntity.Entity;
                    MaxPullInWidth = MaxPullInWidthEntity.Entity;
                    PiezoMaxCharVolts = PiezoMaxCharVoltsEntity.Entity;
                    PiezoCharDisCurrent = PiezoCharDisCurrentEntity.Entity;
                    PiezoCharPhaseTimeOut = PiezoCharPhaseTimeOutEntity.Entity;
                    MaxResist = MaxResistEntity.Entity;
                    MinResist = MinResistEntity.Entity;
                    MaxPulseAngle = MaxPulseAngleEntity.Entity;
                    MinOverlapAngle = MinOverlapAngleEntity.Entity;
                    MaxSpeed = MaxSpeedEntity.Entity;
                    ReactionTime = ReactionTimeEntity.Entity;

                    // Entries only present from version 1.01
                    if (m_FileVersion >= 1.01)
                    {
                        // The entities are non-null here because they were created under the same
                        // version condition.
                        ResponseSD = RespSdEntity.Entity;
                        ResponseMinimum = RespMinEntity.Entity;
                    }

                    // ResistanceLimits is rebuilt from the loaded values, replacing the default
                    // bounds made in the constructor. It takes the maximum first and the minimum
                    // second.
                    ResistanceLimits = new SIBounds<Resistance>(MaxResist, MinResist);

                    // A cable ID of 0 or less, which includes a missing entry read as int 0, is
                    // raised to 1.
                    if (CableID < 1)
                    {
                        CableID = 1;        // Make single injector SCS work
                    }

                    // Validate Piezo charge time-out
                    double dVal = PiezoCharPhaseTimeOut.GetValueAs(Time.Units.Milliseconds);

                    // The loaded time-out is compared in milliseconds. For example, 50 ms becomes
                    // 100 ms, while 100 ms or more is kept unchanged.
                    if (dVal < MinPiezoCharGatePhase)
                    {   // error - minimum time-out is 100ms
                        // Only the in-memory value is raised. The file keeps its value until
                        // StoreData writes this object back.
                        PiezoCharPhaseTimeOut = new Time(MinPiezoCharGatePhase, Time.Units.Milliseconds);
                    }
                }
                else
                {
                    // The culture switch made above is still undone by the finally block.
                    bOK = false;
                    // A wrong signature returns false without copying anything, so every property
                    // keeps its previous value.
                    Narrative.Message(Localise.Translate("@XMLSignError"));
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown with the translated settings-file caption and an
                // error icon.
                bOK = false;
                // Any exception, including a bad culture name or a read failure, is shown to the
                // user and turns into a false result rather than being thrown to the caller.
                MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This restores the caller's culture on every path, including the early failure
                // paths.
                Thread.CurrentThread.CurrentCulture = cul;
            }
            // True only when the signature was valid and every step after it ran without throwing.
            return bOK;
        }

        //---------------------------------------------------------------------
        public void StoreData(int vID)
        {
            // Unlike LoadData, this does not change the thread culture, so values are written
            // under the caller's current culture.
            try
            {
                // write file header
                XMLHeaderInfo xi = new XMLHeaderInfo(mInjFilePath, 
                    XMLHeaderInfo.FileType.Injector);

                // The header always carries the current format version, so RespSD and RespMin are
                // written below and a later load reads them.
                xi.Version = XMLFILEVER;
                // The header is saved before the data, and the data file is opened afterwards, so
                // it sees the header on disk.
                xi.SaveXMLHeader();

                // This is a second handle on the same path, opened after the header save.
                InjectorFile injFile = new InjectorFile(mInjFilePath);
                // general data items

                if (vID == 1)
                {
                    // General entries are written only for vID 1. Saving any other actuator writes
                    // only its Actuator entries. Inside this block vID is 1, so these instances
                    // match the literal 1 used for the later General entries.
                    GenericEntity<string> ManuTypeEntity = new GenericEntity<string>(
                        ManuType, General, vID, "ManuType", Entity.FT.None);
                    injFile.Add(ManuTypeEntity);

                    GenericEntity<string> SelectTypeEntity = new GenericEntity<string>(
                        SelectType, General, vID, "SelectType", Entity.FT.None);
                    injFile.Add(SelectTypeEntity);

                    GenericEntity<string> TypeNameEntity = new GenericEntity<string>(
                        TypeName, General, vID, "TypeName", Entity.FT.None);
                    injFile.Add(TypeNameEntity);

                    GenericEntity<int> TypeIDEntity = new GenericEntity<int>(
                        TypeID, General, vID, "TypeID", Entity.FT.None);
                    injFile.Add(TypeIDEntity);

                    // The literal 1 places these entries in the same General instance that
                    // LoadData reads from.
                    GenericEntity<string> CamTypeEntity = new GenericEntity<string>(
                        CamType, General, 1, "CamType", Entity.FT.None);
                    injFile.Add(CamTypeEntity);

                    GenericEntity<int> CamPosEntity = new GenericEntity<int>(
                        CamPos, General, 1, "CamPos", Entity.FT.None);
                    injFile.Add(CamPosEntity);

                    GenericEntity<int> CableIDEntity = new GenericEntity<int>(
                        CableID, General, 1, "CableID", Entity.FT.None);
                    injFile.Add(CableIDEntity);

                    GenericEntity<Time> IntegralPeriodEntity = new GenericEntity<Time>(
                        IntegralPeriod, General, 1, "IntegralPeriod", Entity.FT.None);
                    injFile.Add(IntegralPeriodEntity);

                    GenericEntity<double> HeatFactorEntity = new GenericEntity<double>(
                        HeatFactor, General, 1, "HeatFactor", Entity.FT.None);
                    injFile.Add(HeatFactorEntity);

                    GenericEntity<double> CoolFactorEntity = new GenericEntity<double>(
                        CoolFactor, General, 1, "CoolFactor", Entity.FT.None);
                    injFile.Add(CoolFactorEntity);

                    GenericEntity<string> FileNameEntity = new GenericEntity<string>(
                        FileName, General, 1, "FileName", Entity.FT.None);
                    injFile.Add(FileNameEntity);

                    // RespSD and RespMin are always written, which matches the header version of
                    // 1.01 set above.
                    GenericEntity<double> RespSdEntity = new GenericEntity<double>(
                        ResponseSD, General, 1, "RespSD", Entity.FT.None);
                    injFile.Add(RespSdEntity);

                    GenericEntity<Time> RespMinEntity = new GenericEntity<Time>(
                        ResponseMinimum, General, 1, "RespMin", Entity.FT.None);
                    injFile.Add(RespMinEntity);
                }

                // injector actuator data
                GenericEntity<Voltage> SupplyVoltageEntity = new GenericEntity<Voltage>(
                    SupplyVoltage, Actuator, vID, "SupplyVoltage", Entity.FT.None);
                // Actuator entries are written under instance vID, the same index LoadData uses
                // for that actuator. A file holding several actuators is filled by one StoreData
                // call per vID.
                injFile.Add(SupplyVoltageEntity);

                GenericEntity<bool> ActEnabledEntity = new GenericEntity<bool>(
                    ActEnabled, Actuator, vID, "ActEnabled", Entity.FT.None);
                injFile.Add(ActEnabledEntity);

                GenericEntity<bool> PiezoEntity = new GenericEntity<bool>(
                    Piezo, Actuator, vID, "Piezo", Entity.FT.None);
                injFile.Add(PiezoEntity);

                GenericEntity<Angle> CamOffEntity = new GenericEntity<Angle>(
                    CamOff, Actuator, vID, "CamOff", Entity.FT.None);
                injFile.Add(CamOffEntity);

                GenericEntity<Current> PullInCurrentEntity = new GenericEntity<Current>(
                    PullInCurrent, Actuator, vID, "PullInCurrent", Entity.FT.None);
                injFile.Add(PullInCurrentEntity);

                GenericEntity<Current> HoldCurrentEntity = new GenericEntity<Current>(
                    HoldCurrent, Actuator, vID, "HoldCurrent", Entity.FT.None);
                injFile.Add(HoldCurrentEntity);

                GenericEntity<Time> MaxPullInWidthEntity = new GenericEntity<Time>(
                    MaxPullInWidth, Actuator, vID, "MaxPullInWidth", Entity.FT.None);
                injFile.Add(MaxPullInWidthEntity);

                GenericEntity<Voltage> PiezoMaxCharVoltsEntity = new GenericEntity<Voltage>(
                    PiezoMaxCharVolts, Actuator, vID, "PiezoMaxCharVolts", Entity.FT.None);
                injFile.Add(PiezoMaxCharVoltsEntity);

                GenericEntity<Current> PiezoCharDisCurrentEntity = new GenericEntity<Current>(
                    PiezoCharDisCurrent, Actuator, vID, "PiezoCharDisCurrent", Entity.FT.None);
                injFile.Add(PiezoCharDisCurrentEntity);

                GenericEntity<Time> PiezoCharPhaseTimeOutEntity = new GenericEntity<Time>(
                    PiezoCharPhaseTimeOut, Actuator, vID, "PiezoCharPhaseTimeOut", Entity.FT.None);
                injFile.Add(PiezoCharPhaseTimeOutEntity);

                GenericEntity<Resistance> MaxResistEntity = new GenericEntity<Resistance>(
                    MaxResist, Actuator, vID, "MaxResist", Entity.FT.None);
                injFile.Add(MaxResistEntity);

                GenericEntity<Resistance> MinResistEntity = new GenericEntity<Resistance>(
                    MinResist, Actuator, vID, "MinResist", Entity.FT.None);
                injFile.Add(MinResistEntity);

                GenericEntity<Angle> MaxPulseAngleEntity = new GenericEntity<Angle>(
                    MaxPulseAngle, Actuator, vID, "MaxPulseAngle", Entity.FT.None);
                injFile.Add(MaxPulseAngleEntity);

                GenericEntity<Angle> MinOverlapAngleEntity = new GenericEntity<Angle>(
                    MinOverlapAngle, Actuator, vID, "MinOverlapAngle", Entity.FT.None);
                injFile.Add(MinOverlapAngleEntity);

                GenericEntity<Speed> MaxSpeedEntity = new GenericEntity<Speed>(
                    MaxSpeed, Actuator, vID, "MaxSpeed", Entity.FT.None);
                injFile.Add(MaxSpeedEntity);

                GenericEntity<Time> ReactionTimeEntity = new GenericEntity<Time>(
                    ReactionTime, Actuator, vID, "ReactionTime", Entity.FT.None);
                injFile.Add(ReactionTimeEntity);

                // Errors are shown as a warning and not reported to the caller, so the caller
                // cannot tell whether the save succeeded.
                injFile.Save();
            }
            catch (Exception ex)
            {
                // Unlike LoadData, which shows an error icon, a failed save is shown with a
                // warning icon.
                MessageBox.Show(ex.Message, Localise.Translate("@SettingsFile"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
