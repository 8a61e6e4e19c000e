// Stand-in for the board driver library, which is not available here: a small working
// replacement of the ACB2 controller board driver, talking to the board (or BoardStandIn)
// through a DevAPI link. Only the members AllBenchEUI uses are here.
//
// Protocol, one ASCII line each way, values in fixed base units with invariant culture:
//   SET <name> <value>  ->  OK <value now held>     (or ERR <text>)
//   GET <name>          ->  OK <value>
//   RESET / CLEAR       ->  OK
//   STATUS              ->  OK <flags>              (bit 0: reset complete)
//   IMAGE               ->  IMAGE k=v;k=v;...       (lists are comma separated)
// Base units: Time us, Current A, Voltage V, Resistance ohm, Speed rpm, EventRate ipm,
// Pressure bar, Temperature degC.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Torvomex.Library
{
    /// <summary>Board parameter set (kept by the driver, not sent anywhere).</summary>
    public class ACB2_Parameters_101
    {
        public ACB2_Parameters_101() { }
    }

    public class ACB2
    {
        public delegate void ComErrorFn(object sender, DevAPI.CommError err);
        public delegate void ComTimeoutFn(object sender);
        public event ComErrorFn OnComError;
        public event ComTimeoutFn OnComTimeout;

        private readonly DevAPI m_link;

        public ACB2(DevAPI link)
        {
            m_link = link;
            Actuator_1 = new ActuatorPart(this, "Actuator_1.");
            Actuator_2 = new ActuatorPart(this, "Actuator_2.");
            Board = new BoardPart(this);
            Injector = new InjectorPart(this);
            Status = new StatusPart(this);
        }

        public ActuatorPart Actuator_1 { get; private set; }
        public ActuatorPart Actuator_2 { get; private set; }
        public BoardPart Board { get; private set; }
        public InjectorPart Injector { get; private set; }
        public StatusPart Status { get; private set; }
        public CablePart Cable { get; } = new CablePart();
        public DrivePart Drive { get; } = new DrivePart();
        public IOPart IO { get; } = new IOPart();
        public RailPart Rail { get; } = new RailPart();
        public TankPart Tank { get; } = new TankPart();
        public ACB2_Parameters_101 Parameters { get; set; }

        #region Link helpers

        internal static string F(double v) { return v.ToString("R", CultureInfo.InvariantCulture); }
        internal static double D(string s) { return double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture); }

        internal void Fail(DevAPI.CommError e)
        {
            try { OnComError?.Invoke(this, e); } catch (Exception) { }
        }

        /// <summary>Sends a request; returns the text after the expected reply word, or null.</summary>
        internal string Ask(string request, string word)
        {
            if (m_link == null || !m_link.IsOpen)
                return null;
            string r;
            DevAPI.CommError e = m_link.Exchange(request, out r);
            if (e == DevAPI.CommError.Timeout)
            {
                try { OnComTimeout?.Invoke(this); } catch (Exception) { }
                return null;
            }
            if (e != DevAPI.CommError.None)
            {
                Fail(e);
                return null;
            }
            if (r == word)
                return "";
            if (r.StartsWith(word + " "))
                return r.Substring(word.Length + 1);
            if (!r.StartsWith("ERR"))
                Fail(DevAPI.CommError.BadReply);
            return null;
        }

        /// <summary>Writes a number; returns the value the board now holds, or old on failure.</summary>
        internal double Set(string name, double value, double old)
        {
            string r = Ask("SET " + name + " " + F(value), "OK");
            double d;
            if (r == null)
                return old;
            if (double.TryParse(r, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                return d;
            Fail(DevAPI.CommError.BadReply);
            return old;
        }

        #endregion

        /// <summary>Reads the feedback image and updates the feedback members.</summary>
        public bool ReadFeedbackImage()
        {
            string r = Ask("IMAGE", "IMAGE");
            if (r == null)
                return false;
            try
            {
                Dictionary<string, string> kv = r.Split(';').Select(p => p.Split(new[] { '=' }, 2))
                                                 .ToDictionary(p => p[0], p => p[1]);
                Func<string, double[]> list = k => kv[k].Split(',').Select(D).ToArray();
                Speed spd = new Speed(D(kv["spd"]), Speed.Units.rpm);
                uint cyc = (uint)D(kv["cyc"]);
                Resistance[] res = list("res").Select(v => new Resistance(v, Resistance.Units.ohms)).ToArray();
                Time[] resp = list("resp").Select(v => new Time(v, Time.Units.MicroSeconds)).ToArray();
                bool[] din = list("din").Select(v => v != 0).ToArray();
                uint cable = (uint)D(kv["cable"]);
                double i1 = D(kv["i1"]), i2 = D(kv["i2"]), sup = D(kv["sup"]);
                Pressure rail = new Pressure(D(kv["rail"]), Pressure.Units.bar);
                Temperature temp = new Temperature(D(kv["temp"]), Temperature.Units.degC);
                bool en = D(kv["en"]) != 0;
                int status = (int)D(kv["status"]);

                Drive.SpeedFeedBack = spd;
                Injector.CycleCount = cyc;
                Injector.resistance = res;
                Injector.Response = resp;
                Injector.Supply = new Voltage(sup, Voltage.Units.Volts);
                Injector.enable = en;
                IO.DigitalIn = din;
                Cable.InjID = cable;
                Actuator_1.fbCurrent = i1;
                Actuator_2.fbCurrent = i2;
                Rail.RailPress = rail;
                Tank.FuelTemp = temp;
                Status.ResetComplete = (status & 1) != 0;
                return true;
            }
            catch (Exception)
            {
                Fail(DevAPI.CommError.BadReply);
                return false;
            }
        }

        #region Parts

        public class ActuatorPart
        {
            private readonly ACB2 a;
            private readonly string p;
            private double width, delay, speed, chargeI, maxV, chargeT, peakI, holdI, peakT, rts;
            internal double fbCurrent;

            internal ActuatorPart(ACB2 acb, string prefix) { a = acb; p = prefix; }

            private static Time T(double us) { return new Time(us, Time.Units.MicroSeconds); }
            private static double Us(Time t) { return t.GetValueAs(Time.Units.MicroSeconds); }
            private static Current I(double amps) { return new Current(amps, Current.Units.Amps); }
            private static double A(Current c) { return c.GetValueAs(Current.Units.Amps); }

            public Time Width { get => T(width); set => width = a.Set(p + "Width", Us(value), width); }
            public Time Delay { get => T(delay); set => delay = a.Set(p + "Delay", Us(value), delay); }
            public EventRate Speed
            {
                get => new EventRate(speed, EventRate.Units.ipm);
                set => speed = a.Set(p + "Speed", value.GetValueAs(EventRate.Units.ipm), speed);
            }
            public SIBounds<Time> WidthLimit { get; } = new SIBounds<Time>(T(20000), T(0));
            public Current ChargeCurrent { get => I(chargeI); set => chargeI = a.Set(p + "ChargeCurrent", A(value), chargeI); }
            public Voltage MaxChargeVolts
            {
                get => new Voltage(maxV, Voltage.Units.Volts);
                set => maxV = a.Set(p + "MaxChargeVolts", value.GetValueAs(Voltage.Units.Volts), maxV);
            }
            public Time ChargeTout { get => T(chargeT); set => chargeT = a.Set(p + "ChargeTout", Us(value), chargeT); }
            public Current PeakCurrent { get => I(peakI); set => peakI = a.Set(p + "PeakCurrent", A(value), peakI); }
            public Current HoldCurrent { get => I(holdI); set => holdI = a.Set(p + "HoldCurrent", A(value), holdI); }
            public Time PeakDuration { get => T(peakT); set => peakT = a.Set(p + "PeakDuration", Us(value), peakT); }
            public uint ResponseTimeStart { get => (uint)rts; set => rts = a.Set(p + "ResponseTimeStart", value, rts); }
            /// <summary>Feedback current from the last image.</summary>
            public Current current { get => I(fbCurrent); }
        }

        public class BoardPart
        {
            private readonly ACB2 a;
            private double tout, wdog;
            private int issue;
            internal BoardPart(ACB2 acb) { a = acb; }

            public bool ResetProcessor() { return a.Ask("RESET", "OK") != null; }

            /// <summary>Reads the firmware text; null on failure.</summary>
            public string RdFirmware() { return a.Ask("GET Board.Firmware", "OK"); }

            /// <summary>Reads the firmware issue; the last known value on failure.</summary>
            public int RdIssue
            {
                get
                {
                    int i;
                    string r = a.Ask("GET Board.Issue", "OK");
                    if (r != null && int.TryParse(r, out i))
                        issue = i;
                    return issue;
                }
            }

            public Time CommsTimeOut
            {
                get => new Time(tout, Time.Units.MicroSeconds);
                set => tout = a.Set("Board.CommsTimeOut", value.GetValueAs(Time.Units.MicroSeconds), tout);
            }
            public Time CommsWatchDogTimeOut
            {
                get => new Time(wdog, Time.Units.MicroSeconds);
                set => wdog = a.Set("Board.CommsWatchDogTimeOut", value.GetValueAs(Time.Units.MicroSeconds), wdog);
            }
        }

        public class InjectorPart
        {
            private readonly ACB2 a;
            private double volts, cycles;
            private uint[] select = new uint[2];
            internal bool enable;
            internal InjectorPart(ACB2 acb) { a = acb; }

            public bool Enable { get => enable; set => enable = a.Set("Injector.Enable", value ? 1 : 0, enable ? 1 : 0) != 0; }
            public Voltage InjSupplyVolts
            {
                get => new Voltage(volts, Voltage.Units.Volts);
                set => volts = a.Set("Injector.InjSupplyVolts", value.GetValueAs(Voltage.Units.Volts), volts);
            }
            public uint InjCycles { get => (uint)cycles; set => cycles = a.Set("Injector.InjCycles", value, cycles); }

            /// <summary>Channel selection; returns the very array assigned once the board accepted it.</summary>
            public uint[] Select
            {
                get => select;
                set
                {
                    string s = string.Join(",", value);
                    string r = a.Ask("SET Injector.Select " + s, "OK");
                    if (r == null)
                        return;
                    if (r == s)
                        select = value;
                    else
                    {
                        try { select = r.Split(',').Select(uint.Parse).ToArray(); }
                        catch (Exception) { a.Fail(DevAPI.CommError.BadReply); }
                    }
                }
            }

            // Feedback from the last image
            public Resistance[] resistance { get; internal set; } = new Resistance[4];
            public Time[] Response { get; internal set; } = new Time[2];
            public Voltage Supply { get; internal set; }
            public uint CycleCount { get; internal set; }
        }

        public class StatusPart
        {
            private readonly ACB2 a;
            internal StatusPart(ACB2 acb) { a = acb; }

            public bool ResetComplete { get; internal set; }

            public bool Clear()
            {
                if (a.Ask("CLEAR", "OK") == null)
                    return false;
                ResetComplete = false;
                return true;
            }

            public bool ReadStatus()
            {
                int flags;
                string r = a.Ask("STATUS", "OK");
                if (r == null)
                    return false;
                if (!int.TryParse(r, out flags))
                {
                    a.Fail(DevAPI.CommError.BadReply);
                    return false;
                }
                ResetComplete = (flags & 1) != 0;
                return true;
            }
        }

        public class CablePart { public uint InjID { get; internal set; } }
        public class DrivePart { public Speed SpeedFeedBack { get; internal set; } }
        public class IOPart { public bool[] DigitalIn { get; internal set; } = new bool[4]; }
        public class RailPart { public Pressure RailPress { get; internal set; } }
        public class TankPart { public Temperature FuelTemp { get; internal set; } }

        #endregion
    }
}
