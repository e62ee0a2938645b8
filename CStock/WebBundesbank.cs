/*
 * Downloads economic time series from the Bundesbank or the Federal Reserve, parses them into
 * quotes and stores them on the data item. GetTimeSeries_Special runs RunTimeSeries_Special, which
 * under specialLock sets the instance's dataItem, dateStart and bundesbank fields.
 * GetTimeSeries_Special_Thread then waits for the inherited web client, picks the URL by
 * WebStockType, reads the page and passes its lines to Read_Internet_Page_List. Bundesbank
 * inflation series are afterwards turned into annualized percentage changes. Other public methods
 * test connectivity or check a symbol against a quote CSV.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.Text;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;

using CUtil;
using CStock.Web;

namespace CStock
{
    public class  WebBundesbank : WebClientFeed 
    {
        protected List<IDataItem>   ValidationQueue = new List<IDataItem>();
        protected List<IDataItem>   DatafeedQueue = new List<IDataItem>();
        protected IPortfolio portfolio;

        /// <summary>
        /// Each Bundesbank address returns one series as ';'-separated lines with German dates and
        /// decimal commas, the format ReadBundesbankLine parses. SetURL_Bundesbank maps
        /// WebStockType values to these fields.
        /// </summary>
        protected string url_publicYieldGermany      = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_wt0017&csvformat=de&euro=mixed&tr=WT0017";
        protected string url_inflationGermany = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_YSD42S&csvformat=de&euro=mixed&tr=YSD42S";
        protected string url_treasury1Year    = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WZ9808&csvformat=de&euro=mixed&tr=WZ9808";
        protected string url_treasury10Years  = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT3229&csvformat=de&euro=mixed&tr=WT3229";
        protected string url_euribor3Month    = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_ST0325&csvformat=de&euro=mixed&tr=ST0325";
        protected string url_bankLendings1To2Years = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT0905&csvformat=de&euro=mixed&tr=WT0905";
        protected string url_ecb                      = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_SU0202&csvformat=de&euro=mixed&tr=SU0202";
        protected string url_gold                     = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5503&csvformat=de&euro=mixed&tr=WT5503";
        protected string url_unemploymentRate         = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_UUCC02&csvformat=de&euro=mixed&tr=UUCC02";
        protected string url_euro_Yen                 = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5630&csvformat=de&euro=mixed&tr=WT5630";
        protected string url_Euro_USD                 = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5636&csvformat=de&euro=mixed&tr=WT5636";
        protected string url_Euro_GBP                 = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_WT5627&csvformat=de&euro=mixed&tr=WT5627";
        protected string url_German_BIP               = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_JQB000&csvformat=de&euro=mixed&tr=JQB000";
        protected string url_Industry_Orders          = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_USA002&csvformat=de&euro=mixed&tr=USA002";
        protected string url_Industry_trades          = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_US366A&csvformat=de&euro=mixed&tr=US366A";
        protected string url_ECB_M3                  = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_TVE303&csvformat=de&euro=mixed&tr=TVE303";
        protected string url_ECB_M1_M2_M3_Cash        = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_TVE300&csvformat=de&euro=mixed&tr=TVE300";
        protected string url_ECB_Gold_Valuta          = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_AU1714&csvformat=de&euro=mixed&tr=AU1714";
        protected string url_ECB_cash_Flow             = @"http://www.bundesbank.de/statistik/statistik_zeitreihen_download.php?func=directcsv&from=&until=&filename=bbk_AU1720&csvformat=de&euro=mixed&tr=AU1720";

        /// <summary>
        /// Selects the source for a run: true uses the Bundesbank addresses, line format and
        /// inflation step, false the Federal Reserve ones. RunTimeSeries_Special overwrites it for
        /// each run.
        /// </summary>
        protected bool bundesbank = true;

        /// <summary>
        /// The Federal Reserve pages are comma-separated, with American dates and numbers.
        /// Read_Internet_Page_List skips their first ten lines before ReadFEDLine parses the rest.
        /// </summary>
        protected string url_Federal_fundsEffective           = @"https://www.federalreserve.gov/releases/h15/data/Daily/H15_FF_O.txt";
        protected string url_Federal_fundsEffective_monthly   = @"https://www.federalreserve.gov/releases/h15/data/Monthly/H15_FF_O.txt";
        protected string url_Federal_corporateBonds_monthly   = @"https://www.federalreserve.gov/releases/h15/data/Monthly/H15_AAA_NA.txt";
        protected string url_Federal_interestRateSwaps_daily  = @"https://www.federalreserve.gov/releases/h15/data/Business_day/H15_SWAPS_Y1.txt";
        protected string url_Federal_treasury10years_daily    = @"https://www.federalreserve.gov/releases/h15/data/Business_day/H15_TCMNOM_Y10.txt";
        protected string url_Federal_BankPrimeLoan_daily      = @"https://www.federalreserve.gov/releases/h15/data/Daily/H15_PRIME_NA.txt";

        public WebBundesbank()
        {
        }

        public IPortfolio Portfolio
        {
            get { return portfolio; }
            set { portfolio = value; }
        }

        /// <summary>
        /// Reads the whole page through the inherited webclient after RedirectURL, so QuoteServer
        /// applies here as well. Errors from OpenRead reach the caller; TestConnect and
        /// DoValidation catch them.
        /// </summary>
        protected string ReadPage_ToString(string myURL)
        {
            Stream s = webclient.OpenRead(SocketDownload.RedirectURL(myURL));

            StreamReader reader = new StreamReader(s);
            string strline = reader.ReadToEnd();
            reader.Close();
            return strline;
        }

        /// <summary>
        /// Gives the annualized percentage change from the quote found at q.DATE minus
        /// timeToSubtract up to q. The change is scaled by 365 over the days actually between the
        /// two quotes. Example: a close of 100 rising to 103 gives 3 over 365 days, and 3 * 365 /
        /// 30 = 36.5 over 30 days. On the same day the factor stays 1. A zero earlier close yields
        /// an infinite or NaN double, not an exception.
        /// </summary>
        private double CalculateQuoteDifference(ListQuotes quotes, IQuote q, TimeSpan timeToSubtract)
        {
            DateTime dat = q.DATE.Subtract(timeToSubtract);
            IQuote quote = quotes[dat] as IQuote;
            TimeSpan ts = q.DATE - quote.DATE;
            
            double perfComp = 0;
            perfComp = (q.CLOSEc - quote.CLOSEc) * 100 / quote.CLOSEc;

            double num = 1;
            if (ts.Days > 0)
                num = 365f / ts.Days;
            perfComp = num * (q.CLOSEc - quote.CLOSEc) * 100 / quote.CLOSEc;
            return perfComp;
        }

        /// <summary>
        /// Skips the header lines (5 for Bundesbank, 10 for the Federal Reserve), parses the rest,
        /// appends a copy of the last quote dated now and stores and serializes the result. If no
        /// line parsed, nothing is stored and false is returned.
        /// </summary>
        private bool Read_Internet_Page_List(StringCollection strCollection, bool bundesbank)
        {
            ListQuotes qc = new ListQuotes(dataItem.DataClass);
            int start = 5;
            if (!bundesbank)
                start = 10;

            // ReadBundesbankLine and ReadFEDLine drop lines that fail to parse or are not dated
            // after dateStart. Trailing text lines and older data therefore add nothing.
            for (int lineNumber = start; lineNumber < strCollection.Count; lineNumber++)
            {
                string strLine = strCollection[lineNumber];
                if (bundesbank)
                    ReadBundesbankLine(strLine, qc);
                else
                {
                    ReadFEDLine(strLine, qc);
                }

            }

            if (qc.Count == 0)
                return false;

            // The copy is added only when the last parsed entry, which is taken as the newest, is
            // dated before now.
            if (qc[qc.Count - 1].DATE < DateTime.Now)
            {
                IQuote q = qc[qc.Count - 1].Clone() as IQuote;
                q.DATE = DateTime.Now;
                qc.Add(q);
            }

            dataItem.DataClass.QuoteCollection = qc;
            dataItem.DataClass.Serialize();
            return true;
        }

        /// <summary>
        /// Counts as connected when the page comes back with more than 40 characters. A download
        /// error shows a message box and returns false.
        /// </summary>
        public bool TestConnect()
        {
            bool connect = false;
            try
            {
                string url = @"http://finance.yahoo.com";
                string strline = ReadPage_ToString(url);

                if (strline.Length > 40)
                {
                    connect = true;
                }
            }
            catch
            {
                MessageBox.Show("Error downloading");
            }
            return connect;
        }

        /// <summary>
        /// Sets dataItem, then fetches the one-line quote CSV for its symbol. The result is true
        /// only when the first field, with quotes removed and upper-cased, equals dataItem.Symbol
        /// exactly, and the third field is not "N/A". Because only the received symbol is
        /// upper-cased, the match needs an upper-case Symbol. A reply with fewer than three fields
        /// throws inside the try and gives false.
        /// </summary>
        public bool DoValidation(IDataItem mydataItem)
        {
            dataItem = mydataItem;
            bool bOk = false;

            try
            {
                string url = @"http://finance.yahoo.com:80/d/quotes.csv?s=" + dataItem.Symbol + "&f=sl1d1t1c1ohgv&e=.csv";
                string s = ReadPage_ToString(url);
                string[] strArray = s.Split(',');

                strArray[0] = strArray[0].Replace("\"", "");
                strArray[2] = strArray[2].Replace("\"", "");

                string symReceived = strArray[0].ToUpper();
                string realtime = strArray[2].ToUpper();

                if (symReceived == dataItem.Symbol)
                {
                    if (realtime != "N/A")
                    {
                        bOk = true;
                    }
                }
            }
            catch
            {
                bOk = false;
            }

            return bOk;
        }

        private void DownloadComplete_YahooSeries_1(byte[] dataDownloaded)
        {
            string download = dataDownloaded.ToString();
        }

        /// <summary>
        /// True only when the first five comma-separated fields are DATE, OPEN, HIGH, LOW and CLOSE
        /// in that order, in any letter case. A null or empty line gives false.
        /// </summary>
        protected bool CheckPresenceOfQuote(string strLine)
        {
            if (strLine != null && strLine != string.Empty)
            {
                string[] strArray = strLine.Split(',');

                string firststr = strArray[0].ToUpper();
                string sec = strArray[1].ToUpper();
                string three = strArray[2].ToUpper();
                string four = strArray[3].ToUpper();
                string five = strArray[4].ToUpper();

                if (firststr == "DATE" && sec == "OPEN" && three == "HIGH" && four == "LOW" && five == "CLOSE")
                    return true;
            }
            return false;
        }

       
        /// <summary>
        /// Runs now or on a new thread. Each run stores its own item, start date and source on the
        /// instance and downloads while holding a lock, so runs follow one another. Always returns
        /// true, whatever the download result.
        /// </summary>
        public bool GetTimeSeries_Special(IDataItem mydataItem, DateTime myDateStart, bool inThread, bool isbundesbank)
        {
            if (inThread)
            {
                Thread thread = new Thread(new ThreadStart(delegate()
                {
                    RunTimeSeries_Special(mydataItem, myDateStart, isbundesbank);
                }));
                thread.Start();
            }
            else
            {
                RunTimeSeries_Special(mydataItem, myDateStart, isbundesbank);
            }
            return true;
        }

        /// <summary>
        /// Held for a whole run because dataItem, dateStart and bundesbank are instance fields read
        /// throughout the download. A second thread waits here instead of switching the target of a
        /// download in progress.
        /// </summary>
        protected readonly object specialLock = new object();

        private void RunTimeSeries_Special(IDataItem mydataItem, DateTime myDateStart, bool isbundesbank)
        {
            lock (specialLock)
            {
                dataItem = mydataItem;
                dateStart = myDateStart;
                bundesbank = isbundesbank;
                GetTimeSeries_Special_Thread();
            }
        }

        /// <summary>
        /// Maps the item's WebStockType to a Federal Reserve address. Any other type yields an
        /// empty string, which is still passed on to ReadPage_ToStringCollection.
        /// </summary>
        private string SetURL_FED()
        {
            string url = string.Empty;
            switch (dataItem.WebStockType)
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
                default:
                    break;
            }
            return url;
        }

        /// <summary>
        /// Bundesbank_PriceIndex, Bundesbank_Inflation and Bundesbank_Inflation_OneMonth share one
        /// series and differ only in what AdaptQuotes_Inflation does afterwards. Unlisted types
        /// yield an empty string.
        /// </summary>
        private string SetURL_Bundesbank()
        {
            string url =string.Empty;
            switch (dataItem.WebStockType)
            {
                case WebStockType.Bundesbank_PublicYield:
                    url = url_publicYieldGermany;
                    break;
                case WebStockType.Bundesbank_PriceIndex:
                    url = url_inflationGermany;
                    break;
                case WebStockType.Bundesbank_Inflation:
                    url = url_inflationGermany;
                    break;
                case WebStockType.Bundesbank_Inflation_OneMonth:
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

                default:
                    break;
            }
            return url;
        }

        /// <summary>
        /// Replaces each close in place with an annualized percentage change. With iTime 365 the
        /// close becomes the change over 365 days. For any other iTime it becomes the mean of four
        /// changes, two over time_mom days (29 when iTime is below 365) and one each over 59 and 89
        /// days, so the shortest span counts twice. Example: 2.4, 2.4, 2.1 and 1.9 give 8.8 / 4 =
        /// 2.2.
        /// </summary>
        private void AdaptInflation_PerPeriod(int iTime)
        {
            int time_mom = 365;
            if (iTime < 365)
            {
                time_mom = 29;
            }

            ListQuotes qc = this.dataItem.DataClass.QuoteCollection as ListQuotes;

            TimeSpan tsTime_mom = new TimeSpan(time_mom, 0, 0, 0);
            TimeSpan tsTime_ = new TimeSpan(time_mom, 0, 0, 0);
            TimeSpan tsTime_2mom = new TimeSpan(59, 0, 0, 0);
            TimeSpan tsTime_3mom = new TimeSpan(89, 0, 0, 0);
            IQuote quote1st = qc[0];
            // Runs from newest to oldest. Each entry looks back to earlier ones, which still hold
            // raw values at that point, and an entry is only overwritten after its own lookups are
            // done.
            for (int i = qc.Count - 1; i >= 0; i--)
            {
                IQuote b = qc[i];

                double perfComp_mom;
                if (iTime == 365)
                {
                    perfComp_mom = CalculateQuoteDifference(qc, b, tsTime_mom);
                    qc[i].CLOSEc = perfComp_mom;
                }
                else
                {
                    perfComp_mom = CalculateQuoteDifference(qc, b, tsTime_mom);
                    double perfComp_ = CalculateQuoteDifference(qc, b, tsTime_);
                    double perfComp_2mom = CalculateQuoteDifference(qc, b, tsTime_2mom);
                    double perfComp_3mom = CalculateQuoteDifference(qc, b, tsTime_3mom);
                    qc[i].CLOSEc = (perfComp_ + perfComp_2mom + perfComp_3mom + perfComp_mom) / 4.0d;
                }
            }
        }

        /// <summary>
        /// Only the two inflation types are transformed. Every Bundesbank series, changed or not,
        /// is serialized again here.
        /// </summary>
        private void AdaptQuotes_Inflation() 
        {
            if (this.dataItem.WebStockType == WebStockType.Bundesbank_Inflation)
                AdaptInflation_PerPeriod(365);
            if (this.dataItem.WebStockType == WebStockType.Bundesbank_Inflation_OneMonth)
                AdaptInflation_PerPeriod(30);

            this.dataItem.DataClass.Serialize();
        }

        /// <summary>
        /// While the inherited webClientBusy flag is set, the method sleeps 50 ms and calls itself
        /// again, adding a stack frame per retry. An empty page, or one with no usable line, ends
        /// the run after the init event without the finish event and leaves the stored series as it
        /// was.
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
                RaiseObjectChangedEvent(this, "Download init for: " + dataItem.ID, this.dataItem, this.dataItem);

                string url = string.Empty;
                if (bundesbank)
                {
                    url = SetURL_Bundesbank();
                }
                else
                {
                    url = SetURL_FED();
                }

                StringCollection strCollection = ReadPage_ToStringCollection(url);
                if (strCollection == null || strCollection.Count == 0)
                    return;
                if (!Read_Internet_Page_List(strCollection, bundesbank))
                    return;

                // The inflation step applies only to Bundesbank data; FED series stay as parsed.
                if (bundesbank)
                    AdaptQuotes_Inflation();

                RaiseObjectChangedEvent(this, "Finished download:" + dataItem.ID, this.dataItem, this.dataItem);
            }
        }
        /// <summary>
        /// Sets the close from a German-formatted number, so "1,25" becomes 1.25. A field that is
        /// empty, exactly ".", or fails to convert leaves the quote unchanged and returns false,
        /// and the caller drops the line.
        /// </summary>
        private bool SetQuoteFromGermanPublicYield(string str, IQuote qu)
        {
            if (str != null && str != string.Empty)
            {
                string ts = str.Substring(0);
                if (ts != ".")
                {
                    try
                    {
                        qu.CLOSEc = Convert.ToDouble(str, CUtil.Conversions.CultureGerman);
                        return true;
                    }catch
                    {
                        Debug.WriteLine("Conversion error for quote: " + str);
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Parses "date,value" with American culture and adds the quote only when its date is
        /// strictly after dateStart. A line with an unreadable date or value, or fewer than two
        /// fields, is dropped by the empty catches.
        /// </summary>
        private void ReadFEDLine(string strLine, ListQuotes qc)
        {
            if (strLine != null && strLine != string.Empty)
            {
                IQuote q = new Quote() ;
                string[] strArray = strLine.Split(',');
                try
                {
                    q.DATE = Convert.ToDateTime(strArray[0],CUtil.Conversions.CultureAmerican);
                    string strvalue = strArray[1];

                    try
                    {
                        q.CLOSEc = Convert.ToDouble(strvalue, CUtil.Conversions.CultureAmerican);
                        if (q.DATE > this.dateStart)
                        {
                            qc.Add(q);
                        }
                    }catch
                    {

                    }
                   
                }catch
                {
                }
            }
        }

        /// <summary>
        /// Works like ReadFEDLine for ';'-separated lines with German dates, converting the value
        /// through SetQuoteFromGermanPublicYield. Only lines dated strictly after dateStart are
        /// kept.
        /// </summary>
        private void ReadBundesbankLine(string strLine, ListQuotes qc)
        {
            if (strLine != null && strLine != string.Empty)
            {
                IQuote q = new Quote();
                string[] strArray = strLine.Split(';');
                try
                {
                    q.DATE = Convert.ToDateTime(strArray[0], Conversions.CultureGerman);

                    string strvalue = strArray[1];
                    if (SetQuoteFromGermanPublicYield(strvalue, q))
                    {
                        if (q.DATE > this.dateStart)
                        {
                            qc.Add(q);
                        }
                    }
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Copies qc in reverse order, so a, b, c becomes c, b, a, makes the copy the item's quote
        /// collection and serializes it. With zero or one quote nothing is stored. The method
        /// always returns true, and the debug count is taken from the collection being replaced.
        /// </summary>
        protected bool AdjustQuoteCollection(ListQuotes qc, IDataItem mydataItem)
        {
            dataItem = mydataItem;
            if (qc.Count > 1)
            {
                // Reverse List Order
                ListQuotes qc2 = new ListQuotes(dataItem.DataClass);
                for (int i = 0; i < qc.Count; i++)
                {
                    qc2.Add(qc[qc.Count - i - 1]);
                }
                Debug.WriteLine("Number of quotes read: " + dataItem.DataClass.QuoteCollection.Count);
                dataItem.DataClass.QuoteCollection = qc2;
                this.dataItem.DataClass.Serialize();

            }
            return true;
        }

        private void GetStockData(string stockCode)
        {
            string strURL = "http://in.finance.yahoo.com/d/quotes.csv?s=" + stockCode + "&f=sl1d1t1c1ohgvj1pp2owern&e=.csv";
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(strURL);
            HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
            StreamReader sr = new StreamReader(resp.GetResponseStream(), Encoding.ASCII);
            string strLine = sr.ReadLine();
            string[] strArray = strLine.Split(',');
            resp.Close();
        }

        private void DisplayStockList()
        { 

        }
    }
}
