/*
 * Downloads portfolio membership lists and quotes from the web for the program's portfolios and
 * single data items, passing the actual downloads to one shared WebYahoo instance and to static
 * helpers on WebYahoo and YahooFeedSockets. Standard portfolios are created by InitPortfolio,
 * which sets the ID and both URLs and serializes, and are then filled in two steps: the stock list
 * is fetched from the overview page, then the last quotes are downloaded. Index portfolios instead
 * come from the shared handler's Portfolio property after a page fetch. Single items are routed by
 * their WebStockType, and several methods work on the portfolio currently selected in the program
 * context.
 */
using System;
using System.Windows.Forms;
using CStock.Web;
using System.Diagnostics;

namespace CStock
{
    public class QuoteUpdater
    {
        /// <summary>
        /// Supplies the selected portfolio, its selected data item, and the minimum date passed to
        /// every time series download.
        /// </summary>
        private IProgramContext programContext;
        /// <summary>
        /// Created once in the constructor and reused by every call. GetSpecialDataPortfolio_Index
        /// returns this handler's Portfolio property, so index portfolios come from the handler's
        /// state after its latest fetch.
        /// </summary>
        private WebYahoo dataFieldHandlerYahoo;

        public QuoteUpdater(IProgramContext myprogramContext)
        {
            programContext = myprogramContext;
            dataFieldHandlerYahoo = new WebYahoo();
        }

        /// <summary>
        /// Returns the same handler instance this class uses, so callers work against the shared
        /// state.
        /// </summary>
        public WebYahoo DatafeedHandlerYahoo
        {
            get { return dataFieldHandlerYahoo; }
        }

        /// <summary>
        /// Maps each of the five index names to its own page and has the handler fetch it, then
        /// returns the handler's Portfolio. An unmatched name skips every case, so nothing is
        /// fetched and the handler's current Portfolio is returned as it is.
        /// </summary>
        private IPortfolio  GetSpecialDataPortfolio_Index( string myPortfolioName)
        {
            switch (myPortfolioName)
            {
                case "Indexes Germany":
                    dataFieldHandlerYahoo.GetPortfolio_Index("Indexes Germany", "http://de.finance.yahoo.com/m8.php");
                    break;
                case "Indexes Europe":
                    dataFieldHandlerYahoo.GetPortfolio_Index("Indexes Europe", "http://de.finance.yahoo.com/m6.php");
                    break;
                case "Indexes World":
                    dataFieldHandlerYahoo.GetPortfolio_Index("Indexes World", "http://de.finance.yahoo.com/m2.php");
                    break;
                case "Indexes USA":
                    dataFieldHandlerYahoo.GetPortfolio_Index("Indexes USA", "http://de.finance.yahoo.com/m1.php");
                    break;
                case "Indexes DowJonesSTOXX":
                    dataFieldHandlerYahoo.GetPortfolio_Index("Indexes DowJonesSTOXX", "http://de.finance.yahoo.com/m7.php");
                    break;
            }


            return dataFieldHandlerYahoo.Portfolio;
        }

        /// <summary>
        /// Creates an empty Portfolio with the given ID and the overview and sheet URLs, and writes
        /// it out before any stocks are fetched.
        /// </summary>
        private IPortfolio InitPortfolio(string portolfioID, string url_Overview, string url_Excel)
        {
            IPortfolio newPortfolio = new Portfolio();
            newPortfolio.ID = portolfioID;
            newPortfolio.URL_excelSheet = url_Excel;
            newPortfolio.URL_Overview = url_Overview;

            // This first Serialize stores the portfolio with no members yet;
            // UpdatePortfolioFromWeb serializes it again once its builder returns a non-null
            // portfolio.
            newPortfolio.Serialize();
            return newPortfolio;
        }

