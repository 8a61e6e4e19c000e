/*
 * Keeps a moving average of the last Points inputs by re-summing the ring buffer on each insert;
 * until it fills, only entered samples count.
 */
namespace Torvomex.Library {
	public class RollingAvg : BaseAvg {
		public RollingAvg(int Points) : base(Points) {
		}

		public override void Insert(double value) {
			double sum = 0;
			int    i;	

			if (m_MultiSample) {
				m_DataSet[m_Idx++] = value;
				m_Idx %= m_DataSet.Length;

				if (m_Nval < m_DataSet.Length) {
					m_Nval++;
				}

				for (i=0; i<m_Nval; i++) {
					sum += m_DataSet[i];
				}

				m_Result = sum / m_Nval;
			} else {
				m_Result = value;
			}
		}
	}
}
