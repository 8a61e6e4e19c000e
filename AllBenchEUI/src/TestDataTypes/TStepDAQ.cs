/*
 * Extends a test step with nine measured quantities, each paired with an integer status, and maps
 * them to and from an XmlDatFile. The constructor gives every quantity a factory default and sets
 * every status to 6. Write and Read then move each pair through child nodes named after the
 * property, handling the base step fields first. Both do nothing while XDoc is null.
 */
using Torvomex.Library;

namespace AllBenchEUI.TestDataTypes
{
	public class TStepDAQ : TestStepBase
	{
		public Speed DriveSpeedDAQ
		{
			get;
			set;
		}

		public Natural InjCycleDAQ
		{
			get;
			set;
		}

		public Resistance Act1ResistDAQ
		{
			get;
			set;
		}

		public Resistance Act2ResistDAQ
		{
			get;
			set;
		}

		public Time P1ResponseTimeDAQ
		{
			get;
			set;
		}

		public Time P2ResponseTimeDAQ
		{
			get;
			set;
		}

		public Natural InjShotCountDAQ
		{
			get;
			set;
		}

		public Delivery InjQuantityDAQ
		{
			get;
			set;
		}

		public Delivery CalInjQuantityDAQ
		{
			get;
			set;
		}

		/// <summary>
		/// These status properties match the nine quantities above one to one, and each is stored
		/// beside its quantity under the same node name in a /Status leaf.
		/// </summary>
		public int DriveSpeedDAQStatus
		{
			get;
			set;
		}

		public int InjCycleDAQStatus
		{
			get;
			set;
		}

		public int Act1ResistDAQStatus
		{
			get;
			set;
		}

		public int Act2ResistDAQStatus
		{
			get;
			set;
		}

		public int P1ResponseTimeDAQStatus
		{
			get;
			set;
		}

		public int P2ResponseTimeDAQStatus
		{
			get;
			set;
		}

		public int InjShotCountDAQStatus
		{
			get;
			set;
		}

		public int InjQuantityDAQStatus
		{
			get;
			set;
		}

		public int CalInjQuantityDAQStatus
		{
			get;
			set;
		}

		/// <summary>
		/// Runs after the TestStepBase constructor, so the base defaults are in place before the
		/// quantities and statuses are reset.
		/// </summary>
		public TStepDAQ()
		{
			ClearDAQvalues();
			InitialiseDAQStatus();
		}

		/// <summary>
		/// Touches only the statuses. ClearDAQvalues leaves the statuses alone, so a full reset of
		/// the measured data needs both calls.
		/// </summary>
		public void InitialiseDAQStatus()
		{
			DriveSpeedDAQStatus = 6;
			InjCycleDAQStatus = 6;
			Act1ResistDAQStatus = 6;
			Act2ResistDAQStatus = 6;
			P1ResponseTimeDAQStatus = 6;
			P2ResponseTimeDAQStatus = 6;
			InjShotCountDAQStatus = 6;
			InjQuantityDAQStatus = 6;
			CalInjQuantityDAQStatus = 6;
		}

		/// <summary>
		/// Replaces each quantity with a SIDataFactory default of its own type, leaving the
		/// statuses unchanged.
		/// </summary>
		public void ClearDAQvalues()
		{
			DriveSpeedDAQ = SIDataFactory.Create<Speed>();
			InjCycleDAQ = SIDataFactory.Create<Natural>();
			Act1ResistDAQ = SIDataFactory.Create<Resistance>();
			Act2ResistDAQ = SIDataFactory.Create<Resistance>();
			P1ResponseTimeDAQ = SIDataFactory.Create<Time>();
			P2ResponseTimeDAQ = SIDataFactory.Create<Time>();
			InjShotCountDAQ = SIDataFactory.Create<Natural>();
			InjQuantityDAQ = SIDataFactory.Create<Delivery>();
			CalInjQuantityDAQ = SIDataFactory.Create<Delivery>();
		}