        /// <summary>
        /// Refreshes quotes for the selected portfolio. With both URLs set, the last quotes are
        /// downloaded. With only the overview URL, the portfolio is treated as an index portfolio
        /// and fetched again by its ID. With no overview URL, only an assertion fires. Debug.Assert
        /// acts only in debug builds, so in other builds a caught exception here gives no visible
        /// result.
        /// </summary>
        public void UpdateStandardPorfolio_OnlyQuotes()
        {
            try
            {
                string urlExcel = programContext.TradeEconomy.Portfolio_Selected.URL_excelSheet;
                string urlOverview = programContext.TradeEconomy.Portfolio_Selected.URL_Overview;

                if (!String.IsNullOrEmpty(urlOverview))
                {

                    if (!String.IsNullOrEmpty(urlExcel))
                    {
                        WebYahoo.Download_Portfolio_LastQuotes(programContext.TradeEconomy.Portfolio_Selected);
                    }
                    else
                    {
                        // An empty sheet URL marks an index portfolio. Its ID must be one of the
                        // five names handled in GetSpecialDataPortfolio_Index, and the portfolio
                        // that method returns is not used here.
                        GetSpecialDataPortfolio_Index(programContext.TradeEconomy.Portfolio_Selected.ID);
                    }
                }
                else
                {
                    Debug.Assert(false, "URLs not set for " + programContext.TradeEconomy.Portfolio_Selected.ID);
                }
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in resetting portfolios " + e.Message);
            }
        }



        /// <summary>
        /// Updates quotes of one (not index) data item
        /// </summary>
        /// <param name="di"></param>
        /// <param name="inThread">if set then you get the update at once !</param>
        /// <returns></returns>
        private bool GetYahooQuotes(IDataItem di, bool inThread)
        {

            // Fetches the item's time series from the configured minimum web update date and
            // returns the handler's success flag unchanged.
            if (dataFieldHandlerYahoo.GetTimeSeriesFromYahoo_SingleShare(
                di,
                programContext.Configuration.Dates.DateMinWebupdate,
                inThread))
            {
                return true;
            }
            else
            {
                return false;
            }
        }



        /// <summary>
        /// Updates quotes
        /// </summary>
        /// <param name="di"></param>
        /// <param name="inThread">if set then you get the update at once !</param>
        /// <returns></returns>
        public bool UpdateSingleDataItemQuotes(IDataItem di, bool inThread)
        {
            // The test uses the enum member's name as text, so any member whose name contains FED_
            // takes the special path with the bundesbank flag false before the switch is reached.
            String str = di.WebStockType.ToString();

            if (str.Contains("FED_"))
            {
                return GetQuotes_Special(di, inThread,false);
            }
            else
            {
                switch (di.WebStockType)
                {
                    case WebStockType.Yahoo:
                        {

                            return GetYahooQuotes(di, inThread);
                        }

                    // Every other non-Yahoo type, including members added to the enum later, takes
                    // the special path with the bundesbank flag true.
                    default:
                        {

                            return GetQuotes_Special(di, inThread, true);

                        }
                }
            }


        }

        /// <summary>
        /// Passes the flag through to the handler's special time series download; the date lower
        /// bound is the same configured minimum used for Yahoo items.
        /// </summary>
        private bool GetQuotes_Special(IDataItem di, bool inThread,bool bundesbank)
        {
            if (dataFieldHandlerYahoo.GetTimeSeries_Special(
                di,
                programContext.Configuration.Dates.DateMinWebupdate,
                inThread,bundesbank))
            {
                return true;
            }
            else
            {
                return false;
            }
        }





        /// <summary>
        /// Updates the data item currently selected in the currently selected portfolio, using the
        /// same routing as the overload above.
        /// </summary>
        public bool UpdateSingleDataItemQuotes(bool inThread)
        {
            return this.UpdateSingleDataItemQuotes(programContext.TradeEconomy.Portfolio_Selected.DataItem_Selected, inThread);
        }

