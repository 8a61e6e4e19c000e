/*
 * Base for objects that keep their properties in an XmlDatFile under the path prefix held in
 * Xpath. Subclasses implement Read and Write, and Commit passes through to the document only when
 * one is attached.
 */
using Torvomex.Library;
using System;

namespace AllBenchEUI.TestDataTypes
{
	public abstract class Entity
	{
		public enum FT
		{
			Value,
			Min,
			Max,
			Status,
			None
		}

		protected const string Value = "/Value";

		protected const string Min = "/Min";

		protected const string Max = "/Max";

		protected const string Status = "/Status";

		protected const string None = "";

		public string Xpath
		{
			get;
			set;
		}

		public XmlDatFile XDoc
		{
			get;
			set;
		}

		public Entity()
		{
			Xpath = string.Empty;
			XDoc = null;
		}

		public abstract void Write();

		public abstract void Read();

		public void Commit()
		{
			if (XDoc != null)
			{
				XDoc.Commit();
			}
		}

		public string Type(FT t)
		{
			switch (t)
			{
			case FT.Value:
				return Value;
			case FT.Max:
				return Max;
			case FT.Min:
				return Min;
			case FT.Status:
				return Status;
			// FT.None and any unlisted value give an empty suffix.
			default:
				return "";
			}
		}
	}
}
