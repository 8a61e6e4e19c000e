/*
 * Averages samples in fixed blocks, so Value changes only when the write index wraps back to zero.
 */
namespace Torvomex.Library {
	public class BlockAvg : BaseAvg {
		public BlockAvg(int Points) : base(Points) {
		}

		public override void Insert(double value) {
            double sum;
			int    i;

			if (m_MultiSample) {
				m_DataSet[m_Idx++] = value;
				// With four points, the fourth, eighth and twelfth inputs wrap the index to zero.
				m_Idx %= m_DataSet.Length;

				if (m_Nval < m_DataSet.Length) {
					m_Nval++;
				}

				if (m_Idx == 0) {
					// we have just completed an entire block, average
					sum = 0;

					for (i=0; i<m_Nval; i++) {
						sum += m_DataSet[i];
					}

					m_Result = sum / m_Nval;
				}
			} else {
				m_Result = value;
			}
		}
	}
}