        /// <summary>
        /// User can always decide to update or not from internet
        /// </summary>
        /// <param name="di"></param>
        public bool CheckUpdateShare(IDataItem di)
        {

            // Shows a modal Yes/No box. On Yes it runs the download with inThread false and
            // returns true, because the update's own result is not checked; on No it downloads
            // nothing and returns false.
            MessageBoxButtons mb = MessageBoxButtons.YesNo;

            if (MessageBox.Show("Most likely no data available for '" + di.ID + "' ; do you want to update from web ?", "Update from Web ? ", mb) == DialogResult.Yes)
            {

                this.UpdateSingleDataItemQuotes(di, false);

                return true;
            }
            else
                return false;
        }



        /// <summary>
        /// Uses the same two steps as the standard cases in UpdatePortfolioFromWeb: it refetches
        /// the stock list, then downloads the last quotes for that portfolio.
        /// </summary>
        private void UpdatePortfolio(IPortfolio portf)
        {

            // get object list for URL
            YahooFeedSockets.GetYahoo_ListOfStocks_DE(portf, true);

            WebYahoo.Download_Portfolio_LastQuotes(portf);

        }




        /// <summary>
        /// Builds the Nasdaq portfolio. It first fetches the list from the initial overview URL,
        /// then points URL_Overview at each numbered page in turn and fetches again, so the list
        /// download runs 59 times in all. Quotes are downloaded once at the end. After the loop,
        /// URL_Overview holds the last page, not the URL that InitPortfolio serialized.
        /// </summary>
        private IPortfolio GetNasdaq()
        {
            // init
            IPortfolio currentPortfolio = this.InitPortfolio("Nasdaq",
                "http://de.finance.yahoo.com/q/cp?s=%5EIXIC", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5EIXIC&f=sl1d1t1c1ohgv&e=.csv");

            // get object list for URL
            YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

            // by der MDax Seite muss ich aus irgendwelchen Gründen aber eine andere
            // URL in der Session vortäuschen, damit ich die Daten erhalte ???
            for (int i = 1; i < 59; i++)
            {
                // The page number is appended to the query: i = 1 gives c=1, and the last pass
                // gives c=58.
                string newURL = "http://uk.finance.yahoo.com/q/cp?s=%5EIXIC&c=" + i;

                currentPortfolio.URL_Overview = newURL;

                Debug.WriteLine("-- Getting data for page " + currentPortfolio.URL_Overview);

                // get object list for URL
                YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

            }

            WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);
            return currentPortfolio;
        }

        /// <summary>
        /// Follows the same paging scheme as GetNasdaq with its own index page and 36 numbered
        /// pages, and sets a comma as the sheet separator before paging. The method returns right
        /// after the last list page, without calling Download_Portfolio_LastQuotes.
        /// </summary>
        private IPortfolio GetNYSE()
        {
            // init
            IPortfolio currentPortfolio = this.InitPortfolio("NYSE",
                "http://finance.yahoo.com/q/cp?s=%5ENYA", "http://download.finance.yahoo.com/d/quotes.csv?s=@%5ENYA&f=sl1d1t1c1ohgv&e=.csv&h=0");

            // get object list for URL
            YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

            // by der MDax Seite muss ich aus irgendwelchen Gründen aber eine andere 
            // URL in der Session vortäuschen, damit ich die Daten erhalte ???
            currentPortfolio.URL_excelSheet_CommaSeparator = ",";
            // i runs from 1 to 36, so together with the fetch above the list download runs 37
            // times.
            for (int i = 1; i < 37; i++)
            {
                string newURL = "http://finance.yahoo.com/q/cp?s=%5ENYA&c=" + i;

                currentPortfolio.URL_Overview = newURL;
                Debug.WriteLine("-- Getting data for page " + currentPortfolio.URL_Overview);

                // get object list for URL
                YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

            }

            return currentPortfolio;

        }

