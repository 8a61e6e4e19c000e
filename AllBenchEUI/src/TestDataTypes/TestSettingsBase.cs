/*
 * Holds fuel supply pressure and temperature, a G limit percentage and a timing units string, and
 * copies them to and from the XDoc document under the Xpath prefix. Write and Read use the same
 * element paths, and both do nothing when XDoc is null.
 */
using Torvomex.Library;

namespace AllBenchEUI.TestDataTypes {
    public class TestSettingsBase : Entity {

        public Pressure FuelSupplyPressure {
            get;
            set;
        }

        public Temperature FuelSupplyTemperature {
            get;
            set;
        }

        public double GLimitPercent {
            get;
            set;
        }

        public string TimingUnits {
            get;
            set;
        }

        /// <summary>
        /// These defaults keep every property non-null, so Write can run on a fresh object that was
        /// never read.
        /// </summary>
        public TestSettingsBase():base() {
            FuelSupplyPressure = SIDataFactory.Create<Pressure>();
            FuelSupplyTemperature = SIDataFactory.Create<Temperature>();
            GLimitPercent = 0.0;
            TimingUnits = string.Empty;
        }

        public override void Write() {
            if (XDoc != null) {
                // The stored units are fixed here: bar for pressure and degC for temperature.
                XDoc.SetValue(Xpath + "FuelSupplyPressure/Value", FuelSupplyPressure.ToStringTagIdAs(Pressure.Units.bar));
                XDoc.SetValue(Xpath + "FuelSupplyTemperature/Value", FuelSupplyTemperature.ToStringTagIdAs(Temperature.Units.degC));
                XDoc.SetValue(Xpath + "GLimitPercent/Value", GLimitPercent.ToString());
                XDoc.SetValue(Xpath + "TimingUnits/Value", TimingUnits);
            }
        }
        /// <summary>
        /// Each path must match the one Write uses, so changing only one side stops saved values
        /// from being read back.
        /// </summary>
        public override void Read() {
            if (XDoc != null) {
                FuelSupplyPressure = XDoc.GetValue<Pressure>(Xpath + "FuelSupplyPressure/Value");
                FuelSupplyTemperature = XDoc.GetValue<Temperature>(Xpath + "FuelSupplyTemperature/Value");
                GLimitPercent = XDoc.GetValue<double>(Xpath + "GLimitPercent/Value");
                TimingUnits = XDoc.GetValue<string>(Xpath + "TimingUnits/Value");
            }
        }
    }
}
