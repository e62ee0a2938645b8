/*
 * Declares the enums and two event delegates that the program shares as codes for periods, debug
 * levels, grids, indicators, operators, trades and output modes. Most enums take implicit values
 * counted from 0 in declaration order. Inserting or reordering members therefore changes stored or
 * compared numbers, and the first member is what an unset field holds. IndicatorType and Operators
 * add alias names that share the values of earlier members. IndicatorSubTypes mixes sequential
 * values with single bits.
 */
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
	public enum DatePeriods {Period5D, Period3M, Period1M, Period6M, Period1J, Period2J, PeriodAll, All}

	/// <summary>
	/// All is 0, so an unset DebugLevelSet field reads as All.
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
		PortfolioFundamentalData,
		FINANCIALDATA,
		/// <summary>
		/// INTRADAY, QUOTES and TRADEEVENTS are members of their own, not aliases of Intraday,
		/// Quotes and TradeEvents. For example, Intraday is 8 while INTRADAY is 19, so the two
		/// never compare equal.
		/// </summary>
		INTRADAY,
		QUOTES,
		Simulation,
		StatisticsTop,
		TRADEEVENTS,
		TradeEvents,
		Profile,
		ShareValuesWithVolumne,
		TraderSystem,
		Trader_TestCase
	}

	/// <summary>
	/// Combined with | (e.g. Default | Save). The declared members keep their stored numbers 0 to 11;
	/// the members appended after them each have a bit of their own above those numbers.
	/// </summary>
	[Flags]
	public enum IndicatorSubTypes
	{
		/// <summary>
		/// All is 0, so HasFlag(All) is true for every value. Simple to Composed_EconomyGlobal (1
		/// to 11) share low bits; OHLC is 3, the same bits as Simple | Oscillator. Only the members
		/// from BuySell up can be combined and split again without overlap.
		/// </summary>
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
		Composed_EconomyGlobal,
		BuySell = 0x10,
		DERIVATE = 0x20,
		Decreasing10percent = 0x40,
		Default = 0x80,
		Determination = 0x100,
		Evaluate = 0x200,
		FIRST_DERIVATE = 0x400,
		FcNeuralNetworkIndicator = 0x800,
		HelperIndicator = 0x1000,
		IndicatorSubTypes_Momentum = 0x2000,
		IndicatorSubTypes_Performance2 = 0x4000,
		IndicatorSubTypes_SignalStrength = 0x8000,
		IndicatorSubTypes_Suggestion = 0x10000,
		IndicatorSubTypes_Trend = 0x20000,
		IsGlobal = 0x40000,
		LongOrShortAreTheSame = 0x80000,
		/// <summary>
		/// OSCILLATOR (0x100000) and Oscillator (2) are different values, as are expectation
		/// (0x1000000) and Expectation (6).
		/// </summary>
		OSCILLATOR = 0x100000,
		Save = 0x200000,
		TrendIndicator = 0x400000,
		ValuesY = 0x800000,
		expectation = 0x1000000,
		moneyFlow = 0x2000000,
		technical = 0x4000000
	}

	/// <summary>
	/// The names of the later code stand for the declared values where they mean the same thing
	/// (Indicator.Evaluate and IndEvaluator switch on different names of the same kinds).
	/// </summary>
	public enum IndicatorType
	{
		OHLCV,
		BuiltIn,
		FunctionOf,
		Composed,
		Expectation,
		EconomyGlobals,
		/// <summary>
		/// Each alias has the same value as its target, so the two compare equal. A switch cannot
		/// list both as case labels.
		/// </summary>
		ohlcv = OHLCV,
		CompanyData = OHLCV,
		built_in_base = BuiltIn,
		built_in_function_of = FunctionOf,
		composed = Composed,
		EconomyGlobal = EconomyGlobals,
		economyGlobalNotNecessaryForAll = EconomyGlobals,
		errornite = EconomyGlobals,
		/// <summary>
		/// predefined is pinned to 6, one past EconomyGlobals, and Quote follows at 7. The aliases
		/// above take no numbers of their own.
		/// </summary>
		predefined = 6,
		Quote
	}

	public enum ListViewYearEnum {Share, Quote, Year}

	public enum MarketTypes {SHARE, INDICES, FUTURE}

	public delegate void ObjectChangedEvent(object sender, ObjectChangedEventArgs e);

	/// <summary>
	/// Add, Subtract, Multiply and Divide reuse the values 0 to 3 of plus to quotient. Either name
	/// reads the same stored value.
	/// </summary>
	public enum Operators {plus, minus, times, quotient, Add = plus, Subtract = minus, Multiply = times, Divide = quotient}

	public enum PrognosisListViewEnum
	{
		Share,
		Date,
		Quote,
		/// <summary>
		/// Share, Date and Quote take 0 to 2, so IndicatorN has the value N+2 (Indicator10 is 12).
		/// </summary>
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

	public enum ProgramModes {Realtime, UserTrade, Simulation, Chart, Academic, DEPOT, Productional, PortfolioMode}

	public enum RangeType
	{
		SharePrice,
		Volume,
		VolumeExpectationOrTrend,
		ExpectationOrTrend,
		Range0_100,
		Absolute,
		Both,
		CenteredMinMax,
		DrawOutside,
		Equal,
		FloatingAuto,
		Higher,
		NoRange,
		OnChart,
		PriceRange,
		PriceSpaceCurrent,
		Relative,
		Separate,
		Volatility,
		sameAsOwnSharetype
	}

	public enum ShareDataType {OPEN, HIGH, LOW, CLOSE, VOLUME}

	public delegate void TickEvent(object sender, TickEventArgs e);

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

	public enum TradeEventType {Neutral, Investing, Loose, Win, Failure, Loss, Success, TP_TRADE}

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

	public enum TradeMoneyType
	{
		TradeWithAllMoney,
		TradeWith10000,
		TradeOneShare,
		TradeWith10000AllTheTime,
		AllMoney,
		SECUTIRITYTYPE_MONEY,
		P_TRADE_MONEY_TYPE_MAX,
		P_TRADE_MONEY_TYPE_ONE_SHARE,
		P_TRADE_MONEY_TYPE_PERIODIC_INVEST,
		P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE,
		CapitalOfEachShareDevided,
		CapitalOfPortfolioDevidedByNumberOfShares,
		IndexAndAllInvestments
	}

	public enum TradeSystemFiles {Trade, TradeShortSell, Normal, NorvolioTradeSystemDataFile, Short, ShortSell}

	/// <summary>
	/// Nothing is at 13, so adding a member before it changes its value.
	/// </summary>
	public enum TradeType
	{
		/// <summary>
		/// Values follow declaration order without gaps, so Buy is 0 and also the value of an unset
		/// field, and NoChanges is 36.
		/// </summary>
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
		Nothing,
		BuyAndSell,
		BuyNowBecauseOfOldTrade,
		ChangeOldBuyOrSellTrade,
		NoTrade,
		ShortBuy,
		ShortBuyLong,
		ShortSell,
		ShortSellLong,
		NoMoney,
		TP_BUY,
		TP_BUY_ONE_SHARE_ONLY,
		TP_BUY_PERIODIC_INVEST,
		TP_BUY_PORTFOLIO_GIVEN_SHARE,
		TP_BUY_SHORT_SELL,
		TP_BUY_STOP_LOSS,
		TP_POSSIBLE,
		TP_SELL,
		TP_SELL_SHORT_SELL,
		TP_SELL_STOP_LOSS,
		TP_SELL_STOP_LOSS_DYNAMIC,
		TP_SELL_STOP_WIN,
		TP_SELL_TRADE_MONEY,
		NoChanges
	}

	public enum TradeWriteModes
	{
		/// <summary>
		/// OnlyTrade is 0, so an unset field holds OnlyTrade, while Default is 19.
		/// </summary>
		OnlyTrade,
		EachTradeStep,
		EndResultShare,
		EndResultPortfolio,
		EndResultShareInFile,
		/// <summary>
		/// Nothing (5), NoOutput (8), NOTWrite (12), TW_NOTHING (14) and NoWriting (20) are
		/// distinct values. A comparison with one does not match the others.
		/// </summary>
		Nothing,
		BuySell,
		DecisionAndTradeCharts,
		NoOutput,
		OptimMeanDev,
		SimpleTradeEvents,
		SimulationAll,
		NOTWrite,
		TW_ADD_TRADE_EVENTS,
		TW_NOTHING,
		TW_UPDATE_INDICATOR,
		WriteExcelSheetForTest,
		WriteSimulationResult,
		WriteTrade,
		Default,
		NoWriting,
		PerformanceAndHitTest,
		SimulateBestOnly
	}
}
