/*
 * Holds the common fields of a test step (status, number, name and four demand quantities) and
 * maps each one to a /Value leaf under Xpath in an XmlDatFile. TStepDAQ calls Write and Read here
 * before handling its own fields, and both return without effect while XDoc is null.
 */
using Torvomex.Library;

namespace AllBenchEUI.TestDataTypes
{
	public class TestStepBase : Entity
	{
		public int StepStatus
		{
			get;
			set;
		}

		public int StepNum
		{
			get;
			set;
		}

		public string StepName
		{
			get;
			set;
		}

		public Speed DriveSpeedDMD
		{
			get;
			set;
		}

		public Time Act1PulseWdtDMD
		{
			get;
			set;
		}

		public Time Act2PulseWdtDMD
		{
			get;
			set;
		}

		public Time PulseDelayDMD
		{
			get;
			set;
		}

		public TestStepBase()
		{
			// Defaults in place before any Read: status 4, number -1 and an empty name. The demand
			// quantities come from SIDataFactory.
			StepStatus = 4;
			StepName = string.Empty;
			StepNum = -1;
			DriveSpeedDMD = SIDataFactory.Create<Speed>();
			Act1PulseWdtDMD = SIDataFactory.Create<Time>();
			Act2PulseWdtDMD = SIDataFactory.Create<Time>();
			PulseDelayDMD = SIDataFactory.Create<Time>();
		}

		public override void Write()
		{
			if (XDoc != null)
			{
				// Unlike the quantities in TStepDAQ, these fields get no /Status leaf, and only
				// the quantities go through ToStringTagId.
				XDoc.SetValue(Xpath + "StepStatus/Value", StepStatus.ToString());
				XDoc.SetValue(Xpath + "StepName/Value", StepName);
				XDoc.SetValue(Xpath + "StepNum/Value", StepNum.ToString());
				XDoc.SetValue(Xpath + "DriveSpeedDMD/Value", DriveSpeedDMD.ToStringTagId(3));
				XDoc.SetValue(Xpath + "Act1PulseWdtDMD/Value", Act1PulseWdtDMD.ToStringTagId(3));
				XDoc.SetValue(Xpath + "Act2PulseWdtDMD/Value", Act2PulseWdtDMD.ToStringTagId(3));
				XDoc.SetValue(Xpath + "PulseDelayDMD/Value", PulseDelayDMD.ToStringTagId(3));
			}
		}

		public override void Read()
		{
			if (XDoc != null)
			{
				StepStatus = XDoc.GetValue<int>(Xpath + "StepStatus/Value");
				StepName = XDoc.GetValue<string>(Xpath + "StepName/Value");
				StepNum = XDoc.GetValue<int>(Xpath + "StepNum/Value");
				DriveSpeedDMD = XDoc.GetValue<Speed>(Xpath + "DriveSpeedDMD/Value");
				Act1PulseWdtDMD = XDoc.GetValue<Time>(Xpath + "Act1PulseWdtDMD/Value");
				Act2PulseWdtDMD = XDoc.GetValue<Time>(Xpath + "Act2PulseWdtDMD/Value");
				PulseDelayDMD = XDoc.GetValue<Time>(Xpath + "PulseDelayDMD/Value");
			}
		}
	}
}
