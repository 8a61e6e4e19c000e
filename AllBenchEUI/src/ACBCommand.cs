using System;
using System.Linq;

namespace AllBenchEUI
{
    /// <summary> 
    /// Actuator Information supplied by test plan
    /// </summary> 
    public class ActuatorInfo
    {
        /// <summary>
        /// Coil is 0 and Piezo is 1 so the values match the board-side enum. Renumbering or
        /// reordering them sends the wrong drive type.
        /// </summary>
        public enum actType         /*Matches PRI enum of the same*/
        {
            Coil = 0,
            Piezo = 1
        };

        /// <summary>
        /// A disabled actuator gets none of its coil or piezo settings sent, and its channel is
        /// selected as 0.
        /// </summary>
        bool m_enabled;             /*TRUE - actuator in use, FALSE - not in use*/
        actType m_actType;          /*PIEZO/COIL*/

        //Supply parameters - piezo actuator
        Torvomex.Library.Voltage m_PiezoMaxChargeVolts = new Torvomex.Library.Voltage(0.0, Torvomex.Library.Voltage.Units.microvolts);   /*Max trickle or full charge volts*/
        Torvomex.Library.Current m_PiezoMaxChargeCurrent = new Torvomex.Library.Current(0.0, Torvomex.Library.Current.Units.microAmps);  /*Max current that will be used to reach m_PiezoMaxChargeVolts*/
        Torvomex.Library.Time m_PiezoChargeTimeout = new Torvomex.Library.Time(0.0, Torvomex.Library.Time.Units.MicroSeconds); /*Time-out for m_maxChargeVolts being reached*/

        //Supply parameters - coil actuator
        Torvomex.Library.Current m_CoilPeakCurrent = new Torvomex.Library.Current(0.0, Torvomex.Library.Current.Units.microAmps);    /*Max, Peak current*/
        Torvomex.Library.Current m_CoilHoldCurrent = new Torvomex.Library.Current(0.0, Torvomex.Library.Current.Units.microAmps);     /*Hold current - applied at end of m_CoilPeakTime*/
        Torvomex.Library.Time m_CoilPeakTime = new Torvomex.Library.Time(0.0, Torvomex.Library.Time.Units.MicroSeconds);       /*Peak current duration prior to switching to m_CoilHoldCurrent*/

        /*Public access only to Get functions in this class*/
        public bool enabled
        {
            get { return m_enabled; }
        }
        public actType type
        {
            get { return m_actType; }
        }
        public Torvomex.Library.Voltage piezoMaxChrgVolts
        {
            get { return m_PiezoMaxChargeVolts; }
        }
        public Torvomex.Library.Current piezoMaxChrgCurr
        {
            get { return m_PiezoMaxChargeCurrent; }
        }
        public Torvomex.Library.Time peizoChrgTOut
        {
            get { return m_PiezoChargeTimeout; }
        }
        public Torvomex.Library.Current coilPeakCurr
        {
            get { return m_CoilPeakCurrent; }
        }
        public Torvomex.Library.Current coilHoldCurr
        {
            get { return m_CoilHoldCurrent; }
        }
        public Torvomex.Library.Time coilPeakTime
        {
            get { return m_CoilPeakTime; }
        }

