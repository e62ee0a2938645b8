/*
 * Builds a 200-value data item and makes it the selected item of the selected portfolio in
 * programContext.TradeEconomy. It then builds the chart window from the context and that item.
 * Tests switch Configuration.IntradayModus and show the window modally. PlotTradeEvents runs a
 * trade simulation on the item first and then shows the daily plot. The class inherits
 * DataClassTest, so the factory and its TestCaseShare ID are set up before this SetUp runs.
 */
namespace TestCases.UI.Chart
{
	using System;
	using System.Collections;
	using CGraph;
	using CGrid;
	using CStock;
	using CUtil;
	using NUnit.Framework;
	using TestCases.StockData;

	/// <summary>
	/// The chart window and a 200-value data item are built before each test, after the program
	/// context and the data class factory.
	/// </summary>
	[TestFixture, Category("Modal")] public class SharePlotTest : DataClassTest
	{
		ArrayList yAxisArray;
		ArrayList xAxisArray;
		protected ChartWindow chartWindow;
		/// <summary>
		/// This item is built in SetUp and also used by PlotTradeEvents for the simulation.
		/// </summary>
		IDataItem dataItem;

		[SetUp] public void SharePlotTestSetup() 
		{
			CreateChartWithProgramContext();
		}

		protected void CreateChartWithProgramContext() 
		{
			int numberOfDataValues = 200;
			dataItem = CreateDataItem(numberOfDataValues);
            // The generated item's ID is overwritten with the factory's ID.
            dataItem.ID = DataClassFactory.StockObjectBase.ID;
            programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected = dataItem;
			programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass = dataItem.DataClass;
			// This is called last, after the selection is set, so the window starts from the
			// finished item and context.
			ResetChartWindow();
		}

		/// <summary>
		/// Subclasses call this to get a fresh window in the middle of a test.
		/// </summary>
		protected void ResetChartWindow() 
		{
			chartWindow = new ChartWindow();
			chartWindow.Initialize_ChartData(programContext, dataItem);
		}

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
				// Dates move forward one day before each append. For 2 items, x is now plus 1 day
				// and now plus 2 days, and y is 0 and 1.
				dateTime = dateTime.AddDays(1);
				xAxisArray.Add(dateTime);
			}
		}

		[Test] public void Plot_Intraday()
		{
			// The mode is set before showing, and both plot tests draw the same selected item.
			programContext.Configuration.IntradayModus = true;
			PlotShare(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected);
		}

		[Test] public void Plot_Daily()
		{
			programContext.Configuration.IntradayModus = false;
			PlotShare(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected);
		}

		void PlotShare(IDataItem di) {
			// The item is assigned to the first chart before the window is shown.
			chartWindow.Charts[0].DataItem = di;
			chartWindow.ShowDialog();
		}

		[Test] public void PlotShare_CandleStick()
		{
			// test that graph is initialized without specific data
			IDataItem di = programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected;
			programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected.DataClass = di.DataClass;

			di.ID = DataClassFactory.StockObjectBase.ID;;

			programContext.Configuration.IntradayModus = false;
			// The existing window is initialized again with the item in daily mode, and then
			// candlestick display is switched on before showing.
			chartWindow.Initialize_ChartData(programContext, di);
			di.ChartCandleStick = true;
			chartWindow.ShowDialog();
		}

		[Test] public void PlotTradeEvents()
		{
			GridBase profileGrid = new GridBase();

			// data for simulation
			IDataClass dataClass = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected.DataClass;
			// The share is simulated in the SimulateBestOnly write mode before plotting.
			programContext.TradeEconomy.TradeSimulation.SimulationShare(dataItem, CUtil.TradeWriteModes.SimulateBestOnly, true, false, null);

			// Calls the daily plot test directly, which sets daily mode and shows the window.
			Plot_Daily();
		}
	}
 
}
