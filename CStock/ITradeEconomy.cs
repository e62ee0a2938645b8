/*
 * Contract for a whole trade economy; it extends ITrader, so the economy has its own money,
 * portfolios and trade systems beside the Traders it holds. It adds news, a status report as a
 * DataTable with its status history, four order lists for buying and selling assets and deposits,
 * daily stepping and setup of default portfolios and traders.
 */
using System;
using System.Data;
using CUtil;
using System.Collections;

namespace CStock
{
    public interface ITradeEconomy : ITrader
    {
        bool SetTradeOrdersForEconomyBunds();
        INewsCollection NewsCollection { get; set; }
        bool FirstInitIndicators_All();
        bool Serialize_OnlySimpleProperties();
        /// <summary>
        /// The Overall_ values are read-only, mirroring the Value_ and Money_Current members of
        /// ITrader.
        /// </summary>
        double Overall_Value_Assets {get;}
        double Overall_Value_Total { get; }
        
        double Overall_Value_Deposits {get;}
        
        double Overall_Value_Shares {get;}
        double Overall_Money_Current {get;}
      
        /// <summary>
        /// A System.Data.DataTable, so it can be bound to a grid directly.
        /// </summary>
        DataTable StatusReport { get; }
        void CreateStatusReportBase();
        bool AddStatusReportItem();
        bool SetAssetsToTraders(IAssets ass);
        bool SetDepositsToTraders(IDeposits ass);
        IEconomyStatusCollection EconomyStatusCollection { get; set; }
        ArrayList OrderAssetsSell { get; set; }
        ArrayList OrderAssetsBuy { get; set; }
        ArrayList OrderDepositSell { get; set; }
        ArrayList OrderDepositBuy { get; set; }
        bool CreateOrderColections(IOrders orderCollection);
        /// <summary>
        /// Trading is driven by an integer date index, while the economy's current and start dates
        /// are DateTime values.
        /// </summary>
        bool TradeAll(int myDateIndex);
        ITraders Traders { get; set; }
        bool Empty_All();
        bool DefaultPortfolios_Share();
        bool DefaultPortfolios_Bonds();
        bool Default_Traders();
        bool AddOneDay();
        bool Serialize_DataClasses();
        bool SetTradeOrders();
        ITradeEconomyProfile TradeEconomyProfile { get; set; }
        IEconomyStatus EconomyStatus_Current { get; }
        DateTime Date_Current { get; set; }
        DateTime Date_Start { get; set; }
        /// <summary>
        /// Creates share data starting at Date_Start, or after a share's last quote, for the
        /// given number of days.
        /// </summary>
        bool CreateShareData_FromDateStart(int numberOfDays);
        string ExcelFileName { get; set; }
    }
}
