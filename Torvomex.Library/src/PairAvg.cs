/*
 * Averages each input with the previous result, so an older input's weight halves per insert; the
 * first input passes through.
 */
namespace Torvomex.Library
{
	public class PairAvg : BaseAvg {
		public PairAvg() : base(2) {
		}

		public override void Insert(double value) {
			m_DataSet[1] = value;

			if (m_Nval == 0) {
				m_Nval      = 1;
				m_DataSet[0] = 0;
			} else {
				m_Nval = 2;
			}

			m_DataSet[0] = (m_DataSet[0] + m_DataSet[1]) / m_Nval;
			m_Result = m_DataSet[0];
		}
	}
}
