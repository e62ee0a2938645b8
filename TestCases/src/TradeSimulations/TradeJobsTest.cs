/*
 * Exercises the trade simulation and the trading economy end to end. Init stores a trade system
 * under one fixed name, selects it on the program context's simulation, and builds a new 400-quote
 * share inside a fresh portfolio, so every test starts from the same system and share. The tests
 * then drive that shared simulation and check trade steps, written files, optimization results,
 * prognoses, or one simulated day of an economy. The economy test swaps in an economy of its own
 * and puts the original back in a finally block.
 */
using System.Collections;
using System.IO;
using CGrid;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.TradeSimulations
{
	/// <summary>
	/// One test a job of the trade simulation and the trading economy, on quotes made by
	/// DataClassFactory and the test trade system of TradeSystemFactory (RSI 14 below 30 buys,
	/// above 70 sells).
	/// </summary>
	[TestFixture] public class TradeJobsTest
	{
		/// <summary>
		/// Init serializes and selects the system under this name, the result file names end with
		/// it, and ChooseTradeSystem makes it the economy's default.
		/// </summary>
		const string tradeSystemName = "JobsTS";
		ProgramContext programContext;
		TradeSimulation simulation;
		IPortfolio portfolio;
		IDataItem dataItem;

		[SetUp] public void Init()
		{
			programContext = ProgramContext.Instance;
			TradeSystemFactory tsf = new TradeSystemFactory();
			tsf.Create(tradeSystemName);
			tsf.Create_TestData();
			// The system is stored before it is selected; SetTradeSystem is expected to succeed
			// for this name, while an unknown name fails, as ChooseTradeSystem checks.
			Assert.IsTrue(tsf.Serialize());
			// The "as" cast leaves simulation null if the economy's simulation is not a
			// TradeSimulation, and the next line would then throw.
			simulation = programContext.TradeEconomy.TradeSimulation as TradeSimulation;
			Assert.IsTrue(simulation.SetTradeSystem(tradeSystemName));

			// 400 quotes starting at 100, enough for the RSI of 14 days to give signals.
			dataItem = new DataClassFactory().Create_NewDataClass_And_TestData("Jobs", 100, 400);
			portfolio = new Portfolio();
			portfolio.ID = "JobsPortfolio";
			// The portfolio is passed as the item's parent as well as its container.
			portfolio.DataItems.Add(dataItem, portfolio);
		}

		/// <summary>
		/// Joins with a backslash, then turns every backslash into a slash, so "C:\T" and "x.csv"
		/// give "C:/T/x.csv" whichever separator the configured path uses.
		/// </summary>
		static string DataFile(string folder, string name)
		{
			return (folder + "\\" + name).Replace('\\', '/');
		}

		[Test] public void SimulationShare()
		{
			GridTrade grid = new GridTrade();
			grid.CreateGrid(GridTypes.Trade, true);
			Assert.IsTrue(simulation.SimulationShare(dataItem, TradeWriteModes.TW_UPDATE_INDICATOR, true, false, grid));
			ITradeStep ts = dataItem.TradeStep;
			Assert.Greater(ts.TradeEvents.Count, 0);
			// The grid holds one row more than DateMaxIndex - DateMinIndex; indexes 10 to 399
			// would give 390 rows.
			Assert.AreEqual(ts.DateMaxIndex - ts.DateMinIndex, grid.Grid.RowsCount - 1);
			Assert.Greater(ts.PerformancePerYearCollection.Count, 0);

			// A second run writes the result file and needs no grid.
			Assert.IsTrue(simulation.SimulationShare(dataItem, TradeWriteModes.WriteSimulationResult, true, false, null));
			Assert.IsTrue(File.Exists(DataFile(programContext.Configuration.Directories.TradeSystemsTemplatesPath,
				dataItem.DataClass.Name + " _ " + tradeSystemName + ".csv")));
		}

		[Test] public void SimulationPortfolio_StepAndReset()
		{
			// Runs all shares of the portfolio date by date.
			Assert.IsTrue(simulation.SimulationPortfolio_PerDate(portfolio, TradeWriteModes.WriteTrade, false, null));
			// Day by day the share has been stepped through to its last quote.
			Assert.AreEqual(dataItem.TradeStep.DateMaxIndex, dataItem.TradeStep.DateIndex);
			Assert.Greater(dataItem.TradeStep.TradeEvents.Count, 0);
			// The individual run, made after the per-date one, must also leave trade events.
			Assert.IsTrue(simulation.SimulationPortfolio_Individual(portfolio, TradeWriteModes.WriteTrade, null, false));
			Assert.Greater(dataItem.TradeStep.TradeEvents.Count, 0);

			// With the flag cleared, stepping restarts at DateMinIndex, so five steps end at
			// DateMinIndex + 5 and one StepPortfolio adds one more day.
			dataItem.TradeStep.TradeSimulationInitiaded = false;
			for (int i = 0; i < 5; i++)
				TradeStepFactory.StepShareIncreaseDate(dataItem, simulation.TradeSystem, false, null, false);
			Assert.AreEqual(dataItem.TradeStep.DateMinIndex + 5, dataItem.TradeStep.DateIndex);
			TradeStepFactory.StepPortfolio(portfolio, null, false);
			Assert.AreEqual(dataItem.TradeStep.DateMinIndex + 6, dataItem.TradeStep.DateIndex);

			// The reset returns the step to DateMinIndex and drops its trade events.
			Assert.IsTrue(TradeStepFactory.Reset_Share_ForSimulation(dataItem, simulation.TradeSystem, false, TradeMoneyType.AllMoney, false));
			Assert.AreEqual(dataItem.TradeStep.DateMinIndex, dataItem.TradeStep.DateIndex);
			Assert.AreEqual(0, dataItem.TradeStep.TradeEvents.Count);
		}

		[Test] public void Optimize()
		{
			// Thresholds are joined with ";" into one key, so a combination found in more than one
			// result counts once.
			simulation.Optimize(portfolio, dataItem, true, null);
			// 3 buy thresholds (20, 30, 40) times 3 sell thresholds (60, 70, 80)
			ArrayList thresholds = new ArrayList();
			foreach (IOptimizationResult result in dataItem.TradeStep.TradeSystem.OptimizationResults)
				if (!thresholds.Contains(string.Join(";", result.Thresholds)))
					thresholds.Add(string.Join(";", result.Thresholds));
			Assert.AreEqual(9, thresholds.Count);
			Assert.IsTrue(File.Exists(DataFile(programContext.Configuration.Directories.OptimizationOutputPath,
				dataItem.DataClass.Name + " _ " + tradeSystemName + ".xls")));
			// The overall portfolio optimization still leaves 9 results on the share's system.
			simulation.OptimizePortfolio_1_Overall(portfolio, null);
			Assert.AreEqual(9, dataItem.TradeStep.TradeSystem.OptimizationResults.Count);
			// With no share given, the results land on the portfolio's trade step system.
			simulation.Optimize(portfolio, null, false, null);
			Assert.AreEqual(9, portfolio.TradeStepPortfolio.TradeSystem.OptimizationResults.Count);
		}

		[Test] public void Prognosis()
		{
			// A buy condition that always holds: every prognosis is a buy.
			ITradeCondition buy = simulation.TradeSystem.BuyConditionsCollection[0] as ITradeCondition;
			buy.GreaterOrLess = ">";
			buy.ThresholdValueOrIndicator = "-1";
			System.DateTime last = dataItem.DataClass.QuoteCollection[dataItem.DataClass.QuoteCollection.Count - 1].DATE;
			// A buy prognosis is 1000; a sell gives -1000, as the end of this test shows.
			Assert.AreEqual(1000, simulation.PrognosisShare(dataItem, last, 0));

			// Both are cleared so that the portfolio prognosis has to set them again and cannot
			// pass on the value PrognosisShare left.
			dataItem.TradeStep.Prognosis = 0;
			dataItem.TradeStep.IndicatorsBuy = null;
			simulation.PrognosisPortfolio(portfolio, last, 0);
			Assert.AreEqual(1000, dataItem.TradeStep.Prognosis);
			Assert.AreEqual(0, portfolio.TradeStepPortfolio.TradeSystemIndex);

			ITradeSystem main = simulation.TradeSystem;
			// The advanced prognosis keeps one result per available system and must hand the main
			// system back afterwards.
			Assert.AreEqual(0, simulation.PrognosisShareAdvanced(dataItem, last));
			Assert.AreEqual(TradeSimulation.TradeSystemsAvailable.Count, dataItem.TradeStep.PrognosisAll.Count);
			Assert.AreSame(main, simulation.TradeSystem);

			// the share's own system, which always sells, gives the sell; the main one never sells
			ITradeCondition sell = main.SellConditionsCollection[0] as ITradeCondition;
			sell.GreaterOrLess = "<";
			sell.ThresholdValueOrIndicator = "-1";
			dataItem.TradeStep.TradeSystem = TradeRulesTest.Signals(false, true);
			dataItem.TradeStep.IndicatorsBuy = null;
			Assert.AreEqual(-1000, simulation.PrognosisShare(dataItem, last, 0));
		}

		[Test] public void TradeEconomy_AddOneDay_SaveLoad()
		{
			// Restored in finally, so the later tests see the run's economy even when an assert
			// fails.
			ITradeEconomy saved = programContext.TradeEconomy;
			try
			{
				TradeEconomyFactory tef = new TradeEconomyFactory();
				Assert.IsTrue(tef.Create_TestData());
				ITradeEconomy te = tef.StockObjectBase as ITradeEconomy;
				programContext.TradeEconomy = te;
				// A buyer whose trade system always buys and a seller of 50 shares whose system
				// always sells.
				IDataItem share = te.Portfolios[0].DataItems[0];
				int quotes = share.DataClass.QuoteCollection.Count;
				ITrader buyer = te.Traders[0];
				buyer.Money_Current = 100000;
				buyer.TradeSystem1 = TradeRulesTest.Signals(true, false);
				Trader seller = new Trader();
				seller.ID = "Seller";
				IPortfolio port = seller.Portfolio_GetOrCreate("SellerPortfolio");
				// A clone, so the seller's item is separate from the economy's share; only the
				// clone is expected to drop to 0.
				IDataItem held = share.Clone() as IDataItem;
				held.Number = 50;
				port.DataItems.Add(held, port);
				seller.TradeSystem1 = TradeRulesTest.Signals(false, true);
				// Both systems trade the same share in the economy's first portfolio.
				foreach (ITradeSystem ts in new ITradeSystem[] { buyer.TradeSystem1, seller.TradeSystem1 })
				{
					ts.ShareID = share.ID;
					ts.PortfolioID = te.Portfolios[0].ID;
				}
				te.Traders.Add(seller);
				// and 4 of the seller's 10 items of a deposit, at 1 each
				Deposit deposit = new Deposit { ID = "SellerDeposit", Number = 10 };
				seller.Deposits.Items.Add(deposit);
				Orders orders = new Orders();
				orders.Add(new Order { ID = deposit.ID, TraderID = buyer.ID, OrderType = OrderType.IssueTraderDepositBuy, NumberOfItems = 4, Bid = 1 });
				// The order collections are built before the day is run.
				Assert.IsTrue(te.CreateOrderColections(orders));

				System.DateTime date = te.Date_Current;
				Assert.IsTrue(te.AddOneDay());
				Assert.AreEqual(date.AddDays(1), te.Date_Current);
				Assert.AreEqual(0, held.Number);
				Assert.AreEqual(50, buyer.Portfolios.GetDataItemByID(share.ID).Number);
				Assert.Greater(seller.Money_Current, 0);
				// Money only moves between the two traders, so the sum stays at the buyer's
				// 100000.
				Assert.AreEqual(100000, buyer.Money_Current + seller.Money_Current, 0.001);
				Assert.AreEqual(4, buyer.Deposits[deposit.ID].Number);
				// 10 items less the 4 bought.
				Assert.AreEqual(6, deposit.Number);
				// The day adds one quote to the share.
				Assert.AreEqual(quotes + 1, share.DataClass.QuoteCollection.Count);
				System.Data.DataRowCollection rows = te.StatusReport.Rows;
				// The last status row holds the new date, as text, in column 1.
				Assert.AreEqual(te.Date_Current.ToString(), rows[rows.Count - 1][1]);
				((TradeEconomy)te).CreateOrderBookBase();
				Assert.IsTrue(tef.Evaluate_Economy());
				Assert.IsTrue(te.Serialize());

				// A new factory reads back what Serialize stored.
				TradeEconomyFactory loaded = new TradeEconomyFactory();
				Assert.IsTrue(loaded.DeSerialize());
				ITradeEconomy te2 = loaded.StockObjectBase as ITradeEconomy;
				Assert.IsNotNull(te2.Traders[buyer.ID]);
				Assert.AreEqual(seller.Money_Current, te2.Traders["Seller"].Money_Current);
				for (int i = 0; i < te.Portfolios.Items.Count; i++)
					Assert.IsNotNull(te2.Portfolios[te.Portfolios[i].ID]);
				Assert.AreEqual(te.Date_Current, te2.Date_Current);
				Assert.IsNotNull(te2.TradeEconomyProfile);
			}
			finally
			{
				programContext.TradeEconomy = saved;
			}
		}

		[Test] public void ChooseTradeSystem()
		{
			ArrayList templates = TradeSystem.GetTradeSystemTemplates();
			Assert.IsTrue(templates.Count > 0);
			programContext.TradeEconomy.TradeSystemName = tradeSystemName;
			Assert.IsTrue(simulation.SetDefaultTradeSystem());
			Assert.AreEqual(tradeSystemName, simulation.TradeSystem.ID);
			// "70" is the sell threshold of the test trade system.
			Assert.AreEqual("70", (simulation.TradeSystem.SellConditionsCollection[0] as ITradeCondition).ThresholdValueOrIndicator);
			Assert.IsFalse(simulation.SetTradeSystem("NoSuchTradeSystem"));
		}
	}
}
