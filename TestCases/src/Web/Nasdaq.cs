/*
 * Two web tests: one downloads a page over a socket and writes it to debug output, one requests a
 * quote by number and names. Neither asserts anything.
 */
using System ;
using CUtil ;
using CStock ;
using NUnit.Framework ;
using System.Diagnostics ;

namespace TestCases.Web
{
	/// <summary>
	/// Summary description for Nasdaq.
	/// </summary>
	[TestFixture, Category("Web")] public class Nasdaq
	{
		[SetUp] public void Init() {
		}

		[Test] public void GetInternetPage ()
		{
			string	s = SocketDownload.GetInternetPage ("http://www.stockhost.example/Index.htm") ;
			Debug.WriteLine (s) ; 
		}

        [Test] public void ConsorsUpdate()
        {
            // The returned quote is not checked.
            IQuoteWeb	iQuote = YahooFeedSockets.GetConsorsQuote_Perstring ("723610", "Siemens", "Siemens" ) ;
        }
    }
}
