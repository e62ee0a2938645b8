using CIndicators;
using CStock;
using CUtil;
using NUnit.Framework;

namespace TestCases.TradeSimulations
{
	/// <summary>
	/// The buy and sell rules of TradeSystemStaticFunctions and the stop loss, stop win and money
	/// types of TradeStepFactory, on a share of DataClassFactory quotes traded by the RSI of 14 days.
	/// </summary>
	[TestFixture] public class TradeRulesTest
	{
		IConfiguration configuration;
		IDataItem dataItem;
		TradeMoneyType moneyType;
		bool stopLoss, stopWin, shortSell, shortSellOtherFile, futures;

		[SetUp] public void Init()
		{
			configuration = ProgramContext.Instance.Configuration;
			moneyType = configuration.TradeMoneyType;
			stopLoss = configuration.TradeStopLoss;
			stopWin = configuration.TradeStopWin;
			shortSell = configuration.TradeShortSellAllowed;
			shortSellOtherFile = configuration.TradeShortSellOtherFile;
			futures = configuration.FuturesTrade;
			dataItem = new DataClassFactory().Create_NewDataClass_And_TestData("Rules", 100, 300);
		}

		[TearDown] public void Restore()
		{
			configuration.TradeMoneyType = moneyType;
			configuration.TradeStopLoss = stopLoss;
			configuration.TradeStopWin = stopWin;
			configuration.TradeShortSellAllowed = shortSell;
			configuration.TradeShortSellOtherFile = shortSellOtherFile;
			configuration.FuturesTrade = futures;
		}

		static TradeCondition Condition(string andOrOr, string greaterOrLess, double threshold)
		{
			TradeCondition tc = new TradeCondition();
			tc.AndOrOr = andOrOr;
			tc.IndicatorName = "RSI";
			tc.Period = 14;
			tc.GreaterOrLess = greaterOrLess;
			tc.ThresholdValueOrIndicator = threshold.ToString(Conversions.CultureAmerican);
			return tc;
		}

		/// <summary>
		/// A trade system whose buy and sell signals hold on every day or on none.
		/// </summary>
		internal static TradeSystem Signals(bool buy, bool sell)
		{
			TradeSystem ts = new TradeSystem();
			ts.AddBuyCondition(Condition("And", buy ? ">" : "<", -1));
			TradeCondition tcSell = Condition("And", sell ? ">" : "<", -1);
			tcSell.BuyOrSell = "Sell";
			ts.AddSellCondition(tcSell);
			return ts;
		}

		[Test] public void BuySellRules()
		{
			TradeSystem ts = Signals(true, false);
			TradeCondition byIndicator = Condition("And", ">", 0);
			byIndicator.ThresholdIsIndicator = true;
			byIndicator.ThresholdValueOrIndicator = "RSI";
			byIndicator.PeriodIndicator2 = 28;
			ts.AddBuyCondition(byIndicator);
			BuyAt200(ts);
			ITradeStep step = dataItem.TradeStep;

			double rsi;
			Assert.IsTrue(TradeSystemStaticFunctions.EvaluateSingleTradeCondition(true, 0, ts.BuyConditionsCollection[0] as ITradeCondition, ts, step, out rsi));
			Assert.IsTrue(rsi > 0 && rsi < 100);
			double rsi28 = dataItem.DataClass.Get_Indicator_ByName("RSI_28").Values[200].CLOSEc;
			double unused;
			Assert.AreEqual(rsi > rsi28, TradeSystemStaticFunctions.EvaluateSingleTradeCondition(true, 1, byIndicator, ts, step, out unused));
			// the overload given the indicator and the day compares with the threshold indicator too
			byIndicator.GreaterOrLess = rsi > rsi28 ? ">" : "<";
			Assert.IsTrue(TradeSystemStaticFunctions.EvaluateSingleTradeCondition(true, dataItem.DataClass.Get_Indicator_ByName("RSI_14"), 200, byIndicator));

			string[] ops = { ">", "<", ">=", "<=" };
			bool[] belowValue = { true, false, true, false };
			for (int i = 0; i < ops.Length; i++)
			{
				Assert.AreEqual(belowValue[i], TradeSystemStaticFunctions.EvaluateSingleTradeCondition(true, 0, Condition("And", ops[i], rsi - 1), ts, step, out unused), ops[i]);
				Assert.AreEqual(!belowValue[i], TradeSystemStaticFunctions.EvaluateSingleTradeCondition(true, 0, Condition("And", ops[i], rsi + 1), ts, step, out unused), ops[i]);
			}

			Assert.IsFalse(TradeSystemStaticFunctions.Static_SellCondition(step, ts));
			// A failing "And" condition blocks the signal, a failing "Or" condition does not.
			TradeSystem andOr = Signals(true, false);
			andOr.AddBuyCondition(Condition("Or", "<", rsi - 1));
			Assert.IsTrue(BuyAt200(andOr));
			andOr.AddBuyCondition(Condition("And", "<", rsi - 1));
			Assert.IsFalse(BuyAt200(andOr));
		}

		bool BuyAt200(TradeSystem ts)
		{
			TradeStepFactory.FirstInit_TradeStep(dataItem, ts);
			dataItem.TradeStep.DateIndex = 200;
			return TradeSystemStaticFunctions.Static_BuyCondition(dataItem.TradeStep, ts);
		}

		/// <summary>
		/// Steps through all quotes a system that always buys (long) and one that always sells
		/// (short); every stop loss and stop win must lie beyond 3 percent of the quote of the
		/// last trade.
		/// </summary>
		[Test] public void StopLossAndStopWin()
		{
			configuration.TradeMoneyType = TradeMoneyType.AllMoney;
			configuration.TradeStopLoss = true;
			configuration.TradeStopLossPercentage = 3;
			configuration.TradeStopWin = true;
			configuration.TradeStopWinPercentage = 3;
			ITradeStep step = dataItem.TradeStep;
			int stops = 0;
			foreach (bool isShort in new bool[] { false, true })
			{
				configuration.TradeShortSellAllowed = isShort;
				TradeSystem ts = Signals(!isShort, isShort);
				step.TradeSimulationInitiaded = false;
				for (int i = 0; i < 299; i++)
				{
					double lastTrade = step.QuoteShareLastTrade;
					TradeStepFactory.StepShareIncreaseDate(dataItem, ts, false, null, false);
					if (step.TradeType == TradeType.TP_SELL_STOP_LOSS)
						Assert.Greater(lastTrade / step.QuoteShareLastTrade, 1.03);
					else if (step.TradeType == TradeType.TP_SELL_STOP_WIN || step.TradeType == TradeType.TP_BUY_STOP_LOSS)
						Assert.Greater(step.QuoteShareLastTrade / lastTrade, 1.03);
					else
						continue;
					Assert.AreEqual(0, step.NumberOfShares);
					stops++;
				}
			}
			Assert.Greater(stops, 0);
		}

		/// <summary>
		/// With a short-sell system of its own, that system opens a short on its sell signal and
		/// covers it on its buy signal, while the main system gives no signal.
		/// </summary>
		[Test] public void ShortSellSystem()
		{
			configuration.TradeMoneyType = TradeMoneyType.AllMoney;
			configuration.TradeStopLoss = configuration.TradeStopWin = false;
			configuration.TradeShortSellAllowed = configuration.TradeShortSellOtherFile = true;
			ITradeStep step = dataItem.TradeStep;
			Assert.IsTrue(TradeStepFactory.Reset_Share_ForSimulation(dataItem, Signals(false, false), false, TradeMoneyType.AllMoney, false));
			step.TradeSystemForShortSell = Signals(true, true);
			step.DateIndex = 100;
			TradeStepFactory.StepShare(dataItem, null, false);
			Assert.AreEqual(TradeType.TP_SELL_SHORT_SELL, step.TradeType);
			Assert.Less(step.NumberOfShares, 0);
			step.DateIndex++;
			TradeStepFactory.StepShare(dataItem, null, false);
			Assert.AreEqual(TradeType.TP_BUY_SHORT_SELL, step.TradeType);
			Assert.AreEqual(0, step.NumberOfShares);
		}

		/// <summary>
		/// Futures bought for all money and closed by a stop loss or stop win: the contracts' value
		/// comes back with the variation margin of the quote's change since the buy.
		/// </summary>
		[Test] public void FuturesVariationMargin()
		{
			configuration.FuturesTrade = true;
			configuration.TradeStopLoss = true;
			configuration.TradeStopLossPercentage = 3;
			configuration.TradeStopWin = true;
			configuration.TradeStopWinPercentage = 3;
			ITradeStep step = dataItem.TradeStep;
			TradeSystem ts = Signals(true, false);
			step.TradeSimulationInitiaded = false;
			int margins = 0;
			for (int i = 0; i < 299; i++)
			{
				double lastTrade = step.QuoteShareLastTrade;
				int held = step.NumberOfShares;
				TradeStepFactory.StepShareIncreaseDate(dataItem, ts, false, null, false);
				if (step.TradeType != TradeType.TP_SELL_STOP_LOSS && step.TradeType != TradeType.TP_SELL_STOP_WIN)
					continue;
				// the quote the contracts were sold at is the last trade's now
				double margin = held * System.Convert.ToInt32(step.QuoteShareLastTrade - lastTrade) * step.FuturesMoneyPerTick;
				Assert.AreEqual(held * step.FuturesContractValue + margin, step.TransactionCosts - step.BankingCosts, 0.001);
				if (margin != 0) margins++;
			}
			Assert.Greater(margins, 0);
		}

		/// <summary>
		/// Buys on two days in a row with each money type, 3000 a buy out of 10000.
		/// </summary>
		[Test] public void MoneyTypes()
		{
			TradeMoneyType[] types = { TradeMoneyType.AllMoney, TradeMoneyType.TradeWith10000, TradeMoneyType.TradeOneShare, TradeMoneyType.TradeWith10000AllTheTime };
			TradeSystem ts = Signals(true, false);
			ITradeStep step = dataItem.TradeStep;
			foreach (TradeMoneyType type in types)
			{
				configuration.TradeMoneyType = type;
				Assert.IsTrue(TradeStepFactory.Reset_Share_ForSimulation(dataItem, ts, false, type, false));
				step.MaxMoneyForBuyPerShare = 3000;
				step.DateIndex = 100;
				double quote = step.QuoteShare;
				TradeStepFactory.StepShare(dataItem, null, false);
				int first = step.NumberOfShares;
				step.DateIndex++;
				TradeStepFactory.StepShare(dataItem, null, false);
				int second = step.NumberOfShares - first;
				switch (type)
				{
					case TradeMoneyType.AllMoney:
						Assert.AreEqual((int)(10000 / quote), first);
						Assert.AreEqual(0, second);
						// the banking costs are those of this buy
						Assert.AreEqual(-first * quote * step.ConstSingleTransactionPercentageCost / 100, step.BankingCosts, 0.001);
						break;
					case TradeMoneyType.TradeWith10000:
						Assert.AreEqual((int)(3000 / quote), first);
						Assert.AreEqual(0, second);
						break;
					case TradeMoneyType.TradeOneShare:
						Assert.AreEqual(1, first);
						Assert.AreEqual(0, second);
						Assert.AreEqual(0, step.Money);
						// the one share is paid with its banking costs
						Assert.AreEqual(-quote * (1 + step.BankingCostsPercentage / 100), step.LastBuyTransaction, 0.001);
						break;
					default:
						Assert.AreEqual(System.Convert.ToInt32(3000 / quote), first);
						Assert.AreEqual(System.Convert.ToInt32(3000 / step.QuoteShare), second);
						break;
				}
			}
			// all money, or the portion, that buys 40.6 shares buys 40
			foreach (TradeMoneyType type in new TradeMoneyType[] { TradeMoneyType.AllMoney, TradeMoneyType.TradeWith10000 })
			{
				configuration.TradeMoneyType = type;
				Assert.IsTrue(TradeStepFactory.Reset_Share_ForSimulation(dataItem, ts, false, type, false));
				step.DateIndex = 100;
				step.Money = step.MaxMoneyForBuyPerShare = 40.6 * step.QuoteShare;
				TradeStepFactory.StepShare(dataItem, null, false);
				Assert.AreEqual(40, step.NumberOfShares, type.ToString());
			}
		}
	}
}
