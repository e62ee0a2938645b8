/*
 * Downloads economic time series (Bundesbank CSV exports or Federal Reserve text files) into a
 * data item's quote collection, and also offers Yahoo-based symbol validation and a connection
 * check. GetTimeSeries_Special stores the item, start date and source flag in fields. The worker
 * then runs inline or on a new thread: it picks a URL by the item's WebStockType, reads the page
 * through the base class's shared web client, parses each line into quotes and, for two inflation
 * types, rewrites closes as annualized changes before serializing. Because the worker reads its
 * request from fields, a new request on the same instance must wait until the previous one
 * finishes.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.Xml.Serialization;
using CUtil;

using CStock.Web;


namespace CStock
{
    public class Bundesbank : DatafeedHandler
    {
        #region Variables

        /// <summary>
        /// Filled by RequestValidation; every access goes through the synchronized helpers below.
        /// </summary>
        protected List<IDataItem> ValidationQueue;
        /// <summary>
        /// Filled by SubscribeDatafeed; GetEntityFromDatafeedQueue reads its head without removing
        /// it.
        /// </summary>
        protected List<IDataItem> DatafeedQueue;
        /// <summary>
        /// Exclusive lower bound: ReadFEDLine and ReadBundesbankLine drop parsed lines dated on or
        /// before this.
        /// </summary>
        protected DateTime dateStart;
        protected IPortfolio portfolio;

        /// <summary>
        /// Bundesbank series, parsed by ReadBundesbankLine as semicolon-separated lines with
        /// German-culture dates and numbers; SetURL_Bundesbank maps WebStockType values onto these.
        /// </summary>
        protected string url_publicYieldGermany;
        protected string url_inflationGermany;
        protected string url_treasury1Year;
        protected string url_treasury10Years;
        protected string url_euribor3Month;
        protected string url_bankLendings1To2Years;
        protected string url_ecb;
        protected string url_gold;
        protected string url_unemploymentRate;

        protected string url_euro_Yen;
        protected string url_Euro_USD;
        protected string url_Euro_GBP;

        protected string url_German_BIP;
        protected string url_Industry_Orders;
        protected string url_Industry_trades;

        protected string url_ECB_M3;
        protected string url_ECB_M1_M2_M3_Cash;
        protected string url_ECB_Gold_Valuta;
        protected string url_ECB_cash_Flow;


        // from Federal reserve:
        protected string url_Federal_fundsEffective;
        protected string url_Federal_fundsEffective_monthly;
        protected string url_Federal_corporateBonds_monthly;
        protected string url_Federal_interestRateSwaps_daily;
        protected string url_Federal_treasury10years_daily;
        protected string url_Federal_BankPrimeLoan_daily;

        // From Bundesbank or FED?
        protected bool bundesbank;

        #endregion

        #region Constructor

        /// <summary>
        /// The queues must exist before any RequestValidation or SubscribeDatafeed call. The base
        /// constructor runs first and replaces the static web client shared by all handlers.
        /// </summary>
        public Bundesbank()
        {
            ValidationQueue = new List<IDataItem>();
            DatafeedQueue = new List<IDataItem>();

            this.url_publicYieldGermany = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_wt0017&csvformat=de&euro=mixed&tr=WT0017";
            this.url_inflationGermany = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_YSD42S&csvformat=de&euro=mixed&tr=YSD42S";               
            this.url_treasury1Year = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WZ9808&csvformat=de&euro=mixed&tr=WZ9808";
            this.url_treasury10Years = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT3229&csvformat=de&euro=mixed&tr=WT3229";
            this.url_euribor3Month = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_ST0325&csvformat=de&euro=mixed&tr=ST0325";
            this.url_bankLendings1To2Years = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT0905&csvformat=de&euro=mixed&tr=WT0905";
            this.url_ecb = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_SU0202&csvformat=de&euro=mixed&tr=SU0202";
            this.url_gold = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5503&csvformat=de&euro=mixed&tr=WT5503";
            this.url_unemploymentRate = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_UUCC02&csvformat=de&euro=mixed&tr=UUCC02";

            this.url_euro_Yen = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5630&csvformat=de&euro=mixed&tr=WT5630";
            this.url_Euro_USD = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5636&csvformat=de&euro=mixed&tr=WT5636";
            this.url_Euro_GBP = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5627&csvformat=de&euro=mixed&tr=WT5627";

            this.url_German_BIP = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_JQB000&csvformat=de&euro=mixed&tr=JQB000";
            this.url_Industry_Orders = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_USA002&csvformat=de&euro=mixed&tr=USA002";
            this.url_Industry_trades = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_US366A&csvformat=de&euro=mixed&tr=US366A";

            this.url_ECB_M3 = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_TVE303&csvformat=de&euro=mixed&tr=TVE303";
            this.url_ECB_M1_M2_M3_Cash = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_TVE300&csvformat=de&euro=mixed&tr=TVE300";
            this.url_ECB_Gold_Valuta = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_AU1714&csvformat=de&euro=mixed&tr=AU1714";
            this.url_ECB_cash_Flow = "http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_AU1720&csvformat=de&euro=mixed&tr=AU1720";


            this.url_Federal_fundsEffective = "https://www.federalreserve.gov/releases/h15/data/Daily/H15_FF_O.txt";
            this.url_Federal_fundsEffective_monthly = "https://www.federalreserve.gov/releases/h15/data/Monthly/H15_FF_O.txt";
            this.url_Federal_corporateBonds_monthly = "https://www.federalreserve.gov/releases/h15/data/Monthly/H15_AAA_NA.txt";
            this.url_Federal_interestRateSwaps_daily = "https://www.federalreserve.gov/releases/h15/data/Business_day/H15_SWAPS_Y1.txt";
            this.url_Federal_treasury10years_daily = "https://www.federalreserve.gov/releases/h15/data/Business_day/H15_TCMNOM_Y10.txt";
            this.url_Federal_BankPrimeLoan_daily = "https://www.federalreserve.gov/releases/h15/data/Daily/H15_PRIME_NA.txt";
        }

        #endregion

        /// <summary>
        /// Reads the whole response as one string through the static client shared with the base
        /// class. Exceptions from OpenRead reach the caller; TestConnect and DoValidation catch
        /// them.
        /// </summary>
        private string ReadPage_ToString(string myURL)
        {
            Stream data = webclient.OpenRead(myURL);

            StreamReader reader = new StreamReader(data);
            
            string pageData = reader.ReadToEnd();
            reader.Close();
            
            return pageData;
        }

        /// <summary>
        /// Succeeds only if the Yahoo Finance page downloads and is longer than 40 characters; any
        /// exception shows a message box and yields false.
        /// </summary>
        public bool TestConnect()
        {
            bool toReturn = false;

            try
            {
                string source = "http://finance.yahoo.com";

                string pageData = ReadPage_ToString(source);
                if (pageData.Length > 40)
                {
                    toReturn = true;
                }
            }
            catch { MessageBox.Show("Error downloading"); }
            return toReturn;
        }

        public virtual void RequestValidation(IDataItem Entity)
        {
            AddEntityToValidationQueue(Entity);
        }

        #region Thread Safe Queues
        /// <summary>
        /// Synchronized locks on this instance, so on one handler these queue helpers never run at
        /// the same time.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddEntityToValidationQueue(IDataItem Entity)
        {
            ValidationQueue.Add(Entity);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private void AddEntityToDatafeedQueue(IDataItem Entity)
        {
            DatafeedQueue.Add(Entity);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private IDataItem GetEntityFromValidationQueue()
        {
            IDataItem nextDataItem = null;

            if (ValidationQueue.Count > 0)
            {
                throw new Exception("Error");
            }

            return nextDataItem;
        }

        /// <summary>
        /// Returns the head of the datafeed queue without removing it, so repeated calls give the
        /// same item; null when the queue is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private IDataItem GetEntityFromDatafeedQueue()
        {
            IDataItem nextDataItem = null;

            if (DatafeedQueue.Count > 0)
            {
                nextDataItem = DatafeedQueue[0];
            }

            return nextDataItem;
        }
        #endregion

        /// <summary>
        /// Stores the item in the shared dataItem field, then requests Yahoo's quote CSV for its
        /// symbol. The item is valid when the first field, unquoted and uppercased, equals Symbol
        /// exactly and the third field is not N/A. Only the response is uppercased, so a lowercase
        /// Symbol never matches. Any download or parse failure, including fewer than three fields,
        /// gives false.
        /// </summary>
        public bool DoValidation(IDataItem mydataItem)
        {
            dataItem = mydataItem;

            bool toReturn = false;

            try
            {
                string source = "http://finance.yahoo.com:80/d/quotes.csv?s=" + dataItem.Symbol + "&f=sl1d1t1c1ohgv&e=.csv";

                string pageData = ReadPage_ToString(source);

                // Example: a response starting "ABC",12.5,"N/A" in quotes gives data1 ABC and
                // data2 N/A, so the item is rejected.
                string[] rQuote = pageData.Split(',');
                rQuote[0] = rQuote[0].Replace("\"", "");
                rQuote[2] = rQuote[2].Replace("\"", "");

                string data1 = rQuote[0].ToUpper();
                string data2 = rQuote[2].ToUpper();

                if (data1 == dataItem.Symbol)
                {
                    if (data2 != "N/A")
                    {
                        toReturn = true;
                    }
                }
            }
            catch
            {
                toReturn = false;
            }

            return toReturn;
        }

        private void DownloadComplete_YahooSeries_1(byte[] dataDownloaded)
        {

            string str = dataDownloaded.ToString();
        }

        /// <summary>
        /// True only for a header whose first five comma fields read Date, Open, High, Low, Close
        /// in any case. A non-empty line with fewer than five fields throws
        /// IndexOutOfRangeException instead of returning false.
        /// </summary>
        protected bool CheckPresenceOfQuote(string strLine)
        {
            if (strLine != null && strLine != string.Empty)
            {
                string[] read = strLine.Split(',');

                string data1 = read[0].ToUpper();
                string data2 = read[1].ToUpper();
                string data3 = read[2].ToUpper();
                string data4 = read[3].ToUpper();
                string data5 = read[4].ToUpper();

                if (data1 == "DATE" && data2 == "OPEN" && data3 == "HIGH" && data4 == "LOW" && data5 == "CLOSE")
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the request in the fields that GetTimeSeries_Special_Thread reads, then runs it
        /// on a new thread or inline. It returns true right away either way, so the result says
        /// nothing about download success.
        /// </summary>
        public bool GetTimeSeries_Special(IDataItem mydataItem, DateTime myDateStart, bool inThread, bool isbundesbank)
        {
            dataItem = mydataItem;
            dateStart = myDateStart;

            bundesbank = isbundesbank;

            if (inThread)
            {
                Thread thrDownloading = new Thread(
                new ThreadStart(GetTimeSeries_Special_Thread));
                thrDownloading.Start();
            }
            else
            {
                GetTimeSeries_Special_Thread();
            }
            return true;
        }

        /// <summary>
        /// Maps the item's WebStockType to a Federal Reserve URL; any other type yields an empty
        /// string.
        /// </summary>
        private string SetURL_FED()
        {
            string url = string.Empty;

            switch ((WebStockType)dataItem.WebStockType)
            {
                case WebStockType.FED_funds_rate_effective:
                    url = url_Federal_fundsEffective;
                    break;
                case WebStockType.FED_funds_rate_effective_monthly:
                    url = url_Federal_fundsEffective_monthly;
                    break;
                case WebStockType.FED_corporateBonds_monthly:
                    url = url_Federal_corporateBonds_monthly;
                    break;
                case WebStockType.FED_interestRateSwaps_daily:
                    url = url_Federal_interestRateSwaps_daily;
                    break;
                case WebStockType.FED_treasury10years_daily:
                    url = url_Federal_treasury10years_daily;
                    break;
                case WebStockType.FED_BankPrimeLoan_daily:
                    url = url_Federal_BankPrimeLoan_daily;
                    break;
            }
            return url;
        }
        
        /// <summary>
        /// Same mapping for Bundesbank series. PriceIndex, Inflation and Inflation_OneMonth share
        /// one URL and differ only in how AdaptQuotes_Inflation treats the result. Unmatched types
        /// yield an empty string.
        /// </summary>
        private string SetURL_Bundesbank()
        {
            string url = string.Empty;

            switch ((WebStockType)dataItem.WebStockType)
            {
                case WebStockType.Bundesbank_PublicYield:
                    url = url_publicYieldGermany;
                    break;
                case WebStockType.Bundesbank_PriceIndex:
                    url = url_inflationGermany;
                    break;
                case WebStockType.Bundesbank_Inflation_OneMonth:
                    url = url_inflationGermany;
                    break;
                case WebStockType.Bundesbank_Inflation:
                    url = url_inflationGermany;
                    break;
                case WebStockType.BB_bankLendings1To2Years:
                    url = url_bankLendings1To2Years;
                    break;
                case WebStockType.BB_ecb_effectiveRateMonthly:
                    url = url_ecb;
                    break;
                case WebStockType.BB_euribor3Month:
                    url = url_euribor3Month;
                    break;
                case WebStockType.BB_Euro_GBP:
                    url = url_Euro_GBP;
                    break;
                case WebStockType.BB_Euro_USD:
                    url = url_Euro_USD;
                    break;
                case WebStockType.BB_euro_Yen:
                    url = url_euro_Yen;
                    break;
                case WebStockType.BB_German_BIP:
                    url = url_German_BIP;
                    break;
                case WebStockType.BB_gold:
                    url = url_gold;
                    break;
                case WebStockType.BB_Industry_Orders:
                    url = url_Industry_Orders;
                    break;
                case WebStockType.BB_Industry_trades:
                    url = url_Industry_trades;
                    break;
                case WebStockType.BB_unemploymentRate:
                    url = url_unemploymentRate;
                    break;
                case WebStockType.ECB_cash_Flow:
                    url = url_ECB_cash_Flow;
                    break;
                case WebStockType.ECB_Gold_Valuta:
                    url = url_ECB_Gold_Valuta;
                    break;
                case WebStockType.ECB_M1_M2_M3_Cash:
                    url = url_ECB_M1_M2_M3_Cash;
                    break;
                case WebStockType.ECB_M3:
                    url = url_ECB_M3;
                    break;
                case WebStockType.treasury1Year:
                    url = url_treasury1Year;
                    break;
                case WebStockType.treasury10Years:
                    url = url_treasury10Years;
                    break;
            }

            return url;
        }

        /// <summary>
        /// Annualized percentage change between q and the quote the collection returns for q's date
        /// minus timeToSubtract. The raw change is scaled by 365 over the actual day gap between
        /// the two quotes, so the gap found, not the span requested, sets the factor. Example:
        /// closes of 100 and then 102, thirty days apart, give 2% × 365/30 ≈ 24.3. A zero-day gap
        /// keeps the factor at 1, so q matched with itself gives 0. A zero earlier close gives
        /// Infinity or NaN.
        /// </summary>
        private double CalculateQuoteDifference(ListQuotes quotes, IQuote q, TimeSpan timeToSubtract)
        {
            DateTime timeBefore = q.DATE.Subtract(timeToSubtract);
            IQuote qBefore = quotes[timeBefore] as IQuote;

            TimeSpan timeDiff = q.DATE - qBefore.DATE;
            double calculated = 0;
            calculated = (q.CLOSEc - qBefore.CLOSEc) * 100 / qBefore.CLOSEc;
            double daysInPeriod = 1;
            if (timeDiff.Days > 0)
                 daysInPeriod = 365f / timeDiff.Days;

            calculated = daysInPeriod * (q.CLOSEc - qBefore.CLOSEc) * 100 / qBefore.CLOSEc;

            return calculated;
        }


        /// <summary>
        /// Replaces each close with an annualized rate of change. With 365, each quote gets its
        /// change against the quote a year earlier; the factor is 1 when that gap is exactly 365
        /// days. With 30, as AdaptQuotes_Inflation passes, it averages four changes over lookbacks
        /// of 29, 29, 59 and 89 days.
        /// </summary>
        private void AdaptInflation_PerPeriod(int iTime)
        {
            int iCalc = 365;

            if (iTime < 365)
            {
                iCalc = 29;
            }

            ListQuotes quotes = dataItem.DataClass.QuoteCollection as ListQuotes;

            TimeSpan t30 = new TimeSpan(iCalc, 0, 0, 0);
            TimeSpan t60 = new TimeSpan(iCalc, 0, 0, 0);
            TimeSpan t90 = new TimeSpan(59, 0, 0, 0);
            TimeSpan t120 = new TimeSpan(89, 0, 0, 0);

            IQuote a1 = quotes[0];

            // Going from newest to oldest means later quotes use a quote's original close as their
            // base before that quote is rewritten, provided the lookups land on earlier dates.
            for (int iQ = quotes.Count - 1; iQ >= 0; iQ--)
            {
                IQuote q = quotes[iQ];

                if (iTime == 365)
                {
                    double p30 = CalculateQuoteDifference(quotes, q, t30);

                    ((QuoteBase)quotes[iQ]).CLOSEc = p30;
                }
                else
                {
                    double p30 = CalculateQuoteDifference(quotes, q, t30);
                    double p60 = CalculateQuoteDifference(quotes, q, t60);
                    double p90 = CalculateQuoteDifference(quotes, q, t90);
                    double p120 = CalculateQuoteDifference(quotes, q, t120);

                    ((QuoteBase)quotes[iQ]).CLOSEc = (p60 + p90 + p120 + p30) / 4;
                }
            }
        }

        /// <summary>
        /// Only Bundesbank_Inflation (yearly change) and Bundesbank_Inflation_OneMonth (averaged
        /// short lookbacks) are transformed; every other type is serialized again as downloaded.
        /// </summary>
        private void AdaptQuotes_Inflation()
        {
            if ((WebStockType)dataItem.WebStockType == WebStockType.Bundesbank_Inflation)
            {
                AdaptInflation_PerPeriod(365);
            }

            if ((WebStockType)dataItem.WebStockType == WebStockType.Bundesbank_Inflation_OneMonth)
            {
                AdaptInflation_PerPeriod(30);
            }

            dataItem.DataClass.Serialize();
        }

        /// <summary>
        /// While the static webClientBusy flag is set, this sleeps 50 ms and calls itself again,
        /// adding a stack frame per retry. Otherwise it raises a start event and reads the page as
        /// lines. If nothing was read it returns without the finish event; else it parses,
        /// transforms Bundesbank data and raises the finish event.
        /// </summary>
        private void GetTimeSeries_Special_Thread()
        {
            if (webClientBusy)
            {
                Thread.Sleep(50);
                GetTimeSeries_Special_Thread();
            }
            else
            {
                RaiseObjectChangedEvent(this, "Download init for: " + dataItem.ID, dataItem, dataItem);

                string url = string.Empty;
                if (bundesbank)
                {
                    url = SetURL_Bundesbank();
                }
                else
                {
                    url = SetURL_FED();
                }

                // Read the csv file from the net
                StringCollection strCollection = ReadPage_ToStringCollection(url);

                if (strCollection == null || strCollection.Count == 0)
                    return;

                // File is read into a StringCollection : Read it into a quoteCollection
                Read_Internet_Page_List(strCollection, bundesbank);

                if(bundesbank)
                    AdaptQuotes_Inflation();
                
                RaiseObjectChangedEvent(this, "Finished download:" + dataItem.ID, dataItem, dataItem);
            }
        }

        /// <summary>
        /// Parses one value with German number format into qu's close, e.g. "3,25" becomes 3.25.
        /// Substring(0) is the whole string, so only a value of exactly "." counts as missing.
        /// Missing, empty or unparsable values return false, and the caller drops that line.
        /// </summary>
        private bool SetQuoteFromGermanPublicYield(string str, IQuote qu)
        {
            if (str != null && str != string.Empty)
            {
                // If there is a "." it means there is no quote, but must keep the dates for synchronising with other stocks:
                string strFirst = str.Substring(0);

                if (strFirst != ".")
                {
                    try
                    {
                        qu.CLOSEc = Convert.ToDouble(str, Conversions.CultureGerman);
                        return true;
                    }
                    catch
                    {
                        Debug.WriteLine("Conversion error for quote: " + str);
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Parses a line of comma fields, date then value, with American culture. The quote is
        /// added only when both parse and the date is after dateStart; lines that fail either parse
        /// are skipped silently.
        /// </summary>
        private void ReadFEDLine(string strLine, ListQuotes qc)
        {
            if (strLine != null && strLine != string.Empty)
            {
                IQuote quote = new Quote();

                string[] splitLine = strLine.Split(',');

                try
                {
                    quote.DATE = Convert.ToDateTime(splitLine[0], Conversions.CultureAmerican);
                    string strVal = splitLine[1];

                    try
                    {
                        quote.CLOSEc = Convert.ToDouble(strVal, Conversions.CultureAmerican);

                        if (quote.DATE > dateStart)
                        {
                            qc.Add(quote);
                        }
                    }
                    catch { }
                }
                catch { }
            }
        }

        /// <summary>
        /// Splits on semicolons, parses the date with German culture and sets the value through
        /// SetQuoteFromGermanPublicYield. Lines with missing values or unparsable dates are
        /// dropped, and only dates after dateStart are kept.
        /// </summary>
        private void ReadBundesbankLine(string strLine, ListQuotes qc)
        {
            if (strLine != null && strLine != string.Empty)
            {


                IQuote quote = new Quote();

                string[] splitLine = strLine.Split(';');

                try
                {
                    quote.DATE = Convert.ToDateTime(splitLine[0], Conversions.CultureGerman);

                    string strVal = splitLine[1];

                    if (SetQuoteFromGermanPublicYield(strVal, quote))
                    {
                        if (quote.DATE > dateStart)
                        {
                            qc.Add(quote);
                        }
                    }
                }
                catch
                {

                }
            }
        }
        // Convert from StringCollections into a stockquote list!
        private bool Read_Internet_Page_List(StringCollection strCollection, bool bundesbank)
        {
            ListQuotes qc = new ListQuotes(dataItem.DataClass);
            // The first lines of each download are skipped as header text: 5 for Bundesbank, 10
            // for the Federal Reserve. A download with no more lines than that yields an empty
            // collection.
            int j = 5;

            if (!bundesbank)
                j = 10;

            for (int i = j; i < strCollection.Count; i++)
            {
                string strLine = strCollection[i];

                if (bundesbank)
                    ReadBundesbankLine(strLine,qc);
                else
                    ReadFEDLine(strLine,qc);
            }

            // Special end!!!
            if (qc.Count > 0 && qc[qc.Count - 1].DATE < DateTime.Now)
            {
                // When the latest parsed quote is dated before now, a clone dated now is appended
                // so the series reaches the present with its last value. An empty result gets
                // nothing. This runs before AdaptQuotes_Inflation, so the added quote is
                // transformed too.
                IQuote lastQuote = qc[qc.Count - 1].Clone() as IQuote;
                lastQuote.DATE = DateTime.Now;
                qc.Add(lastQuote);
            }

            // This sets the quote class to change... 
            dataItem.DataClass.QuoteCollection = qc;

            // Persists the new collection right away; AdaptQuotes_Inflation serializes again after
            // transforming it.
            dataItem.DataClass.Serialize();
            
            return true;
        }

        /// <summary>
        /// Returns false for a null item. When Symbol is null or empty, it shows a message and
        /// returns false.
        /// </summary>
        protected bool CheckDataItem()
        {
            Debug.Assert(dataItem != null);

            if (dataItem == null)
                return false;
            if (dataItem.Symbol == null || dataItem.Symbol == string.Empty)
            {
                MessageBox.Show("For getting data for equity: " + dataItem.ID + " - please set SYMBOL and retry");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Also sets the shared dataItem field. With two or more quotes, it replaces the item's
        /// collection by a reversed copy of qc and serializes it, e.g. [c, b, a] becomes [a, b, c].
        /// With zero or one quote nothing changes, and it always returns true.
        /// </summary>
        protected bool AdjustQuoteCollection(ListQuotes qc, IDataItem mydataItem)
        {
            dataItem = mydataItem;

            if (qc.Count > 1)
            {
                // Dates in quotelists with high rate data are reversed: And there may be several quotes on the same day!
                ListQuotes quotesNew = new ListQuotes(dataItem.DataClass);

                for (int i = 0; i < qc.Count; i++)
                {
                    quotesNew.Add(qc[qc.Count - i - 1]);
                }

                // The count logged is that of the item's current collection, read before the
                // reversed copy replaces it.
                Debug.WriteLine("Number of quotes read: " + dataItem.DataClass.QuoteCollection.Count.ToString());

                dataItem.DataClass.QuoteCollection = quotesNew;

                dataItem.DataClass.Serialize();
            }

            return true;
        }

        /// <summary>
        /// Takes this instance's lock and re-enters it in AddEntityToDatafeedQueue, which a monitor
        /// allows on the same thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void SubscribeDatafeed(IDataItem Entity)
        {
            AddEntityToDatafeedQueue(Entity);
        }

        private void GetStockData(string stockCode)
        {
            string url = @"http://in.finance.yahoo.com/d/quotes.csv?s=" +
            stockCode + "&f=sl1d1t1c1ohgvj1pp2owern&e=.csv";

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(url);
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream(), System.Text.Encoding.ASCII);

            string line = reader.ReadLine();

            string[] textData = line.Split(',');

            response.Close();
        }

        private void DisplayStockList()
        {

        }

        public IPortfolio Portfolio
        {
            get { return portfolio; }
            set { portfolio = value; }
        }
    }
}
