using System;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;
using CUtil;

namespace CStock
{
    /// <summary>
    /// This is an interface for the configuration of the Stockmarket
    /// Data files.
    /// </summary>
    public interface IConfiguration : IStockObjectBase, IXMLSerializable
    {
        #region Public_Properties
        /// <summary>				
        /// Current dates for the data classes
        /// </summary>				
        Dates Dates {get;}
		
        /// <summary>				
        /// A collection of currently used Diractories
        /// </summary>				
        Directories Directories {get;}
		
		/// <summary>
		/// Switch for web update only 200 items
		/// </summary>
		bool WebUpdate_Only200 {get;set;}

        /// <summary>
        /// Set a new root path to .NET environment
        /// </summary>
        bool SetNewPath(string newPath);

        /// <summary>				
        /// How to possionate the chart in current window
        /// </summary>				
        int ChartInterval {get; set;}
		

        /// <summary>				
        /// Termination action;
        /// </summary>				
        bool TerminateAction {get; set;}
		

        /// <summary>				
        /// Show all market action on chart, Buying /Selling
        /// </summary>
        bool ShowTradeEventsOnChart {get; set;}
		

        /// <summary>				false: Only indicators of the last trade quote</summary>				
        bool IntradayIndicators {get; set;}

        /// <summary>				Show Indicators on chart of Trade systems</summary>				
        bool ShowTradeSystemIndicator {get; set;}

        /// <summary>				List of Indicators, holding which Indicators like MA, sinewave ... to display</summary>				
        ArrayList IndicatorsToShowOnChart {get; set;}

        /// <summary>				List of Indicators, holding which Intraday Indicators like MA, sinewave ... to display</summary>				
        ArrayList IndicatorsIntradayOnChart {get; set;}

        /// <summary>				Date of the last update of quotes, determines if update is needed</summary>				
        DateTime LastQuoteUpdate {get; set;}

        /// <summary>				Set program to different operation mode</summary>				
        ProgramModes ProgramMode {get; set;}
		
        /// <summary>				A switch to tell that information on the current chart information has to be updated.</summary>				
        bool ChartChanged {get; set;}

        /// <summary>				If true, show intraday data</summary>				
        bool IntradayModus {get; set;}

        /// <summary>				If true, show intraday data. no messages with errors for inconsistent data</summary>				
        bool IntradayModusSilent {get; set;}

        /// <summary>				if true, compute future trades with minimal quantity 2 or 3.</summary>				
        bool FuturesTrade {get; set;}

        /// <summary>				Only true, if further shorts are allowed</summary>				
        bool TradeShortSellAllowed {get; set;}

        /// <summary>				If true, the trade is selling shorts in an other file wit ID.Short</summary>				
        bool TradeShortSellOtherFile {get; set;}

        /// <summary>				If ture we use stop loss to stop reduce risk</summary>				
        bool TradeStopLoss {get; set;}

        /// <summary>				If ture we use stop win to win more if a definite winning step is done</summary>				
        bool TradeStopWin {get; set;}

        /// <summary>				If ture we use dynamic stop loss to stop reduce risk</summary>				
        bool TradeStopLossDynamic {get; set;}

        /// <summary>				The dynamic percentage factor how much we want to loose</summary>				
        int TradeStopLossDynamicPercentage {get; set;}

        /// <summary>				The percentage factor how much we want to lose</summary>				
        int TradeStopLossPercentage {get; set;}
		
        /// <summary>				The percentage factor how much we want to win</summary>				
        int TradeStopWinPercentage {get; set;}

        /// <summary>				The web update file name, set it Strips
        ///                         The Tsx file fromt the settings in WebUpdateForm.</summary>				
        string WebUpdateFileName {get; set;}

        /// <summary>				The money type used during trade simulation</summary>				
        TradeMoneyType TradeMoneyType {get; set;}

        /// <summary>
        /// Interval at which intraday data is saved.
        /// </summary>
        int IntradayDataSaveInterval {get; set;}
        #endregion
    }
}
