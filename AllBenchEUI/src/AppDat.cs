/*
 * Holds the bench's shared state in static fields: the loaded test plan, the results data,
 * injector data for two valves, and a running thermal-load estimate. LoadTestFiles drives loading.
 * LoadTestplan reads the plan file into the details and step objects, and LoadInjFile reads the
 * injector file from the plan's folder. Thermal parameters and test settings are then copied from
 * injector slots 0 and 1. Saving runs the other way: the same objects are registered with a file
 * object under XPath keys, then written. The ACB send methods check the cable ID and injector
 * path, and the settings and step sends also need the guard closed.
 */
#region Using directives

using System;
using System.Globalization;
using Torvomex.Library;
using System.Threading;
using System.IO;
using System.Windows.Forms;
 

#endregion

namespace AllBenchEUI
{
  public static class AppDat
  {
    /// <summary>
    /// Runs once before the class is first used. It clears paths and flags and calls Init, so the
    /// details and step getters return empty objects before any plan is loaded. Injector slots stay
    /// null until LoadInjFile fills them.
    /// </summary>
    static AppDat()
    {
      m_CurStep = 0;
      m_TPChange = false;
      m_TPPathName = String.Empty;
      m_InjPath = String.Empty;
      m_Tp = null;
      m_EquipSetupOK = false;
      Init();
    }
    
    /// <summary>
    /// Replaces every data object with a fresh one, so a reference a caller kept from an earlier
    /// getter call no longer sees the current data. Paths, the loaded flag and the thermal state
    /// are left as they are.
    /// </summary>
    public static void Init()
    {
        m_td = new TestDataTypes.TestDetails();
        m_rd = new TestDataTypes.TestDetails();
        m_ts = new TestDataTypes.TestSettings();
        m_tstepDAQ = new TestDataTypes.TStepDAQ[MaxSteps];
        m_tplanStep = new TestDataTypes.TPlanStep[MaxSteps];
        m_injInfo = new InjectorInfo[MaxValves];
        m_tsb = new TestDataTypes.TestSettingsBase();

        // Every one of the MaxSteps slots gets an object, so the load and save loops can touch
        // each index without null checks.
        for (int index = 0; index < MaxSteps; index++)
        {
            m_tstepDAQ[index] = new TestDataTypes.TStepDAQ();
            m_tplanStep[index] = new TestDataTypes.TPlanStep();
        }

        m_CurStep = 0;
        m_TPChange = false;
    }

    /// <summary>
    /// Returns true when no path is set or the plan was read. Returns false on a bad signature or a
    /// read error, after showing a message. TPChange is cleared on every exit.
    /// </summary>
    public static bool LoadTestplan()
    {
      CultureInfo prevCI = Thread.CurrentThread.CurrentCulture;
      bool      bOK = true;

      try
      {
        if (m_TPPathName != String.Empty)
        {
          // The file's own culture is made current for the read so its numbers parse as written.
          // The finally block restores the caller's culture even when the read fails.
          string cultureXMLFile = XMLHeaderInfo.GetCultureXMLFile(m_TPPathName);
          Thread.CurrentThread.CurrentCulture = new CultureInfo(cultureXMLFile);

          XMLHeaderInfo header = new XMLHeaderInfo(m_TPPathName, XMLHeaderInfo.FileType.TestPlan);

          if (header.ValidSignature())
          {
            // Init runs only after the signature passes, so a rejected file leaves the previously
            // loaded plan in place.
            Init();
            m_Tp = new TestPlanFile(m_TPPathName);
            m_Tp.Flush();

            // Details and base settings share one XPath node, and each object reads its own fields
            // from it.
            m_td.Xpath = "/TestDetails[@TestDetails='1']/";
            m_Tp.Add(m_td);
            m_tsb.Xpath = "/TestDetails[@TestDetails='1']/";
            m_Tp.Add(m_tsb);

            // All slots are registered and keyed by array index, so a slot number always matches
            // its TestStep attribute.
            for (int index = 0; index < MaxSteps; index++)
            {
              m_tplanStep[index].Xpath = "/TestStep[@TestStep='" + index + "']/";
              m_Tp.Add(m_tplanStep[index]);
            }

            m_Tp.Read();
          }
          else
          {
            bOK = false;
            Narrative.Message(
              Localise.Translate("@XMLSignError")
            );
          }
        }
      }
      catch (NullReferenceException)
      {
        return true;
      }
      catch (Exception ex)
      {
        Narrative.Message(Localise.Translate("@BadTestPlan") + ": " + (ex.InnerException != null ? ex.InnerException.Message : ex.Message));
        return false;
      }
      finally
      {
        m_TPChange = false;
        Thread.CurrentThread.CurrentCulture = prevCI;
      }

      return bOK;
    }

