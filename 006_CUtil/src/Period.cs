using System;
using System.Security;
using System.Windows.Forms;

namespace CUtil
{
	// contains useful things for the whole program
	
    /// <summary>
    /// define the shape and period of the testperiod
    /// </summary>
	public enum DateMove {Right, RightEnd, Left, LeftEnd}
    /// <summary>
    /// define the shape and period of the testperiod
    /// </summary>
	public enum DatePeriods {Period5D, Period3M, Period1M, Period6M, Period1J, Period2J, PeriodAll}

	/// <summary>
	/// Every enum here numbers its members from 0 in declaration order. Inserting or reordering
	/// members changes values that are stored or compared as numbers.
	/// </summary>
	public enum DebugLevelSet {All, WarningsAndErrors, Errors, Warning, Note, Important, HighLight, Progress}

	public enum Exchange {XETRA, FRA, STU}

	public enum GridTypes
	{
		Prognosis,
		Optimization,
		Trade,
		TradeEvent,
		TradeBuySell,
		ShareDetails,
		ShareSimulation,
		StockData,
		Intraday,
		Performance,
		TradeStatistics,
		Quotes,
		TwoColumnGrid,
		KBGrid,
		TradeSystem,
		TradeEconomy,
		FundamentalData,
		PortfolioFundamentalData
	}

	public enum IndicatorSubTypes
	{
		All,
		Simple,
		Oscillator,
		OHLC,
		Volume,
		FunctionOf,
		Expectation,
		Historical,
		Neural,
		Extern,
		CompanyReport,
		Composed_EconomyGlobal
	}

	public enum IndicatorType {OHLCV, BuiltIn, FunctionOf, Composed, Expectation, EconomyGlobals}

	public enum ListViewYearEnum {Share, Quote, Year}

	public enum MarketTypes {SHARE, INDICES, FUTURE}

	public delegate void ObjectChangedEvent(object sender, ObjectChangedEventArgs e);

	public enum Operators {plus, minus, times, quotient}

	/// <summary>
	/// Share is 0, Date is 1, Quote is 2, and Indicator1 to Indicator10 are 3 to 12.
	/// </summary>
	public enum PrognosisListViewEnum
	{
		Share,
		Date,
		Quote,
		Indicator1,
		Indicator2,
		Indicator3,
		Indicator4,
		Indicator5,
		Indicator6,
		Indicator7,
		Indicator8,
		Indicator9,
		Indicator10
	}

	public enum ProgramModes {Realtime, UserTrade, Simulation, Chart}

	public enum RangeType {SharePrice, Volume, VolumeExpectationOrTrend, ExpectationOrTrend, Range0_100}

	public enum ShareDataType {OPEN, HIGH, LOW, CLOSE, VOLUME}

	public delegate void TickEvent(object sender, TickEventArgs e);

	/// <summary>
	/// These values do not line up with ShareDataType. For example, HIGH is 6 here but 1 there.
	/// </summary>
	public enum TickTypeEnum
	{
		BID_SIZE,
		BID_PRICE,
		ASK_PRICE,
		ASK_SIZE,
		LAST_PRICE,
		LAST_SIZE,
		HIGH,
		LOW,
		VOLUME,
		CLOSE_PRICE,
		OPEN_PRICE
	}

	public enum TradeEventType {Neutral, Investing, Loose, Win}

	public enum TradeEventsListViewEnum {No, Date, Share, Quote, Number, Money}

	public enum TradeListViewEnum
	{
		No,
		Share,
		Date,
		BuySell,
		Quote,
		NoShares,
		PortfolioValue,
		PerformancePerYear,
		RelPerformance,
		Indicators,
		IndicatorThreshold,
		TradesSuccesfull
	}

	public enum TradeMoneyType {TradeWithAllMoney, TradeWith10000, TradeOneShare, TradeWith10000AllTheTime}

	public enum TradeSystemFiles {Trade, TradeShortSell}

	/// <summary>
	/// Nothing is last, at 13, so adding a member before it changes its value.
	/// </summary>
	public enum TradeType
	{
		Buy,
		BuyOneShare,
		Buy10000,
		Buy10000Again,
		Sell,
		SellShort10000,
		SellShort10000Again,
		BuyShort,
		BuyStopLoss,
		BuyStopWin,
		SellStopLoss,
		SellStopDynamic,
		SellStopWin,
		Nothing
	}

	/// <summary>
	/// Nothing is 5 here, a different number from TradeType.Nothing.
	/// </summary>
	public enum TradeWriteModes
	{
		OnlyTrade,
		EachTradeStep,
		EndResultShare,
		EndResultPortfolio,
		EndResultShareInFile,
		Nothing
	}
}
