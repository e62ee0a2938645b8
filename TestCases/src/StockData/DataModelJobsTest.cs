using System;
using System.Collections.Generic;
using CStock;
using NUnit.Framework;

namespace TestCases.StockData
{
	/// <summary>
	/// Job 4 of the data model (assets, deposits, economy status, chart profiles, quote series
	/// saved and read back) and the quote lookup by date.
	/// </summary>
	[TestFixture]
	public class DataModelJobsTest
	{
		[Test] public void Assets_Deposits_Status_Profiles_Quotes_SavedAndReadBack()
		{
			Assets assets = new Assets();
			assets.ID = "Assets";
			assets.Add(new Asset { ID = "Job4_Asset", Number = 5 });
			assets.Serialize();
			Deposits deposits = new Deposits();
			deposits.ID = "Deposits";
			deposits.Add(new Deposit { ID = "Job4Deposit", InterestRateInitial = 2.5 });
			deposits.Serialize();
			EconomyStatusCollection status = new EconomyStatusCollection();
			status.CreateDefault();
			((EconomyStatus)status[0]).Percentage_InterestCB = 3.5;
			status.Serialize();

			assets.DeSerialize();
			deposits.DeSerialize();
			status.DeSerialize();
			Assert.AreEqual(5, assets["Job4_Asset"].Number);
			Assert.AreEqual(2.5, deposits["Job4Deposit"].InterestRateInitial);
			Assert.AreEqual(3.5, status[0].Percentage_InterestCB);
			// the run's economy is read by later tests: it gets no test items
			foreach (IStockObjectBase o in new IStockObjectBase[] { assets[0], deposits[0], status[0] })
				Assert.IsTrue(o.Delete());

			// chart profiles: an unknown name falls back to the default profile, saved with its portfolio
			Portfolio p = new Portfolio();
			p.ID = "Job4";
			IDataItem di = new DataClassFactory().Create_NewDataClass_And_TestData("Job4Share", 20, 30);
			p.DataItems.Add(di, p);
			di.ProfileName = "NoSuchProfile";
			Assert.IsTrue(Profile.CheckProfile(di));
			IProfile profile = Profile.GetProfileDefault();
			Assert.AreEqual(profile.ID, di.ProfileName);
			Assert.IsTrue(Profile.GetProfiles().Contains(profile.ID));
			// the dialog edits the profile of the share: one object, not a new read each time
			di.ProfileName = "Job4Profile";
			Assert.AreSame(di.Profile, di.Profile);
			di.Profile.ChartLine.Add(new ChartLine { ChartNumber = 1, IndicatorOrShareName = "MovingAverageExponential_2" });
			di.Profile.Serialize();
			Assert.AreEqual(1, Profile.GetProfileByName("Job4Profile").ChartLine.Count);
			// without a stored profile named Default, a stored one is the default
			string file = ProgramContext.Instance.Configuration.Directories.ProfilePath + "\\Default.xml";
			string kept = System.IO.Path.GetTempFileName();
			System.IO.File.Copy(file, kept, true);
			System.IO.File.Delete(file);
			bool stored = Profile.GetProfiles().Contains(Profile.GetProfileDefault().ID);
			System.IO.File.Move(kept, file);
			Assert.IsTrue(stored);

			// quote series: the data class passed in is filled (as the prognosis and the chart read it)
			DataClassDaily dc = new DataClassDaily();
			dc.ID = di.ID;
			Assert.IsTrue(DataClass.DeSerialize(dc, false));
			Assert.AreEqual(30, dc.QuoteCollection.Count);
			Assert.AreEqual(di.DataClass.SeriesClose[29], dc.SeriesClose[29]);
			Assert.AreEqual(30, dc.CreateIndicator("MovingAverageExponential_2").Values.Count);
		}

		[Test] public void QuoteLookupByDate()
		{
			DataClassDaily dc = new DataClassDaily();
			dc.ID = "Lookup";
			DateTime d = new DateTime(2024, 1, 1);
			double price = 10;
			foreach (int day in new int[] { 0, 1, 4 })
				DataClassFactory.Create_Quote_Random(dc, ref price, d.AddDays(day), 2.0);
			IListQuotes q = dc.QuoteCollection;

			// a day without quote gives the last one before it, a day before all the first one
			Assert.AreSame(q[1], q[d.AddDays(3)]);
			Assert.AreSame(q[0], q[d.AddDays(-1)]);
			Assert.AreEqual(1, q.IndexOf(d.AddDays(3)));
			Assert.AreEqual(-1, q.IndexOf(d.AddDays(-1)));
			// the data class: exact date only, or the first on/after, the last on/before
			Assert.AreEqual(-1, dc.IndexOf(d.AddDays(3)));
			Assert.AreEqual(2, dc.IndexOf(d.AddDays(4)));
			Assert.AreEqual(2, dc.IndexFindGreaterThan(d.AddDays(3)));
			Assert.AreEqual(3, dc.IndexFindGreaterThan(d.AddDays(5)));
			Assert.AreEqual(1, dc.IndexFindSmallerThanStartEnd(d.AddDays(3)));
			Assert.AreEqual(-1, dc.IndexFindSmallerThanStartEnd(d.AddDays(-1)));

			// the chart shows the quotes of the configured range
			IConfiguration config = ProgramContext.Instance.Configuration;
			DateTime min = config.Dates.DateMinChartSilent, max = config.Dates.DateMaxChartCurrent;
			config.Dates.DateMinChartSilent = d.AddDays(1);
			config.Dates.DateMaxChartCurrent = d.AddDays(3);
			IListQuotes chart = dc.QuotesChart(config);
			config.Dates.DateMinChartSilent = min;
			config.Dates.DateMaxChartCurrent = max;
			Assert.AreEqual(1, chart.Count);
			Assert.AreSame(q[1], chart[0]);
		}
	}
}
