using System;
using System.Collections.Generic;

namespace CStock
{
	/// <summary>
	/// Reads a chart profile: which indicators and which additional shares its chart lines put on
	/// the charts 0 (main chart), 1 and 2 of a chart window.
	/// </summary>
	public static class IndicatorUtil
	{
		/// <summary>
		/// IDs of the additional shares (chart lines marked as equity) that the profile puts on the
		/// given chart, in the order of the profile's lines. Empty for a missing profile.
		/// </summary>
		public static IList<string> GetAdditionalDataItemsOnCharts(int chartNumber, IProfile profile)
		{
			IList<string> result = new List<string>();
			if (profile == null || profile.ChartLine == null)
				return result;

			for (int i = 0; i < profile.ChartLine.Count; i++)
			{
				ChartLine cl = profile.ChartLine[i];
				if (cl != null && cl.IsEquity && cl.ChartNumber == chartNumber)
				{
					if (!String.IsNullOrEmpty(cl.IndicatorOrShareName) && !result.Contains(cl.IndicatorOrShareName))
						result.Add(cl.IndicatorOrShareName);
				}
			}
			return result;
		}

		/// <summary>
		/// True if the profile has an indicator line (not an equity line) for this indicator (matched
		/// by its name with interval, e.g. "MA_10") on the given chart.
		/// </summary>
		public static bool GetIndicatorChartStatus(int chartNumber, IIndicator ind, IProfile profile)
		{
			if (ind == null || profile == null || profile.ChartLine == null)
				return false;

			string name = ind.Name;
			for (int i = 0; i < profile.ChartLine.Count; i++)
			{
				ChartLine cl = profile.ChartLine[i];
				if (cl != null && !cl.IsEquity && cl.ChartNumber == chartNumber && cl.IndicatorOrShareName == name)
					return true;
			}
			return false;
		}
	}
}
