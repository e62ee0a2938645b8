using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CGrid;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.UI.Grid
{
	/// <summary>
	/// The grids the program opens, filled from its own objects (test economy) and read back;
	/// no window is shown.
	/// </summary>
	[TestFixture] public class GridJobsTest
	{
		private ProgramContext programContext;
		private IPortfolio port;

		[OneTimeSetUp] public void CreateEconomy()
		{
			ProgramFactory programFactory = new ProgramFactory();
			programFactory.Create_TestData();
			programContext = programFactory.ProgramContext as ProgramContext;
			port = programContext.TradeEconomy.Portfolios[0];
		}

		[OneTimeTearDown] public void DisposeContext()
		{
			programContext.Dispose();
		}

		/// <summary>
		/// The value of a row's cell in the column with the header text given (after the index column).
		/// </summary>
		private static object Cell(GridBase grid, int row, string header)
		{
			for (int c = 1; c < grid.Grid.ColumnsCount; c++)
			{
				if (header.Equals(grid.Grid[0, c].Value))
					return grid.Grid[row, c].Value;
			}
			Assert.Fail("no column " + header);
			return null;
		}

		/// <summary>
		/// A grid with a column for each name of a collection, and a row of its values; with an empty
		/// row added it reads back as numbers.
		/// </summary>
		[Test] public void RowFromCollection()
		{
			NameObjectCollection coll = new NameObjectCollection();
			coll.Add("Bid", 1.5);
			coll.Add("Ask", 2.5);
			GridBase grid = new GridWindow().GridBase;
			Assert.IsTrue(grid.CreateGrid(coll));
			grid.AddRowsFromCollection("Share", coll);
			Assert.AreEqual(1.5, Cell(grid, 1, "Bid"));
			Assert.AreEqual(2.5, Cell(grid, 1, "Ask"));

			grid.AddRow_Single(new object(), false);
			ArrayList rows;
			Assert.IsTrue(grid.ReadGridToArrayList(out rows));
			Assert.AreEqual(new List<double> { 0, 0, 0 }, rows[1]);
		}

		/// <summary>
		/// MainClass.DoMenuShowQuotes_Window: a row per quote of the share; then its cells made read-only
		/// and back, a cell coloured, and the same layout read from a file.
		/// </summary>
		[Test] public void QuotesWindow()
		{
			IListQuotes quotes = port.DataItems[0].DataClass.QuoteCollection;
			GridWindow gridWindow = new GridWindow();
			Assert.IsTrue(gridWindow.GridBase.CreateGrid(GridTypes.QUOTES, true));
			for (int i = 0; i < quotes.Count; i++)
				gridWindow.GridBase.AddRow_Single(quotes[i], false);

			Assert.AreEqual(quotes.Count + 1, gridWindow.GridBase.Grid.RowsCount);
			Assert.AreEqual(quotes[2].DATE, Cell(gridWindow.GridBase, 3, "Date"));
			Assert.AreEqual(quotes[2].CLOSEc, Cell(gridWindow.GridBase, 3, "Close"));

			// read-only and back: the cells are editable again, the index column stays read-only
			SourceGrid.Grid grid = gridWindow.GridBase.Grid;
			gridWindow.GridBase.CellsReadOnly = true;
			gridWindow.GridBase.CellsReadOnly = false;
			Assert.IsTrue(grid[1, 5].Editor.EnableEdit);
			Assert.IsFalse(grid[1, 0].Editor.EnableEdit);

			// a coloured cell keeps its colour to itself
			typeof(GridBase).GetMethod("SetCellValueWithColor", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(gridWindow.GridBase, new object[] { 1, 5, quotes[0].CLOSEc + 1 });
			Assert.AreEqual(System.Drawing.Color.Green, grid[1, 5].View.BackColor);
			Assert.AreNotEqual(System.Drawing.Color.Green, grid[2, 5].View.BackColor);

			// the layout read from a file in the program folder
			string file = AppDomain.CurrentDomain.BaseDirectory + "QUOTES.xml";
			using (Stream layout = typeof(GridBase).Assembly.GetManifestResourceStream("EForms.Grid_ConfigXML.QUOTES.xml"))
			using (FileStream copy = File.Create(file))
				layout.CopyTo(copy);
			try
			{
				bool created = false;
				Assert.IsNull(MainWindowTest.MessageShown(() => created = gridWindow.GridBase.CreateGrid(GridTypes.QUOTES, false)));
				Assert.IsTrue(created);
				Assert.AreEqual("Close", grid[0, 5].Value);
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// TradeControl: simulate the selected share (its result row), then show its trade events.
		/// </summary>
		[Test] public void TradeResultAndEvents()
		{
			IDataItem di = port.DataItems[0];
			programContext.TradeEconomy.Portfolio_Simulation = port;
			port.DataItem_Selected = di;
			TradeSimulation tradeSimulator = programContext.Trader_Simulation.TradeSimulation as TradeSimulation;
			if (tradeSimulator.TradeSystem == null)
				tradeSimulator.SetDefaultTradeSystem();

			GridTrade gridTrade = new GridTrade();
			gridTrade.CreateGrid(GridTypes.Trade, true);
			tradeSimulator.GridTrade = gridTrade;
			Assert.IsTrue(tradeSimulator.SimulationShare(di, TradeWriteModes.DecisionAndTradeCharts, true, false, gridTrade));
			tradeSimulator.WriteSingleTradeResult(di, null, true, false);
			Assert.AreEqual(2, gridTrade.Grid.RowsCount);
			Assert.AreEqual(di.TradeStep.ValueTotal, Cell(gridTrade, 1, "Value Total"));
			Assert.IsFalse(gridTrade.Grid[1, 0].Editor.EnableEdit, "the index column is read-only");
			Assert.IsTrue(gridTrade.Grid[1, 1].Editor.EnableEdit);

			gridTrade.CreateGrid(GridTypes.TradeEvents, true);
			gridTrade.WriteTradeEvents(di.TradeStep.TradeEvents);
			Assert.IsTrue(di.TradeStep.TradeEvents.Count > 0);
			Assert.AreEqual(di.TradeStep.TradeEvents.Count + 1, gridTrade.Grid.RowsCount);
			TradeEvent first = (TradeEvent)di.TradeStep.TradeEvents[0];
			Assert.AreEqual(first.Date, Cell(gridTrade, 1, "Date"));
			Assert.AreEqual(first.TradeType, Cell(gridTrade, 1, "Trade"));
		}

		/// <summary>
		/// "Portfolio - Show in Grid": a row per share with its holding and last close.
		/// </summary>
		[Test] public void PortfolioShares()
		{
			GridStockData grid = new GridStockData();
			grid.ShowPortfolio(port);

			Assert.AreEqual(port.DataItems.Count + 1, grid.Grid.RowsCount);
			IDataItem di = port.DataItems[1];
			IListQuotes quotes = di.DataClass.QuoteCollection;
			Assert.AreEqual(di.Number, Cell(grid, 2, "Number"));
			Assert.AreEqual(quotes[quotes.Count - 1].CLOSEc, Cell(grid, 2, "Close"));
		}

		/// <summary>
		/// "Activate intraday": a row per share with its last intraday quote.
		/// </summary>
		[Test] public void IntradayQuotes()
		{
			DataClassFactory factory = new DataClassFactory();
			IDataItem di = factory.Create_NewDataClass_And_TestData("GridIntraday", 50, 5);
			Assert.IsTrue(factory.Create_SampleQuotes_Intraday(50, 1, 2));
			Portfolio intradayPort = new Portfolio();
			intradayPort.DataItems.Add(di, intradayPort);

			GridIntraday grid = new GridIntraday();
			Assert.IsTrue(grid.FillPortfolioGrid(intradayPort));
			IListQuotes quotes = di.DataClass.DataClassIntraday.QuoteCollection;
			Assert.AreEqual(quotes[quotes.Count - 1].DATE, Cell(grid, 1, "Date"));
			Assert.AreEqual(quotes[quotes.Count - 1].CLOSEc, Cell(grid, 1, "Close"));
		}

		/// <summary>
		/// MainClass.ShowFundamentalDataInGrid: a row per year of the share's fundamental data.
		/// </summary>
		[Test] public void FundamentalData()
		{
			FundamentalData year = new FundamentalData("GridFundamental");
			year.Date = new DateTime(2005, 12, 31);
			year.PE = 12.5;
			GridFundamentalData grid = new GridFundamentalData();
			grid.ShowFundamentalData(new List<IFundamentalData> { new FundamentalData("Other"), year });

			Assert.AreEqual(3, grid.Grid.RowsCount);
			Assert.AreEqual(year.Date, Cell(grid, 2, "Date"));
			Assert.AreEqual(12.5, Cell(grid, 2, "P/E"));
		}

		/// <summary>
		/// "Show selected indicator values": a line per quote with the close and each computed
		/// indicator's value.
		/// </summary>
		[Test] public void SelectedIndicatorValues()
		{
			IDataItem di = port.DataItems[2];
			IIndicator ema = di.DataClass.CreateIndicator("MovingAverageExponential_5");
			ListViewShareData list = new ListViewShareData();
			list.FillSelectedIndicators(di, false);

			IListQuotes quotes = di.DataClass.QuoteCollection;
			Assert.AreEqual(quotes.Count, list.Items.Count);
			Assert.AreEqual(ema.ID, list.Columns[2].Text);
			Assert.AreEqual(quotes[9].CLOSEc.ToString("0.00"), list.Items[9].SubItems[1].Text);
			Assert.AreEqual(ema.Values[9].CLOSEc.ToString("0.00"), list.Items[9].SubItems[2].Text);
		}

		/// <summary>
		/// The view on a share with no saved indicators leaves the share's own set to its chart.
		/// </summary>
		[Test] public void SelectedIndicatorValues_NoneSaved()
		{
			IDataItem di = new DataClassFactory().Create_NewDataClass_And_TestData("NoneSaved", 100, 300);
			new ListViewShareData().FillSelectedIndicators(di, false);
			Assert.IsNotNull(di.DataClass.CreateIndicator("MovingAverageLinear_5"), "the chart's indicator is made");
		}

		/// <summary>
		/// "Properties" of a share: a row per property of its financial data; a property without a
		/// value stays empty and reads back unchanged.
		/// </summary>
		[Test] public void ObjectPropertiesAsRows()
		{
			FinancialData financialData = new FinancialData();
			financialData.Bid = 12.25;
			GridWindow gridWindow = new GridWindow();
			gridWindow.GridBase.CreateGrid(GridTypes.FINANCIALDATA, true);
			gridWindow.GridBase.AddRow_ForEachProperty(financialData);

			SourceGrid.Grid grid = gridWindow.GridBase.Grid;
			Dictionary<string, object> rows = new Dictionary<string, object>();
			for (int r = 1; r < grid.RowsCount; r++)
				rows[(string)grid[r, 1].Value] = grid[r, 2].Value;
			Assert.AreEqual(12.25, rows["Bid"]);
			Assert.IsNull(rows["Symbol"]);
			Assert.AreSame(financialData, gridWindow.GridBase.SelectedObject);
			Assert.IsNull(financialData.Symbol);
		}
	}
}
