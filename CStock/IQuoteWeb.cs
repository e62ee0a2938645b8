/*
 * Intraday web quote that adds last price, sizes, totals and tick fields to bid and ask.
 */
using System;
using CUtil;

namespace CStock
{
    public interface IQuoteWeb : CStock.IQuoteIntraday
    {
        double LastPrice { get; set; }
        System.Int32 WKN { get; set; }
        DateTime TimeLastTransaction { get; set; }
        string Symbol { get; set; }
        long VolumeTotal { get; set; }
        System.Int32 BidSize { get; set; }
        System.Int32 AskSize { get; set; }
        double OPEN_PRICE { get; set; }
        double CLOSE_PRICE { get; set; }
        int TickType { get; set; }
        int LAST_SIZE { get; set; }
        /// <summary>
        /// Takes the value as object and selects it by tick type, returning a bool result.
        /// </summary>
        bool SetTickData(int tickType, object val);
    }
}