		public override void Write()
		{
			if (XDoc != null)
			{
				// The base fields go first, then one Value/Status pair per quantity. Keys are
				// plain concatenations, so Xpath must end with its separator: an Xpath of
				// "/Steps/S1/" yields "/Steps/S1/DriveSpeedDAQ/Value". The two Natural counters
				// pass 0 to ToStringTagId, and the others pass 3.
				base.Write();
				XDoc.SetValue(Xpath + "DriveSpeedDAQ/Value", DriveSpeedDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "DriveSpeedDAQ/Status", DriveSpeedDAQStatus.ToString());
				XDoc.SetValue(Xpath + "InjCycleDAQ/Value", InjCycleDAQ.ToStringTagId(0));
				XDoc.SetValue(Xpath + "InjCycleDAQ/Status", InjCycleDAQStatus.ToString());
				XDoc.SetValue(Xpath + "Act1ResistDAQ/Value", Act1ResistDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "Act1ResistDAQ/Status", Act1ResistDAQStatus.ToString());
				XDoc.SetValue(Xpath + "Act2ResistDAQ/Value", Act2ResistDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "Act2ResistDAQ/Status", Act2ResistDAQStatus.ToString());
				XDoc.SetValue(Xpath + "P1ResponseTimeDAQ/Value", P1ResponseTimeDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "P1ResponseTimeDAQ/Status", P1ResponseTimeDAQStatus.ToString());
				XDoc.SetValue(Xpath + "P2ResponseTimeDAQ/Value", P2ResponseTimeDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "P2ResponseTimeDAQ/Status", P2ResponseTimeDAQStatus.ToString());
				XDoc.SetValue(Xpath + "InjShotCountDAQ/Value", InjShotCountDAQ.ToStringTagId(0));
				XDoc.SetValue(Xpath + "InjShotCountDAQ/Status", InjShotCountDAQStatus.ToString());
				XDoc.SetValue(Xpath + "InjQuantityDAQ/Value", InjQuantityDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "InjQuantityDAQ/Status", InjQuantityDAQStatus.ToString());
				XDoc.SetValue(Xpath + "CalInjQuantityDAQ/Value", CalInjQuantityDAQ.ToStringTagId(3));
				XDoc.SetValue(Xpath + "CalInjQuantityDAQ/Status", CalInjQuantityDAQStatus.ToString());
			}
		}

		public override void Read()
		{
			if (XDoc != null)
			{
				base.Read();
				// Uses the same keys that Write produces, so a renamed node must change in both
				// methods. Each quantity and status is overwritten by whatever GetValue returns
				// for its key.
				DriveSpeedDAQ = XDoc.GetValue<Speed>(Xpath + "DriveSpeedDAQ/Value");
				DriveSpeedDAQStatus = XDoc.GetValue<int>(Xpath + "DriveSpeedDAQ/Status");
				InjCycleDAQ = XDoc.GetValue<Natural>(Xpath + "InjCycleDAQ/Value");
				InjCycleDAQStatus = XDoc.GetValue<int>(Xpath + "InjCycleDAQ/Status");
				Act1ResistDAQ = XDoc.GetValue<Resistance>(Xpath + "Act1ResistDAQ/Value");
				Act1ResistDAQStatus = XDoc.GetValue<int>(Xpath + "Act1ResistDAQ/Status");
				Act2ResistDAQ = XDoc.GetValue<Resistance>(Xpath + "Act2ResistDAQ/Value");
				Act2ResistDAQStatus = XDoc.GetValue<int>(Xpath + "Act2ResistDAQ/Status");
				P1ResponseTimeDAQ = XDoc.GetValue<Time>(Xpath + "P1ResponseTimeDAQ/Value");
				P1ResponseTimeDAQStatus = XDoc.GetValue<int>(Xpath + "P1ResponseTimeDAQ/Status");
				P2ResponseTimeDAQ = XDoc.GetValue<Time>(Xpath + "P2ResponseTimeDAQ/Value");
				P2ResponseTimeDAQStatus = XDoc.GetValue<int>(Xpath + "P2ResponseTimeDAQ/Status");
				InjShotCountDAQ = XDoc.GetValue<Natural>(Xpath + "InjShotCountDAQ/Value");
				InjShotCountDAQStatus = XDoc.GetValue<int>(Xpath + "InjShotCountDAQ/Status");
				InjQuantityDAQ = XDoc.GetValue<Delivery>(Xpath + "InjQuantityDAQ/Value");
				InjQuantityDAQStatus = XDoc.GetValue<int>(Xpath + "InjQuantityDAQ/Status");
				CalInjQuantityDAQ = XDoc.GetValue<Delivery>(Xpath + "CalInjQuantityDAQ/Value");
				CalInjQuantityDAQStatus = XDoc.GetValue<int>(Xpath + "CalInjQuantityDAQ/Status");
			}
		}
	}
}
