/*
 * Web tests for the quote download: a connection check asserted true, a validation of one symbol,
 * and a time-series download for it. The class derives from ProgramContext_TestCases to reach
 * programContext for the configured start date.
 */
using CUtil ;
using CStock ;
using NUnit.Framework ;

namespace TestCases.Web
{
	/// <summary>
	/// Summary description for WebDownloadYahoo_Test.
	/// </summary>
	[TestFixture, Category("Web")] public class WebDownloadYahoo_Test : TestCases.StockData.ProgramContext_TestCases 
	{
		public WebDownloadYahoo_Test()
		{
		}

		[Test] public void Test_Connection()
		{
			WebYahoo	wYahoo = new WebYahoo() ;
			Assert.True ( wYahoo.TestConnect())  ;
		}

		[Test] public void Test_MSFT_Occurance()
		{
            WebYahoo wYahoo = new WebYahoo() ;

			DataItem	di = new DataItem() ;
			di.Symbol = "MSFT" ;

			wYahoo.DoValidation (di) ;
		}
		
		[Test] public void Download_MSFT ()
		{
			WebYahoo wYahoo = new WebYahoo() ;
			DataItem	di = new DataItem() ;
			di.Symbol = "MSFT" ;

			// The download starts at the configuration's minimum web-update date.
			wYahoo.GetTimeSeriesFromYahoo_SingleShare (di, programContext.Configuration.Dates.DateMinWebupdate, true) ;
		}

	}
}
