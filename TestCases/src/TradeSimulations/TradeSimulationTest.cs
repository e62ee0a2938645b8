/*
 * Tests that run share and portfolio simulations, single trade steps and optimizations, writing
 * performance and trade counts to debug output. Init requires a trade system in the program
 * context, then loads a share from an Excel file at a fixed drive path and makes the simulation
 * portfolio's first data item the selected one. The share tests read that selected item and its
 * TradeStep, so they depend on Init having loaded the file; the portfolio tests instead build a
 * test portfolio through PortfolioFactory. The category NeedsData marks that the file must be
 * present.
 */
using CGrid ;
using CUtil ;
using CStock ;
using NUnit.Framework;
using System.Diagnostics ;
using System.Windows.Forms ;


namespace TestCases.TradeSimulations
{
	/// <summary>
	/// Summary description for ShareTest.
	/// </summary>
	[TestFixture, Category("NeedsData")] public class TradeSimulationTest : TestCases.StockData.DataClassTest
	{
		private GridBase	gridTrade ;

		[SetUp] public void Init()
		{

			gridTrade = new GridBase() ;

			DataItemFactory		diFactory = new DataItemFactory() ;

			// The trade system is checked before the Excel file is opened, so a missing trade
			// system fails the test before any loading.
			Assert.IsNotNull(programContext.TradeEconomy.TradeSimulation.TradeSystem) ;

            CreateShareFromExcelFile() ;

		}

        private IDataItem CreateShareFromExcelFile ()
        {
            // The context is initialized only when it is not already, so repeated SetUp runs don't
            // set it up twice.
            if (!programContext.IsInitialized)
                programContext.ProgramContext_Init (false);
            // Fixed path: every test in this class fails in SetUp if the file is absent.
            programContext.Open_FromExcelFile ("C:\\Simulate.xls") ;
            IDataItem		di = programContext.TradeEconomy.Portfolio_Simulation.DataItems[0] ;
            // The later share tests all read DataItem_Selected, so the first item of the loaded
            // portfolio becomes their share here.
            programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected = di ;
            IDataClass		dc = di.DataClass ;
            Debug.WriteLine("Share from Excel File is: " + dc.Name) ;

            // These checks go through Trader_Simulation rather than TradeEconomy, so they also
            // require the simulation trader's portfolio to have a selected item whose data class
            // holds a quote collection.
            Assert.IsNotNull(programContext.Trader_Simulation.Portfolio_Simulation) ;
            Assert.IsNotNull(programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected) ;
            Assert.IsNotNull(programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected.DataClass) ;
            Assert.IsNotNull(programContext.Trader_Simulation.Portfolio_Simulation.DataItem_Selected.DataClass.QuoteCollection) ;
            Assert.IsNotNull(programContext.TradeEconomy.TradeSimulation.TradeSystem) ;

            return di ;
        }

		/// <summary>
		/// Swaps the given data class into the selected item, then simulates that item with the
		/// performance-and-hit-test write mode.
		/// </summary>
		public void SimulateShare (IDataClass dc)
		{
            programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected.DataClass = dc ;
            programContext.TradeEconomy.TradeSimulation.SimulationShare (
                programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected, TradeWriteModes.PerformanceAndHitTest, true, false, null) ;
		}

        //
        // Aktuelle Tests
        //

        [Test]
        public void AddOneDay()
        {
            ITradeEconomy tradeEconomy = programContext.TradeEconomy ;
            
            // Runs one day on the economy held by the program context, as prepared by Init.
            Assert.IsTrue (tradeEconomy.AddOneDay()) ;

        }

        [Test] public void Portfolio_Simulate()
		{
			IPortfolio	port = CreatePortfolio_Test() ;
			// The simulation runs over the context's simulation portfolio with the default write
			// mode.
			programContext.TradeEconomy.TradeSimulation.SimulationPortfolio_PerDate (programContext.TradeEconomy.Portfolio_Simulation,
                     TradeWriteModes.Default, false, null) ;
		}

		 /// <summary>
		 /// Returns the factory's object cast with "as", so the result is null if that object is
		 /// not an IPortfolio.
		 /// </summary>
		 IPortfolio CreatePortfolio_Test()
		{
			PortfolioFactory	portfolioFactory = new PortfolioFactory() ;
			portfolioFactory.Create("TestPortfolio") ;
			portfolioFactory.Create_TestData() ;	//	Portfolio + Dataitem
			IPortfolio	port = portfolioFactory.StockObjectBase as IPortfolio ;
			return port ;
		}

        [Test] public void Portfolio_SingleTradeSteps_100()
		{
			IPortfolio	port = CreatePortfolio_Test() ;

			TradeStepFactory.StepPortfolio (port, null, false) ;
		}

		[Test] public void Portfolio_Optimize()
		{
			IPortfolio	pf = CreatePortfolio_Test() ;
			// Optimize takes either a portfolio or a data item: here the item is null, while
			// Share_Optimize passes a null portfolio and the item.
			programContext.TradeEconomy.TradeSimulation.Optimize (pf, null, false, null) ;
			
			// The optimization result is read from the portfolio's own TradeStepPortfolio
			// afterwards.
			ITradeStep	ts = pf.TradeStepPortfolio ;
			Debug.WriteLine ("Simulation done, Performance is " + ts.Performance .ToString () +
				"; BuyHold is : " + ts.PerformanceBuyAndHold_Share .ToString ()) ;
			Debug.WriteLine ("         ---Trades: " + ts.TradesNumber ) ;

		}
		[Test] public void Share_SingleTradeSteps_100()
		{
			IDataItem	di = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected ;
			ITradeStep	ts = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected.TradeStep ;

			// The trade step is initialized with the simulation's trade system before any step is
			// taken.
			TradeStepFactory.FirstInit_TradeStep (di, programContext.TradeEconomy.TradeSimulation.TradeSystem) ;
			ts.TradeWriteMode = TradeWriteModes.PerformanceAndHitTest ;
			// Runs 99 times; each pass logs the current state before advancing the date, so the
			// first line shows the initialized step and the last step's result is never logged.
			for (int i=1; i<100; i++)
			{
				Debug.WriteLine (ts.Date.ToShortDateString () + " : Step done, quote:  " + ts.QuoteShare + " ;Indicator value : " +
					ts.IndicatorValue) ;
				if (ts.TradeType != TradeType.NoChanges)
					Debug.WriteLine (" --- " + ts.TradeType.ToString () + " ---  occured " + ts.QuoteShare + " ts." +
						ts.MaxMoneyForBuyPerShare) ;
				TradeStepFactory.StepShareIncreaseDate (di, di.TradeStep.TradeSystem, false, null, false) ;
			}
		}


		[Test] public void Share_Simulate()
		{
             // Delegates to Share_Simulate_Old_RandomData, so both tests run the same code.
             Share_Simulate_Old_RandomData();
		}

        [Test]
        public void Share_Simulate_Old_RandomData()
        {
            IDataItem di = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected ;
            ITradeStep ts = di.TradeStep ;

            // Initialization precedes the write mode being set and the simulation being run.
            TradeStepFactory.FirstInit_TradeStep (di, 
                programContext.TradeEconomy.TradeSimulation.TradeSystem ) ;

            ts.TradeWriteMode = TradeWriteModes.PerformanceAndHitTest ;

            programContext.TradeEconomy.TradeSimulation.SimulationShare (di,
                TradeWriteModes.NoWriting, false, false, null);

            Debug.WriteLine ("Simulation done, Performance is " + ts.Performance .ToString () +
                "; BuyHold is : " + ts.PerformanceBuyAndHold_Share .ToString ()) ;
            Debug.WriteLine ("         ---Trades: " + ts.TradesNumber ) ;
        }

		[Test] public void Share_Optimize()
		{
			IDataItem	di = programContext.TradeEconomy.Portfolio_Simulation.DataItem_Selected ;
			ITradeStep	ts = di.TradeStep ;
			// The write mode is set before optimizing so it is in place for the run.
			ts. TradeWriteMode = TradeWriteModes.PerformanceAndHitTest ;
			programContext.TradeEconomy.TradeSimulation.Optimize (null, di, true, null) ;
			
			Debug.WriteLine ("Simulation done, Performance is " + ts.Performance .ToString () +
				"; BuyHold is : " + ts.PerformanceBuyAndHold_Share .ToString ()) ;
			Debug.WriteLine ("         ---Trades: " + ts.TradesNumber ) ;
		}
	}
}
