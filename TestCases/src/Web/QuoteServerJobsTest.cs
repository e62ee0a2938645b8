/*
 * Runs the program's web download code against a local QuoteServer that serves the files of a
 * QuoteServerData folder, by pointing the static SocketDownload.QuoteServer at it once per fixture
 * and clearing it at the end. Each test builds shares with Share, drives QuoteUpdater, WebYahoo,
 * WebYahooIntraday, YahooFeedSockets or WebFundamentalData, then checks the parsed prices, counts
 * and dates. Each SetUp saves the thread culture and the working directory and moves the working
 * directory to TestDataFolder.PathBin, and each TearDown puts both back. Downloads that finish
 * later are awaited by RunAndWait, through the Finished event, or by Record, by polling the quote
 * count, both bounded at 20 seconds. Two tests point SocketDownload.QuoteServer at a throwaway
 * listener and then set it back to the server's port.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using CStock;
using CUtil;
using CStock.Web;
using NUnit.Framework;

namespace TestCases.Web
{
	/// <summary>
	/// The web download jobs against the stand-in quote server (stubs/QuoteServer), started on a
	/// free local port; SocketDownload.QuoteServer points the program's requests at it. The
	/// stand-in's data: stubs/QuoteServer/QuoteServerData. Runs in the culture the machine gives,
	/// as the program does.
	/// </summary>
	[TestFixture] public class QuoteServerJobsTest
	{
		/// <summary>
		/// One server for the whole fixture; tests that redirect SocketDownload.QuoteServer rebuild
		/// its address from this server's Port.
		/// </summary>
		QuoteServer.QuoteServer server;
		ProgramContext programContext;
		/// <summary>
		/// Rebuilt in every SetUp around ProgramContext.Instance, so each test gets a new updater
		/// and its DatafeedHandlerYahoo.
		/// </summary>
		QuoteUpdater quoteUpdater;
		/// <summary>
		/// Saved so that a test that sets CurrentCulture, such as NumbersRead_InThePagesCulture,
		/// does not change the culture later tests run in.
		/// </summary>
		CultureInfo culture;
		string currentDirectory;

		[OneTimeSetUp] public void StartServer()
		{
			server = new QuoteServer.QuoteServer(Path.Combine(TestContext.CurrentContext.TestDirectory, "QuoteServerData"));
			// Port 0 lets the system choose a free TCP port; Port is read only after Start.
			server.Start(0);
			// The address is host and port only, with no scheme.
			SocketDownload.QuoteServer = "127.0.0.1:" + server.Port;
		}

		[OneTimeTearDown] public void StopServer()
		{
			// Reset before Stop so the static setting no longer names this fixture's port once the
			// server is closed.
			SocketDownload.QuoteServer = null;
			server.Stop();
		}

		[SetUp] public void Init()
		{
			programContext = ProgramContext.Instance;
			quoteUpdater = new QuoteUpdater(programContext);
			culture = Thread.CurrentThread.CurrentCulture;
			// The socket downloads save each page beside the program.
			currentDirectory = Environment.CurrentDirectory;
			Environment.CurrentDirectory = TestDataFolder.PathBin;
		}

		[TearDown] public void Restore()
		{
			Thread.CurrentThread.CurrentCulture = culture;
			Environment.CurrentDirectory = currentDirectory;
		}

		/// <summary>
		/// Wraps a share in a new portfolio "Web_" + id, with a daily DataClass whose Parent is
		/// linked back to the item. Tests pass distinct ids, so the files saved for each share do
		/// not mix.
		/// </summary>
		internal static IDataItem Share(string id, string symbol)
		{
			IPortfolio portfolio = new Portfolio();
			portfolio.ID = "Web_" + id;
			DataItem di = new DataItem();
			di.ID = id;
			di.Symbol = symbol;
			di.DataClass = new DataClassDaily();
			di.DataClass.ID = id;
			di.DataClass.Parent = di;
			portfolio.DataItems.Add(di, portfolio);
			return di;
		}

		/// <summary>Waits (bounded) for the download handler's "Finished" event.</summary>
		static bool RunAndWait(IStockObjectBase handler, ThreadStart start)
		{
			// Starts unset; WaitOne(20000) returns false on timeout, so a missing event fails the
			// caller's Assert.IsTrue rather than hanging.
			ManualResetEvent finished = new ManualResetEvent(false);
			ObjectChangedEvent onChanged = delegate(object sender, ObjectChangedEventArgs e)
			{
				// Any property name that begins with "Finished" counts, whatever follows.
				if (e.PropertyName.StartsWith("Finished")) finished.Set();
			};
			// Subscribed before start runs, so a Finished event raised at once is not missed.
			handler.ObjectChanged += onChanged;
			start();
			bool ok = finished.WaitOne(20000);
			// Detached so that later downloads on the same handler do not signal this call's
			// event.
			handler.ObjectChanged -= onChanged;
			return ok;
		}

		[Test] public void ShareHistory()
		{
			IDataItem di = Share("Siemens", "SIE.DE");
			// With false the quotes are checked right after the call returns; the tests that pass
			// true wait for Finished through RunAndWait instead.
			Assert.IsTrue(quoteUpdater.UpdateSingleDataItemQuotes(di, false));
			ListQuotes quotes = di.DataClass.QuoteCollection as ListQuotes;
			// Oldest first; the first row older than DateMinWebupdate (2000) ends the list.
			Assert.AreEqual(new DateTime(1999, 12, 31), quotes[0].DATE);
			Assert.AreEqual(new DateTime(2008, 1, 31), quotes[quotes.Count - 1].DATE);
			Assert.AreEqual(76.59, quotes[quotes.Count - 1].CLOSEc, 1e-9);
			// 45 monthly rows from 1999-12-31 to 2008-01-31.
			Assert.AreEqual(45, quotes.Count);
		}

		[Test] public void BundesbankAndFedSeries()
		{
			IDataItem bb = Share("PublicYield", "WT0017");
			bb.WebStockType = WebStockType.Bundesbank_PublicYield;
			Assert.IsTrue(RunAndWait(quoteUpdater.DatafeedHandlerYahoo, () => quoteUpdater.UpdateSingleDataItemQuotes(bb, true)));
			// 13 months, one missing ("."), and the last value carried to now.
			Assert.AreEqual(13, bb.DataClass.QuoteCollection.Count);
			Assert.AreEqual(3.9, bb.DataClass.QuoteCollection[0].CLOSEc, 1e-9);

			IDataItem fed = Share("FedFunds", "H15_FF_O");
			fed.WebStockType = WebStockType.FED_funds_rate_effective;
			Assert.IsTrue(RunAndWait(quoteUpdater.DatafeedHandlerYahoo, () => quoteUpdater.UpdateSingleDataItemQuotes(fed, true)));
			// 44 days, one "ND", and the last value carried to now.
			Assert.AreEqual(44, fed.DataClass.QuoteCollection.Count);
			Assert.AreEqual(4.25, fed.DataClass.QuoteCollection[0].CLOSEc, 1e-9);
		}

		[Test] public void PortfolioFromIndexListAndLastQuotes()
		{
			// The portfolio's shares come from the index list page, and each share holds one quote
			// from the last-quotes page.
			IPortfolio dax = quoteUpdater.UpdatePortfolioFromWeb("Dax");
			Assert.AreEqual(3, dax.DataItems.Count);
			IDataItem siemens = dax.DataItems.DataItemPerSymbol("SIE.DE");
			Assert.AreEqual("Siemens", siemens.ID);
			IQuote q = siemens.DataClass.QuoteCollection[0];
			Assert.AreEqual(new DateTime(2008, 1, 31), q.DATE);
			Assert.AreEqual(17, q.TIME_OfDay.Hour);
			Assert.AreEqual(76.59, q.CLOSEc, 1e-9);
			Assert.AreEqual(-0.08, q.Change, 1e-9);

			programContext.TradeEconomy.Portfolio_Selected = dax;
			// Works on the portfolio set as Portfolio_Selected just above and adds one more quote
			// to each share, so Siemens goes from 1 quote to 2.
			quoteUpdater.UpdateStandardPorfolio_OnlyQuotes();
			Assert.AreEqual(2, siemens.DataClass.QuoteCollection.Count);

			// The handler's own list download builds the portfolio it is given.
			WebYahoo web = new WebYahoo();
			web.GetListOfShares_Special("DaxSpecial", "http://uk.finance.yahoo.com/q/cp?s=%5EGDAXI", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5EGDAXI&f=sl1d1t1c1ohgv&e=.csv", 0);
			Assert.AreEqual("DaxSpecial", web.Portfolio.ID);
			Assert.AreEqual(3, web.Portfolio.DataItems.Count);
		}

		[Test] public void StandardPortfolio_IndexOverview()
		{
			IPortfolio indexes = quoteUpdater.UpdatePortfolioFromWeb("Indexes Germany");
			Assert.AreEqual(1, indexes.DataItems.Count);
			IDataItem dax = indexes.DataItems[0];
			Assert.AreEqual("DAX", dax.ID);
			Assert.AreEqual("^GDAXI", dax.Symbol);
			Assert.AreEqual(7323.26, dax.DataClass.QuoteCollection[0].CLOSEc, 1e-9);
			Assert.AreEqual(0.64, dax.DataClass.QuoteCollection[0].Change, 1e-9);
		}

		[Test] public void LastPriceAndConsorsQuote()
		{
			// The ECN page gives last price, bid and ask together.
			IQuoteWeb ecn = YahooFeedSockets.GetYahoo_RealtimeECN(Share("Microsoft", "MSFT"), "http://finance.yahoo.com/q/ecn?s=");
			Assert.AreEqual(39.81, ecn.CLOSEc, 1e-9);
			Assert.AreEqual(39.77, ecn.Bid, 1e-9);
			Assert.AreEqual(39.85, ecn.Ask, 1e-9);

			IDataClass dc = new DataClassDaily();
			dc.ID = "723610";
			// Looks the quote up by the DataClass ID alone; no item or symbol is given.
			IQuoteWeb consors = YahooFeedSockets.GetQuotes(dc);
			Assert.AreEqual(76.59, consors.LastPrice, 1e-9);
			Assert.AreEqual(76.51, consors.Bid, 1e-9);
			Assert.AreEqual(2448, consors.BidSize);
			Assert.AreEqual(76.67, consors.Ask, 1e-9);
			Assert.AreEqual(2448207, consors.VolumeTotal);
			Assert.AreEqual(17, consors.TimeLastTransaction.Hour);
		}

		[Test] public void RealtimeQuote_GivesTheLastPrice()
		{
			IDataItem di = Share("SiemensRealtime", "SIE.DE");
			Assert.IsTrue(di.FinancialData.UpdateFromWeb(false));
			Assert.AreEqual(76.59, di.FinancialData.LastQuote.CLOSEc, 1e-9);
		}

		/// <summary>Adds the share, starts, waits (bounded) for one recorded price, stops; the file's path.</summary>
		static string Record(WebYahooIntraday recorder, IDataItem di)
		{
			recorder.AddShareToList(di);
			// The count before starting is the baseline; the loop below ends once a price has been
			// added or 20 seconds have passed.
			int quotes = di.DataClass.DataClassIntraday.QuoteCollection.Count;
			// The share's intraday text file, with backslashes turned into forward slashes.
			string file = (di.DataClass.DataClassIntraday.Path + "\\" + di.DataClass.DataClassIntraday.ID + ".txt").Replace('\\', '/');
			recorder.StartDownload();
			DateTime end = DateTime.Now.AddSeconds(20);
			while (DateTime.Now < end && di.DataClass.DataClassIntraday.QuoteCollection.Count == quotes)
			{
				// Lets queued work on this thread's message loop run while polling.
				Application.DoEvents();
				Thread.Sleep(50);
			}
			// Stops even after a timeout, and the path is returned either way, so a missing price
			// shows up as a failed check on the file's lines.
			recorder.StopDownload();
			return file;
		}

		[Test] public void IntradayRecorder()
		{
			IDataItem di = Share("MicrosoftIntraday", "MSFT");
			string[] lines = File.ReadAllLines(Record(new WebYahooIntraday(), di));
			Assert.AreEqual(1, lines.Length);
			StringAssert.EndsWith("&39.81", lines[0]);
			// The price is a quote of today in the share's intraday quotes as well, saved at the stop.
			di.DataClass.DataClassIntraday = null;
			Assert.IsTrue(di.DataClass.DeSerialize_IntradayPart());
			Assert.AreEqual(DateTime.Today, di.DataClass.DataClassIntraday.QuoteCollection[0].DATE.Date);
			Assert.AreEqual(39.81, di.DataClass.DataClassIntraday.QuoteCollection[0].CLOSEc, 1e-9);
		}

		[Test] public void IntradayRecorder_ShareWithoutSymbol()
		{
			WebYahooIntraday recorder = new WebYahooIntraday();
			// Shares without a symbol are placed first and between; the IBM line must still carry
			// IBM's own price.
			recorder.AddShareToList(Share("NoSymbolFirst", ""));
			recorder.AddShareToList(Share("MicrosoftBeside", "MSFT"));
			recorder.AddShareToList(Share("NoSymbolBetween", ""));
			string[] lines = File.ReadAllLines(Record(recorder, Share("IBMIntraday", "IBM")));
			StringAssert.EndsWith("&109.13", lines[0]);
		}

		[Test] public void IntradayRecorder_StartAgainAfterStop()
		{
			IDataItem di = Share("MicrosoftStartAgain", "MSFT");
			WebYahooIntraday recorder = new WebYahooIntraday();
			Record(recorder, di);
			// The share's file is not emptied between starts, so two runs leave two lines.
			Assert.AreEqual(2, File.ReadAllLines(Record(recorder, di)).Length, "the second start appends to the share's file");
		}

		[Test] public void IntradayRecorder_KeepsStoredIntradayQuotes()
		{
			IDataItem di = Share("MicrosoftStored", "MSFT");
			DataClassIntraday stored = new DataClassIntraday(di.DataClass);
			// A quote at 9:00 today saved before recording; afterwards it must still be there next
			// to the new one.
			stored.QuoteCollection.Add(new Quote(DateTime.Today.AddHours(9), 39.5));
			stored.Serialize();
			Record(new WebYahooIntraday(), di);
			di.DataClass.DataClassIntraday = null;
			Assert.IsTrue(di.DataClass.DeSerialize_IntradayPart());
			Assert.AreEqual(2, di.DataClass.DataClassIntraday.QuoteCollection.Count, "the stored quote and the recorded one");
		}

		[Test] public void FundamentalDataYearsAndQuarters()
		{
			IDataItem di = Share("SiemensFundamentals", "SIE.DE");
			WebFundamentalData web = new WebFundamentalData();
			web.GetFundamentalData_Years(di, programContext.Configuration.Dates.DateMin, false);
			// Picks the yearly entry by date from the item's FundamentalData list.
			IFundamentalData y2007 = FundamentalData.GetItemFromListPerDate(new DateTime(2007, 12, 1), di.FundamentalData);
			Assert.AreEqual(18.5, y2007.PE, 1e-9);
			Assert.AreEqual(31.76, y2007.BVPS, 1e-9);
			Assert.AreEqual(72448, y2007.Sales, 1e-9);
			Assert.AreEqual(914200000, y2007.NoShares);

			// Fills FundamentalData_Quartals; index 0 is the newest quarter, starting 2008-07-01.
			web.GetFundamentalData_Quartal(di, false);
			Assert.AreEqual(3, di.FundamentalData_Quartals.Count);
			IFundamentalData q2 = di.FundamentalData_Quartals[0];
			Assert.AreEqual(new DateTime(2008, 7, 1), q2.Date);
			Assert.AreEqual(19296, q2.Sales, 1e-9);
			Assert.AreEqual(1037, q2.IncomeNet, 1e-9);
			Assert.AreEqual(914200000, q2.NoShares);
			Assert.AreEqual(1920.5, q2.CashFlow, 1e-9);
			// Equity is expected as the difference of two balance figures, 93010 - 63500 = 29510.
			Assert.AreEqual(93010 - 63500, q2.Equity, 1e-9);
			Assert.AreEqual(17536, di.FundamentalData_Quartals[1].Sales, 1e-9, "the balance and cash-flow rows leave the sales of quarter 1");
			IFundamentalData y2008 = FundamentalData.GetItemFromListPerDate(new DateTime(2008, 12, 31), di.FundamentalData);
			// The 2008 yearly sales are expected as four times the newest quarter's sales, 4 ×
			// 19296 = 77184.
			Assert.AreEqual(4 * 19296, y2008.Sales, 1e-9);
			Assert.AreEqual(93010 - 63500, y2008.Equity, 1e-9);
			// A negative value comes in a span and is read in the culture asked for.
			Assert.AreEqual(-12.5, MsnPage.Value("<span class=\"neg\">-12.5</span>"), 1e-9);
		}

		class MsnPage : WebQuotes
		{
			/// <summary>
			/// Calls ConvertMSNValue from inside a subclass of WebQuotes, with the American
			/// culture.
			/// </summary>
			internal static double Value(string cell) { return ConvertMSNValue(cell, Conversions.CultureAmerican); }
		}

		[Test] public void QuarterPages_AskTheSymbolWithItsRegion()
		{
			// Loopback listener on a free port that records the first line of each request and
			// answers 404.
			TcpListener recorder = new TcpListener(IPAddress.Loopback, 0);
			recorder.Start();
			List<string> asked = new List<string>();
			Thread answer = new Thread(delegate()
			{
				// Accepts exactly three connections, one for each statement page that
				// GetQuartalsData requests.
				for (int i = 0; i < 3; i++)
					using (TcpClient client = recorder.AcceptTcpClient())
					{
						StreamReader request = new StreamReader(client.GetStream());
						asked.Add(request.ReadLine());
						while (request.ReadLine() != "") { }
						byte[] notFound = System.Text.Encoding.ASCII.GetBytes("HTTP/1.0 404 Not Found\r\n\r\n");
						client.GetStream().Write(notFound, 0, notFound.Length);
					}
			});
			answer.IsBackground = true;
			answer.Start();
			SocketDownload.QuoteServer = "127.0.0.1:" + ((IPEndPoint)recorder.LocalEndpoint).Port;
			try { WebQuotes.GetQuartalsData(Share("SiemensPages", "SIE.DE")); }
			finally { SocketDownload.QuoteServer = "127.0.0.1:" + server.Port; }
			Assert.IsTrue(answer.Join(20000));
			recorder.Stop();
			// "SIE.DE" becomes region DE and symbol SIE, sent as DE%3aSIE.
			StringAssert.Contains("?Symbol=DE%3aSIE&lstStatement=Income&", asked[0]);
			StringAssert.Contains("?Symbol=DE%3aSIE&lstStatement=CashFlow&", asked[2]);
		}

		[Test] public void IntradayPortfolioDownload_WithoutSymbols()
		{
			IPortfolio empty = new Portfolio();
			empty.ID = "Web_Empty";
			// An empty portfolio and one holding only a share without a symbol both give false; a
			// share with a symbol gives true.
			Assert.IsFalse(new WebYahoo().DownloadIntradayQuotes(empty));
			Assert.IsFalse(new WebYahoo().DownloadIntradayQuotes(Share("NoSymbolOnly", "").Parent));
			Assert.IsTrue(new WebYahoo().DownloadIntradayQuotes(Share("MicrosoftPortfolio", "MSFT").Parent));
		}

		[Test] public void SpecialSeries_AllRowsBeforeStart_KeepsStoredSeries()
		{
			IDataItem bb = Share("PublicYieldOld", "WT0017");
			bb.WebStockType = WebStockType.Bundesbank_PublicYield;
			// A start date of 2009-01-01 is later than every row, so nothing is stored, yet the
			// call still returns true.
			Assert.IsTrue(quoteUpdater.DatafeedHandlerYahoo.GetTimeSeries_Special(bb, new DateTime(2009, 1, 1), false, true));
			Assert.AreEqual(0, bb.DataClass.QuoteCollection.Count);
		}

		[Test] public void HistoryRows_OpenZeroDroppedAndAdjusted()
		{
			IDataItem allianz = Share("Allianz", "ALV.DE");
			quoteUpdater.UpdateSingleDataItemQuotes(allianz, false);
			// 43 rows are left in the stored history.
			Assert.AreEqual(43, allianz.DataClass.QuoteCollection.Count);

			IDataItem basf = Share("BASF", "BAS.DE");
			quoteUpdater.UpdateSingleDataItemQuotes(basf, false);
			IQuote last = basf.DataClass.QuoteCollection[basf.DataClass.QuoteCollection.Count - 1];
			Assert.AreEqual(56.02, last.CLOSEc, 1e-9);
			// The open is scaled by the same ratio as the close: 114.23 × 56.02 / 112.04 = 114.23
			// × 0.5 = 57.115.
			Assert.AreEqual(114.23 * 56.02 / 112.04, last.OPENc, 1e-9);
		}

		[Test] public void UnknownSymbols_StoreNothing()
		{
			IDataItem di = Share("Unknown", "XYZ");
			Assert.IsTrue(quoteUpdater.UpdateSingleDataItemQuotes(di, false));
			Assert.AreEqual(0, di.DataClass.QuoteCollection.Count);
			// An unknown symbol gives zero prices rather than an exception.
			Assert.AreEqual(0, YahooFeedSockets.GetYahoo_RealtimeECN(di, "http://finance.yahoo.com/q/ecn?s=").CLOSEc);
			IQuoteWeb consors = YahooFeedSockets.GetQuotes("999999", "Unknown", "999999");
			Assert.AreEqual(0, consors.LastPrice);
			Assert.AreEqual(0, consors.BidSize);
		}

		[Test] public void NumbersRead_InThePagesCulture()
		{
			// With an en-US thread culture the values must still parse to 3.93 and 39.81.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			IDataItem bb = Share("PublicYieldUS", "WT0017");
			bb.WebStockType = WebStockType.Bundesbank_PublicYield;
			quoteUpdater.UpdateSingleDataItemQuotes(bb, false);
			Assert.AreEqual(3.93, bb.DataClass.QuoteCollection[1].CLOSEc, 1e-9);
			Assert.AreEqual(39.81, YahooFeedSockets.GetYahoo_RealtimeECN(Share("MicrosoftUS", "MSFT"), "http://finance.yahoo.com/q/ecn?s=").CLOSEc, 1e-9);
		}

		[Test] public void FailedPage_DoesNotBlockLaterDownloads()
		{
			// Started only to get a free port, then stopped, so requests to that port are refused
			// and GetInternetPage returns null.
			TcpListener closed = new TcpListener(IPAddress.Loopback, 0);
			closed.Start();
			SocketDownload.QuoteServer = "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port;
			closed.Stop();
			Assert.IsNull(WebClientFeed.GetInternetPage("http://www.bundesbank.de/"));
			SocketDownload.QuoteServer = "127.0.0.1:" + server.Port;

			IDataItem bb = Share("PublicYieldAfterFailure", "WT0017");
			bb.WebStockType = WebStockType.Bundesbank_PublicYield;
			// A download started after the failed page must still reach Finished.
			Assert.IsTrue(RunAndWait(quoteUpdater.DatafeedHandlerYahoo, () => quoteUpdater.UpdateSingleDataItemQuotes(bb, true)));
		}
	}
}
