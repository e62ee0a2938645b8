namespace TestCases.Indicators
{
	using System;
	using System.IO;
	using CIndicators;
	using CStock;
	using CUtil;
	using NUnit.Framework;

	/// <summary>
	/// The indicator jobs on shares the tests make: list the indicators, compute and keep one,
	/// trade-system signals, a composed indicator of a saved template.
	/// </summary>
	[TestFixture] public class IndicatorJobsTest
	{
		/// <summary>
		/// A saved share of n daily quotes from 1.1.2020: close as closeOf gives it, open the
		/// same, high and low 1 above and below, volume 1000 + 10 i.
		/// </summary>
		public static IDataClass NewShare(string id, int n, Func<int, double> closeOf)
		{
			Assert.IsNotNull(ProgramContext.Instance);	// the run's data folder
			DataClassDaily dc = new DataClassDaily();
			dc.ID = id;
			DataItem di = new DataItem();
			di.ID = id;
			di.DataClass = dc;
			dc.Parent = di;
			IListQuotes quotes = new ListQuotes();
			for (int i = 0; i < n; i++)
			{
				Quote q = new Quote(new DateTime(2020, 1, 1).AddDays(i), closeOf(i));
				q.OPENc = q.CLOSEc;
				q.HIGH = q.CLOSEc + 1;
				q.LOW = q.CLOSEc - 1;
				q.VOLUME = 1000 + 10 * i;
				quotes.Add(q);
			}
			dc.SetSeriesFromQuoteCollection(quotes);
			dc.Serialize();
			return dc;
		}

		/// <summary>
		/// Saves a composed-indicator template of the elements under IndicatorsComposed; the
		/// list of indicators is read again.
		/// </summary>
		public static void SaveTemplate(string id, bool isGlobal, params IndicatorElement[] elements)
		{
			IndicatorComposed template = new IndicatorComposed();
			template.ID = id;
			template.IsGlobal = isGlobal;
			template.Path = Indicator.StaticApplicationPath + "\\IndicatorsComposed";
			foreach (IndicatorElement element in elements)
				template.IndicatorElements.Add(element);
			Assert.IsTrue(template.Serialize());
			IndEvaluator.IndicatorsAvailable = null;
		}

		/// <summary>
		/// The element "op factor opFactor indicator_interval", e.g. "+ 2 * MovingAverageExponential_5".
		/// </summary>
		public static IndicatorElement Element(Operators op, double factor, Operators opFactor, string indicator, int interval)
		{
			IndicatorElement element = new IndicatorElement();
			element.OperatoR = op;
			element.Factor = factor;
			element.OperatorFactor = opFactor;
			element.IndicatorOrShare = indicator;
			element.IndicatorInterval = interval;
			return element;
		}

		[Test] public void ListIndicators()
		{
			Assert.IsNotNull(ProgramContext.Instance);
			SaveTemplate("ListedTemplate", false, Element(Operators.Add, 1, Operators.Multiply, "CLOSE", 0));
			var names = IndEvaluator.IndicatorsAvailableNames;
			foreach (string name in new string[] { "OPEN", "VOLUME", "RSI", "TRIX", "ListedTemplate" })
				Assert.IsTrue(names.Contains(name), name);
			Assert.IsTrue(IndEvaluator.IndicatorsAvailableFunctionNames.Contains("Expectation"));
		}

		/// <summary>
		/// Every built-in indicator computes one value a quote; one is kept under
		/// &lt;share&gt;\Indicators and read back; re-evaluating follows the quotes.
		/// </summary>
		[Test] public void ComputeSaveReadBack()
		{
			IDataClass dc = NewShare("IndKeep", 40, i => 100 + 10 * Math.Sin(i / 3.0));
			foreach (IIndicator builtIn in IndEvaluator.GetIndicatorsBuiltIn())
			{
				if (builtIn.NameBase == "InterestCB")
					continue;	// needs the economy's statuses: EconomyIndicatorsTest
				IIndicator ind = dc.CreateIndicator(builtIn.NameBase + "_5");
				Assert.AreEqual(40, ind.Values.Count, builtIn.NameBase);
			}
			IIndicator wma = dc.Get_Indicator_ByName("MovingAverageWeighted_5");
			string file = ((IXMLSerializable)dc).Path + "\\IndKeep\\Indicators\\MovingAverageWeighted_5.xml";
			Assert.IsTrue(File.Exists(file.Replace('\\', '/')), file);

			// the last close 6 higher: the kept values are read back as they were; re-evaluated,
			// the weighted average (weight 5 of 15) rises by 2
			double last = wma.ValuesFloat[39];
			dc.SeriesClose[39] += 6;
			Indicator template = new Indicator();
			template.NameBase = "MovingAverageWeighted";
			template.Interval = 5;
			template.Parent = dc;
			IIndicator readBack = IndEvaluator.Indicator_XMLOrEvaluate(template);
			Assert.AreNotSame(wma, readBack);
			Assert.AreEqual(wma.ValuesFloat, readBack.ValuesFloat);
			dc.ReEvaluates();
			Assert.AreEqual(40, wma.Values.Count);
			Assert.AreEqual(last + 2, wma.ValuesFloat[39], 1e-9);
		}

		/// <summary>
		/// The default trade system (buy RSI_14 &lt; 30, sell RSI_14 &gt; 70): sell signals while
		/// the quotes rise, buy signals once they have fallen for a while.
		/// </summary>
		[Test] public void TradeSystemSignals()
		{
			IDataClass dc = NewShare("IndSignals", 60, i => i < 30 ? 100 + i : 160 - i);
			TradeSystemFactory factory = new TradeSystemFactory();
			Assert.IsTrue(factory.Create_TestData());
			ITradeSystem ts = factory.StockObjectBase as ITradeSystem;

			Indicator signals = new Indicator();
			signals.Evaluate_ForTradeSystem(ts, dc, TradeMoneyType.TradeWithAllMoney);
			Assert.AreEqual(60, signals.Values.Count);
			Assert.AreEqual(-10, signals.ValuesFloat[25]);
			Assert.AreEqual(10, signals.ValuesFloat[55]);

			// rising by cents, with no loss in the window, is as overbought
			dc = NewShare("IndSignalsCents", 60, i => i < 30 ? 1 + 0.01 * i : 1.6 - 0.01 * i);
			signals = new Indicator();
			signals.Evaluate_ForTradeSystem(ts, dc, TradeMoneyType.TradeWithAllMoney);
			Assert.AreEqual(-10, signals.ValuesFloat[25]);
		}

		/// <summary>
		/// A global template "2 * EMA5 - CLOSE" evaluated for a share, kept under
		/// IndicatorsComposed\Results.
		/// </summary>
		[Test] public void ComposedIndicator()
		{
			IDataClass dc = NewShare("IndComposed", 20, i => 100 + i * i % 7);
			SaveTemplate("Spread", true,
				Element(Operators.Add, 2, Operators.Multiply, "MovingAverageExponential", 5),
				Element(Operators.Subtract, 1, Operators.Multiply, "CLOSE", 0));

			IIndicator composed = dc.CreateIndicator("Spread_0");
			IIndicator ema = dc.CreateIndicator("MovingAverageExponential_5");
			Assert.AreEqual(20, composed.Values.Count);
			for (int i = 0; i < 20; i++)
				Assert.AreEqual(2 * ema.ValuesFloat[i] - dc.SeriesClose[i], composed.ValuesFloat[i], 1e-9);
			Assert.IsTrue(File.Exists((Indicator.StaticApplicationPath + "\\IndicatorsComposed\\Results\\Spread_0.xml").Replace('\\', '/')));
		}
	}
}
