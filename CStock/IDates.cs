/*
 * Declares the program's date settings. Defaults resets them, and min/max pairs bound user
 * trading, simulation, charts and available data.
 */
using System;
using CUtil;

namespace CStock
{
	/// <summary>
	/// Interface for the dates used by the program
	/// </summary>
	public interface IDates
	{
		/// <summary>				Set the default dates</summary>
		void Defaults();

		DatePeriods DatePeriods {get; set;}

		DateTime DateMaxUserTrade {get; set;}

		DateTime DateMinUserTrade {get; set;}

		DateTime DateMin {get;}

		DateTime DateMax {get;}

		DateTime DateIntraday {get; set;}

		DateTime DateMaxSimulation {get; set;}

		DateTime DateMinSimulation {get; set;}

		/// <summary>
		/// DateMaxAvailable and DateMinAvailable are write-only, so their values can be fed in but
		/// not read back through this interface.
		/// </summary>
		DateTime DateMaxAvailable {set;}

		DateTime DateMinAvailable {set;}

		DateTime DateMinChartCurrent {get; set;}

		DateTime DateMaxChartCurrent {get; set;}

		DateTime DateMinChartCurrentSilent {get; set;}

		DateTime DateMinChart {get; set;}

		DateTime DateMinChartSilent {get; set;}

		DateTime DateMaxChart {get; set;}

		/// <summary>
		/// DateMinReset, DateMaxReset, DateMin and DateMax are read-only.
		/// </summary>
		DateTime DateMinReset {get;}

		DateTime DateMaxReset {get;}
	}
}
