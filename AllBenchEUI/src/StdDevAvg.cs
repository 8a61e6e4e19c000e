/*
 * Keeps a population standard deviation over the last Points samples, measured about a separate
 * rolling average rather than the mean of the base class's sample buffer.
 */
using System;
namespace AllBenchEUI
{
    //*************************************************************
    //  This class is used to calculate Standard dev aggregates
    //
    public class StdDevAvg : Torvomex.Library.BaseAvg
    {
        private Torvomex.Library.RollingAvg m_RollAvg;

        public StdDevAvg(int Points)
            : base(Points)
        {
            m_RollAvg = new Torvomex.Library.RollingAvg(Points);
        }

        public override void Insert(double value)
        {
            m_RollAvg.Insert(value);
            double ravg = m_RollAvg.Value;

            if (m_MultiSample)
            {
                double dResult = 0;
                // Since m_Idx wraps and m_Nval stops at the buffer length, the loop reads the
                // first m_Nval slots; with 2 and 4 inserted and a rolling average of 3, the
                // squares sum to 2, divided by 2 gives 1, square root 1.
                m_DataSet[m_Idx++] = value;
                m_Idx %= m_DataSet.Length;
                if (m_Nval < m_DataSet.Length)
                {
                    ++m_Nval;
                }
                for (int i = 0; i < m_Nval; ++i)
                {
                    dResult += Math.Pow((m_DataSet[i] - ravg), 2);
                }
                dResult /= m_Nval;
                m_Result = Math.Sqrt(dResult);
            }
            else
            {
                // Outside multi-sample mode the deviation is 0 while the rolling average still
                // updates.
                m_Result = 0;
            }
        }

        public double RollingAvgValue
        {
            get
            {
                return m_RollAvg.Value;
            }
        }

        //-----------------------------------------------
        //  reset the aggregate
        //
        new public void Reset()
        {
            // Hides rather than overrides the base Reset, so the rolling average is cleared only
            // when called through a StdDevAvg reference.
            Clear();
            m_RollAvg.Clear();
        }

    }
}
