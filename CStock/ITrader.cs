/*
 * Contract for a trader: cash and initial money, holdings in portfolios, assets and deposits, up
 * to four trade systems, orders and money transfers, and a simulation. Orders are set from the
 * trade systems for a date index and date, and chart date periods are changed, moved or fitted.
 */
using CUtil;
using System;

namespace CStock
{
    public interface ITrader : CStock.IStockObjectBase
    {
        bool SetMyOrdersFromTradeSystems(int myDateIndex, DateTime currentDate, bool btradeBreak);
        string TradeSystemName { get; set; }
        
        /// <summary>
        /// Selling names the item by ID, while buying takes the data item itself; both give count
        /// and price and return a bool.
        /// </summary>
        bool TradeDataItem_Sell(string myIdDataItem, int numberOfItems, double price);
        bool TradeDataItem_Buy(CStock.IDataItem diBuy, int numberOfItems, double price);
        double Money_Initial { get; set; }
        double ShareBuyOrderValue { get; set; }
        string TradeEnd { get; set; }
        System.DateTime TradeStart { get; set; }
        int TradeBreaks { get; set; }
        /// <summary>
        /// The Value_ members are read-only; only Money_Current is also settable.
        /// </summary>
        double Value_Assets {get;}
        double Value_Total {get;}
        double Value_Deposits {get;}
        double Value_Shares {get;}
        double Money_Current {get;set;}
        /// <summary>
        /// Four fixed trade system slots, not a collection.
        /// </summary>
        CStock.ITradeSystem TradeSystem1 { get; set; }
        CStock.ITradeSystem TradeSystem2 { get; set; }
        CStock.ITradeSystem TradeSystem3 { get; set; }
        CStock.ITradeSystem TradeSystem4 { get; set; }
        CStock.IPortfolios Portfolios { get; set; }
        CStock.IAssets Assets { get; set; }
        CStock.IDeposits Deposits { get; set; }
        NameObjectCollection MoneyTransfers { get; set; }
        CStock.ITradeSimulation TradeSimulation { get; set; }
        CStock.IOrders Orders { get; set; }
        /// <summary>
        /// The simulation portfolio and the selected portfolio are held apart.
        /// </summary>
        CStock.IPortfolio Portfolio_Simulation { get; set; }
        CStock.IPortfolio Portfolio_Selected { get; set; }
        void Portfolio_Delete(CStock.IPortfolio deletePortfolio);
        /// <summary>
        /// ContainPortfolio and PortfolioExists both test by name; Portfolio_GetOrCreate returns an
        /// existing portfolio or a new one.
        /// </summary>
        bool ContainPortfolio(string name);
        CStock.IPortfolio GetPortfolioByID(string name);
        CStock.IPortfolio Portfolio_GetOrCreate(string portfolioName);
        void UserTradeDateUp(int numberOfDays);
        void RefreshShareItems();
        void RefreshIndicatorsOfDataClass(bool recalculate, CStock.IDataClass dc);
        DateTime GetFirstDateForPortfolio(IPortfolio port);
        DateTime GetLastDateForPortfolio(IPortfolio port);
        bool PortfolioExists(string name);
        TimeSpan GetChartTimeSpan();
        void AdjustChartLimits();
        /// <summary>
        /// The direction flag chooses up or down; SetDatePeriod and MoveDatePeriod take a period or
        /// a move value instead.
        /// </summary>
        void ChangeDatePeriod(bool directionUp);
        void SetDatePeriod(DatePeriods dp);
        void MoveDatePeriod(DateMove myMove);
        bool SetDefaultPortfolioAndShare();
    }
}
