/*
 * Holds a page address and regular-expression patterns as settable string properties, each
 * returning its default until a setter replaces it; every pattern captures into group 1.
 */
namespace CStock
{
    public class RegExStructuresYahooStockSymbols_DE
    {
        private string uRL = "http://uk.finance.yahoo.com/q/cp?s=%5E";
        /// <summary>
        /// Group 1 takes exactly 150 following characters, so a shorter remainder fails to match;
        /// unescaped dots here match any character.
        /// </summary>
        private string stockLine = "tabledata1.><b><a.href=..q.s=(?<1>.{150})";
        private string name = "tabledata1.><small>(?<1>\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*?\\s?\\w*)</small>";
        private string nameCheck = "tabledata1.><small>(?<1>\\D*)</small>";
        private string symbol = "(?<1>\\w*?\\.?\\w*)</a></b></td>";


        public string URL { get { return uRL; } set { uRL = value; } }
        public string Name { get { return name; } set { name = value; } }
        public string NameCheck { get { return nameCheck; } set { nameCheck = value; } }
        public string Symbol { get { return symbol; } set { symbol = value; } }
        public string StockLine { get { return stockLine; } set { stockLine = value; } }
    }
}
