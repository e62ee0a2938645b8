namespace TestCases.Indicators
{
	using System;
	using System.Collections.Generic;
	using CIndicators;
	using CStock;
	using CUtil;
	using NUnit.Framework;

	/// <summary>
	/// The rules the indicator jobs rest on, against values computed by hand: the moving
	/// averages, TA-Lib's output convention as the indicators read it, the operators of a
	/// composed indicator.
	/// </summary>
	[TestFixture] public class IndicatorRulesTest
	{
		static readonly double[] closes = { 1, 3, 2, 6, 4, 8, 5, 9 };

		static IList<double> Values(IDataClass dc, string name)
		{
			IIndicator ind = dc.CreateIndicator(name);
			Assert.AreEqual(dc.QuoteCollection.Count, ind.Values.Count, name);
			return ind.ValuesFloat;
		}

		[Test] public void MovingAverages()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("RuleMA", closes.Length, i => closes[i]);
			IList<double> linear = Values(dc, "MovingAverageLinear_3");
			IList<double> exponential = Values(dc, "MovingAverageExponential_3");
			IList<double> weighted = Values(dc, "MovingAverageWeighted_3");
			double ema = closes[0];
			for (int i = 0; i < closes.Length; i++)
			{
				int from = Math.Max(0, i - 2);
				double sum = 0;
				for (int j = from; j <= i; j++)
					sum += closes[j];
				Assert.AreEqual(Math.Round(sum / (i - from + 1), 3), linear[i], 1e-6, "linear " + i);

				if (i > 0)
					ema = Math.Round(0.5 * closes[i] + 0.5 * ema, 3);
				Assert.AreEqual(ema, exponential[i], 1e-9, "exponential " + i);

				// TA-Lib's warm-up (the first two) repeats the closes
				double wma = i < 2 ? closes[i] : (closes[i - 2] + 2 * closes[i - 1] + 3 * closes[i]) / 6;
				Assert.AreEqual(wma, weighted[i], 1e-9, "weighted " + i);
			}
		}

		/// <summary>
		/// A share whose daily set is gone (none saved): the intraday set stays as it was set, and
		/// a lookup by name finds nothing.
		/// </summary>
		[Test] public void IndicatorSetsWithoutDailySet()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("RuleSets", closes.Length, i => closes[i]);
			Indicators intraday = new Indicators();
			intraday.Add(dc.CreateIndicator("MovingAverageLinear_3"));
			dc.IndicatorsJustGetEm = null;
			dc.IndicatorsIntraday = intraday;
			Assert.AreSame(intraday, dc.IndicatorsIntraday);
			Assert.IsNull(dc.Get_Indicator_ByName("MovingAverageLinear_3"));
		}

		/// <summary>
		/// On a straight line every exponential stage, seeded with the simple average, lags by
		/// (period - 1) / 2 steps: DEMA and TEMA give the line back, T3 lags 3 (1 - 0.7) of those,
		/// TRIX is the rise of the thrice smoothed line. The results start after the warm-up.
		/// </summary>
		[Test] public void TALibResultsOnALine()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("RuleTALib", 40, i => 50 + 2 * i);
			IList<double> dema = Values(dc, "MovingAverageDoubleExponential_5");
			IList<double> tema = Values(dc, "MovingAverageTripleExponential_5");
			IList<double> t3 = Values(dc, "MovingAverageT3_3");
			IList<double> trix = Values(dc, "TRIX_5");
			double lag5 = 2 * 2, lag3 = 2 * 1;
			for (int i = 0; i < 40; i++)
			{
				double line = 50 + 2 * i;
				Assert.AreEqual(line, dema[i], 1e-9, "DEMA " + i);
				Assert.AreEqual(line, tema[i], 1e-9, "TEMA " + i);
				Assert.AreEqual(i < 12 ? line : line - 3 * 0.3 * lag3, t3[i], 1e-9, "T3 " + i);
				double expected = i < 13 ? 0 : 2 * 100 / (line - 2 - 3 * lag5);
				Assert.AreEqual(expected, trix[i], 1e-9, "TRIX " + i);
			}
		}

		/// <summary>
		/// Money flow index over 3 days: 100 * rising money flow / all money flow, money flow =
		/// typical price * volume; the warm-up repeats the closes.
		/// </summary>
		[Test] public void MoneyFlowIndex()
		{
			double[] c = { 10, 11, 10, 12, 13 };
			IDataClass dc = IndicatorJobsTest.NewShare("RuleMFI", c.Length, i => c[i]);
			IList<double> mfi = Values(dc, "MoneyFlow_3");
			double up1 = 11 * 1010, down2 = 10 * 1020, up3 = 12 * 1030, up4 = 13 * 1040;
			Assert.AreEqual(c[2], mfi[2]);
			Assert.AreEqual(100 * (up1 + up3) / (up1 + down2 + up3), mfi[3], 1e-9);
			Assert.AreEqual(100 * (up3 + up4) / (down2 + up3 + up4), mfi[4], 1e-9);
		}

		/// <summary>
		/// Stochastics: (close - lowest close) / (highest high - lowest low) over the window, at
		/// any price level; Trend counts a rising run up and a falling run down.
		/// </summary>
		[Test] public void StochasticsAndTrend()
		{
			double[] c = { 20000, 20010, 20005 };
			IDataClass dc = IndicatorJobsTest.NewShare("RuleStochastics", c.Length, i => c[i]);
			Assert.AreEqual(5.0 / 12 * 100, Values(dc, "Stochastics_3")[2], 1e-3);

			double[] t = { 5, 6, 6, 4, 3, 7 };
			dc = IndicatorJobsTest.NewShare("RuleTrend", t.Length, i => t[i]);
			CollectionAssert.AreEqual(new double[] { 0, 1, 2, -1, -2, 1 }, Values(dc, "Trend_3"));
		}

		/// <summary>
		/// Each element: result = result OperatoR (Factor OperatorFactor value), in order, as
		/// the builder writes it ("+2 *MA5(X)").
		/// </summary>
		[Test] public void ComposedOperators()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("RuleComposed", closes.Length, i => closes[i]);
			IndicatorJobsTest.SaveTemplate("Operators", false,
				IndicatorJobsTest.Element(Operators.Add, 3, Operators.Subtract, "CLOSE", 0),
				IndicatorJobsTest.Element(Operators.Multiply, 2, Operators.Divide, "CLOSE", 0),
				IndicatorJobsTest.Element(Operators.Divide, 1, Operators.Add, "CLOSE", 0),
				IndicatorJobsTest.Element(Operators.Subtract, 2, Operators.Multiply, "CLOSE", 0));
			IList<double> composed = Values(dc, "Operators_0");
			for (int i = 0; i < closes.Length; i++)
			{
				double x = closes[i];
				Assert.AreEqual((3 - x) * (2 / x) / (1 + x) - 2 * x, composed[i], 1e-9, "at " + i);
			}
		}

		/// <summary>
		/// Elements of a function of an indicator, "MovingAverageF3(CLOSE)", and of another
		/// share of the trade economy: "+ EMA3 of the closes + the other share".
		/// </summary>
		[Test] public void ComposedFunctionAndShare()
		{
			IDataClass other = IndicatorJobsTest.NewShare("RuleOther", closes.Length, i => 10 * closes[i]);
			IDataClass dc = IndicatorJobsTest.NewShare("RuleFunction", closes.Length, i => closes[i]);
			IndicatorElement ma = IndicatorJobsTest.Element(Operators.Add, 1, Operators.Multiply, "CLOSE", 0);
			ma.IndicatorFunction = "MovingAverageF";
			ma.IndicatorFunctionInterval = 3;
			IndicatorElement share = IndicatorJobsTest.Element(Operators.Add, 1, Operators.Multiply, "RuleOther", 0);
			share.IsShare = true;
			IndicatorJobsTest.SaveTemplate("FunctionOf", false, ma, share);
			Portfolio portfolio = new Portfolio();
			portfolio.ID = "RulePortfolio";
			portfolio.DataItems.Add(other.Parent, portfolio);
			IPortfolios portfolios = ProgramContext.Instance.TradeEconomy.Portfolios;
			portfolios.Items.Add(portfolio);
			IList<double> composed = Values(dc, "FunctionOf_0");
			portfolios.Items.Remove(portfolio);
			double ema = closes[0];
			for (int i = 0; i < closes.Length; i++)
			{
				if (i > 0)
					ema = 0.5 * closes[i] + 0.5 * ema;
				Assert.AreEqual(ema + 10 * closes[i], composed[i], 1e-9, "at " + i);
			}
		}

		/// <summary>The signal strengths of an indicator's protected rules, on a share's closes.</summary>
		class SignalRules : Indicator
		{
			public double Buy(int i, IList<double> s) { return Indicator_SignalBuyStrength(i, 2, 2, s, false); }
			public double Sell(int i, IList<double> s) { return Indicator_SignalSellStrength(i, 2, 2, s, false); }
			public double SellPerformance(int i, IList<double> s) { return Indicator_SignalSellPerformance(i, 2, 2, s, false); }
		}

		/// <summary>
		/// A trade system's series (10 buy, -10 sell, 0 neither) against the average close of the
		/// next 2 days: a sell at 100 before 110 and 120 loses 15 percent; a day of no signal
		/// scores nothing; at the last quote there is no later close, so no gain and no loss.
		/// </summary>
		[Test] public void SignalStrengths()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("RuleSignals", 4, i => 100 + 10 * i);
			SignalRules rules = new SignalRules();
			rules.Parent = dc;
			double[] signals = { -10, 0, 0, 10 };
			Assert.AreEqual(-15, rules.Sell(0, signals), 1e-9);
			Assert.AreEqual(0, rules.Sell(1, signals), "no signal is no sell");
			Assert.AreEqual(0, rules.SellPerformance(2, signals));
			Assert.AreEqual(0, rules.Buy(3, signals), "a buy at the last quote");
			Assert.AreEqual(0, rules.Sell(3, new double[] { 0, 0, 0, -10 }), "a sell at the last quote");
		}
	}
}
