/*
 * Menu actions grouped by area: quote, symbol and fundamental data updates, portfolio creation,
 * reset and deletion, grids and trade events, trading and optimization, intraday fetching and
 * charts, tools and help. Nearly all take no arguments and return nothing, so the view decides
 * what is selected and shown.
 */
namespace CStock
{
    /// <summary>
    /// Implement the methods for the menu entries (MenuItemXXX.Click method)
    /// and some witch normal user controls (Button.Click). 
    /// Must deliverd by the view.
    /// </summary>
    public interface IViewMenus
   {
        void ShowFundamentalDataInGrid();
        void DoMenuResetConfiguration();
        void DoMenuUpdateStandardPorfolio_Names();
        void DoMenuUpdateStandardPorfolio_Quotes();
        void DoMenuUpdateResetAllStandardPorfolios();
        void DoMenuIntradayQuoteLast();
        void DoMenuShareShowInGrid();
        void DoMenuPortfolioShowInGrid();
        void DoMenuShowSelectedIndicatorValues();
        void DoMenuUpdateQuotes();
        void DoMenuUpdateFinancialData();
        void DoMenuUpdateFundamentalData_Years();
        void DoMenuUpdateFundamentalData_Quarter();
        void DoMenuReEvaluatesPortfolio();
        void DoMenuReEvaluatesDataClass();
        void DoMenuAddOneDay();
        void SaveInExcel();
        void DoMenuOptimize();
        /// <summary>
        /// The selected node is passed as object, so the implementation must check its type.
        /// </summary>
        void DoMenuProperties(object selectedNode);
        void DoMenuToolsCustomize();
        void DoMenuToolsOptions();
        void DoMenuHelpAbout();
        /// <summary>
        /// Overloaded by DoModeUserTrade(bool enter) below, which states whether user trade mode is
        /// entered or left.
        /// </summary>
        void DoModeUserTrade();
        void DoStopAction();
        void DoMenuNewPorfolio();
        void DoMenuGetSingleQuote();
        void DoMenuPortfolio_Delete();
        void DoMenuResetPortfolioTrade();
        void DoMenuResetPortfolio_Empty();
        void DoMenuShowTradeEvents(bool simulationPortfolio);
        void DoMenuRefreshPortfolio();
        void DoModeUserTrade(bool enter);
        void DoMenuRefreshShareItems();
        void DoMenuNetworkNeuralTest();
        void DoMenuIndicatorBuilder();
        void DoMenuUpdateSymbols();
        void DoMenuActivateIntraday();
        /// <summary>
        /// The flag selects an intraday chart instead of the daily one.
        /// </summary>
        void DoMenuChartControl(bool intraday);
        void DoMenuNewShare();
        /// <summary>
        /// The only member with a result, the trade system chosen from a file.
        /// </summary>
        ITradeSystem DoMenuTradeSystemBuySellChooseFile();
        void DoMenuIntradayQuotes_WhichQuotesFetched();
        void DoMenuIntradayQuotes_StartGet_All();
        void DoMenuIntradayQuotes_StopGet_All();
        void DoMenuGetIntradayDataStart();
        void DoMenuGetIntradayDataStop();
        void DoMenuChartIntraday();
        void DoMenuResetPortfolioFromWeb();
        void DoMenuBuySell();
    }
}
