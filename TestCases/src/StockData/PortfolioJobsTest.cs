using System;
using System.IO;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.StockData
{
	/// <summary>
	/// Job 3 (portfolios) and the rules it rests on: TradeShares and the portfolio's values.
	/// </summary>
	[TestFixture]
	public class PortfolioJobsTest
	{
		static IDataItem NewShare(string id, Portfolio p)
		{
			// 30 daily quotes up to today, bought at 20
			IDataItem di = new DataClassFactory().Create_NewDataClass_And_TestData(id, 20, 30);
			p.DataItems.Add(di, p);
			return di;
		}

		[Test] public void Create_Trade_SaveLoad_Rename_Reset_Empty()
		{
			GalriNix.MainClass main = new GalriNix.MainClass();
			Portfolio p = (Portfolio)main.ProgramContext.TradeEconomy.Portfolio_GetOrCreate("Job3");
			IDataItem di = NewShare("Job3Share", p);
			p.Money = 10000;
			double close = di.DataClass.QuoteCurrent;

			// the main window trades a change of Number (its handler of the portfolio's events)
			p.ObjectChanged += main.OnObjectChanged;
			di.Number = 10;
			di.Number = 4;
			p.ObjectChanged -= main.OnObjectChanged;
			Assert.AreEqual(10000 - 4 * close, p.Cash, 1e-6);
			Assert.AreEqual(2, p.TradeEvents.Count);

			// load (every file of the portfolio folder): saved after each trade
			Portfolios all = new Portfolios();
			all.DeSerialize();
			Portfolio back = (Portfolio)all["Job3"];
			Assert.AreEqual(4, back.DataItems[0].Number);
			Assert.AreEqual(p.Cash, back.Cash, 1e-6);
			Assert.AreEqual(30, back.DataItems[0].DataClass.QuoteCollection.Count);
			Assert.AreSame(back, back.DataItems[0].Parent);

			back.PortfolioName = "Job3Renamed";
			Assert.IsFalse(File.Exists(back.Path + "/Job3.xml"));
			Assert.IsTrue(File.Exists(back.Path + "/Job3Renamed.xml"));

			Assert.IsTrue(back.ResetTradings());
			Assert.AreEqual(0, back.DataItems[0].Number);
			Assert.AreEqual(10000, back.Cash);
			Assert.IsTrue(back.Reset_Empty());
			Assert.AreEqual(0, back.DataItems.Count);
			// later tests read the run's portfolios
			Assert.IsTrue(back.Delete());
			main.ProgramContext.TradeEconomy.Portfolios.Items.Remove(p);
		}

		[Test] public void TradeShares_MovesCashByTheCloseOfTheDate()
		{
			Portfolio p = new Portfolio();
			p.ID = "TradeRules";
			p.Money = 1000;
			IDataItem di = NewShare("TradeRulesShare", p);
			IQuote q = di.DataClass.QuoteCollection[10];

			// buy 10; later that day sell 4: the proceeds come back
			Assert.IsTrue(p.TradeShares(di, q.DATE, 0, 10));
			Assert.IsTrue(p.TradeShares(di, q.DATE.AddHours(12), 10, 6));
			Assert.AreEqual(1000 - 6 * q.CLOSEc, p.Cash, 1e-6);
			TradeEvent sold = (TradeEvent)p.TradeEvents[1];
			Assert.AreEqual(-4, sold.Number);
			Assert.AreEqual(-4 * q.CLOSEc, sold.Money, 1e-6);
			Assert.AreEqual(q.DATE.AddHours(12), di.BuyDate);

			// a share without quotes is not traded
			IDataItem none = new DataItem();
			none.DataClass = new DataClassDaily();
			Assert.IsFalse(p.TradeShares(none, q.DATE, 0, 10));
			Assert.AreEqual(2, p.TradeEvents.Count);
		}

		[Test] public void Values_CountHeldSharesAtLastAndBuyQuote()
		{
			Portfolio p = new Portfolio();
			p.ID = "ValueRules";
			p.Money = 500;
			IDataItem held = NewShare("ValueRulesHeld", p);
			IDataItem sold = NewShare("ValueRulesSold", p);
			held.Number = 6;
			sold.Number = 0;
			double current = 6 * held.DataClass.QuoteCurrent;

			Assert.AreEqual(current, p.Value_Current, 0.01);
			Assert.AreEqual(120, p.Value_Initial, 0.01);
			Assert.AreEqual(current - 120, p.Value_Balance, 0.01);
			Assert.AreEqual(500, p.Cash);
			p.Refresh();
			Assert.AreEqual(current + 500 - 120, p.Value_Balance_TradeSimulation, 0.01);

			IConfiguration config = ProgramContext.Instance.Configuration;
			ProgramModes mode = config.ProgramMode;
			config.ProgramMode = ProgramModes.Productional;
			Assert.AreEqual(Math.Round((current - 120) * 100 / 120, 2), p.Performance, 0.01);
			config.ProgramMode = mode;

			// a share whose quotes came from the web (added to the list, no series made yet)
			DataItem downloaded = new DataItem();
			downloaded.DataClass = new DataClassDaily();
			downloaded.DataClass.QuoteCollection.Add(new Quote { DATE = DateTime.Today, CLOSEc = 76.59 });
			downloaded.Number = 50;
			Assert.AreEqual(50 * 76.59, downloaded.Value_Current, 1e-9);
		}
	}
}
