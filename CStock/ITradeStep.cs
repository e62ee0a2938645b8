/*
 * Contract for the state of one simulated trading run: the share and trade systems used, money and
 * share counts, the date range as both dates and indices, costs for normal and futures trades,
 * recent quotes for stop-loss tracking and the resulting performance figures. Init and Reset take
 * the same three arguments to prepare a run, and ResetDatesFromQuotes derives the date range from
 * a data provider.
 */
using CUtil;
using System;
using System.Collections;

namespace CStock
{
    public interface ITradeStep
    {
        CStock.IDataItem DataItem_SelectedForPortfolio { get; set; }
        bool Init(bool resetIndicators, CUtil.TradeMoneyType tradeType, double shareQuoteInitial);
        CStock.ITrader Trader { get; set; }
        
        /// <summary>
        /// Prognosis holds one value, PrognosisAll a collection, selected by TradeSystemIndex.
        /// </summary>
        System.Collections.ArrayList PrognosisAll { get; set; }
        int TradeSystemIndex { get; set; }
        double Prognosis { get; set; }

        int DataClassIndex { get; }
        double CalculatePerformance();
        System.String IndicatorsString { get; set; }

        int DataItemSelected_Index_ForPortfolio { get; }
        /// <summary>
        /// The value and all performance figures are read-only, so they come from the run's state
        /// rather than being set by callers.
        /// </summary>
        double ValueTotal { get;}
        double PerformanceBuyAndHold_Share { get; }
        double Performance { get; }
        double PerformancePerYear { get; }
        double PerformanceRelative { get; }
        double PerformanceRelativePerYear { get; }
        double PerformanceBuyAndHold_Share_PerYear { get; }
        double PerformanceIntraday { get; }
        string NameItem { get; }
        
        double Money { get; set; }
        double MoneyStart { get; set; }
        double MaxMoneyForBuyPerShare { get; set; } // Geldbetrag der pro Share für jede Transaktion
        double MaxMoneyForBuyPerPortfolio { get; set; }
        double LastBuyTransaction { get; set; }
        double WinLoss { get; set; }
        /// <summary>
        /// The date indices run alongside the DateTime members DateMin, DateMax and Date and should
        /// be kept in step with them.
        /// </summary>
        int DateIndex { get; set; }
		int DateMinIndex { get; set; }
		int DateMaxIndex { get; set; }
        System.DateTime DateMin { get; set; } // Simuliere von Datum 0 bis Datum 1
        System.DateTime DateMax { get; set; }
        System.DateTime Date { get; set; } // Simuliere von Datum 0 bis Datum 1
        TradeType TradeType { get; set; }
        TradeType TradeTypeMoneyPossible { get; set; }
        ArrayList TradeEvents { get; set; }
        TradeWriteModes TradeWriteMode { get; set; }
        /// <summary>
        /// Separate indicator sets are kept for sell and buy decisions.
        /// </summary>
        IIndicators IndicatorsSell { get; set; }
        IIndicators IndicatorsBuy { get; set; }
        bool BuySellOccurs { get; set; }
        bool Intraday { get; set; }
        /// <summary>
        /// QuoteShare is read-only, while the last-trade quote and the highest and lowest quotes
        /// since then are set during the run.
        /// </summary>
        double QuoteShare { get; }
        double QuoteShareLastTrade { get; set; }
        double QuoteShareMaxSinceLastTrade { get; set; }
        double QuoteShareMinSinceLastTrade { get; set; }
        int NumberOfSharesTraded { get; set; }
        /// <summary>
        /// Costs are split into per-transaction, banking, a banking percentage and a running total;
        /// the later minimum, maximum and percentage members bound a single transaction's cost.
        /// </summary>
        double TransactionCosts { get; set; }
        double BankingCosts { get; set; }
        double BankingCostsPercentage { get; set; }
        double TotalBankingCosts { get; set; }
        bool ShareDataAvailableForCurrentDate(System.DateTime myDate);
        /// <summary>
        /// The three per-year collections are keyed by name; CreateListPerYearCollection builds
        /// them.
        /// </summary>
        NameObjectCollection PerformancePerYearCollection {get;}
        CUtil.NameObjectCollection PerformanceRelativePerYearCollection {get;}
        CUtil.NameObjectCollection PerformanceBuyAndHoldPerYearCollection { get; }
        double PerformanceOfLastTrade { get; }
        int NumberOfShares { get; set; }
        double IndicatorValue { get; set; }
        void Reset(bool resetIndicators, TradeMoneyType tradeType, double shareQuoteInitial);
        /// <summary>
        /// Futures members hold money per tick, contract value and bank cost, used when
        /// FuturesTrade is set.
        /// </summary>
        double FuturesMoneyPerTick { get; set; }
        double FuturesContractValue { get; set; }
        double FuturesBankCost { get; set; }
        bool FuturesTrade { get; set; }
        double MinimalTransactionCost {get; set;}
        double MaximalTransactionCost { get; set; }
        double ConstSingleTransactionPercentageCost { get; set; }
        double MinmalTransactionAmount { get; set; }
        ITradeSystem TradeSystem { get;set; }
        /// <summary>
        /// A second trade system can be given for short selling.
        /// </summary>
        ITradeSystem TradeSystemForShortSell { get; set; }
        void CreateListPerYearCollection();
        int TradesSuccesfull { get; }
        int TradesNumber { get; }
        double TradeStopLossDynamicLimit { get; set; }
        double QuoteLastDay { get; }
        bool TradeSimulationInitiaded { get; set; }
        bool ResetDatesFromQuotes(bool resetIndicators, IDataProvider dc, TradeMoneyType tradeType);
    }
}
