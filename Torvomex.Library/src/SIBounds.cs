using System;
using Torvomex.Library;

namespace Torvomex.Library
{
    /// <summary>
    /// Provide a bounds check for values in the new Numeric classes
    /// </summary>
    /// <typeparam name="T">Must be a value type - may not work for other types</typeparam>
    public class SIBounds<T>
    {
        #region VARIABLES

        private T Max;
        private T Min;

        #endregion
        #region CONSTRUCTORS

        /// <summary>
        /// Only constructor - makes an instance with a given range
        /// </summary>
        /// <param name="Upper">High limit </param>
        /// <param name="Lower">Low limit - lower must be less than or equal to upper </param>
        public SIBounds(T Upper, T Lower)
        {
            // The limits are stored as given, with no check that Lower is at most Upper. If
            // reversed, InRange returns false for every value of the listed types.
            Max = Upper;
            Min = Lower;
        }

        #endregion
        #region PROPERTIES_AND_METHODS

        /// <summary>
        /// Read-only access for the upper limit
        /// </summary>
        public T Upper
        {
            get { return Max; }
        }

        /// <summary>
        /// Read-only access for the lower limit
        /// </summary>
        public T Lower
        {
            get { return Min; }
        }

        /// <summary>
        /// Test whether a value is within the bounds of this object
        /// </summary>
        /// <param name="V">Test value</param>
        /// <returns>true provided lower less than or equal to tested value which is less than or equal to the upper otherwise false</returns>
        public bool InRange(T V)
        {
            // This stays false unless a recognised branch completes, which covers unlisted types
            // and any thrown exception.
            bool ans = false;
            // deal with recognised value types
            try
            {
                // For a reference type T, a null V throws here and the catch returns false.
                V.GetType();
                // Dispatch is on the type argument T, not on V's runtime type, so SIBounds<object>
                // holding an int falls to the final else. Casting through object boxes and
                // unboxes, because C# will not convert T straight to a concrete type. Both limits
                // are inclusive. For the measurement structs, each operator converts V into that
                // limit's own units before comparing. Types not listed, such as float or decimal,
                // always give false.
                if (typeof(T) == typeof(Int32))
                    ans = (((Int32)(object)Max >= (Int32)(object)V) && ((Int32)(object)Min <= (Int32)(object)V));
                else if (typeof(T) == typeof(UInt32))
                    ans = (((UInt32)(object)Max >= (UInt32)(object)V) && ((UInt32)(object)Min <= (UInt32)(object)V));
                else if (typeof(T) == typeof(Int64))
                    ans = (((Int64)(object)Max >= (Int64)(object)V) && ((Int64)(object)Min <= (Int64)(object)V));
                else if (typeof(T) == typeof(double))
                    ans = (((double)(object)Max >= (double)(object)V) && ((double)(object)Min <= (double)(object)V));
                else if (typeof(T) == typeof(Char))
                    ans = (((Char)(object)Max >= (Char)(object)V) && ((Char)(object)Min <= (Char)(object)V));
                else if (typeof(T) == typeof(string))
                    ans = false; // don't test these as ranges for strings
                else if (typeof(T) == typeof(bool))
                    ans = false; // don't test these as ranges for bools
                else if (typeof(T) == typeof(Advance))
                    ans = (((Advance)(object)Max >= (Advance)(object)V) && ((Advance)(object)Min <= (Advance)(object)V));
                else if (typeof(T) == typeof(Angle))
                    ans = (((Angle)(object)Max >= (Angle)(object)V) && ((Angle)(object)Min <= (Angle)(object)V));
                else if (typeof(T) == typeof(Delivery))
                    ans = (((Delivery)(object)Max >= (Delivery)(object)V) && ((Delivery)(object)Min <= (Delivery)(object)V));
                else if (typeof(T) == typeof(Distance))
                    ans = (((Distance)(object)Max >= (Distance)(object)V) && ((Distance)(object)Min <= (Distance)(object)V));
                else if (typeof(T) == typeof(Flow))
                    ans = (((Flow)(object)Max >= (Flow)(object)V) && ((Flow)(object)Min <= (Flow)(object)V));
                else if (typeof(T) == typeof(Frequency))
                    ans = (((Frequency)(object)Max >= (Frequency)(object)V) && ((Frequency)(object)Min <= (Frequency)(object)V));
                else if (typeof(T) == typeof(Pressure))
                    ans = (((Pressure)(object)Max >= (Pressure)(object)V) && ((Pressure)(object)Min <= (Pressure)(object)V));
                else if (typeof(T) == typeof(Ramp))
                    ans = (((Ramp)(object)Max >= (Ramp)(object)V) && ((Ramp)(object)Min <= (Ramp)(object)V));
                else if (typeof(T) == typeof(Speed))
                    ans = (((Speed)(object)Max >= (Speed)(object)V) && ((Speed)(object)Min <= (Speed)(object)V));
                else if (typeof(T) == typeof(Temperature))
                    ans = (((Temperature)(object)Max >= (Temperature)(object)V) && ((Temperature)(object)Min <= (Temperature)(object)V));
                else if (typeof(T) == typeof(Time))
                    ans = (((Time)(object)Max >= (Time)(object)V) && ((Time)(object)Min <= (Time)(object)V));
                else if (typeof(T) == typeof(Voltage))
                    ans = (((Voltage)(object)Max >= (Voltage)(object)V) && ((Voltage)(object)Min <= (Voltage)(object)V));
                else if (typeof(T) == typeof(Resistance))
                    ans = (((Resistance)(object)Max >= (Resistance)(object)V) && ((Resistance)(object)Min <= (Resistance)(object)V));
                else if (typeof(T) == typeof(Current))
                    ans = (((Current)(object)Max >= (Current)(object)V) && ((Current)(object)Min <= (Current)(object)V));
                else if (typeof(T) == typeof(EventRate))
                    ans = (((EventRate)(object)Max >= (EventRate)(object)V) && ((EventRate)(object)Min <= (EventRate)(object)V));
                else if (typeof(T) == typeof(Fraction))
                    ans = (((Fraction)(object)Max >= (Fraction)(object)V) && ((Fraction)(object)Min <= (Fraction)(object)V));
                else if (typeof(T) == typeof(RotationalDelta))
                    ans = (((RotationalDelta)(object)Max >= (RotationalDelta)(object)V) && ((RotationalDelta)(object)Min <= (RotationalDelta)(object)V));
                else if (typeof(T) == typeof(Natural))
                    ans = (((Natural)(object)Max >= (Natural)(object)V) && ((Natural)(object)Min <= (Natural)(object)V));
                else if (typeof(T) == typeof(Power))
                    ans = (((Power)(object)Max >= (Power)(object)V) && ((Power)(object)Min <= (Power)(object)V));
                else if (typeof(T) == typeof(Volume))
                    ans = (((Volume)(object)Max >= (Volume)(object)V) && ((Volume)(object)Min <= (Volume)(object)V));
                else if (typeof(T) == typeof(Inductance))
                    ans = (((Inductance)(object)Max >= (Inductance)(object)V) && ((Inductance)(object)Min <= (Inductance)(object)V));
                else if (typeof(T) == typeof(Capacitance))
                    ans = (((Capacitance)(object)Max >= (Capacitance)(object)V) && ((Capacitance)(object)Min <= (Capacitance)(object)V));
                else
                    // for struct classes that this module knows nothing about
                    ans = false;
            }
            catch (Exception)
            {
                // An exception from any branch, including a failed unboxing or a unit lookup,
                // gives false rather than propagating.
                ans = false;
            }
            // The result is true only when Min <= V <= Max held in a recognised branch.
            return ans;
        }
        #endregion
    }//end SIBounds
}
