using System;

namespace Torvomex.Library
{
	/// <summary>
	/// Summary description for SIparts.
	/// </summary>
	public class SIparts
	{
		private double m_Number;
		private string m_UnitName;

		public double Number {
			get {
				return m_Number;
			}
		}

		public string UnitName {
			get {
				return m_UnitName;
			}
		}

		// only ctr for now
		public SIparts(string strValue) {
			// Expects "number unit" separated by one space, e.g. "12.5 @mmA"; anything after a
			// second space is dropped.
			string[] split = strValue.Split(new Char[] {' '});

			m_Number = double.Parse(split[0]);
			m_UnitName = split[1];
		}

	}
}
