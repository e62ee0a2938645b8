/*
 * Downloads quote data as CSV text through WebClientFeed.ReadPage_ToStringCollection and turns the
 * lines into Quote objects: the daily history of a share, last quotes for a whole portfolio, and
 * single intraday prices appended to a text file. Several methods share the inherited dataItem,
 * dateStart and portfolio fields and the url_excelSheet field, so each download sets them before
 * calling DownloadSingleShare or the parsers. GetTimeSeriesFromYahoo_SingleShare and
 * GetTimeSeriesFromYahoo_Portfolio can run the work on a new thread, and the single-share path
 * waits while WebClientFeed reports busy. Progress is reported through RaiseObjectChangedEvent at
 * the start and end of a download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Windows.Forms;

using System.Diagnostics;
using System.Text;
using System.IO;
using System.Xml.Serialization;

using CUtil;
using CIndicators;
using CStock;

namespace CStock
{
	public class WebYahoo: WebBundesbank
	{
		/// <summary>
		/// Base URL of the daily history CSV; DownloadSingleShare appends the symbol and today's
		/// month, day and year.
		/// </summary>
		string url_yahoo_chartcsvData_US				=  "http://ichart.finance.yahoo.com:80/table.csv?s=";
		string url_yahoo_DE_ListQuotes					;
		/// <summary>
		/// Overwritten by each instance method that builds a download URL, so it holds the last URL
		/// built.
		/// </summary>
		string url_excelSheet							= null;

		System.Windows.Forms.Timer timerSaveQuotes		= null;

		public WebYahoo()
		{
			url_excelSheet								= url_yahoo_chartcsvData_US;

			url_yahoo_DE_ListQuotes						= "http://de.finance.yahoo.com/d/quotes.csv?s=@%5E";

			timerSaveQuotes								= new System.Windows.Forms.Timer();
			timerSaveQuotes.Interval					= 10000;	// 10 sec
		}

		private	void DownloadComplete_YahooSeries_1(byte[] dataDownloaded)
		{
			string text									= dataDownloaded.ToString();
		}

		public bool GetIntradaySeriesFromYahoo(IDataItem dataItem)
		{
			return true;
		}

		public bool GetPortfolio_Index(string portolfioID, string url_Overview)
		{
			// The new portfolio replaces the shared portfolio field and is serialized before its
			// index list is fetched.
			portfolio									= new Portfolio();
			portfolio.ID								= portolfioID;
			portfolio.URL_Overview						= url_Overview;
			portfolio.Serialize();

			YahooFeedSockets.GetYahoo_ListOfGermanIndexes(portfolio, true);
			return true;
		}

		public bool GetListOfShares_Special(string portolfioID, string url_Overview, string url_Excel, int endIterator)
		{
			// UpdateListOfShares creates and serializes the portfolio that the next call fills;
			// url_excelSheet ends as url_Excel.
			UpdateListOfShares(portolfioID, url_Overview, url_Excel);
			YahooFeedSockets.GetYahoo_ListOfStocks_DE(portfolio, true);
			url_excelSheet								= url_Excel;
			return true;
		}

		public bool UpdateListOfShares(string portolfioID, string url_Overview, string url_Excel)
		{
			portfolio									= new Portfolio();
			portfolio.ID								= portolfioID;
			portfolio.URL_excelSheet					= url_Excel;
			portfolio.URL_Overview						= url_Overview;
			portfolio.Serialize();

			url_excelSheet								= url_Excel;
			return true;
		}

		public bool GetListOfShares(string myexchangeSymbol, string portolfioID)
		{
			// Unlike the two methods above, this portfolio is not serialized here; its list URL is
			// the quotes-list base plus the symbol and a fixed field string, set after the list is
			// fetched.
			portfolio									= new Portfolio();
			portfolio.ID								= portolfioID;
			portfolio.Symbol							= myexchangeSymbol;

			YahooFeedSockets.GetYahoo_ListOfStocks_DE(portfolio, false);
			url_excelSheet								= url_yahoo_DE_ListQuotes + portfolio.Symbol + "&f=sl1d1t1c1ohgv&e=.csv";
			return true;
		}


		public static bool Download_Portfolio_LastQuotes(IPortfolio myportf)
		{
			// Static, so it uses only the portfolio's own URL and separator, not this class's
			// fields; every line, the first included, is parsed as one quote.
			StringCollection strCollection				= WebClientFeed.ReadPage_ToStringCollection(myportf.URL_excelSheet);
			
			if (strCollection == null || strCollection.Count == 0)
				return false;

			for (int i = 0; i<strCollection.Count; i++)
			{
				string str								= strCollection[i];		
				// The separator comes from the portfolio. Expected field order: symbol, close,
				// date, time, change, open, high, low, volume.
				string sep = myportf.URL_excelSheet_CommaSeparator;
				string[] splittext						= str.Split(sep.ToCharArray());
				string symbol							= splittext[0];

				// A symbol missing from the portfolio fails the debug assertion, and in release
				// builds its line is skipped.
				IDataItem di							= myportf.DataItems.DataItemPerSymbol(symbol);

				Debug.Assert(di != null, "DataItem is not in portolfio " + symbol);
				if (di != null)
				{
					IQuote quote						= new Quote();

					// The feeds of the German hosts (separator ';') write German numbers and dates
					// whatever the user's culture, the American one (NYSE, separator ',') American.
					System.Globalization.CultureInfo culture = sep == "," ? CUtil.Conversions.CultureAmerican : CUtil.Conversions.CultureGerman;
					quote.CLOSEc						= Convert.ToDouble(splittext[1], culture);
					quote.TIME_OfDay					= Convert.ToDateTime(splittext[3], culture);
					quote.DATE							= Convert.ToDateTime(splittext[2], culture);
					quote.Change						= Convert.ToDouble(splittext[4], culture);
					quote.OPENc							= Convert.ToDouble(splittext[5], culture);
					quote.HIGH							= Convert.ToDouble(splittext[6], culture);
					quote.LOW							= Convert.ToDouble(splittext[7], culture);
					quote.VOLUME						= Convert.ToInt64(splittext[8]);
					
					// The data class is serialized after each added quote, so a page of n lines
					// writes n times.
					di.DataClass.QuoteCollection.Add(quote);
					di.DataClass.Serialize();
				}
			}

			return true;
		}

		/// <summary>
		/// With inThread the download runs on a new thread and true is returned at once, so the
		/// result is not reported. Both paths set the shared dataItem and dateStart fields and
		/// download while holding a lock, so runs follow one another.
		/// </summary>
		public bool GetTimeSeriesFromYahoo_SingleShare(IDataItem mydataItem, DateTime myDateStart, bool inThread)
		{
			ThreadStart run							= delegate()
			{
				lock (specialLock)
				{
					dataItem						= mydataItem;
					dateStart						= myDateStart;
					GetTimeSeriesFromYahoo_Thread();
				}
			};

			if (inThread)
			{
				Thread download						= new Thread(run);
				download.Start();
			}
			else
				run();

			return true;
		}

		public void GetTimeSeriesFromYahoo_Portfolio_Thread()
		{
			// Uses the portfolio and dateStart stored by GetTimeSeriesFromYahoo_Portfolio; each
			// item becomes the shared dataItem before its download.
			for (int i=0; i<portfolio.DataItems.Count; i++)
			{
				dataItem								= portfolio.DataItems[i];
				DownloadSingleShare();
			}
		}

		public bool GetTimeSeriesFromYahoo_Portfolio(IPortfolio myportfolio, DateTime myDateStart)
		{
			// The fields are set before the thread starts, and true is returned without waiting
			// for the result.
			portfolio									= myportfolio;
			dateStart									= myDateStart;
			Thread download								= new Thread(GetTimeSeriesFromYahoo_Portfolio_Thread);
			download.Start();
			return true;
		}

		/// <summary>
		/// Parses one history line (date, open, high, low, close, volume, adjusted close, all in
		/// American format) and adds it to qc. Returns true only after adding a quote dated before
		/// dateStart, which tells the caller to stop reading; returns false for an empty line, a
		/// zero open or a line that fails to parse.
		/// </summary>
		bool InterpretYahooLine(string strLine, ListQuotes qc)
		{
			try
			{
				if (strLine!=null && strLine!=String.Empty)
				{
					IQuote q							= new Quote();
					string[] splittext					= strLine.Split(',');	
				
					q.DATE								= Convert.ToDateTime(splittext[0],CUtil.Conversions.CultureAmerican);
					q.OPENc								= Convert.ToDouble(splittext[1],CUtil.Conversions.CultureAmerican);
					q.HIGH								= Convert.ToDouble(splittext[2],CUtil.Conversions.CultureAmerican);
					q.LOW								= Convert.ToDouble(splittext[3],CUtil.Conversions.CultureAmerican);
					q.CLOSEc							= Convert.ToDouble(splittext[4],CUtil.Conversions.CultureAmerican);
					q.VOLUME							= Convert.ToInt64(splittext[5],CUtil.Conversions.CultureAmerican);
					double fx							= Convert.ToDouble(splittext[6],CUtil.Conversions.CultureAmerican); // adjusted close

					// adjusted close
					if (q.CLOSEc!=fx)
					{
						// Scales open, high, low and close by adjusted close over close; volume is
						// kept. Example: close 50 and adjusted 25 give fx 0.5, so an open of 48
						// becomes 24.
						fx								/= q.CLOSEc;

						q.OPENc							*=  fx;
						q.HIGH							*=  fx;
						q.LOW							*=  fx;
						q.CLOSEc						*=  fx;
					}

					if (q.OPENc==0.0)
						return false;

					// Also rejects opens within 1e-9 of zero, negative ones included.
					if (Math.Abs(q.OPENc)<=0.000000001)
						return false;

					qc.Add(q);

					// The quote before dateStart stays in qc, and the collection is adjusted here
					// because the caller returns it without adjusting.
					if (q.DATE<dateStart)
					{
						AdjustQuoteCollection(qc, dataItem);
						return true;
					}
				}

				return false;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error interpreting line " + strLine + "; Error is : " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Builds a ListQuotes for the shared dataItem from the downloaded lines, stopping early
		/// when InterpretYahooLine reports a date before dateStart; otherwise AdjustQuoteCollection
		/// runs after the last line. On an exception the quotes read so far are returned.
		/// </summary>
		ListQuotes	ReadYahooListOfQuotes(StringCollection strCollection)
		{
			ListQuotes qc								= new ListQuotes(dataItem.DataClass);
 
			try
			{
				// we start with index i=1, cause the first line in the csv file is the list header
				for (int i = 1; i<strCollection.Count; i++)
				{
					string str							= strCollection[i];		
					
					if (InterpretYahooLine(str, qc)==true)
						return qc;
				}

				AdjustQuoteCollection(qc, dataItem);
					
				return qc;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error ReadYahooList : " + dataItem.ID + " ; " + e.Message);
				return qc;
			}
		}

		/// <summary>
		/// Downloads the daily history of the shared dataItem and parses it through
		/// ReadYahooListOfQuotes. Returns false when the symbol check fails or the page is empty.
		/// </summary>
		public bool DownloadSingleShare()
		{
			if (!DataItem.CheckDataItemSymbol(dataItem))
			{
				return false;
			}

			RaiseObjectChangedEvent(this, "Download init for: " + dataItem.ID, dataItem, dataItem);
			
			ListQuotes qCol							= new ListQuotes(dataItem.DataClass);
			DateTime dateNow						= System.DateTime.Now;

			url_excelSheet							= url_yahoo_chartcsvData_US + dataItem.Symbol +
				@"&a=00&b=1&c=1900&d=" + dateNow.Month.ToString() +
				@"&e=" + dateNow.Day.ToString() +
				@"&f=" + dateNow.Year.ToString() +
				@"&g=d&ignore=.csv" ;

			StringCollection strCollection			= WebClientFeed.ReadPage_ToStringCollection(url_excelSheet);
			
			if (strCollection == null || strCollection.Count == 0)
				return false;

			// The first line is the CSV header, which ReadYahooListOfQuotes skips; it is handed to
			// CheckPresenceOfQuote first.
			CheckPresenceOfQuote(strCollection[0]);

			qCol									= ReadYahooListOfQuotes(strCollection);
			RaiseObjectChangedEvent(this, "Finished download:" + dataItem.ID, dataItem, dataItem);
			return true;
		}

		/// <summary>
		/// Polls every 50 ms while the shared web client is busy, recursing once per wait, then
		/// downloads; any exception is shown in a message box naming the share.
		/// </summary>
		void GetTimeSeriesFromYahoo_Thread()
		{
			if (WebClientFeed.webClientBusy)
			{
				Thread.Sleep(50);
				GetTimeSeriesFromYahoo_Thread();
			}
			else
			try
			{
				DownloadSingleShare();
			}
			catch (Exception e)
			{
				MessageBox.Show("Error occured during web download for: " 
					+ dataItem.Name + "; " 
					+ e.Message);
			}
		}

		/// <summary>
		/// Builds one URL for all symbols of portf and reads it; returns false when no symbol is
		/// set or the page is empty.
		/// </summary>
		public bool DownloadIntradayQuotes(IPortfolio portf)
		{
			RaiseObjectChangedEvent(this, "Download init for: " + portf.ID, portf, portf);
			
			DateTime dateNow						= System.DateTime.Now;

			url_excelSheet							= "http://download.finance.yahoo.com/d/quotes.csv?s=";

			StringBuilder sb						= new StringBuilder();

			for (int i=0; i<portf.DataItems.Count; i++)
			{
				string symbol						= portf.DataItems[i].Symbol;
				if (!String.IsNullOrEmpty(symbol))
				{
					sb								. Append(symbol + ",");
				}
			}

			string str								= sb.ToString();
			// Without a non-empty symbol in the portfolio there is nothing to download.
			if (str.Length == 0)
				return false;
			// Drops the trailing comma: symbols A and B give "A,B," and then "A,B".
			str										= str.Remove (str.Length - 1, 1);
			url_excelSheet						    += str;
			url_excelSheet							+= @"&f=st5l9c6p4b1a3&e=.csv";

			StringCollection strCollection			= WebClientFeed.ReadPage_ToStringCollection(url_excelSheet);
			
			if (strCollection == null || strCollection.Count == 0)
				return false;

			RaiseObjectChangedEvent(this, "Finished download:" + portf.ID, portf, portf);
			return true;
		}

		/// <summary>
		/// Reads the current price of one share, appends it to the file Path\ID.txt of its intraday
		/// data class and then serializes that class; only the first response line is read.
		/// </summary>
		public bool DownloadIntradayQuotes(IDataItem di)
		{
			StreamWriter StreamWriter				= null;

			string sFile							= di.DataClass.DataClassIntraday.Path + "\\" + di.DataClass.DataClassIntraday.ID + ".txt";
			StreamWriter							= new StreamWriter(sFile, true);
			timerSaveQuotes.Tick					+= new EventHandler(timerSaveQuotes_Tick);

			this.dataItem							= di;

			RaiseObjectChangedEvent(this, "Download init for: " + dataItem.ID, dataItem, dataItem);
			
			DateTime dateNow						= System.DateTime.Now;

			url_excelSheet							= "http://download.finance.yahoo.com/d/quotes.csv?s=";

			StringBuilder sb						= new StringBuilder();

			string str								= dataItem.Symbol;
			url_excelSheet						    += str;
			url_excelSheet							+= @"&f=st5l9c6p4b1a3&e=.csv";

			IList<string> quotes					= new List<string>();
			// quote_old is local and starts at 0, so any non-zero price read here is written.
			double quote_old						= 0;

			StringCollection strCollection			= WebClientFeed.ReadPage_ToStringCollection(url_excelSheet);
			
			if (strCollection == null || strCollection.Count == 0)
			{
				StreamWriter						.Close();
				return false;
			}

			// ReadIntradayLine returns 0 for a line it cannot parse, and a 0 is not written.
			double close							= ReadIntradayLine(strCollection[0]);
				
			if (close != 0.0)
			if (close != quote_old)
			{
				quote_old							= close;
				string strQuote						= CreateQuoteString(close);

				if (!String.IsNullOrEmpty(strQuote))
				{
					quotes							.Add(strQuote);
					StreamWriter					.WriteLine(strQuote);
				}
			}

			StreamWriter							.Close();
			dataItem.DataClass.DataClassIntraday.Serialize();

			RaiseObjectChangedEvent(this, "Finished download:" + dataItem.ID, dataItem, dataItem);

			return true;
		}

		/// <summary>
		/// Formats a price as hour.minute.second&amp;price with unpadded parts: at 9:05:07 a price
		/// of 12.5 gives "9.5.7&amp;12.5". The price uses the current culture, so under a German
		/// culture it is written "12,5".
		/// </summary>
		string CreateQuoteString(double fClose)
		{
			string sQuote								=	string.Empty;

			sQuote										=	sQuote + 
															System.DateTime.Now.Hour.ToString() + 
															"." + 
															System.DateTime.Now.Minute.ToString() + 
															"." +
															System.DateTime.Now.Second.ToString() +
															"&" +
															fClose;
			return sQuote;
		}

		/// <summary>
		/// Returns the third comma-separated field as an American-format number, or 0 when the line
		/// is null, too short or the field does not parse.
		/// </summary>
		double ReadIntradayLine(string line)
		{
			double close = 0;

			try
			{
				string[] splittext						= line.Split(',');	
				
				close									= Convert.ToDouble(splittext[2], CUtil.Conversions.CultureAmerican);
					
				return close;
			}
			catch
			{
				return close;
			}		

		}



		private void timerSaveQuotes_Tick(object sender, EventArgs e)
		{
		}
	}		
}
