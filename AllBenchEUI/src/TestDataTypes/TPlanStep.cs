/*
 * Holds the minimum and maximum acquisition limits for one test plan step, each as a typed bounds
 * pair, and copies them to and from the XML document that the base class exposes as XDoc. The
 * constructor fills every bounds property from the factory, so a new step has limits before any
 * read. Write and Read each call the base version first and then handle the same nine element
 * names under Xpath, each with a Min and a Max child. Both do nothing when XDoc is null.
 */
using Torvomex.Library;

namespace AllBenchEUI.TestDataTypes
{
    public class TPlanStep : TestStepBase
    {

        public SIBounds<Speed> DriveSpeedDAQLimits { get; set; }

        public SIBounds<Natural> InjCycleDAQLimits { get; set; }

        public SIBounds<Resistance> Act1ResistDAQLimits { get; set; }
    
        public SIBounds<Resistance> Act2ResistDAQLimits { get; set; }
        public SIBounds<Time> P1ResponseTimeDAQLimits { get; set; }
        public SIBounds<Time> P2ResponseTimeDAQLimits { get; set; }

        public SIBounds<Natural> InjShotCountDAQLimits { get; set; }
         public SIBounds<Delivery> InjQuantityDAQLimits { get; set; }
         public SIBounds<Delivery> CalInjQuantityDAQLimits { get; set; }


        /// <summary>
        /// Every property gets a factory-made bounds object here, so Write can reach Lower and
        /// Upper on a step that was never read.
        /// </summary>
        public TPlanStep()
        {
             DriveSpeedDAQLimits = SIDataFactory.Bounds<Speed>();

            InjCycleDAQLimits = SIDataFactory.Bounds<Natural>();
       
            Act1ResistDAQLimits = SIDataFactory.Bounds<Resistance>();

            Act2ResistDAQLimits = SIDataFactory.Bounds<Resistance>();
            
            P1ResponseTimeDAQLimits = SIDataFactory.Bounds<Time>();
            P2ResponseTimeDAQLimits = SIDataFactory.Bounds<Time>();

            InjShotCountDAQLimits = SIDataFactory.Bounds<Natural>();
            
            InjQuantityDAQLimits = SIDataFactory.Bounds<Delivery>();

            CalInjQuantityDAQLimits = SIDataFactory.Bounds<Delivery>();

        }


        public override void Write()
        {
            // With no document attached, neither the base fields nor the limits are written, and
            // no error is raised.
            if (XDoc != null)
            {
                base.Write();

                // Xpath is joined to the element name with no separator added. An Xpath of "Step/"
                // gives "Step/DriveSpeedDAQ/Min", but an Xpath of "Step" would give
                // "StepDriveSpeedDAQ/Min".
                XDoc.SetValue(Xpath + "DriveSpeedDAQ/Min", DriveSpeedDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "DriveSpeedDAQ/Max", DriveSpeedDAQLimits.Upper.ToStringTagId(3));

                // The Natural count bounds pass 0 to ToStringTagId, where the Speed, Resistance,
                // Time and Delivery bounds pass 3. Keep the same argument for a limit when editing
                // its Min and Max lines.
                XDoc.SetValue(Xpath + "InjCycleDAQ/Min", InjCycleDAQLimits.Lower.ToStringTagId(0));
                XDoc.SetValue(Xpath + "InjCycleDAQ/Max", InjCycleDAQLimits.Upper.ToStringTagId(0));

                XDoc.SetValue(Xpath + "Act1ResistDAQ/Min", Act1ResistDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "Act1ResistDAQ/Max", Act1ResistDAQLimits.Upper.ToStringTagId(3));

                XDoc.SetValue(Xpath + "Act2ResistDAQ/Min", Act2ResistDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "Act2ResistDAQ/Max", Act2ResistDAQLimits.Upper.ToStringTagId(3));

                XDoc.SetValue(Xpath + "P1ResponseTimeDAQ/Min", P1ResponseTimeDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "P1ResponseTimeDAQ/Max", P1ResponseTimeDAQLimits.Upper.ToStringTagId(3));

                XDoc.SetValue(Xpath + "P2ResponseTimeDAQ/Min", P2ResponseTimeDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "P2ResponseTimeDAQ/Max", P2ResponseTimeDAQLimits.Upper.ToStringTagId(3));

                // The element names written here must match those in Read exactly, or a saved
                // value will not be found when it is loaded again.
                XDoc.SetValue(Xpath + "InjShotCountDAQ/Min", InjShotCountDAQLimits.Lower.ToStringTagId(0));
                XDoc.SetValue(Xpath + "InjShotCountDAQ/Max", InjShotCountDAQLimits.Upper.ToStringTagId(0));

                XDoc.SetValue(Xpath + "InjQuantityDAQ/Min", InjQuantityDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "InjQuantityDAQ/Max", InjQuantityDAQLimits.Upper.ToStringTagId(3));

                XDoc.SetValue(Xpath + "CalInjQuantityDAQ/Min", CalInjQuantityDAQLimits.Lower.ToStringTagId(3));
                XDoc.SetValue(Xpath + "CalInjQuantityDAQ/Max", CalInjQuantityDAQLimits.Upper.ToStringTagId(3));
                
            }
        }