        /// <summary> 
        /// CAD, CRI Actuator properties
        /// </summary> 
        /// <param name="enabled">Should the actuator be used during testing TRUE/FALSE</param> 
        /// <param name="type">COIL or PIEZO</param> 
        /// <param name="piezoMaxChrgVolts">Supply upto (not exceeding) this value</param> 
        /// <param name="piezoMaxChrgCurr">Max allowable supply per given voltage</param> 
        /// <param name="piezoChrgTimeOut">Time to rest and let supply charge circuits stabilize</param> 
        /// <param name="coilPeakCurr">Max supply allowable per cycle</param> 
        /// <param name="coilHoldCurr">Hold current when reached peak current time</param> 
        /// <param name="coilPeakTime">Max time to hold peak current</param> 
        public ActuatorInfo(bool enabled, actType type, Torvomex.Library.Voltage piezoMaxChrgVolts, Torvomex.Library.Current piezoMaxChrgCurr, Torvomex.Library.Time piezoChrgTimeOut, Torvomex.Library.Current coilPeakCurr, Torvomex.Library.Current coilHoldCurr, Torvomex.Library.Time coilPeakTime)
        {
            // Both the piezo and the coil sets are stored whatever the type. Only the set matching
            // the type is ever sent to the board.
            m_enabled = enabled;
            m_actType = type;

            m_PiezoMaxChargeVolts = piezoMaxChrgVolts;
            m_PiezoMaxChargeCurrent = piezoMaxChrgCurr;
            m_PiezoChargeTimeout = piezoChrgTimeOut;

            m_CoilPeakCurrent = coilPeakCurr;
            m_CoilHoldCurrent = coilHoldCurr;
            m_CoilPeakTime = coilPeakTime;
        }
    }

    /// <summary> 
    /// Handles ACB Command and control 
    /// </summary> 
    public class ACBCommand
    {
        /// <summary>
        /// Applied to the board only in the InitialiseDone stage, so a change takes effect only
        /// after the next full initialisation.
        /// </summary>
        const double _commsDataTOut = 2.0;      //Units: seconds; Give user enough time to break out of remote control in emergency cases e.g. Tx board loss of coms - Run in LOCAL _drive & use local control switches drive control
        const double _commsWatchDog = 3.0;      //Units: seconds; In REM_control, the watchdog will reset those comms after timeout, recovering control of actuators

        /// <summary>
        /// Channels are addressed as 1 and 2 only; every setter below rejects any other channel
        /// number.
        /// </summary>
        const int _MaxActuators = 2;            //Maximum pulsed actuators act[2] deals with i.e. Fixed length arrays

        //ACB2 Control
        private enum initStage      /*Keep track of what stage of board initialization we are in*/
        {
            /// <summary>
            /// Each call to RunInitialiseSequence moves at most one stage forward. A stage that
            /// fails stays put and is retried on the next call.
            /// </summary>
            Idle,   /*0 Ready to start Initialisation*/
            StartReset,  /* Start the reset process*/
            WaitForResetComplete,  /* Wait for reset to complete */
            ResetACB2Status, /* Reset the status */
            InitialiseDone /* All done now so final test */
        };

        /// <summary>
        /// Static state is shared by every caller, so only one board can be driven at a time.
        /// </summary>
        static bool m_InitialiseComplete = false;                   /* Flag for completion of the iniialisation process */
        static initStage initialiseStage = initStage.Idle;          /* What phase we are in? */

        /* Drivers */
        private static Torvomex.Library.ACB2 m_acb = null;         /* Reference to the ACB2 from calling routines */

        /* TPlan Settings */
        private static ActuatorInfo m_actInf1 = null;               /* Actuator settings current. 1 = normal single actuator, 2nd An IOS situation or Dual Piezo */
        /// <summary>
        /// Left at the previous test plan's values until SendTPlanSettings runs again.
        /// SendTStepSettings reads these to decide whether channel 2 is driven.
        /// </summary>
        private static ActuatorInfo m_actInf2 = null;               /* Actuator settings current. 2 normal single actuator, 2nd In IOS situation or Dual Piezo */

