/*
 * Holds one pricing record in public fields: title, rate, minimum and maximum charge, data version
 * text, and creation and modification times.
 */
using System;

namespace CUtil.Excel
{
	public class SampleClass
	{
		public string myTitle;
		public decimal myRate;
		public decimal myMinCharge;
		public decimal myMaxCharge;
		public string myDataVersion; // Nov 1 2007, etc.
		public DateTime myDateCreated;
		public DateTime myDateModified;

		/// <summary>
		/// Copies each argument as given, with no checks.
		/// </summary>
		public SampleClass(
			string title,
			decimal rate,
			decimal mincharge,
			decimal maxcharge,
			string dataversion,
			DateTime datecreated,
			DateTime datemodified)
		{
			myTitle = title;
			myRate = rate;
			myMinCharge = mincharge;
			myMaxCharge = maxcharge;
			myDataVersion = dataversion;
			myDateCreated = datecreated;
			myDateModified = datemodified;
		}
	}
}
