/*
 * Draws a line plot into the first chart of a new ChartWindow and shows it modally, with 100 or
 * 1000 points. The y values are the indices 0 to n-1. The x values are dates one day apart,
 * starting one day after the current time.
 */
namespace TestCases.UI.Chart
{
	using System;
	using System.Collections;
	using CGraph;
	using NUnit.Framework;

	[TestFixture, Category("Modal")] public class LinePlot
	{
		ArrayList yAxisArray;
		ArrayList xAxisArray;

		void CreateDataArray(int numberOfItems)
		{
			yAxisArray = new ArrayList();
			xAxisArray = new ArrayList();

			DateTime dateTime = DateTime.Now;

			// Create yAxis Items
			for (int i=0; i < numberOfItems; i++)
			{
				double d = (double)i;
				yAxisArray.Add(i);  
				// Each date advances before it is added. For n = 3, the x values are now plus 1, 2
				// and 3 days.
				dateTime = dateTime.AddDays(1);
				xAxisArray.Add(dateTime);
			}
		}

		[SetUp] public void Init() {}

		void LinePlotDraw(int nCount)
		{
			CreateDataArray(nCount);

			ChartWindow chartWindow = new ChartWindow();
			object ctrlObject = chartWindow.Charts[0];
			// The as-cast gives null if the first chart is not a ChartControl.
			ChartControl chartControl = (ctrlObject) as ChartControl;
			ChartControlsHelper.Test_LinePlot(chartControl, xAxisArray, yAxisArray);
			// ShowDialog blocks until the window is closed, so a person has to close it for the
			// test to end.
			chartWindow.ShowDialog(); 
		}

		[Test] public void LinePlot_100()
		{
			LinePlotDraw(100);
		}
	 
		[Test] public void LinePlot_1000()
		{
			LinePlotDraw(1000);
		}
	}
}
