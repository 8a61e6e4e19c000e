/*
 * Extends the shared test settings with actuator configuration: an actuator type, a cable id, a
 * cam timing offset, a supply voltage, and for each of two actuators the peak and hold currents,
 * the peak duration and the piezo voltage, current and charge time. The constructor fills each
 * unit-bearing property through SIDataFactory, so none is null before Read runs. Write and Read
 * first let TestSettingsBase handle its own values, then store or load these properties under
 * Xpath plus "<Name>/Value" in the inherited XDoc. Both skip all of this work when XDoc is null.
 */
namespace AllBenchEUI.TestDataTypes
{
    using Torvomex.Library;

    public class TestSettings : TestSettingsBase
    {
        public int ActuatorType { get; set; }

        public int CableID { get; set; }

        public Angle ActCamTimingOffset { get; set; }

        public Voltage ActuatorVoltage { get; set; }

        public Current Act1PeakCurrent { get; set; }

        public Current Act2PeakCurrent { get; set; }

        public Current Act1HoldCurrent { get; set; }

        public Current Act2HoldCurrent { get; set; }

        public Time Act1PeakCurrentDuration { get; set; }

        public Time Act2PeakCurrentDuration { get; set; }

        public Voltage PiezoAct1MaxVolts { get; set; }

        public Voltage PiezoAct2MaxVolts { get; set; }

        public Current PiezoAct1Current { get; set; }

        public Current PiezoAct2Current { get; set; }

        public Time PiezoAct1ChargeTime { get; set; }

        public Time PiezoAct2ChargeTime { get; set; }

        /// <summary>
        /// Sets ActuatorType to 0 and CableID to -1, and builds each quantity with its own
        /// SIDataFactory.Create call rather than leaving it null.
        /// </summary>
        public TestSettings()
        {
            this.ActuatorType = 0;
            this.CableID = -1;
            this.ActCamTimingOffset = SIDataFactory.Create<Angle>();
            this.ActuatorVoltage = SIDataFactory.Create<Voltage>();
            this.Act1PeakCurrent = SIDataFactory.Create<Current>();
            this.Act2PeakCurrent = SIDataFactory.Create<Current>();
            this.Act1HoldCurrent = SIDataFactory.Create<Current>();
            this.Act2HoldCurrent = SIDataFactory.Create<Current>();
            this.Act1PeakCurrentDuration = SIDataFactory.Create<Time>();
            this.Act2PeakCurrentDuration = SIDataFactory.Create<Time>();
            this.PiezoAct1MaxVolts = SIDataFactory.Create<Voltage>();
            this.PiezoAct2MaxVolts = SIDataFactory.Create<Voltage>();
            this.PiezoAct1Current = SIDataFactory.Create<Current>();
            this.PiezoAct2Current = SIDataFactory.Create<Current>();
            this.PiezoAct1ChargeTime = SIDataFactory.Create<Time>();
            this.PiezoAct2ChargeTime = SIDataFactory.Create<Time>();
        }

        /// <summary>
        /// The base settings are written before the actuator fields, using the same Xpath prefix
        /// that is combined with each key here.
        /// </summary>
        public override void Write()
        {
            if (this.XDoc != null)
            {
                // This call sits inside the null check, so with no document the base settings are
                // not written either.
                base.Write();

                this.XDoc.SetValue(string.Concat(this.Xpath, "ActuatorType/Value"), this.ActuatorType.ToString());

                // Every unit-bearing value is turned into text with ToStringTagId(3), while the
                // two integers use plain ToString. Read converts the text back into Angle,
                // Voltage, Current or Time through GetValue<T>, so that conversion has to accept
                // this format.
                this.XDoc.SetValue(string.Concat(this.Xpath, "ActuatorVoltage/Value"), this.ActuatorVoltage.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "ActCamTimingOffset/Value"), this.ActCamTimingOffset.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act1PeakCurrent/Value"), this.Act1PeakCurrent.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act2PeakCurrent/Value"), this.Act2PeakCurrent.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act1HoldCurrent/Value"), this.Act1HoldCurrent.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act2HoldCurrent/Value"), this.Act2HoldCurrent.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act1PeakCurrentDuration/Value"), this.Act1PeakCurrentDuration.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "Act2PeakCurrentDuration/Value"), this.Act2PeakCurrentDuration.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct1MaxVolts/Value"), this.PiezoAct1MaxVolts.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct2MaxVolts/Value"), this.PiezoAct2MaxVolts.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct1Current/Value"), this.PiezoAct1Current.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct2Current/Value"), this.PiezoAct2Current.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct1ChargeTime/Value"), this.PiezoAct1ChargeTime.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "PiezoAct2ChargeTime/Value"), this.PiezoAct2ChargeTime.ToStringTagId(3));

                this.XDoc.SetValue(string.Concat(this.Xpath, "CableID/Value"), this.CableID.ToString());
            }
        }

        /// <summary>
        /// Replaces each quantity object with the one GetValue returns, rather than updating the
        /// instance made by the constructor, so references taken before Read keep the old objects.
        /// </summary>
        public override void Read()
        {
            if (this.XDoc != null)
            {
                // Base values are loaded first, mirroring Write, and then the actuator fields are
                // read from keys under the same prefix.
                base.Read();

                this.ActuatorType = XDoc.GetValue<int>(Xpath + "ActuatorType/Value");
                this.ActCamTimingOffset = XDoc.GetValue<Angle>(Xpath + "ActCamTimingOffset/Value");
                this.ActuatorVoltage = XDoc.GetValue<Voltage>(Xpath + "ActuatorVoltage/Value");
                this.Act1PeakCurrent = XDoc.GetValue<Current>(Xpath + "Act1PeakCurrent/Value");
                this.Act2PeakCurrent = XDoc.GetValue<Current>(Xpath + "Act2PeakCurrent/Value");
                this.Act1HoldCurrent = XDoc.GetValue<Current>(Xpath + "Act1HoldCurrent/Value");
                this.Act2HoldCurrent = XDoc.GetValue<Current>(Xpath + "Act2HoldCurrent/Value");
                this.Act1PeakCurrentDuration = XDoc.GetValue<Time>(Xpath + "Act1PeakCurrentDuration/Value");
                this.Act2PeakCurrentDuration = XDoc.GetValue<Time>(Xpath + "Act2PeakCurrentDuration/Value");
                this.PiezoAct1MaxVolts = XDoc.GetValue<Voltage>(Xpath + "PiezoAct1MaxVolts/Value");
                this.PiezoAct2MaxVolts = this.XDoc.GetValue<Voltage>(Xpath + "PiezoAct2MaxVolts/Value");
                this.PiezoAct1Current = XDoc.GetValue<Current>(Xpath + "PiezoAct1Current/Value");
                this.PiezoAct2Current = XDoc.GetValue<Current>(Xpath + "PiezoAct2Current/Value");
                this.PiezoAct1ChargeTime = this.XDoc.GetValue<Time>(Xpath + "PiezoAct1ChargeTime/Value");
                this.PiezoAct2ChargeTime = this.XDoc.GetValue<Time>(Xpath + "PiezoAct2ChargeTime/Value");
                // The key matches the one Write uses for CableID, so the stored id comes back
                // through GetValue<int>.
                this.CableID = XDoc.GetValue<int>(Xpath + "CableID/Value");
            }
        }
    }
}
