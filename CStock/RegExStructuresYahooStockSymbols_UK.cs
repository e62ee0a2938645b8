/*
 * Starts from the same defaults as the DE settings, exposing a page address and group-1 capture
 * patterns through settable properties.
 */
namespace CStock
{
    public class RegExStructuresYahooStockSymbols_UK
    {
        private string uRL = "http://uk.finance.yahoo.com/q/cp?s=%5E";
        private string stockLine = "tabledata1.><b><a.href=..q.s=(?<1>.{150})";
        /// <summary>
        /// Group 1 takes up to seven word runs joined by single optional whitespace, while
        /// NameCheck accepts any run of non-digits.
        /// </summary>
        private string name = "tabledata1.><small>(?<1>\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*)</small>";
        private string nameCheck = "tabledata1.><small>(?<1>\\D*)</small>";
        /// <summary>
        /// Allows at most one dot inside the symbol, just before the closing link tags.
        /// </summary>
        private string symbol = "(?<1>\\w*?\\.?\\w*)</a></b></td>";


        public string URL { get { return uRL; } set { uRL = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string NameCheck { get { return nameCheck; } set { nameCheck = value; } }
        public string Symbol { get { return symbol; } set { symbol = value; } }
        public string StockLine { get { return stockLine; } set { stockLine = value; } }
    }
}