        //Do the initialisation sequence one step at a time so we do not lock up the bench
        /// <summary>
        /// Runs through the initialisation process one step per run
        /// </summary> 
        private static void RunInitialiseSequence()
        {
            // Any exception, including one from a null board reference, drops the complete flag.
            // The stage is left wherever it was.
            try
            {
                switch (initialiseStage)
                {
                    // Start Resetting the ACB2 Board
                    case initStage.StartReset:
                    {
                        // && short-circuits, so the reset is never requested when the status clear
                        // fails. The stage does not advance and the pair is tried again next pass.
                        if (m_acb.Status.Clear() && m_acb.Board.ResetProcessor())
                        {
                            initialiseStage = initStage.WaitForResetComplete;
                        }
                        break;
                    }
                    // wait for reset to complete
                    case initStage.WaitForResetComplete:
                    {
                        // The status must be re-read every pass, because ResetComplete reflects
                        // only the last read.
                        m_acb.Status.ReadStatus();

                        if (m_acb.Status.ResetComplete)
                        {
                            initialiseStage = initStage.ResetACB2Status;
                        }
                        break;
                    }
                    // Reset the status since we set it to start the reset process
                    case initStage.ResetACB2Status:
                    {
                        // The clear here undoes the status set by the reset request. Until it
                        // succeeds, initialisation does not finish.
                        if (m_acb.Status.Clear())
                        {
                            initialiseStage = initStage.InitialiseDone;
                        }

                        break;
                    }
                    // Initialisation complete, and we should be ready to test
                    case initStage.InitialiseDone:
                    {
                        // The flag is set and the stage returned to Idle before the reads and
                        // writes below. If any of them throws, the catch clears the flag but the
                        // stage is already Idle. Further passes then do nothing until
                        // InitialiseACB2 restarts at StartReset.
                        m_InitialiseComplete = true;
                        initialiseStage = initStage.Idle;

                        // Do a read of the firmware & Issue in order to initialise these values
                        m_acb.Board.RdFirmware();
                        // The value is read only so the board object holds it; Issue itself is not
                        // used here.
                        int Issue = m_acb.Board.RdIssue;

                        // setup the Time out values
                        Torvomex.Library.Time timeOut = new Torvomex.Library.Time();
                        // Example: 2.0 with Units.Seconds gives a two second comms timeout.
                        timeOut.SetValueTo(_commsDataTOut, Torvomex.Library.Time.Units.Seconds);
                        m_acb.Board.CommsTimeOut = timeOut;

                        // setup the Time out values
                        timeOut.SetValueTo(_commsWatchDog, Torvomex.Library.Time.Units.Seconds);
                        // The same Time object is set to the watchdog value after being assigned
                        // as CommsTimeOut.
                        m_acb.Board.CommsWatchDogTimeOut = timeOut;

                        break;
                    }
                    //end of initialisation process, but actuators not configured yet, see below
                    case initStage.Idle:
                    {
                        // Idle is a no-op, so calling this before InitialiseACB2 sets StartReset
                        // has no effect.
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }
            catch
            {
                m_InitialiseComplete = false;
                return;
            }
        }

        /// <summary> 
        /// Select one ACB and subsequently on channel on one ACB
        /// </summary> 
        /// <param name="driver1">ACB channel (1 or 3 )</param>
        /// <param name="driver2">ACB channel (UNUSED, send 0)</param>
        /// <returns>TRUE if the selection was applied</returns>
        private static bool SelectAcuators(int driver1, int driver2)
        {
            // Returns false without touching the board unless both numbers are in range.
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            int[] _ACB1 = new int[3] { 0, 1, 2 };                   /*ACB Channels*/
            int[] _ACB2 = new int[3] { 0, 3, 4 };                   /*ACB Channels*/

            // driver1 must be 0, 1 or 2 and driver2 must be 0, 3 or 4. For example (1,3) and (0,0)
            // pass, while (3,1) is rejected.
            if (_ACB1.Contains(driver1) && _ACB2.Contains(driver2))
            {
                // Order matters: index 0 is the first ACB's channel and index 1 the second's.
                uint[] TPSelect = new uint[2] { Convert.ToUInt32(driver1), Convert.ToUInt32(driver2) };
                m_acb.Injector.Select = TPSelect;

                if (m_acb.Injector.Select == TPSelect)
                {
                    rValue = true;
                }
            }

            return rValue;
        }

        /// <summary> 
        /// Set the delay from Trigger Pulsation
        /// </summary> 
        /// <param name="input">ACB channel (normally 0)</param>
        /// <param name="driver">ACB channel (normally 0)</param>
        /// <returns></returns>
        private static bool SetResponse(int input, int driver)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Only 1 and 2 are handled. Any other driver returns false and writes nothing.
            switch (driver)             /*Response is 'input' index*/
            {
                case 1:
                    // The cast to uint means a negative input is stored as a large unsigned value,
                    // and the read-back then compares it cast back to int.
                    m_acb.Actuator_1.ResponseTimeStart = (uint)input;   
                    if ((int)m_acb.Actuator_1.ResponseTimeStart == input)
                    { rValue = true; }
                    break;

                case 2:
                    m_acb.Actuator_2.ResponseTimeStart = (uint)input;
                    if ((int)m_acb.Actuator_2.ResponseTimeStart == input)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Set the maximum supply charge volts for Piezo charge circuit 
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="volts">Voltage typ uV</param>
        /// <returns></returns>
        private static bool SetPiezoMaxChargeVolts(int chan, Torvomex.Library.Voltage volts)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // This pattern is shared by all the per-channel setters below. The value is written,
            // then read back and compared; a channel other than 1 or 2 returns false with no
            // write.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.MaxChargeVolts = volts;
                    if (m_acb.Actuator_1.MaxChargeVolts == volts)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.MaxChargeVolts = volts;
                    if (m_acb.Actuator_2.MaxChargeVolts == volts)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Maximum supply current to reach the supply to that specified in the test plan
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="curr">current typ uA</param>
        /// <returns></returns>
        private static bool SetPiezoMaxChargeCurr(int chan, Torvomex.Library.Current curr)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.ChargeCurrent = curr;
                    if (m_acb.Actuator_1.ChargeCurrent == curr)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.ChargeCurrent = curr;
                    if (m_acb.Actuator_2.ChargeCurrent == curr)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Supply charging time-out.... if this time is reached and the supply has no reached the desired supply then protect the charge circuits.
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="tm">time</param>
        /// <returns></returns>
        private static bool SetPiezoChrgTimeout(int chan, Torvomex.Library.Time tm)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.ChargeTout = tm;
                    if (m_acb.Actuator_1.ChargeTout == tm)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.ChargeTout = tm;
                    if (m_acb.Actuator_2.ChargeTout == tm)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }
        /// <summary> 
        /// Coil supply peek current (typ uA)
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="curr">Peak current (uA)</param>
        /// <returns></returns>
        private static bool SetCoilPeakCurr(int chan, Torvomex.Library.Current curr)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.PeakCurrent = curr;
                    if (m_acb.Actuator_1.PeakCurrent == curr)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.PeakCurrent = curr;
                    if (m_acb.Actuator_2.PeakCurrent == curr)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Coil supply 'HOLD' current (typ uA) applied to coil after peak duration
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="curr">HOLD current</param>
        /// <returns></returns>
        private static bool SetCoilHoldCurr(int chan, Torvomex.Library.Current curr)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.HoldCurrent = curr;
                    if (m_acb.Actuator_1.HoldCurrent == curr)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.HoldCurrent = curr;
                    if (m_acb.Actuator_2.HoldCurrent == curr)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Coil supply 'PEAK' duration
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="tm">PEAK duration</param>
        /// <returns></returns>
        private static bool SetCoilPeakTime(int chan, Torvomex.Library.Time tm)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.PeakDuration = tm;
                    if (m_acb.Actuator_1.PeakDuration == tm)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.PeakDuration = tm;
                    if (m_acb.Actuator_2.PeakDuration == tm)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Set the 'Actuator starts firing after'(trigger delay) delay per actuator
        /// </summary> 
        /// <param name="chan">ACB channel</param>
        /// <param name="tm">Delay time</param>
        /// <returns></returns>
        private static bool SetActuatorTriggerDelay(int chan, Torvomex.Library.Time tm)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // Returns true only if the read-back matches what was written.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.Delay = tm;
                    if (m_acb.Actuator_1.Delay == tm)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.Delay = tm;
                    if (m_acb.Actuator_2.Delay == tm)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Set pulse width associated with the 'Actuator starts firing after' (Delay)
        /// </summary> 
        /// <param name="chan">ACB channel (pulse width is always checked against channel 1 limits)</param>
        /// <param name="tm">pulse width</param>
        /// <returns></returns>
        private static bool SetActuatorPulseWidth(int chan, Torvomex.Library.Time tm)
        {
            bool rValue = false;        /*If return is TRUE, function completed successfully*/

            // If the width is outside the width limit then zero it
            if (m_acb.Actuator_1.WidthLimit.InRange(tm) == false)
            {
                // NOTE: Values passed are always uS. Always!!!
                tm.SetValueTo(0.0, Torvomex.Library.Time.Units.MicroSeconds);
            }

            // The width may already have been forced to zero above before it is written here.
            switch (chan)
            {
                case 1:
                    m_acb.Actuator_1.Width = tm;
                    if (m_acb.Actuator_1.Width == tm)
                    { rValue = true; }
                    break;


                case 2:
                    m_acb.Actuator_2.Width = tm;
                    if (m_acb.Actuator_2.Width == tm)
                    { rValue = true; }
                    break;
            }

            return rValue;
        }

        /// <summary> 
        /// Set injector speed
        /// </summary> 
        /// <param name="spd">Units are in PPS i.e. Injections Per Second</param>
        /// <returns></returns>
        private static bool SetInjSpeed(Torvomex.Library.EventRate spd)
        {
            //NOTE: This only reports success when BOTH Actuator settings are set but it does NOT tell us which failed
            bool rValue1 = false;        /*If return is TRUE, function completed successfully*/
            bool rValue2 = false;        /*If return is TRUE, function completed successfully*/

            // Actuator_2 is written even when Actuator_1 fails, so both channels always receive
            // the new speed request.
            m_acb.Actuator_1.Speed = spd;
            if (m_acb.Actuator_1.Speed == spd)
            { rValue1 = true; }

            m_acb.Actuator_2.Speed = spd;
            if (m_acb.Actuator_2.Speed == spd)
            { rValue2 = true; }

            // Returns true only when both read-backs match.
            if(rValue1 == false)
                return false;
            else
                return rValue2;
        }

        /// <summary> 
        /// Apply actuator setting to the ACB
        /// </summary> 
        /// <param name="actInfo">Actuator settings (coil/piezo)</param>
        /// <param name="chan">ACB channel</param>
        /// <returns></returns>
        private static bool ApplyActuatorSettings(ActuatorInfo actInfo, int chan)
        {
            bool rValue = true;

            // Without a board reference nothing is written and false is returned.
            if (m_acb == null)
            {
                return false; //cannot communicate with ACB
            }

            // A disabled actuator returns true with no writes, so callers treat it as applied.
            if (actInfo.enabled)
            {
                // A type outside Coil and Piezo falls through and returns true with no writes.
                switch (actInfo.type)
                {
                    case ActuatorInfo.actType.Piezo:
                        {
                            // Each step stops at the first failure, so later settings on the
                            // channel keep their old values.
                            rValue = SetPiezoMaxChargeVolts(chan, actInfo.piezoMaxChrgVolts);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            rValue = SetPiezoMaxChargeCurr(chan, actInfo.piezoMaxChrgCurr);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            rValue = SetPiezoChrgTimeout(chan, actInfo.peizoChrgTOut);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            break;
                        }
                    case ActuatorInfo.actType.Coil:
                        {
                            rValue = SetCoilPeakCurr(chan, actInfo.coilPeakCurr);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            rValue = SetCoilHoldCurr(chan, actInfo.coilHoldCurr);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            rValue = SetCoilPeakTime(chan, actInfo.coilPeakTime);
                            if (rValue == false)
                            {
                                return false; //something not working properly
                            }

                            break;
                        }
                }
            }
            return rValue;
        }

        /// <summary> 
        /// Function collect together all the initialization stuff.
        /// </summary> 
        /// <param name="ACB">ACB Context from calling support functions</param>
        /// <returns></returns>
        public static bool InitialiseACB2(Torvomex.Library.ACB2 ACB)
        {
            // The reference is stored before the null check, so passing null also drops any
            // earlier board.
            m_acb = ACB;              /* Reference to the ACB2 that we doing the work with */

            if (m_acb == null)
            {
                return false;               /*cannot communicate with ACB*/
            }

            // Initialisation always restarts from StartReset, even if a previous run had
            // completed.
            initialiseStage = initStage.StartReset; /* Start the initialisation state machine */
            m_InitialiseComplete = false;           /* And clear the complete flag */

            // Up to 15 passes with 100 ms before each, so about 1.5 s at most. At least four
            // passes (StartReset, WaitForResetComplete, ResetACB2Status, InitialiseDone) are
            // needed, so success takes at least about 400 ms.
            for (int i = 0; i < 15; i++)       /* Try write a register accross a serial comms */
            {
                System.Threading.Thread.Sleep(100);     /* Allow comms to catch up, just in case there is a timing issue */
                RunInitialiseSequence();            /* Do the next stage of the initialisation */

                if (m_InitialiseComplete == true)      /* If the initalisation is now complete */
                    break;                          /* Exit the wait loop, we are ready */
            }

            // False means the sequence did not reach InitialiseDone within the 15 passes, or an
            // exception occurred.
            return m_InitialiseComplete;            /* Return if the intialisation is complete */
        }

        /// <summary> 
        /// Function to clear the reference to the ACB2 ie. Connection lost
        /// </summary> 
        public static void ClearACB2Ref()
        {
            m_acb = null;   /* Clear the reference id the ACB2 has been lost */
        }

        /// <summary> 
        /// Function re-configures the ACB settings to match the running test plan
        /// </summary> 
        /// <returns></returns>
        public static bool SendTPlanSettings(ActuatorInfo act1, ActuatorInfo act2, Torvomex.Library.Voltage supplyVolts, uint injectionCycles)
        {
            // act1 and act2 must both be non-null. Both are dereferenced below, act2 at least when
            // channels are selected.
            if (m_acb == null)
            {
                return false;               /*cannot communicate with ACB*/
            }

            m_actInf1 = act1; /* Cache Actuator info for use later during setting sequence*/
            m_actInf2 = act2; /* Cache if multi actuator info for use later during setting sequence*/

            //disable heartbeat
            m_acb.Injector.Enable = false;  /* Just to make sure we can change settings on the fly no matter what */

            // The injector must read back as disabled before any setting is changed. If it still
            // reads enabled, nothing else is sent.
            if (m_acb.Injector.Enable == true)
            {
                return false;               /*something not working properly*/
            }

            //Inject voltage
            m_acb.Injector.InjSupplyVolts = supplyVolts;
            if (m_acb.Injector.InjSupplyVolts != supplyVolts)
            {
                return false; //something not working properly
            }

            //Apply actuator Coil/Piezo settings as per TPlan - App Guide pages 8,9 and 10 are definitive
            if (ApplyActuatorSettings(act1, 1) == false)
            {
                return false; //something not working properly
            }

            // Channel 2 is configured only when actuator 1 is a coil. With a piezo first actuator,
            // channel 2 keeps its previous settings.
            if (act1.type == ActuatorInfo.actType.Coil)
            {
                //Coumpound or coil actuator...
                if (ApplyActuatorSettings(act2, 2) == false)
                {
                    return false; //something not working properly
                }
            }

            //Reaction time
            if (SetResponse(1, 1) == false)
            {
                return false; //something not working properly
            }

            if (SetResponse(2, 2) == false)
            {
                return false; //something not working properly
            }

            //Transient injections
            m_acb.Injector.InjCycles = injectionCycles;
            // The cycle count is checked by read-back, like every other write in this sequence.
            if (m_acb.Injector.InjCycles != injectionCycles)
            {
                return false; //something not working properly
            }

            //Select channels used.
            int driver1 = (act1.enabled == true) ? 1 : 0;    //CRI1 or CRI3
            int driver2 = (act2.enabled == true) ? 3 : 0;    //CRI2 or CRI4

            // Channel selection is the last step, so a failure earlier leaves the previous
            // selection in place.
            if (SelectAcuators(driver1, driver2) == false)
            {
                return false; //something not working properly
            }

            return true;
        }

        /// <summary> 
        /// During actual transient stepping, refresh new step settings from test plan.
        /// </summary> 
        /// <param name="camOffset">Offset of injection from cam trigger point</param>
        /// <param name="reactionTime">Advance allowed for the the injector to stabilise</param>
        /// <param name="pulseDelayDemand">Offset of second actuator to compound or coil actuators</param>
        /// <param name="injectionSpeed">Injection speed RPS for this step</param>
        /// <param name="Act1PulseWdtDMD">Actuator 1 Pulse width</param>
        /// <param name="Act2PulseWdtDMD">Actuator 2 Pulse width</param>
        /// <returns></returns>
        public static bool SendTStepSettings(Torvomex.Library.Time camOffset, Torvomex.Library.Time reactionTime, Torvomex.Library.Time pulseDelayDemand, Torvomex.Library.EventRate injectionSpeed,
                                                Torvomex.Library.Time Act1PulseWdtDMD, Torvomex.Library.Time Act2PulseWdtDMD)
        {
            // Uses the actuator info cached by SendTPlanSettings; call that first for each test
            // plan.
            if (m_acb == null)
            {
                return false;
            }

            //disable heartbeat
            m_acb.Injector.Enable = false;  /* Just to make sure we can change settings on the fly no matter what */

            // Step settings are changed only with firing disabled. Every failure below returns
            // with the injector still off.
            if (m_acb.Injector.Enable == true)
            {
                return false; //something not working properly
            }

            //Actuator firing times
            Torvomex.Library.Time actuatorStartTm = camOffset - reactionTime; /*Idea is start firing actuators before cam*/
            if (SetActuatorTriggerDelay(1, actuatorStartTm) == false)
            {
                return false; //something not working properly
            }

            //compound or coil actuator
            if ((m_actInf2 != null) && (m_actInf2.enabled == true))
            {
                // Example: a 300 µs start plus a 100 µs pulseDelayDemand puts actuator 2 at 400
                // µs.
                Torvomex.Library.Time act2Time = actuatorStartTm + pulseDelayDemand;
                if (SetActuatorTriggerDelay(2, act2Time) == false)
                {
                    return false; //something not working properly
                }
            }

            //Pulse width
            if (SetActuatorPulseWidth(1, Act1PulseWdtDMD) == false)
            {
                return false; //something not working properly
            }

            if ((m_actInf2 != null) && (m_actInf2.enabled == true))
            {
                if (SetActuatorPulseWidth(2, Act2PulseWdtDMD) == false)
                {
                    return false; //something not working properly
                }
            }

            //Actuator firing speed
            if (SetInjSpeed(injectionSpeed) == false)
            {
                return false; //something not working properly
            }  

            //test plan set, enable Injector
            m_acb.Injector.Enable = true;
            if (m_acb.Injector.Enable == false)
            {
                return false; //something not working properly
            }

            return true;
        }

        /// <summary> 
        /// End of step, mainly to stop firing injector between steps 
        /// </summary>
        /// <returns></returns>
        public static bool SendEndStep()
        {
            // Between steps only firing is stopped; the plan and step settings stay on the board.
            if (m_acb == null)
            {
                return false;
            }

            //Set injector off
            m_acb.Injector.Enable = false;
            if (m_acb.Injector.Enable == true)
            {
                return false; //something not working properly
            }
            return true;
        }

        /// <summary> 
        /// End of test total
        /// </summary> 
        /// <returns></returns>
        public static bool SendEndTest()
        {
            // This does the same as SendEndStep. m_acb and the cached actuator info are kept for a
            // later test.
            if (m_acb == null)
            {
                return false;
            }

            //Set injector off
            m_acb.Injector.Enable = false;
            if (m_acb.Injector.Enable == true)
            {
                return false; //something not working properly
            }
            return true;
        }
    }
}
