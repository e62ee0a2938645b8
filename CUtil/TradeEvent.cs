using System;

namespace CUtil
{
    /// <summary>
    /// Provides information about a single trade action or account movement event during an observed period; i.e. a buy/sell event,
    /// a dividend event or an account movement (deposit/withdraw) event.
    /// </summary>
    public class TradeEvent
    {
        /// <summary>
        /// The name of the involved company.
        /// </summary>
        private string shareName;
        /// <summary>
        /// The exchange symbol of the involved company.
        /// </summary>
        private string shareID;
        /// <summary>
        /// The date of the trade.
        /// </summary>
        private DateTime date;
        /// <summary>
        /// The quote.
        /// </summary>
        private double quote;
        /// <summary>
        /// The number of shares traded.
        /// </summary>
        private int number;
        /// <summary>
        /// The amount of money traded.
        /// </summary>
        private double money;
        /// <summary>
        /// The type of trade.
        /// </summary>
        private TradeType tradeType;
        /// <summary>
        /// The type of trade event.
        /// </summary>
        private TradeEventType tradeEventType;
        /// <summary>
        /// The performance of this trade in dollars.
        /// </summary>
        private double performance;
        /// <summary>
        /// The trade success in percent: ( number of successful trades / all trades ) * 100
        /// </summary>
        private double tradeSuccessInPercent;

        /// <summary>
        /// Constructor.
        /// </summary>
        public TradeEvent()
        {
            // Only the event type gets a default. Every other field keeps its CLR default: null
            // names, DateTime.MinValue, zero for the numbers, and the zero value of TradeType.
            tradeEventType = TradeEventType.Investing;
        } // end constructor TradeEvent

        /// <summary>
        /// Gets/sets the name of the involved company.
        /// </summary>
        public string ShareName
        {
            get
            {
                return shareName;
            }
            set
            {
                shareName = value;
            }
        } // end property ShareName

        /// <summary>
        /// Gets/sets the stock exchange symbol of the involved company.
        /// </summary>
        public string ShareID
        {
            get
            {
                return shareID;
            }
            set
            {
                // Kept as given, including null. Nothing checks the value against SymbolTable_WKN.
                shareID = value;
            }
        } // end property ShareID

        /// <summary>
        /// Gets/sets the date of occurence of this event.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        } // end property Date

        /// <summary>
        /// Gets/sets the quote of the involved share at the time the event occured.
        /// </summary>
        public double Quote
        {
            get
            {
                return quote;
            }
            set
            {
                quote = value;
            }
        } // end property Quote

        /// <summary>
        /// The number of shares traded in this event.
        /// </summary>
        public int Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        } // end property Number

        /// <summary>
        /// The amount of money traded in this event.
        /// </summary>
        public double Money
        {
            get
            {
                return money;
            }
            set
            {
                // Stored independently of Quote and Number. Setting 10 shares at a quote of 25.5
                // does not make Money 255.
                money = value;
            }
        } // end property Money

        /// <summary>
        /// Gets/sets the type of this trade.
        /// </summary>
        public TradeType TradeType
        {
            get
            {
                return tradeType;
            }
            set
            {
                tradeType = value;
            }
        } // end property TradeType

        /// <summary>
        /// Gets/sets the type of trade event. There are three possible cases: Buy/sell event,
        /// dividends event, account deposit/withdraw event.
        /// </summary>
        public TradeEventType TradeEventType
        {
            get
            {
                return tradeEventType;
            }
            set
            {
                // Unless set, this stays Investing from the constructor.
                tradeEventType = value;
            }
        } // end property TradeEventType

        /// <summary>
        /// The trade success in percent: ( number of successful trades / all trades ) * 100
        /// </summary>
        public double TradeSuccessInPercent
        {
            get
            {
                return tradeSuccessInPercent;
            }
            set
            {
                // By the formula the value lies between 0 and 100; for example, 3 successful of 4
                // trades gives 75. The setter does not enforce this range.
                tradeSuccessInPercent = value;
            }
        } // end property TradeSuccessInPercent

        /// <summary>
        /// The performance of this trade in dollars.
        /// </summary>
        public double Performance
        {
            get
            {
                return performance;
            }
            set
            {
                // Stored as given. Nothing in this class computes it from Quote, Number or Money.
                performance = value;
            }
        } // end property Performance

    } // end class TradeEvent
} // end namespace CUtil
