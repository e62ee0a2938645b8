/*
 * Creates a new GridWindow before each test. The modal tests build a grid of one type, fill it
 * with quotes or a TestTrader trade system, and show it. CreateProfile_And_Save creates the
 * TestTrader trade system and serializes it without opening any window.
 */
using System;
using System.Windows.Forms;
using CGrid;
using CStock;
using NUnit.Framework;
using CTrading;
using TestCases.StockData;

namespace TestCases.UI.Grid
{
	[TestFixture] public class GridTest : ProgramContext_TestCases
	{
		GridWindow gridWindow;

		/// <summary>
		/// This is the same name as the literals used in the two trade-system grid tests.
		/// </summary>
		String tradeSystem = "TestTrader";
		[SetUp] public void Init() 
		{
			gridWindow = new GridWindow();
		}

		[Test, Category("Modal")] public void Quotes()
		{
			gridWindow.GridBase.CreateGrid(CUtil.GridTypes.ShareValuesWithVolumne, true);

			Quote quote = new Quote();
			// The two quotes fall on consecutive days, with every price set to 0.1 and then 0.2.
			// These are float literals widened to double, so 0.1f becomes about 0.10000000149.
			quote.DATE = new DateTime(2003, 12, 1);
			quote.HIGH = (double)0.1f;
			quote.LOW = (double)0.1f;
			quote.OPENc = (double)0.1f;
			quote.CLOSEc = (double)0.1f;
			quote.VOLUME = 100;
			gridWindow.GridBase.AddRow_Single(quote, false);

			quote = new Quote();
			quote.DATE = new DateTime(2003, 12, 2);
			quote.HIGH = (double)0.2f;
			quote.LOW = (double)0.2f;
			quote.OPENc = (double)0.2f;
			quote.CLOSEc = (double)0.2f;
			quote.VOLUME = 200;
			gridWindow.GridBase.AddRow_Single(quote, false);

			gridWindow.ShowDialog();  
		}

		[Test, Category("Modal")] public void ShareDetails()
		{
			gridWindow.GridBase.CreateGrid(CUtil.GridTypes.Profile, true);
			gridWindow.ShowDialog();  
		}

		[Test, Category("Modal")] public void TradeSystem_SingleLine()
		{
			gridWindow.GridBase.CreateGrid(CUtil.GridTypes.Trader_TestCase, true);

			TradeSystemFactory tsFactory = new TradeSystemFactory();
			tsFactory.Create("TestTrader");

			// The whole trade system is added as one row here. TradeSystem adds one row per
			// property instead.
			gridWindow.GridBase.AddRow_Single(tsFactory.StockObjectBase, false);
			gridWindow.ShowDialog();
		}
		[Test, Category("Modal")] public void TradeSystem()
		{
			gridWindow.GridBase.CreateGrid(CUtil.GridTypes.TraderSystem, true);

			TradeSystemFactory tsFactory = new TradeSystemFactory();
			tsFactory.Create("TestTrader");

			gridWindow.GridBase.AddRow_ForEachProperty(tsFactory.StockObjectBase);
			gridWindow.ShowDialog();
		}

		[Test] public void CreateProfile_And_Save()
		{
			TradeSystemFactory tsFactory = new TradeSystemFactory();
			tsFactory.Create(tradeSystem);
			// Serialize runs after Create, so it saves the newly created trade system.
			tsFactory.Serialize();
		}
	}
}
