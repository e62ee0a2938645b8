/*
 * Quote contracts in three levels: a base with close, date and time of day, a daily quote adding
 * open, high, low, volume and change, and an intraday quote adding bid and ask.
 */
using System;

namespace CStock
{
    /// <summary>
    /// ICloneable and IComparable let quotes be copied and sorted with the standard collection
    /// methods.
    /// </summary>
    public interface IQuoteBase :  System.ICloneable, System.IComparable
    {
        // Kurswert
        double CLOSEc { get; set; }

        DateTime DATE { get; set; }
        DateTime TIME_OfDay { get; set; }
    }

    public interface IQuote : IQuoteBase
    {
        double HIGH { get; set; }
        double LOW { get; set; }
        double OPENc { get; set; }
        long VOLUME { get; set; }
        double Change { get; set; }
    }

    public interface IQuoteIntraday : IQuoteBase
    {
        double Bid { get; set; }
        double Ask { get; set; }

    }

}
