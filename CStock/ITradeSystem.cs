/*
 * Trade system contracts: the base holds buy and sell conditions, a bid adjustment in percent and
 * optimization results, and ITradeSystem binds a system to a portfolio and share with its value,
 * performance, status and a Copy method.
 */
using CUtil;
using System.Collections;
using System.Collections.Generic;

namespace CStock
{
    public interface ITradeSystemBase : IProfile
    {
        /// <summary>
        /// Conditions appear both as untyped ArrayList collections and as typed ITradeCondition
        /// arrays; the Add methods take one condition at a time.
        /// </summary>
        ArrayList BuyConditionsCollection { get; set; }
        ArrayList SellConditionsCollection { get; set; }
        ITradeCondition[] BuyConditions { get; set; }
        ITradeCondition[] SellConditions { get; set; }
        double BidMoreOrLessInPercent { get; set; }
        IList<IOptimizationResult> OptimizationResults { get; set; }

        void AddBuyCondition(ITradeCondition my);
        void AddSellCondition(ITradeCondition my);
    }

    public interface ITradeSystem : ITradeSystemBase
    {
        string PortfolioID { get; set; }
        string ShareID { get; set; }
        int NumberOfItemsAvailable { get; }
        double Value_Total { get; }
        double Value_Money { get; set; }
        double Performance { get; }
        double PerformancePerYear { get; }
        TradeStatus TradeStatus { get; set; }
        /// <summary>
        /// Copy returns an ITradeSystem.
        /// </summary>
        ITradeSystem Copy();
    }
}
