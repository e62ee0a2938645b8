using System.Collections.Generic;
using CIndicators;
using CStock;
using NUnit.Framework;

namespace TestCases.UI.Chart
{
	/// <summary>
	/// Which lines of a chart profile IndicatorUtil puts on which chart of a chart window.
	/// </summary>
	[TestFixture] public class IndicatorUtilTest
	{
		[Test] public void LinesPerChart()
		{
			Profile profile = new Profile();
			profile.ChartLine.Add(ChartWindowTest.Line(0, "RSI_14", false));
			profile.ChartLine.Add(ChartWindowTest.Line(1, "ShareB", true));
			profile.ChartLine.Add(ChartWindowTest.Line(1, "ShareA", true));
			profile.ChartLine.Add(ChartWindowTest.Line(1, "ShareB", true));
			profile.ChartLine.Add(ChartWindowTest.Line(2, "RSI_14", true));
			Indicator rsi = new Indicator();
			rsi.NameBase = "RSI";
			rsi.Interval = 14;

			Assert.AreEqual(new List<string> { "ShareB", "ShareA" }, IndicatorUtil.GetAdditionalDataItemsOnCharts(1, profile));
			Assert.AreEqual(0, IndicatorUtil.GetAdditionalDataItemsOnCharts(0, profile).Count);
			Assert.IsTrue(IndicatorUtil.GetIndicatorChartStatus(0, rsi, profile));
			Assert.IsFalse(IndicatorUtil.GetIndicatorChartStatus(1, rsi, profile));
			// a share line of the same name is no indicator line
			Assert.IsFalse(IndicatorUtil.GetIndicatorChartStatus(2, rsi, profile));
			rsi.Interval = 10;
			Assert.IsFalse(IndicatorUtil.GetIndicatorChartStatus(0, rsi, profile));
		}
	}
}