    /// <summary>
    /// Writes the header with XMLFILEVER first, then rebuilds m_Tp and registers the same objects
    /// that LoadTestplan reads. Does nothing and returns true when no plan path is set.
    /// </summary>
    public static bool SaveTestplan()
    {
      try
      {
        if (m_TPPathName != String.Empty)
        {
          XMLHeaderInfo header = new XMLHeaderInfo(m_TPPathName, XMLHeaderInfo.FileType.TestPlan);
          header.Version = XMLFILEVER;
          header.SaveXMLHeader();

          m_Tp = new TestPlanFile(m_TPPathName);
          m_Tp.Flush();

          m_td.Xpath = "/TestDetails[@TestDetails='1']/";
          m_Tp.Add(m_td);
          m_tsb.Xpath = "/TestDetails[@TestDetails='1']/";
          m_Tp.Add(m_tsb);

          for (int index = 0; index < MaxSteps; index++)
          {
            // Only steps with a non-negative StepNum are written. For example, if slots 0 to 2
            // hold steps and the rest hold negative numbers, three TestStep nodes are saved, each
            // still keyed by its slot index.
            if (m_tplanStep[index].StepNum >= 0)
            {
              m_tplanStep[index].Xpath = "/TestStep[@TestStep='" + index + "']/";
              m_Tp.Add(m_tplanStep[index]);
            }
          }

          m_Tp.Save();
        }
      }
      catch (Exception ex)
      {
        Narrative.Message(ex.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Writes a new plan to tpfile with one step, named Test Step, at index 0. Fresh objects are
    /// used, so the loaded details and steps are unchanged, although m_Tp is replaced.
    /// </summary>
    public static bool CreateDefaultTestplan(string tpfile)
    {
      try
      {
        if (tpfile != String.Empty)
        {
          XMLHeaderInfo header = new XMLHeaderInfo(tpfile, XMLHeaderInfo.FileType.TestPlan);
          header.Version = XMLFILEVER;
          header.SaveXMLHeader();

          m_Tp = new TestPlanFile(tpfile);
          m_Tp.Flush();
          TestDataTypes.TestDetails td = new TestDataTypes.TestDetails();
          td.Xpath = "/TestDetails[@TestDetails='1']/";
          m_Tp.Add(td);
          TestDataTypes.TestSettingsBase tsb = new TestDataTypes.TestSettingsBase();
          tsb.Xpath = "/TestDetails[@TestDetails='1']/";
          m_Tp.Add(tsb);
          TestDataTypes.TPlanStep step = new TestDataTypes.TPlanStep();
          step.StepNum = 0;
          step.StepName = "Test Step";
          step.Xpath = "/TestStep[@TestStep='" + 0 + "']/";
          m_Tp.Add(step);
          m_Tp.Save();
        }
      }
      catch (Exception ex)
      {
        Narrative.Message(ex.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Writes results to rpath, creating its folder if needed, but only when a plan path is set.
    /// The file takes m_rd and m_ts rather than the plan details. Each step with a non-negative
    /// StepNum writes both its plan step and its DAQ data under the same TestStep node.
    /// </summary>
    public static bool SaveResults(string rpath)
    {
      try
      {
        if (m_TPPathName != String.Empty)
        {

          string resultDir = Path.GetDirectoryName(rpath);
          if (!Directory.Exists(resultDir))
          {
            Directory.CreateDirectory(resultDir);
          }

          XMLHeaderInfo header = new XMLHeaderInfo(rpath, XMLHeaderInfo.FileType.Results);
          header.Version = XMLFILEVER;
          header.SaveXMLHeader();

          ResultFile resultFile = new ResultFile(rpath);
          resultFile.Flush();

          m_rd.Xpath = "/TestDetails[@TestDetails='1']/";
          resultFile.Add(m_rd);
          m_ts.Xpath = "/TestSettings[@TestSettings='1']/";
          resultFile.Add(m_ts);

          for (int index = 0; index < MaxSteps; index++)
          {
            if (m_tplanStep[index].StepNum >= 0)
            {
              m_tplanStep[index].Xpath = "/TestStep[@TestStep='" + index + "']/";
              resultFile.Add(m_tplanStep[index]);

              m_tstepDAQ[index].Xpath = "/TestStep[@TestStep='" + index + "']/";
              resultFile.Add(m_tstepDAQ[index]);
            }
          }

          resultFile.Save();
        }
      }
      catch (Exception ex)
      {
        Narrative.Message(ex.Message);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Looks for the injector file in the plan's folder and loads one InjectorInfo per valve.
    /// Returns false if the file is missing, if any valve fails to load, or on an exception. A
    /// missing file also clears m_InjPath, which UpdateTestSettings and the ACB send methods check.
    /// </summary>
    public static bool LoadInjFile()
    {
      bool bOK = true;

      try
      {
        string dir = Path.GetDirectoryName(m_TPPathName);

        // When the folder is empty, the previous m_InjPath is kept and checked instead.
        if (dir != String.Empty)
        {
          m_InjPath = dir + @"\Manufacturer.inf.xml";
        }

        if (File.Exists(m_InjPath))
        {
          InjInfoUpdate = true;

          // Valve numbers passed to LoadData run from 1 to MaxValves, while the slots are 0-based.
          // A failed valve does not stop the others from loading.
          for (int index = 1; index <= MaxValves; index++)
          {
            m_injInfo[index - 1] = new InjectorInfo(m_InjPath);

            if (!m_injInfo[index - 1].LoadData(index))
            {
              bOK = false;
            }
          }
        }
        else
        {
          bOK = false;
          Narrative.Message(
            Localise.Translate("@NoManufactFileFound")
          );
          m_InjPath = string.Empty;
        }
      }
      catch (Exception ex)
      {
        bOK = false;
        Narrative.Message(ex.Message);
      }

      return bOK;
    }
    
    /// <summary>
    /// Copies injector data into the results settings. Type, cable and cam offset come from valve
    /// 0, while currents, widths and piezo limits for actuators 1 and 2 come from valves 0 and 1.
    /// Skipped when no injector file is loaded.
    /// </summary>
    public static void UpdateTestSettings()
    {
      if (m_InjPath != String.Empty)
      {
        m_ts.ActuatorType = m_injInfo[0].TypeID;
        m_ts.CableID = m_injInfo[0].CableID;
        m_ts.ActCamTimingOffset = m_injInfo[0].CamOff;
        m_ts.Act1PeakCurrent = m_injInfo[0].PullInCurrent;
        m_ts.Act2PeakCurrent = m_injInfo[1].PullInCurrent;
        m_ts.Act1HoldCurrent = m_injInfo[0].HoldCurrent;
        m_ts.Act2HoldCurrent = m_injInfo[1].HoldCurrent;
        m_ts.Act1PeakCurrentDuration = m_injInfo[0].MaxPullInWidth;
        m_ts.Act2PeakCurrentDuration = m_injInfo[1].MaxPullInWidth;
        m_ts.PiezoAct1MaxVolts = m_injInfo[0].PiezoMaxCharVolts;
        m_ts.PiezoAct2MaxVolts = m_injInfo[1].PiezoMaxCharVolts;
        m_ts.PiezoAct1Current = m_injInfo[0].PiezoCharDisCurrent;
        m_ts.PiezoAct2Current = m_injInfo[1].PiezoCharDisCurrent;
        m_ts.PiezoAct1ChargeTime = m_injInfo[0].PiezoCharPhaseTimeOut;
        m_ts.PiezoAct2ChargeTime = m_injInfo[1].PiezoCharPhaseTimeOut;
      }
    }

    /// <summary>
    /// Returns false only when both the plan and the injector file load; true means the load is
    /// treated as cancelled. TestplanIsLoaded becomes true once the plan loads, even if the
    /// injector file then fails. The thermal and settings updates run only when both succeed.
    /// </summary>
    public static bool LoadTestFiles()
    {
      bool bCancel = true;
      m_TPloadedOK = false;

      if (LoadTestplan())
      {
        if (LoadInjFile())
        {
          GetInjThermalParams();
          UpdateTestSettings();

          bCancel = false;
        }
        m_TPloadedOK = true;
      }
      return bCancel;
    }

#region Thermal Overload Management

    /// <summary>
    /// Integrates the thermal load over the time since the last call and clamps it to 0–100. While
    /// injection is enabled, heat per second is rpm/60 times pulse width times HeatFactor, and
    /// CoolFactor is subtracted regardless. Example: at 1200 rpm with a 0.002 s width, 20 × 0.002 =
    /// 0.04. With HeatFactor 50 and CoolFactor 0.5, a 2 s interval adds (2.0 − 0.5) × 2 = 3.0.
    /// </summary>
    public static void ThermalOverloadTimer()
    {
      // Until the ACB link exists, nothing happens, and the sample time does not advance either.
      if (null != COMs.ACB)
      {
        DateTime timeNow = DateTime.Now; 

      // to seconds
      m_SampleTime = timeNow.Ticks / (10 * 1000 * 1000);  

      // Ticks divided by 10^7 in long arithmetic truncates to whole seconds. Calls less than a
      // second apart can therefore give a delta of 0 and change nothing.
      double deltaSampleTime = m_SampleTime - m_PrevSampleTime;
      double heatImpact = 0.0;
      double rpm = COMs.ACB.Drive.SpeedFeedBack.GetValueAs(Speed.Units.rpm);
      double injectionTime_S = COMs.ACB.Actuator_1.Width.GetValueAs(Time.Units.Seconds);
      bool bInjectionEnable = COMs.ACB.Injector.Enable;

      if (bInjectionEnable)
      {
        heatImpact = ((rpm / 60.0) * injectionTime_S) * Machineinfo.HeatFactor;
      }

      // accumulate heat
      m_ThermalLoad += ((heatImpact - Machineinfo.CoolFactor) * deltaSampleTime);

      // heat accumulator resets below 0
      if (m_ThermalLoad < 0.0)
      {
        m_ThermalLoad = 0.0;
      }

      // or never exceeds max
      if (m_ThermalLoad > 100.0)
      {
        m_ThermalLoad = 100.0;
      }

      // Storing the sample time here makes the next call integrate only the interval since this
      // one.
      m_PrevSampleTime = m_SampleTime;
      }
    }

    /// <summary>
    /// Takes the thermal parameters from valve 0 only. The null check covers the array, not its
    /// slots, so slot 0 has to be filled first, which LoadTestFiles ensures by calling this only
    /// after LoadInjFile succeeds.
    /// </summary>
    static void GetInjThermalParams()
    {
      if (m_injInfo != null)
      {
        // get thermal overload params from primary INF
        Machineinfo.IntegralPeriod = m_injInfo[0].IntegralPeriod.GetValueAs(Time.Units.Seconds);
        Machineinfo.HeatFactor = m_injInfo[0].HeatFactor;
        Machineinfo.CoolFactor = m_injInfo[0].CoolFactor;
      }
    }

#endregion

    /// <summary>
    /// The getters return the live objects, which callers may edit in place before a save. Init
    /// replaces them, so fetch them again after each plan load.
    /// </summary>
    public static TestDataTypes.TestDetails GetTDetails() { return m_td; }
    public static TestDataTypes.TestDetails GetResTDetails() { return m_rd; }
    public static TestDataTypes.TestSettings GetTSettings() { return m_ts; }
    public static TestDataTypes.TestSettingsBase GetTSetBase() { return m_tsb; }
    public static TestDataTypes.TStepDAQ GetTStepDAQ(int index) { return m_tstepDAQ[index]; }
    public static TestDataTypes.TPlanStep GetTPlanStep(int index) { return m_tplanStep[index]; }
    public static InjectorInfo GetInjInfo(int index) { return m_injInfo[index]; }

 #region Properties

    public static int CurrStep
    {
      get { return m_CurStep; }
      set { m_CurStep = value; }
    }

    public static bool TPChange
    {
      get { return m_TPChange; }
      set { m_TPChange = value; }
    }
    
    public static string TPName
    {
      get { return m_TPPathName; }
      set { m_TPPathName = value; }
    }

    public static string InjFileName
    {
      get { return m_InjPath; }
    }

    public static double ThermalLoad
    {
      get {return m_ThermalLoad;}
      set {m_ThermalLoad = value;}
    }

    public static double LastSampleTime
    {
        get { return m_PrevSampleTime; }
        set { m_PrevSampleTime = value; }
    }

    /// <summary>
    /// Set by LoadInjFile when the injector file is found; nothing in this class clears it.
    /// </summary>
    public static bool InjInfoUpdate { get; set; }
    public static bool GenResults { get; set; }
    public static int resist1Index { get { return _resist1Index; } }
    public static int resist2Index { get { return _resist2Index; } }

    public static bool EquipmentSetupOK
    {
      get { return m_EquipSetupOK; }
      set { m_EquipSetupOK = value; }
    }

    public static bool TestplanIsLoaded
    {
      get { return m_TPloadedOK; }
    }

#endregion

#region EUI_EUP Specific Section

    /// <summary>
    /// Compares the cable ID from the injector data with the one the ACB reports, so COMs.ACB has
    /// to exist.
    /// </summary>
    public static bool CableIdOk()
    {
      return (m_ts.CableID == COMs.ACB.Cable.InjID );
    }

    public static bool GuardClosed()
    {
      // Digital input 0 is read as the guard-closed signal.
      return COMs.ACB.IO.DigitalIn[0];
    }

    /// <summary>
    /// Settings go to the ACB only with the guard closed, the right cable fitted and injector data
    /// loaded. Otherwise nothing is sent and false is returned.
    /// </summary>
    public static bool SendSettingsACB()
    {
      if (GuardClosed() && CableIdOk() && (m_InjPath != String.Empty))
      {
        // Each valve's injector data becomes one actuator setting. Slot 0 is sent as actuator 1
        // and slot 1 as actuator 2, and the supply voltage comes from valve 0.
        ActuatorInfo[] m_ActuatorSettings = new ActuatorInfo[MaxValves];

        for (int i = 0; i < MaxValves; i++)
        {
            ActuatorInfo.actType ActType = m_injInfo[i].Piezo ? ActuatorInfo.actType.Piezo : ActuatorInfo.actType.Coil;

          m_ActuatorSettings[i] = new ActuatorInfo(
            m_injInfo[i].ActEnabled,                // Act1_Enabled
            ActType,				                // Actuator 1 type
            m_injInfo[i].PiezoMaxCharVolts,         // Act1_PeakVoltLimit
            m_injInfo[i].PiezoCharDisCurrent,       // Act1_PeakCurrentLimt
            m_injInfo[i].PiezoCharPhaseTimeOut,     // Act1_MaxNcPhaseWdt
            m_injInfo[i].PullInCurrent,             // Act1_PullInCurrent_A
            m_injInfo[i].HoldCurrent,               // Act1_HoldCurrent_A
            m_injInfo[i].MaxPullInWidth);           // Act1_MaxInjWdt
        }

        uint injectionCycles = 0;

        return ACBCommand.SendTPlanSettings(
           m_ActuatorSettings[0],   // act1
          m_ActuatorSettings[1],    // act2
          m_injInfo[0].SupplyVoltage, // Supply Voltage
          injectionCycles);         // injection cycles

      }

      return false;
    }

    public static bool SendTestStepACB(int stepID)
    {
      // Step IDs outside 0 to MaxSteps − 1 are rejected before the step array is indexed.
      if (GuardClosed() && CableIdOk() && (0 <= stepID && stepID < MaxSteps) && (m_InjPath != String.Empty))
      {
        TestDataTypes.TPlanStep m_CurrTStep = m_tplanStep[stepID];

        // driveSpeed as Torvomex EventRate (RPM)
        double driveSpeed = m_CurrTStep.DriveSpeedDMD.GetValueAs(Speed.Units.rpm);
        EventRate driveSpeedSet = new EventRate(driveSpeed, EventRate.Units.ipm);

        // TimingOffset (in degrees as a Torvomex.RotationalDelta) 
        double TimingOffsetInDegrees = m_injInfo[0].CamOff.GetValueAs(Angle.Units.degrees);
        // The cam offset in degrees is converted to clock pulses at this step's drive speed, so
        // the pulse count sent depends on the step.
        RotationalDelta camOffset = new RotationalDelta(TimingOffsetInDegrees, driveSpeed, RotationalDelta.Units.degrees);

        // Retrieving the clock pulses from the Rotational Delta
        double TimingOffsetInClockPulses = camOffset.GetValueAs(RotationalDelta.Units.ClockPulses, driveSpeed);
        Time camOffsetSet = new Time(TimingOffsetInClockPulses,Time.Units.ClockPulses);

        return ACBCommand.SendTStepSettings(
          camOffsetSet,                           // Injection timing offset (time in clock).
          m_injInfo[0].ReactionTime,              // reaction time
          m_CurrTStep.PulseDelayDMD,              // injection start delay
          driveSpeedSet,                          // Drive speed 
          m_CurrTStep.Act1PulseWdtDMD,            // act1 pulse duration
          m_CurrTStep.Act2PulseWdtDMD             // act2 pulse duration
          );
      }
      return false;
    }

    /// <summary>
    /// Unlike the other sends, stopping does not need the guard closed.
    /// </summary>
    public static bool StopTestACB()
    {
      if (CableIdOk() && (m_InjPath != String.Empty))
      {
        return ACBCommand.SendEndStep();
      }

      return false;
    }

    static TestDataTypes.TestDetails m_td;        // testplan test details
    static TestDataTypes.TestDetails m_rd;        // results test details
    static TestDataTypes.TestSettings m_ts;       // results test settings
    static TestDataTypes.TStepDAQ[] m_tstepDAQ;   // results test steps DAQ data
    static TestDataTypes.TPlanStep[] m_tplanStep; // testplan test steps details
    static InjectorInfo[] m_injInfo;      // assumes MaxValves of INF data
    static TestDataTypes.TestSettingsBase m_tsb;    // testplan test settings
    /// <summary>
    /// Step index kept for callers; Init resets it to 0.
    /// </summary>
    static int m_CurStep;
    static bool m_TPChange;
    static string m_TPPathName;
    static string m_InjPath;
    static TestPlanFile m_Tp;
    static bool m_TPloadedOK;
    static double m_ThermalLoad;
    /// <summary>
    /// Whole seconds of DateTime ticks, set by ThermalOverloadTimer.
    /// </summary>
    static double m_SampleTime;
    static double m_PrevSampleTime;

    static bool m_EquipSetupOK;

    /// <summary>
    /// Version written into every saved plan and results header.
    /// </summary>
    const string XMLFILEVER = "1.00";
    const int MaxSteps = 10;      // testplan file steps
    const int MaxValves = 2;      // test subject INF files

    // index definitions of resist codes relevant to this software
     const int _resist1Index = 0;
     const int _resist2Index = 2;

#endregion
  }
}
