/*
 * Web tests that download quarterly statement pages for one symbol and fetch last-quarter data for
 * a data item. The symbol is split into symbol and region, which form the query value as region,
 * an encoded colon and symbol. Each page goes through ReplaceInvalidCharacters; nothing is
 * asserted, so a test fails only if a call throws.
 */
using CStock;
using NUnit.Framework;
using CUtil ;

namespace TestCases.Web
{
	/// <summary>
	/// Summary description for FundamenatlDataTest.
	/// </summary>
	[TestFixture, Category("Web")] 
	public class FundamenatlDataTest
	{
		public FundamenatlDataTest()
		{
		}

		[Test]
        public void Socket_Quartal_1() {
			IDataItem	di = new DataItem() ;
            di.Symbol = "BAYN.DE" ;
            string symbol, region ;
            // Both parts come out of the dotted symbol; the query below puts the region first and
            // the symbol after "%3a", the URL encoding of a colon.
            IOUtil.SplitSymbolAndRegion (di.Symbol, out symbol, out region) ;
            string	sHttp="http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol + "&lstStatement=Income&stmtView=Qtr" ;
            string	x ;
            x = SocketDownload.GetInternetPage (sHttp) ;
            // The cleaned text is kept in x but not checked.
            x = WebDownload.ReplaceInvalidCharacters (x) ;
		}

        [Test]
        public void Socket_Quartal_2() {
            IDataItem	di = new DataItem() ;
            di.Symbol = "BAYN.DE" ;
            string symbol, region ;
            IOUtil.SplitSymbolAndRegion (di.Symbol, out symbol, out region) ;
            // The three Socket_Quartal tests differ only in lstStatement: Income, Balance and
            // CashFlow.
            string	sHttp="http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol + "&lstStatement=Balance&stmtView=Qtr" ;
            string	x ;
            x = SocketDownload.GetInternetPage (sHttp) ;
            x = WebDownload.ReplaceInvalidCharacters (x) ;
		}

        [Test]
        public void Socket_Quartal_3() {
            IDataItem	di = new DataItem() ;
            di.Symbol = "BAYN.DE" ;
            string symbol, region ;
            IOUtil.SplitSymbolAndRegion (di.Symbol, out symbol, out region) ;
            string	sHttp="http://moneycentral.msn.com/investor/invsub/results/statemnt.aspx?Symbol=" + region + "%3a" + symbol + "&lstStatement=CashFlow&stmtView=Qtr" ;
            string	x ;
            x = SocketDownload.GetInternetPage (sHttp) ;
            x = WebDownload.ReplaceInvalidCharacters (x) ;
		}

        

        [Test]
        public void Socket_GetLastQartal() {
            IDataItem di = new DataItem();
            di.Symbol = "BAYN.DE" ;
            // Here the data item alone is passed and the page address is left to GetQuartalsData.
            CStock.WebQuotes.GetQuartalsData (di) ;
        }




		
	}
}