        /// <summary>
        /// static portfolios maybe changed
        /// </summary>
        /// <param name="portfolioName"></param>
        public IPortfolio UpdatePortfolioFromWeb(string portfolioName)
        {

            // Stays null unless a case assigns it. An unknown name, or an index branch whose
            // handler yields null, leads to the message box below and a null return.
            IPortfolio currentPortfolio = null;

            // Names must match exactly, including case. NYSE and Nasdaq use their own builders
            // because their lists span several pages, and the five Indexes names go through
            // GetSpecialDataPortfolio_Index.
            switch (portfolioName)
            {

                case "Dax":

                    currentPortfolio = this.InitPortfolio("Dax",
                        "http://uk.finance.yahoo.com/q/cp?s=%5EGDAXI", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5EGDAXI&f=sl1d1t1c1ohgv&e=.csv");

                    YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

                    WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);

                    break;

                case "Dow":

                    currentPortfolio = this.InitPortfolio("Dow",
                      "http://uk.finance.yahoo.com/q/cp?s=%5EDJI", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5EDJI&f=sl1d1t1c1ohgv&e=.csv");

                    YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

                    WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);

                    break;

                case "EuroSTOXX":

                    currentPortfolio = this.InitPortfolio("EuroSTOXX",
                     "http://uk.finance.yahoo.com/q/cp?s=%5ESTOXX50E", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5ESTOXX50E&f=sl1d1t1c1ohgv&e=.csv");


                    YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

                    WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);

                    break;

                case "MDax":
                    {
                        // init
                        currentPortfolio = this.InitPortfolio("MDax",
                         "http://uk.finance.yahoo.com/q/cp?s=^MDAXI", "http://de.finance.yahoo.com/d/quotes.csv?s=@%5EMDAXI&f=sl1d1t1c1ohgv&e=.csv");

                        YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

                        WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);
                        break;
                    }
                case "TecDax":
                    {
                        currentPortfolio = this.InitPortfolio("TecDax",
                         "http://uk.finance.yahoo.com/q/cp?s=^TECDAX", "http://de.old.finance.yahoo.com/d/quotes.csv?s=@%5ETECDAX&f=sl1d1t1c1ohgv&e=.csv");

                        YahooFeedSockets.GetYahoo_ListOfStocks_DE(currentPortfolio, true);

                        WebYahoo.Download_Portfolio_LastQuotes(currentPortfolio);
                        break;
                    }
                case "NYSE":
                    {

                        currentPortfolio = GetNYSE();
                        break;
                    }
                case "Nasdaq":
                    {

                        currentPortfolio = GetNasdaq();
                        break;
                    }
                case "Indexes DowJonesSTOXX":
                    {
                        currentPortfolio = GetSpecialDataPortfolio_Index("Indexes DowJonesSTOXX");
                        break;
                    }

                case "Indexes USA":
                    {
                        currentPortfolio = GetSpecialDataPortfolio_Index("Indexes USA");
                        break;
                    }
                case "Indexes World":
                    {
                        currentPortfolio = GetSpecialDataPortfolio_Index("Indexes World");
                        break;
                    }
                case "Indexes Europe":
                    {

                        currentPortfolio = GetSpecialDataPortfolio_Index("Indexes Europe");
                        break;
                    }
                case "Indexes Germany":
                    {
                        currentPortfolio = GetSpecialDataPortfolio_Index("Indexes Germany");
                        break;
                    }

            }

            if (currentPortfolio != null)
            {
                // For portfolios built through InitPortfolio, this is the second Serialize call,
                // now made after the list and quote downloads.
                currentPortfolio.Serialize();
            }
            else
            {
                MessageBox.Show("There is no index with this name available - this is a custom portfolio, the assets are custom items");

            }
            return currentPortfolio;
        }

