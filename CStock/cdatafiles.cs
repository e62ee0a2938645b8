/*
 * Downloads web pages for quotes and stock lists and pulls values out of them with regular
 * expressions. In YahooFeedSockets, each download builds a URL from a RegExStructures object's URL
 * (or a portfolio URL) plus a symbol or WKN. SocketDownload.ExtractInternetParameters splits that
 * URL into host, port and request string, and SocketDownload.GetQuote fetches the page text.
 * Patterns from the same structure object then fill a QuoteWeb or build portfolio entries, with
 * group ${1} carrying the value and ${2} the size where present. WebClientFeed instead shares one
 * static WebClient and a static busy flag across all callers.
 */
#region + Using Directives

using System;
using System.Diagnostics;

using System.Net;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net.Sockets;

using System.Windows.Forms;

using CUtil;

#endregion

namespace CStock
	{
	/// <summary>
	/// Makes web request using Sockets
	/// </summary>
	public class YahooFeedSockets : WebQuotes
		{
		public YahooFeedSockets()
			{
			}


		public static IQuoteWeb GetLastIntradayQuote( IDataItem di)
			{
			// Passes the item's Symbol for the URL and its ID as the share identifier for the
			// download.
			return  GetYahoo_Intraday( di.Symbol, di.ID);
			}

        /// <summary>
        /// Downloads the realtime page for the symbol and fills only DATE and LastPrice on the
        /// returned quote.
        /// </summary>
        public static IQuoteWeb GetYahoo_Intraday(string symbol, string shareID)
        {
            bool STATIC_DATA = false;
            bool writeStatic = true;
            IQuoteWeb q = new QuoteWeb();


            DateTime dNow = DateTime.Today;
            string year = dNow.Year.ToString();
            string month = dNow.Month.ToString();
            string day = dNow.Day.ToString();

            string url_host = string.Empty;
            string url_port = string.Empty;
            string url_getString = string.Empty;
            string url = string.Empty;
            string quoteAll_tmp;


            RegExStructuresYahooRealtime structRegExYahooRealtime = new RegExStructuresYahooRealtime();
            url = structRegExYahooRealtime.URL + symbol;
            // Splits the full URL into host, port and request string through out parameters, which
            // GetQuote then takes separately.
            SocketDownload.ExtractInternetParameters(url, out url_host, out url_port, out url_getString);
            // DATE is stamped before the download starts, so it records when the request began
            // rather than when the page arrived.
            q.DATE = System.DateTime.Now;


            // Call get quote - use webclient or sockets
            quoteAll_tmp = SocketDownload.GetQuote( url_host, url_port, url_getString , string.Empty, writeStatic, shareID, shareID);

            char[] STREAM;
            // TO USE STATIC DATA
            if (STATIC_DATA)
                {
                var sr = new StreamReader(shareID + " - " + ".txt");
                STREAM = new char[1000000];
                sr.Read(STREAM, 0, 1000000);
                quoteAll_tmp = new string(STREAM);
                }

            Regex kp = null;
            try
                {
                kp = new Regex(structRegExYahooRealtime.Quote);
                }
            catch (Exception ex)
                {
                Debug.WriteLine("Error : " + ex.Message);
                }

            string laytime = string.Empty; ;
            if (kp.IsMatch(quoteAll_tmp))
                {
                    // Result("${1}") expands to the text of capture group 1 of the first match.
                    // With German culture "12,34" parses to 12.34, and a malformed number throws
                    // out of the method.
                    laytime = kp.Match(quoteAll_tmp).Result("${1}");
                    // Group 1 is the "Mittelkurs", the last price, in German format.
                    q.LastPrice = Convert.ToDouble(laytime, Conversions.CultureGerman);
                } else {
                
                    // Without a match the quote gets no price.
                    laytime = "0:00";
                }


            string last = string.Empty;

            return q;
            }

		/// <summary>
		/// Only the portfolio's URL_Overview is fetched. The index-data pattern object is created
		/// here and handed back through regExStruct so the caller can parse the page with the
		/// matching patterns.
		/// </summary>
		private static string GetYahooPage_Indexes( IPortfolio portf, out RegExStructuresYahooIndexData regExStruct)
			{
			string url_host = string.Empty;
			string url_port = string.Empty;
			string url_getString = string.Empty;
			regExStruct = new RegExStructuresYahooIndexData();
			string url = portf.URL_Overview;
			SocketDownload.ExtractInternetParameters( url , out url_host, out url_port, out url_getString);
			string quoteAll_tmp;
			quoteAll_tmp = SocketDownload.GetQuote( url_host, url_port , url_getString , string.Empty);
			return quoteAll_tmp;
			}


	/// <summary>
	/// Fetches the portfolio's overview page and hands each TableBlock match, with its index, to
	/// WebQuotes.InterpretMatches along with the portfolio. The page always comes from
	/// URL_Overview, whatever bTakeURLFromPortfolio is. Any exception is caught: Debug.Assert
	/// reports it in debug builds and the method returns false.
	/// </summary>
	public static bool GetYahoo_ListOfGermanIndexes( IPortfolio portf, bool bTakeURLFromPortfolio)
		{
		try
			{
			RegExStructuresYahooIndexData regExStruct;
			
			string quoteAll = GetYahooPage_Indexes( portf, out regExStruct);
		
			// Process rows from table
			MatchCollection results =  System.Text.RegularExpressions.Regex.Matches( quoteAll  ,regExStruct.TableBlock);
			for (var i = 0; i < results.Count; i++)
				{
				// The index i is passed so InterpretMatches can pick the i-th match out of results
				// itself.
				WebQuotes.InterpretMatches( i, regExStruct, results, portf);
				}
			
			return true;
			}
		catch (Exception ex)
			{
			System.Diagnostics.Debug.Assert(false, "Error gettint overview list of stocks " + ex.Message);
			return false;
			}
		}
	/// <summary>
	/// Downloads the overview page of a portfolio
	/// </summary>
	/// <param name="portf"></param>
	/// <param name="url">IF different from portfolio URL</param>
	/// <param name="bTakeURLFromPortfolio">If true, the portfolio URL is used</param>
	/// <returns></returns>
	private static string GetInternetPage_DE( IPortfolio portf , string url, bool bTakeURLFromPortfolio)
		{
		string url_host = string.Empty;
		string url_port = string.Empty;
		string url_getString = string.Empty;
		// The default URL is the base plus the portfolio symbol, e.g. base "…?s=" with symbol
		// "^GDAXI" gives "…?s=^GDAXI". The flag below replaces it wholesale with URL_Overview.
		string url_dax = url + portf.Symbol;
		if (bTakeURLFromPortfolio) url_dax = portf.URL_Overview;
		SocketDownload.ExtractInternetParameters( url_dax, out url_host, out url_port, out url_getString);
		string quoteAll_tmp;
		quoteAll_tmp = SocketDownload.GetQuote( url_host, url_port , url_getString , string.Empty);
		return quoteAll_tmp;
		}


	/// <summary>
	/// Downloads the exchange's stock list page and walks each StockLine match, extracting a symbol
	/// and a name per row. It returns true unless an exception escapes, since it has no try block.
	/// </summary>
	public static bool GetYahoo_ListOfStocks_UK( string exchangeID)
		{

		string url_host = string.Empty;
		string url_port = string.Empty;
		string url_getString = string.Empty;
		string url;
		RegExStructuresYahooStockSymbols_UK structP = new RegExStructuresYahooStockSymbols_UK();
		
		/// EXCHANGE LSE for Yahoo UK
        url = structP.URL + exchangeID;
		SocketDownload.ExtractInternetParameters( url, out url_host, out url_port, out url_getString);
		IList<string> TR_STOCKNAME = new List<string>();
		IList<string> TR_STOCKSYMBOL = new List<string>();
		string quoteAll_tmp;
		quoteAll_tmp = SocketDownload.GetQuote( url_host, url_port , url_getString , string.Empty);

		// Process rows from table
		MatchCollection results =  System.Text.RegularExpressions.Regex.Matches( quoteAll_tmp ,structP.StockLine);


		
		for (var i = 0; i < results.Count; i++)
			{
			string name = string.Empty;
			string symbol = string.Empty;
			Match colline = results[i]; // Each line is matched (i) per row 
			// Group 1 of the row match holds the inner row text, which the Symbol and Name
			// patterns search in turn.
			string STR_stocklineDetails = colline.Result("${1}"); // extract STR row from 3 tds

			// The pattern is rebuilt for every row.
			Regex swredirectSTOCKID = new Regex(structP.Symbol);

			// A row without a symbol skips the name lookup, so both values stay empty strings.
			if (!swredirectSTOCKID.IsMatch( STR_stocklineDetails)) 
				{
				Debug.Assert(false , "Symbol not found for line " + STR_stocklineDetails);
				}
			else
				{
				symbol = swredirectSTOCKID.Match(STR_stocklineDetails).Result("${1}"); // STOCK ID

				Regex swredirectSTOCKNAME = new Regex(structP.Name);
				if (!swredirectSTOCKNAME.IsMatch( STR_stocklineDetails))
					{
						// Falls back to the NameCheck pattern when the primary Name pattern finds
						// nothing; only if both fail is the name left empty.
						swredirectSTOCKNAME = new Regex(structP.NameCheck);
						if (!swredirectSTOCKNAME.IsMatch(STR_stocklineDetails))
							{
							Debug.Assert(false, "Name not found for symbol " 
								+ exchangeID + "; share: " + symbol);
							}

						else
							{
							name = swredirectSTOCKNAME.Match(STR_stocklineDetails).Result("${1}");

							}
					}
				else
					{
				name = swredirectSTOCKNAME.Match(STR_stocklineDetails).Result("${1}");
					}
				}

			// Exactly one entry is added to each list per row, even when values are empty, so
			// index i in both lists always refers to the same row.
			TR_STOCKNAME.Add(name);
			TR_STOCKSYMBOL.Add(symbol);

			}

		return true;
		}


        /// <summary>
        /// Gets quote for consors
        /// </summary>
        /// <param name="wknSearch"></param>
        /// <param name="shareName"></param>
        /// <param name="shareID"></param>
        /// <returns></returns>
        public static IQuoteWeb GetConsorsQuote_Perstring(string wknSearch, string shareName, string shareID)
        {
            // Fetches the Consors page for the WKN, then fills price, time, total volume, bid and
            // ask. Each value comes from its own pattern in RegExStructuresConsors.
            bool STATIC_DATA = false;
            bool writeStatic = true;
            IQuoteWeb q = new QuoteWeb();


            DateTime dNow = DateTime.Today;
            string year = dNow.Year.ToString();
            string month = dNow.Month.ToString();
            string day = dNow.Day.ToString();

            string url_host = "https://www.cortalconsors.de";
            string url_port = "80";
            string url_getString = string.Empty;
            string url = string.Empty;
            string quoteAll_tmp;



            // URL preparation

            RegExStructuresConsors structRegEx = new RegExStructuresConsors(0);
            // The request URL is the structure's base URL with the WKN appended.
            url = structRegEx.URL + wknSearch;
            SocketDownload.ExtractInternetParameters(url, out url_host, out url_port, out url_getString);
            q.DATE = System.DateTime.Now;


            // Call get quote - use webclient or sockets
            quoteAll_tmp = SocketDownload.GetQuote(url_host, url_port, url_getString, string.Empty, writeStatic, shareName, shareID);

            char[] STREAM;
            // TO USE STATIC DATA
            if (STATIC_DATA)
            {
                var sr = new StreamReader(shareName + " - " + shareID + ".txt");
                STREAM = new char[1000000];
                sr.Read(STREAM, 0, 1000000);
                quoteAll_tmp = new string(STREAM);
            }

            // The Quote pattern is used twice: as a MatchCollection to test for at least one hit,
            // and as a Regex to extract group 1.
            string LastStringConsors = structRegEx.Quote;
            Regex swclose = new Regex(LastStringConsors);
            MatchCollection resultsClose = Regex.Matches(quoteAll_tmp, LastStringConsors);

            Match mclose;
            string sclose;
            // Get last value
            try
            {
                // Indexing the first match throws when the Quote pattern finds nothing. Control
                // then jumps to the catch block, which tries the QuoteReduced pattern instead.
                mclose = resultsClose[0];
                sclose = mclose.ToString();

                if (swclose.IsMatch(quoteAll_tmp))
                {
                    sclose = swclose.Match(quoteAll_tmp).Result("${1}");
                }
                else
                {
                    sclose = "0";
                }


                // German culture reads "1.234,56" as 1234.56.
                q.LastPrice = System.Convert.ToDouble(sclose, Conversions.CultureGerman);
            }
            catch
            {
                try
                {
                    // In this fallback the number is parsed with the current thread culture, not
                    // the German one. If this also fails, the exception is swallowed and LastPrice
                    // keeps its default.
                    LastStringConsors = structRegEx.QuoteReduced;
                    swclose = new Regex(LastStringConsors);
                    sclose = swclose.Match(quoteAll_tmp).Result("${1}");
                    q.LastPrice = System.Convert.ToDouble(sclose);
                }
                catch
                {
                }

            }

            // When no time is found, "0:00" is used; Convert.ToDateTime on a time-only string
            // gives today's date at midnight.
            Regex swclosetime = new Regex(structRegEx.Time);

            // Check if there is an entry for the time - if not, take midnight
            string laytime = string.Empty; ;
            if (swclosetime.IsMatch(quoteAll_tmp))
            {
                laytime = swclosetime.Match(quoteAll_tmp).Result("${1}");
            }
            else
            {

                laytime = "0:00";
            }
            // This conversion is not guarded, so a time string that cannot be parsed throws out of
            // the method.
            q.TimeLastTransaction = System.Convert.ToDateTime(laytime);

            // Volume
            Regex swvolume = new Regex(structRegEx.Volume);

            // Check if volume is available
            string volStringConsors;
            if (swvolume.IsMatch(quoteAll_tmp))
            {
                volStringConsors = swvolume.Match(quoteAll_tmp).Result("${1}");
            }
            else
            {
                volStringConsors = "0";
            }

            string acvolume_regEx;

            // VolumeTotal is parsed as a plain integer with the current culture. A value with
            // thousands separators such as "1.234" throws FormatException, is logged, and leaves
            // VolumeTotal unset.
            Regex swacvolume = new Regex(structRegEx.VolumeTotal);
            if (swacvolume.IsMatch(quoteAll_tmp))
            {
                acvolume_regEx = swacvolume.Match(quoteAll_tmp).Result("${1}");
            }
            else
            {
                acvolume_regEx = "0";
            }
            try
            {

                q.VolumeTotal = System.Convert.ToInt64(acvolume_regEx);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Volume is not in correct format " + ex.Message);
            }


            // Bid 
            string Bid_regEx;
            string BidSize;
            // The Bid pattern carries the price in group 1 and the size in group 2. Without a
            // match both become "0", giving Bid 0.0 and BidSize 0.
            Regex swbid = new Regex(structRegEx.Bid);
            if (swbid.IsMatch(quoteAll_tmp))
            {
                Bid_regEx = swbid.Match(quoteAll_tmp).Result("${1}");
                BidSize = swbid.Match(quoteAll_tmp).Result("${2}");
            }
            else
            {
                Bid_regEx = "0";
                BidSize = "0";
            }
            // Unlike the ask values below, these two conversions have no try block, so a malformed
            // bid or size throws to the caller.
            q.Bid = System.Convert.ToDouble(Bid_regEx, Conversions.CultureGerman);
            q.BidSize = System.Convert.ToInt32(BidSize);

            // Ask 
            string Ask_regEx;
            string AskSize_regEx;

            Regex swask = new Regex(structRegEx.Ask);
            if (swask.IsMatch(quoteAll_tmp))
            {
                Ask_regEx = swask.Match(quoteAll_tmp).Result("${1}");
                AskSize_regEx = swask.Match(quoteAll_tmp).Result("${2}");


            }
            else
            {
                Ask_regEx = "0";
                AskSize_regEx = "0";
            }
            // Ask and AskSize are converted in separate try blocks, so a bad size does not discard
            // a good price, nor the other way round.
            try
            {
                q.Ask = System.Convert.ToDouble(Ask_regEx, Conversions.CultureGerman);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Ask is not in correct format " + ex.Message);
            }

            try
            {
                q.AskSize = System.Convert.ToInt32(AskSize_regEx);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("AskSize is not in correct format " + ex.Message);
            }

            return q;

            }

        /// <summary>
        /// USED AS CALL BACK
        /// </summary>
        /// <param name="dc"></param>
        /// <returns></returns>
        public static IQuoteWeb GetQuotes(IDataClass dc)
        {
            // Passes dc.ID as both the WKN for the URL and the share ID, and dc.Name as the share
            // name for GetQuote.
            return YahooFeedSockets.GetConsorsQuote_Perstring(dc.ID, dc.Name, dc.ID);
        }

        /// <summary>
        /// Forwards the three strings unchanged to GetConsorsQuote_Perstring.
        /// </summary>
        public static IQuoteWeb GetQuotes(string wkn, string name, string id)
        {
            return YahooFeedSockets.GetConsorsQuote_Perstring(wkn, name, id);
        }
      

        /// <summary>
        /// Appends the item's symbol to the given base URL, downloads the page, and fills CLOSEc,
        /// Bid, Ask and TIME_OfDay. All prices are read with American culture, so "12.34" is 12.34.
        /// </summary>
        public static IQuoteWeb GetYahoo_RealtimeECN(IDataItem di, string url)
            {
            string symbol = di.Symbol;
            string shareID = di.ID;
            bool writeStatic = true;
            IQuoteWeb q = new QuoteWeb();


            DateTime dNow = DateTime.Today;

            string url_host = string.Empty;
            string url_port = string.Empty;
            string url_getString = string.Empty;
            string quoteAll_tmp;


            RegExStructuresYahooREaltimeECN structRegExYahooRealtime = new RegExStructuresYahooREaltimeECN();
            url = url + symbol;
            SocketDownload.ExtractInternetParameters(url, out url_host, out url_port, out url_getString);
            // DATE is set to the fixed value 1 January 1900 rather than to the current time.
            q.DATE = new DateTime(1900,1,1);


            // Call get quote - use webclient or sockets
            quoteAll_tmp = SocketDownload.GetQuote(url_host, url_port, url_getString, string.Empty, writeStatic , shareID, shareID);
            string lastTimeString = string.Empty; ;

            Regex kp = null;
            string quote;

            // Every step sits in one try block. A failure at any step stops the later steps and
            // returns the quote with whatever was set before it.
            try
                {
                // LAST PRICE
                kp = new Regex(structRegExYahooRealtime.LastTrade);
                if (kp.IsMatch(quoteAll_tmp))
                    {
                    quote = kp.Match(quoteAll_tmp).Result("${1}");
                    double cur = Convert.ToDouble(quote, Conversions.CultureAmerican);
                    q.CLOSEc = cur;
                    }

                // BID/ASK
                MatchCollection results = System.Text.RegularExpressions.Regex.Matches(quoteAll_tmp, structRegExYahooRealtime.Bid);
                // The Bid pattern's matches are taken by position: the first becomes Bid, the
                // second Ask, and any further matches are ignored.
                for (int i = 0; i < results.Count; i++)
                    {
                    Match colline = results[i];
                    quote = colline.Result("${1}");
                    double cur = Convert.ToDouble(quote, Conversions.CultureAmerican);
                    if (i == 0) q.Bid = cur;
                    if (i == 1) q.Ask = cur;

                    }

                // TIME STAMP
                kp = new Regex(structRegExYahooRealtime.Tradetime);
                if (kp.IsMatch(quoteAll_tmp))
                    {
                    quote = kp.Match(quoteAll_tmp).Result("${1}");
                    // The last three characters are dropped before parsing. A match shorter than
                    // three characters makes Remove throw, which lands in the catch block.
                    quote = quote.Remove(quote.Length-3,3);
                    DateTime dt = Convert.ToDateTime( quote, Conversions.CultureAmerican);

                    q.TIME_OfDay = dt ;
                    }
                }
            catch (Exception ex)
                {
                Debug.Assert(false, "Error getting intraday data for " + shareID + "; "+ ex.Message);
                }

            return q;

            }


        /// <summary>
        /// Portf contains either: DAX, MDAX .....
        /// Portf contains ALL STOCKS for a given STOCK EXCHANGE
        /// </summary>
        /// <param name="portf"></param>
        /// <param name="bTakeURLFromPortfolio"></param>
        /// <returns></returns>
        public static bool GetYahoo_ListOfStocks_DE(IPortfolio portf, bool bTakeURLFromPortfolio)
            {
            try
                {
                Debug.WriteLine("Getting data for portfolio " + portf.ID);
                RegExStructuresYahooStockSymbols_DE structP = new RegExStructuresYahooStockSymbols_DE();
                // The structure's URL is the base used with the portfolio symbol, unless
                // bTakeURLFromPortfolio selects URL_Overview.
                string quoteAll_tmp2 = GetInternetPage_DE( portf, structP.URL, bTakeURLFromPortfolio);
                IList<string> TR_STOCKNAME = new List<string>();
                IList<string> TR_STOCKSYMBOL = new List<string>();
                // Process rows from table
                MatchCollection results = System.Text.RegularExpressions.Regex.Matches(quoteAll_tmp2, structP.StockLine);
                for (var i = 0; i < results.Count; i++)
                    {
                    string symbol = string.Empty;
                    string name = string.Empty;
                    Match colline = results[i]; // Each line is matched (i) per row 
                    WebQuotes.GetNameAndSymbol( colline, structP, out name, out symbol);
                    TR_STOCKNAME.Add(name);
                    TR_STOCKSYMBOL.Add(symbol);
                    }
                // Entries are added only after all rows have been read, so a parse exception in
                // the loop leaves the portfolio unchanged.
                CreatePortfolioEntries( portf, TR_STOCKNAME, TR_STOCKSYMBOL);
                return true;
                }
            catch (Exception ex)
                {
                Debug.Assert(false, "Error gettint overview list of stocks " + ex.Message);
                return false;
                }
            }
        /// <summary>
        /// Pairs names and symbols by index, so strSymbols must have at least as many entries as
        /// strNames. Existing items are not checked, so calling it again appends every name a
        /// second time.
        /// </summary>
        private static bool CreatePortfolioEntries( IPortfolio portf, IList<string> strNames, IList<string> strSymbols)
            {
            for (int i = 0; i < strNames.Count; i++)
                {
                IDataItem di = new DataItem();
                di.Parent = portf;
                // Each item gets a daily data class whose ID is the stock name and whose Parent
                // points back to the item, linking the two both ways.
                di.DataClass = new DataClassDaily();
                di.DataClass.ID = strNames[i];
                di.DataClass.Parent = di;

                di.Symbol = strSymbols[i];
                di.ID = strNames[i];
                // The item is serialized before it is added to the portfolio's DataItems.
                di.Serialize();
                portf.DataItems.Items.Add(di);
                }
            return true;
            }
    } // End of YahooFeedSockets





#region WebClient for Internet Access (e.g. Consors)

    /// <summary>
    /// The WebClient and busy flag are static, so every instance and every static call shares them;
    /// each constructor call replaces the shared client.
    /// </summary>
    public class WebClientFeed : StockObjectBase
        {
        protected static bool webClientBusy;
        protected static WebClient webclient;
        protected IDataItem dataItem;
        protected DateTime dateStart;
        protected string url;
        public WebClientFeed()
            {
            webclient = new WebClient();
            webClientBusy = false;
            }


        /// <summary>
        /// Uses its own WebClient, not the shared one, and leaves the busy flag alone. Errors go to
        /// the console and are not rethrown, so the caller cannot tell whether the file arrived.
        /// </summary>
        public static void DownloadFile(string url, string path)
            {
            try
                {
                WebClient wc = new WebClient();
                wc.DownloadFile(url, path);
                }
            catch (Exception ex)
                {
                Console.WriteLine(ex.ToString());
                }
            }

        /// <summary>
        /// Creates the shared client on first use, so the static methods work even if no instance
        /// was ever constructed.
        /// </summary>
        private static void CheckClient()
            {
            if (webclient == null) webclient = new WebClient();
            }
        /// <summary>
        /// Downloads the whole page as one string after passing the URL through
        /// SocketDownload.RedirectURL. It returns null on failure and clears the busy flag on both
        /// the success and failure paths.
        /// </summary>
        public static string GetInternetPage(string myURL)
            {
            CheckClient();
            string webpage = string.Empty;
            webClientBusy = true;
            try
                {
                webpage = webclient.DownloadString(SocketDownload.RedirectURL(myURL));
                }

            catch (Exception ex)
                {
                Debug.Assert(false, "Error reading internet page : " + myURL + ": " + ex.Message);
                webClientBusy = false;
                return null;
                }
            webClientBusy = false;
            return webpage;
            }


        /// <summary>
        /// Reads the page line by line into a list and closes the reader. It clears the busy flag
        /// that ReadPageToStreamReader leaves set on success, and returns null when the page could
        /// not be opened.
        /// </summary>
        public static IList<string> ReadPage_ToList(string myURL)
            {
            StreamReader sr = ReadPageToStreamReader(myURL);
            if (sr != null)
                {
                IList<string> str = new List<string>();
                string line;
                while ((line = sr.ReadLine()) != null)
                    {
                    str.Add(line);
                    }
                sr.Close();
                webClientBusy = false;
                return str;
                }
            return null;
            }

        /// <summary>
        /// Opens the redirected URL on the shared client and wraps the stream in a reader. On
        /// success the busy flag stays true, so the caller must read the stream and then clear it.
        /// On failure a message box is shown, the flag is cleared, and null is returned.
        /// </summary>
        static StreamReader ReadPageToStreamReader(string myURL)
            {
            CheckClient();
            webClientBusy = true;
            Stream myStream = null;
            try
                {
                myStream = webclient.OpenRead(SocketDownload.RedirectURL(myURL));
                }
            catch (Exception ex)
                {
                MessageBox.Show("Could not connect to internet - PLEASE open the page in the browser: " + myURL);
                Console.WriteLine("Error downloading internet page : " + myURL + " ; Error is : " + ex.Message);
                webClientBusy = false;
                return null;
                }

            // A null stream is treated like a failed connection: the flag is cleared, the user is
            // told, and null is returned.
            if (myStream == null)
                {
                Debug.WriteLine("Have to wait - web client busy");
                webClientBusy = false;

                MessageBox.Show("Error downloading stream for : " + myURL);

                return null;
                }
            StreamReader sr = new StreamReader(myStream);

            return sr;
            }


        /// <summary>
        /// Does the same as ReadPage_ToList but collects the lines into a StringCollection; the
        /// busy flag is cleared only after the reader is closed.
        /// </summary>
        public static StringCollection ReadPage_ToStringCollection(string myURL)
            {
            StreamReader sr = ReadPageToStreamReader(myURL);
            if (sr != null)
                {
                StringCollection str = new StringCollection();
                string line;
                while ((line = sr.ReadLine()) != null)
                    {
                    str.Add(line);
                    }
                sr.Close();
                webClientBusy = false;
                return str;
                }
            return null;
            }
        }

#endregion
    }
