using System;



/// http://de.finance.yahoo.com/q/ls?s=X:37078290
/// http://de.finance.yahoo.com/q/ls?s=%5EGDAXI


namespace CStock
{
    /// <summary>
    /// Strings for parsing a webpage 'http://de.finance.yahoo.com/q/ls?s=' 
    /// ... containing the data about the stock
    /// </summary>
    public class RegExStructuresYahooRealtime
    {
        /// <summary>
        /// Patterns for the German Yahoo quote page; the stock symbol is appended to URL.
        /// </summary>
        private String uRL;
        private String lineToSearch;
        private string quote;


        public RegExStructuresYahooRealtime()
        {
            this.uRL = @"http://de.finance.yahoo.com/q/ls?s=";

            // assume, it begins there in the web listing.....
            this.lineToSearch = @"Mittelkurs:</td><td class=.yfnc_tabledata1.><b>(?<1>.*) €</b> <nobr><small>[^<]*</small></nobr></td></tr><tr><td class=.yfnc_tablehead1. width=.50%.>Veränderung:</td><td class=.yfnc_tabledata1.><img[^>]*>&nbsp;<b[^>]*>[^ ]* ((?<2>.*)%)</b></td></tr><tr><td class=.yfnc_tablehead1. width=.50%.>Geldkurs:</td><td class=.yfnc_tabledata1.>(?<3>.*)</td></tr><tr><td class=.yfnc_tablehead1. width=.50%.>Briefkurs:</td><td class=.yfnc_tabledata1.>(?<4>.*)</td></tr></table></td></tr></table><table cellpadding=.1. border=.0. width=.100%. cellspacing=";

            // 137.639 Netto: <b>136,04</b>

            // German:
            // Dez 11, 2005 1:03am
            // <td class=.yfnc_tablehead1. width=.50%.>Mittelkurs:</td><td class=.yfnc_tabledata1.><b>15,40 EUR</b> <nobr><small>10 Dez - 16:47 Uhr</small></nobr></td></tr>
            this.quote = @"Mittelkurs:</td><td.class=..yfnc_tabledata1..><b>(?<1>.*)....</b>";
        }


        public String LineToSearch
        {
            get { return lineToSearch; }
            set { lineToSearch = value; }
        }


        public String URL
        {
            get { return uRL; }
            set { uRL = value; }
        }

        public String Quote
        {
            get { return quote; }
            set { quote = value; }
        }




    }
}
