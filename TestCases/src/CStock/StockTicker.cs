using System ;
using System.Net ;
using System.Text ;
using System.Xml.Xsl ;
using System.IO ;
using CUtil;
using NUnit.Framework;

namespace CStock
{
	/// <summary>
	/// Summary description for StockTicker.
	/// </summary>
	/// 
	[TestFixture, Category("Web")] public class StockTicker
	{
		private string       _symbols;
		private string       _path;
		int		    _hoursDiff;
		private string       nasdaqSearchString = "http://quotes.nasdaq.com/quote.dll?mode=stock&page=xml" ;	 
		public string StockSymbols
		{
			get
			{
				return _symbols;
			}
			set
			{
				_symbols = value;
			}
		}
		
		#region Tests

		[Test] public void NasdaqNew ()
		{
		}

		[Test] public void GetSomeQuotes ()
		{
		}

		#endregion

		//this function returns the current Nasdaq quote for the specified
		//symbol
		protected double GetQuote(string symbol)
		{
			string quoteInfo;
			//get rid of extra text
			string quoteData;
			//get rid of nonnumeric characters
			string quote = "";
			string sURL="http://quotes.nasdaq.com/Quote.dll?mode=stock&symbol=";
			sURL += symbol + "&&quick.x=0&quick.y=0";
			WebRequest httpReq = WebRequest.Create(sURL);
			WebResponse httpResp = httpReq.GetResponse();

			StreamReader respStream = new StreamReader(httpResp.GetResponseStream(),Encoding.ASCII);
			quoteInfo = respStream.ReadToEnd().ToString();
			// A match at position 0 counts as no match, which leaves quote empty for the
			// conversion below.
			if (quoteInfo.IndexOf(symbol) > 0)
			{
				int dollarSignIndex = quoteInfo.IndexOf("$&nbsp;");
				quoteData = quoteInfo.Substring(dollarSignIndex,50);
				// The window is the 50 characters from "$&nbsp;". Skipping its 7 characters and
				// dropping the last one leaves 42, which are then cut at "</td>".
				quote = quoteData.Substring(7,quoteData.Length-8);
				int valueEnd = quote.IndexOf("</td>");
				quote = quote.Substring(0,valueEnd);
			}
			httpResp.Close();
			respStream.Close();
			// en-US makes a dot the decimal separator on any machine culture.
			System.Globalization.CultureInfo	culture = new System.Globalization.CultureInfo("en-US") ;
			return Convert.ToDouble (quote, culture) ;
		}

		[Test] public void GetStockFromWeb ()
		{
		}
		public string XSLSource
		{
			get
			{
				return _path;
			}
			set
			{
				_path = value;
			}
		}
		
		public int TimeDiffFromEST
		{
			get
			{
				// Both branches give _hoursDiff, so an unset offset reads as 0.
				int diff = (_hoursDiff != 0) ? _hoursDiff : 0;
				return diff;
			}
			set
			{
				_hoursDiff = value ;
			}
		}

		private string GetStockSymbols(string stocks)
		{
			string symbols = stocks;
			string[] symArray = symbols.Split(';');
			string symbol;
			foreach (string s in symArray)
			{
				symbol = s;
				// Appends to the field itself. For example, "MSFT;INTC" adds
				// "&symbol=MSFT&symbol=INTC", and a second call adds to that again.
				nasdaqSearchString = nasdaqSearchString + "&symbol=" + symbol;
			}
			return nasdaqSearchString;
		}

	}
}