        public override void Read()
        {

            // As in Write, a null XDoc leaves every property, including those set by the base
            // class, unchanged.
            if (XDoc != null)
            {
                base.Read();

                // Max is read into the first constructor argument and Min into the second. This is
                // the reverse of the Min-then-Max order Write uses, and every bounds in this
                // method keeps the same order.
                DriveSpeedDAQLimits = new SIBounds<Speed>(
                    XDoc.GetValue<Speed>(Xpath + "DriveSpeedDAQ/Max"), XDoc.GetValue<Speed>(Xpath + "DriveSpeedDAQ/Min"));

                // Each read assigns a new bounds object, so code still holding the previous object
                // does not see the loaded values.
                InjCycleDAQLimits = new SIBounds<Natural>(
                    XDoc.GetValue<Natural>(Xpath + "InjCycleDAQ/Max"), XDoc.GetValue<Natural>(Xpath + "InjCycleDAQ/Min"));

                Act1ResistDAQLimits = new SIBounds<Resistance>(
                    XDoc.GetValue<Resistance>(Xpath + "Act1ResistDAQ/Max"), XDoc.GetValue<Resistance>(Xpath + "Act1ResistDAQ/Min"));

                Act2ResistDAQLimits = new SIBounds<Resistance>(
                    XDoc.GetValue<Resistance>(Xpath + "Act2ResistDAQ/Max"), XDoc.GetValue<Resistance>(Xpath + "Act2ResistDAQ/Min"));

                P1ResponseTimeDAQLimits = new SIBounds<Time>(
                XDoc.GetValue<Time>(Xpath + "P1ResponseTimeDAQ/Max"), XDoc.GetValue<Time>(Xpath + "P1ResponseTimeDAQ/Min"));

                P2ResponseTimeDAQLimits = new SIBounds<Time>(
                XDoc.GetValue<Time>(Xpath + "P2ResponseTimeDAQ/Max"), XDoc.GetValue<Time>(Xpath + "P2ResponseTimeDAQ/Min"));

                InjShotCountDAQLimits = new SIBounds<Natural>(
                    XDoc.GetValue<Natural>(Xpath + "InjShotCountDAQ/Max"), XDoc.GetValue<Natural>(Xpath + "InjShotCountDAQ/Min"));

                InjQuantityDAQLimits = new SIBounds<Delivery>(
                    XDoc.GetValue<Delivery>(Xpath + "InjQuantityDAQ/Max"), XDoc.GetValue<Delivery>(Xpath + "InjQuantityDAQ/Min"));

                // After this last assignment all nine limits come from the document. Any defaults
                // set in the constructor are replaced.
                CalInjQuantityDAQLimits = new SIBounds<Delivery>(
                    XDoc.GetValue<Delivery>(Xpath + "CalInjQuantityDAQ/Max"), XDoc.GetValue<Delivery>(Xpath + "CalInjQuantityDAQ/Min"));
            }
        }
    }
}
