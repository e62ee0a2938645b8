namespace TestCases.Indicators
{
	using System;
	using System.Collections.Generic;
	using CIndicators;
	using CStock;
	using NUnit.Framework;

	/// <summary>
	/// The economy indicators of the trade economy (central-bank interest, news yield) and the
	/// prognosis of an indicator.
	/// </summary>
	[TestFixture] public class EconomyIndicatorsTest
	{
		static EconomyStatus Status(DateTime date, double interest)
		{
			EconomyStatus status = new EconomyStatus();
			status.Date = date;
			status.Percentage_InterestCB = interest;
			return status;
		}

		/// <summary>
		/// InterestCB: each quote gets the rate of the last status dated before it. NewsYield:
		/// the change in percent against 5 quotes earlier (against the first before that).
		/// </summary>
		[Test] public void InterestAndNewsYield()
		{
			ITradeEconomy economy = ProgramContext.Instance.TradeEconomy;
			IEconomyStatusCollection saved = economy.EconomyStatusCollection;
			EconomyStatusCollection statuses = new EconomyStatusCollection();
			statuses.Items.Add(Status(new DateTime(2019, 12, 1), 2.0));
			statuses.Items.Add(Status(new DateTime(2020, 1, 10), 3.5));
			economy.EconomyStatusCollection = statuses;
			IDataClass dc = IndicatorJobsTest.NewShare("EconomyShare", 20, i => 100 + i * i);

			IList<double> interest = dc.CreateIndicator("InterestCB_2").ValuesFloat;
			economy.EconomyStatusCollection = saved;
			IList<double> news = dc.CreateIndicator("NewsYield_5").ValuesFloat;
			Assert.AreEqual(20, interest.Count);
			for (int i = 0; i < 20; i++)
			{
				Assert.AreEqual(i < 10 ? 2.0 : 3.5, interest[i], "interest " + i);
				double before = 100 + Math.Pow(Math.Max(0, i - 5), 2);
				Assert.AreEqual(Math.Round((100 + i * i - before) * 100 / before, 3), news[i], 1e-9, "news " + i);
			}
		}

		/// <summary>
		/// On a line rising 2 a day the prognosis extrapolates 10 days: the signal is the rise of
		/// 20 in percent of today's value.
		/// </summary>
		[Test] public void PrognosisOfALine()
		{
			IDataClass dc = IndicatorJobsTest.NewShare("PrognosisShare", 50, i => 50 + 2 * i);
			IIndicator ind = dc.CreateIndicator("MovingAverageDoubleExponential_5");
			ind.Prognosis_Standard(30, false);
			Assert.AreEqual(Math.Round(20 * 100 / 110.0, 3), ind.Prognosis.Signal, 1e-9);
			ind.Prognosis_Advanced(30, false);
			Assert.AreEqual(Math.Round(20 * 100 / 110.0, 3), ind.Prognosis.Signal, 1e-9);
		}
	}
}
