/*
 * NUnit fixture in the Web category that drives live downloads and quote lookups. DownloadFile
 * wires the two empty handlers to a WebDownload and starts its blocking Download on a new thread,
 * then returns at once, so TestDownload ends before the page arrives. The other tests call
 * YahooFeedSockets and assert nothing.
 */
using System.Threading;
using System.Runtime.CompilerServices;
using System.Security.Cryptography ;
using NUnit.Framework;
using CStock;

namespace TestCases.Web
{     
    [TestFixture, Category("Web")]
    public class WebDownloadTest
    {
        #region (Static) Helper Methods
        
        /// <summary>
        /// Receives the running byte count and the total, which is -1 while the length is unknown.
        /// </summary>
        private void DownloadProgressCallback(int bytesSoFar, int totalBytes)
        {
            
        }

        /// <summary>
        /// Receives an empty array if the download failed.
        /// </summary>
        private void DownloadCompleteCallback(byte[] dataDownloaded)
        {
        }
        
        //
        // Download EntryPoint
        //
        public void DownloadFile(string url)
        {
            WebDownload downloader = new WebDownload();
            downloader.DownloadUrl = url;
            // Handlers must be attached before Download starts: Download copies ProgressCallback
            // when it begins, and Finish reads CompleteCallback.
            downloader.CompleteCallback += new DownloadCompleteHandler(this.DownloadCompleteCallback);
            downloader.ProgressCallback += new DownloadProgressHandler(this.DownloadProgressCallback);

            // Download blocks on its wait handle until CompleteCallback has run, so it gets its
            // own thread; nothing joins t1.
            Thread t1 = new Thread(new ThreadStart(downloader.Download));
            t1.Start();
            
        }

        #endregion

        [Test]
        public void TestDownload()
        {
            DownloadFile("http://www.google.de");
        }

        [Test]
        public void YahooIntraday()
        {
            string symbol = "SIE.DE";
            string name = "Siemens";

            IQuoteWeb q;
            q = CStock.YahooFeedSockets.GetYahoo_Intraday(symbol, name);

        }

        [Test]
        public void Consors()
        {
            string symbol = "SIE.DE";
            string wkn = "7236101";
            string name = "Siemens";

            IQuoteWeb q;
            q = CStock.YahooFeedSockets.GetQuotes(wkn, symbol, name);

        }

        [Test]
        public void DowJones_ListOfStocks()
        {
            YahooFeedSockets.GetYahoo_ListOfStocks_UK("DJI");
        }

        [Test]
        public void DAX_ListOfStocks()
        {

        }
        [Test]
        public void Nasdaq_ListOfStocks()
        {
            YahooFeedSockets.GetYahoo_ListOfStocks_UK("IXIC");
        }
        [Test]
        public void FTSE_All_ListOfStocks()
        {
            YahooFeedSockets.GetYahoo_ListOfStocks_UK("FTAS");
        }
        [Test]
        public void EuroStoxx_All_ListOfStocks()
        {
            YahooFeedSockets.GetYahoo_ListOfStocks_UK("STOXX50E");
        }
        





    }
}