        /// <summary>
        /// Insert new portfolios from Internet
        /// </summary>
        /// <returns>non copmpleted</returns>
        public bool GetSpecialDataForPortfolio()
        {
            // Rebuilds all twelve named portfolios in a fixed order. If any call throws, the
            // remaining names are not attempted and false is returned. Each call can also show its
            // own message box if its builder yields null.
            try
            {
                this.UpdatePortfolioFromWeb("Dax");
                this.UpdatePortfolioFromWeb("Dow");
                this.UpdatePortfolioFromWeb("EuroSTOXX");
                this.UpdatePortfolioFromWeb("MDax");
                this.UpdatePortfolioFromWeb("TecDax");
                this.UpdatePortfolioFromWeb("NYSE");
                this.UpdatePortfolioFromWeb("Nasdaq");
                this.UpdatePortfolioFromWeb("Indexes DowJonesSTOXX");
                this.UpdatePortfolioFromWeb("Indexes USA");
                this.UpdatePortfolioFromWeb("Indexes World");
                this.UpdatePortfolioFromWeb("Indexes Europe");
                this.UpdatePortfolioFromWeb("Indexes Germany");

                return true;

            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in resetting portfolios " + e.Message);
                return false;
            }

        }


        /// <summary>
        /// Updates quotes
        /// </summary>
        /// <param name="di"></param>
        /// <param name="inThread">if set then you get the update at once !</param>
        /// <returns></returns>
        public bool GetFundamentalData(IDataItem di, bool inThread)
        {

            // Runs the same single-share time series download as GetYahooQuotes, bounded by the
            // configured minimum web update date.
            if (dataFieldHandlerYahoo.GetTimeSeriesFromYahoo_SingleShare(
                di,
                programContext.Configuration.Dates.DateMinWebupdate,
                inThread))
            {
                return true;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// Refreshes the selected portfolio in place. Nasdaq gets the paged list download, other
        /// portfolios with both URLs get a last-quote download, index portfolios are fetched again
        /// by ID, and a missing overview URL only asserts. No Serialize call is made here.
        /// </summary>
        public void UpdateStandardPorfolio_Names()
        {

            try
            {
                string urlExcel = programContext.TradeEconomy.Portfolio_Selected.URL_excelSheet;
                string urlOverview = programContext.TradeEconomy.Portfolio_Selected.URL_Overview;
                IPortfolio p = programContext.TradeEconomy.Portfolio_Selected;

                if (!String.IsNullOrEmpty(urlOverview))
                {

                    if (!String.IsNullOrEmpty(urlExcel))
                    {

                        // Matches on the exact ID Nasdaq and repeats the paging loop from
                        // GetNasdaq: one fetch, then 58 numbered pages on the selected object.
                        // URL_Overview is left at the last page.
                        if (programContext.TradeEconomy.Portfolio_Selected.ID == "Nasdaq")
                        {
                            YahooFeedSockets.GetYahoo_ListOfStocks_DE(p, true);

                            // by der MDax Seite muss ich aus irgendwelchen Gründen aber eine andere 
                            // URL in der Session vortäuschen, damit ich die Daten erhalte ???
                            for (int i = 1; i < 59; i++)
                            {
                                string newURL = "http://uk.finance.yahoo.com/q/cp?s=%5EIXIC&c=" + i;

                                p.URL_Overview = newURL;
                                Debug.WriteLine("-- Getting data for page " + p.URL_Overview);

                                // get object list for URL
                                YahooFeedSockets.GetYahoo_ListOfStocks_DE(p, true);

                            }
                        }
                        else
                        {
                            WebYahoo.Download_Portfolio_LastQuotes(p);
                        }
                    }
                    else
                    {
                        GetSpecialDataPortfolio_Index(programContext.TradeEconomy.Portfolio_Selected.ID);

                    }

                }
                else
                {
                    Debug.Assert(false, "URLs not set for " + programContext.TradeEconomy.Portfolio_Selected.ID);
                }

            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in resetting portfolios " + e.Message);
            }

        }




    }
}
