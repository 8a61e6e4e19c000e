/*
 * Holds the sample buffer, write index, fill count and latest result that each averaging subclass
 * updates in Insert; Clear zeroes them all.
 */
using System;

namespace Torvomex.Library {
	public class BaseAvg {
		protected double[] m_DataSet;
		protected double m_Result;
		protected int m_Idx;
		protected int m_Nval;
		protected bool m_MultiSample;

		public BaseAvg(int Samples) {
			// Zero or negative counts become one, giving a pass-through average.
			Samples			= Math.Max(1, Samples);

			m_MultiSample	= Samples > 1;
			m_DataSet		= new double[Samples];			
			m_Result		= 0;
			m_Idx			= 0;
			m_Nval			= 0;
		}

		public double Value {
			get {
				return m_Result;
			}
		}

		public int Count {
			get {
				return m_Nval;
			}
		}

		public virtual void Insert(double value) {
		}

		public void Clear() {
			for (int i=0; i<m_DataSet.Length; i++) {
				m_DataSet[i] = 0;
			}

			m_Idx    = 0;
			m_Nval   = 0;
			m_Result = 0;
		}
	}
}
