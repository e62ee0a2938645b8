/*
 * TradeStep simulates trading for either one data item (a share) or a whole portfolio, depending
 * on which constructor built it, and many members branch on whether dataItem is set. Reset,
 * reached through Init or ResetDatesFromQuotes, sets the starting money, cost parameters, per-year
 * collections and trade-event list, and ResetDatesFromQuotes also takes the date window from the
 * quote collection; call one of them before reading any figures. Value and performance figures are
 * computed on demand from the close at dateIndex, the share count, the cash and the start money,
 * and portfolio instances sum or average over each item's own TradeStep. Moving Date into early
 * January of a later year records the previous year's figures, and CreateListPerYearCollection
 * averages those per-item records into the portfolio's collections.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using CUtil;
using System.Diagnostics;
using System.Xml.Serialization;

namespace CStock
{
	/// <summary>
	/// Instances built from a data item leave portfolio null, and instances built from a portfolio
	/// leave dataItem null, so members that dereference one of them work only for that kind of
	/// instance.
	/// </summary>
	public class TradeStep : ITradeStep
	{
		protected bool intraday= false;
		protected int tradeSystemIndex;
		protected DateTime currentDate;
		protected string indicatorsString;
		protected int dateIndex;
		/// <summary>
		/// Per-share budget; Reset sets it back to 10000 except in IndexAndAllInvestments mode,
		/// where it becomes the first close.
		/// </summary>
		protected double maxMoneyForBuyPerShare = 10000;
		protected double prognosis= 0;
		protected bool buySellOccurs = false;
		protected double transactionCosts= 0;
		/// <summary>
		/// money is the current cash; moneyStart is the baseline WinLoss subtracts for a single
		/// item.
		/// </summary>
		protected double money= 0, moneyStart = 0;
		protected int numberOfShares= 0;
		protected double bankingCosts = 0;
        protected double bankingCostsPercentage;
		protected int numberOfSharesTraded= 0;
		protected double totalBankingCosts = 0; 
		private double indicatorValue = 0;
		protected int dateMinIndex;
		protected int dateMaxIndex;
		protected DateTime dateMin;
		protected DateTime dateMax;
		protected bool indicatorsEvaluated = false;
		private ArrayList prognosisAll = null;
		protected ArrayList tradeEvents = null;
		protected double moneyStartPortfolio = 0;
		protected double quoteShareLastTrade = 0;
		protected TradeType tradeType;
		private IIndicators indicatorsSell = null;
		private IIndicators indicatorsBuy = null;
		protected TradeWriteModes tradeWriteMode;
		protected double maxMoneyForBuyPerPortfolio = 0;
		protected IPortfolio portfolio;
		protected double quoteShareMaxSinceLastTrade;
		protected double quoteShareMinSinceLastTrade;
		/// <summary>
		/// Year-start baselines read by PerformanceOfLastYear and overwritten with the current
		/// total each time a year is recorded.
		/// </summary>
		protected double moneyAtYearStartPerShare =0;
		protected double moneyAtYearStartPerPortfolio =0;
		/// <summary>
		/// Any value of zero or below makes PerformanceRelativeOfLastYear fall back to
		/// QuoteShareInitial, so the -1E6 that Reset stores acts as a "not yet set" marker.
		/// </summary>
		protected double quoteShareAtYearStart;
		protected  NameObjectCollection performancePerYearCollection;
		protected NameObjectCollection performanceBuyAndHoldPerYearCollection;
		protected NameObjectCollection performanceRelativePerYearCollection;
		public TradeType tradeTypePossible;
		protected string lastYear;
		protected bool futuresTrade = false;

		protected double minimalTransactionCost;
		protected double constSingleTransactionPercentageCost;
		protected double minmalTransactionAmount;
		protected double maximalTransactionCost;
		protected double tradeStopLossDynamicLimit;
		protected TradeMoneyType tradeTypeMoney;
		protected bool tradeSimulationInitiaded = false;
		protected ITradeSystem tradeSystem;
		protected ITradeSystem tradeSystemForShortSell;
		/// <summary>
		/// Futures settings: ValueShares values each contract at futuresContractValue instead of at
		/// the quote.
		/// </summary>
		protected double futuresMoneyPerTick = 25;
		protected double futuresContractValue = 2000;
		protected double futuresBankCost =2;

		private IDataItem dataItem_SelectedForPortfolio;
		private IDataItem dataItem ;
		private ITrader trader;
		/// <summary>
		/// Added to the current close by CalcPerformanceTradeOneShare.
		/// </summary>
		protected double lastBuyTransaction=0;
		protected double winLoss;
		/// <summary>
		/// Item constructor; portfolio stays null, so the portfolio branches in the value and
		/// performance members are skipped.
		/// </summary>
		public TradeStep(IDataItem MyparentDataItem) 
		{
			dataItem = MyparentDataItem;
		}
		/// <summary>
		/// Portfolio constructor; dataItem stays null, so figures are aggregated over
		/// portfolio.DataItems.
		/// </summary>
		public TradeStep(IPortfolio MyPortf) 
		{
			portfolio = MyPortf;
		}
		/// <summary>
		/// Thin wrapper over Reset that always returns true.
		/// </summary>
		public bool Init(bool resetIndicators, TradeMoneyType tradeType, double shareQuoteInitial)
		{
			Reset(resetIndicators, tradeType, shareQuoteInitial);
			return true;

		}
		/// <summary>
		/// Reads the date of the first and last quote, so the collection is taken to be in date
		/// order; on a null or empty collection both dates become DateTime.MinValue and false is
		/// returned.
		/// </summary>
		protected bool GetOHLCTimeLimits(out DateTime dateMin, out DateTime dateMax, IListQuotes ohlc)
		{
			if(ohlc == null || ohlc.Count <=0)
			{
				dateMax = DateTime.MinValue;
				dateMin = DateTime.MinValue;
				return false;
			}
			dateMax = ohlc[ohlc.Count-1].DATE;
			dateMin = ohlc[0].DATE;
			return true;
		}
		/// <summary>
		/// Needs dataItem to be set. The DataClass is assigned before the quote check, so it stays
		/// assigned even when false is returned because there are no quotes.
		/// </summary>
		public bool ResetDatesFromQuotes(bool resetIndicators, IDataProvider dc, TradeMoneyType tradeType)
		{
			dataItem.DataClass = dc as IDataClass;
			DateTime dateMinQuotes, dateMaxQuotes;
			if(GetOHLCTimeLimits(out dateMinQuotes, out dateMaxQuotes, dc.QuoteCollection) == false)return false;
			double shareStartQuote = dc.QuoteCollection[0].CLOSEc;
			// Init must run before the date fields are set, because Reset sets dateIndex back to 0
			// and replaces tradeEvents. With 250 quotes the window becomes indexes 0 to 249.
			Init(resetIndicators, tradeType, shareStartQuote);
			DateMin = dateMinQuotes;
			DateMax = dateMaxQuotes;
			DateMinIndex = 0;
			DateMaxIndex = dc.QuoteCollection.Count - 1;
			// DateMin equals dateMin here, so the Date setter skips its year-change logic.
			Date = DateMin;
			DateIndex =	DateMinIndex;
			TradeEvents = new ArrayList();
			winLoss=0;
			return true;
		}
		/// <summary>
		/// Restores every simulation figure to its starting state. The transaction-cost limits are
		/// stored as negative numbers, and the float literals they come from carry slight binary
		/// rounding.
		/// </summary>
		public void Reset(bool resetIndicators, TradeMoneyType tradeType, double shareStartValue)
		{
			tradeTypeMoney = tradeType;

			minmalTransactionAmount =1000;
			maximalTransactionCost = -69.95f;
			minimalTransactionCost = -4.95f;
			constSingleTransactionPercentageCost = 0.25;
			money = 0;
			moneyStart = money;
			moneyStartPortfolio = money;	
			maxMoneyForBuyPerShare = 10000;
			tradeTypePossible = TradeType.NoTrade;
			performancePerYearCollection= new NameObjectCollection();
			performanceRelativePerYearCollection= new NameObjectCollection();
			performanceBuyAndHoldPerYearCollection = new NameObjectCollection();
			// Marker value that PerformanceRelativeOfLastYear replaces with the initial quote on
			// its first call.
			quoteShareAtYearStart = -1E6;
			moneyAtYearStartPerShare = maxMoneyForBuyPerShare;
			numberOfShares =0;
			winLoss = 0;
			this.tradeType = TradeType.NoTrade;
			totalBankingCosts=0;
			bankingCostsPercentage = 0.3f;
			transactionCosts=0;
			tradeEvents = new ArrayList();
			// When resetIndicators is false, the buy and sell indicator sets survive the reset.
			if (resetIndicators)
			{
				indicatorsBuy = null;
				indicatorsSell = null;
			}
			dateIndex = 0;
			if (portfolio != null ) {
				// The portfolio budget is half the per-share budget for each item; 4 items give
				// 0.5 * 10000 * 4 = 20000.
				maxMoneyForBuyPerPortfolio = 0.5 * maxMoneyForBuyPerShare * portfolio.DataItems.Count;
				moneyAtYearStartPerPortfolio = maxMoneyForBuyPerPortfolio;
			}
			tradeStopLossDynamicLimit = -10000;
			// In this mode every baseline becomes the first close, so the money tracks one unit of
			// the share; a first close of 50 makes money, moneyStart and both budgets 50.
			if(tradeType == TradeMoneyType.IndexAndAllInvestments)
			{
				money = shareStartValue;
				moneyStart = shareStartValue;
				moneyAtYearStartPerShare  = shareStartValue;
				moneyStartPortfolio = shareStartValue;
				maxMoneyForBuyPerShare = shareStartValue;
				maxMoneyForBuyPerPortfolio  = shareStartValue;
			}
			else
			{
				// In the other modes the cash and its baseline start at the per-share budget of
				// 10000.
				Money = MaxMoneyForBuyPerShare;
				MoneyStart = MaxMoneyForBuyPerShare;
			}
		}
		
		/// <summary>
		/// Position in portfolio.DataItems of the item whose DataClass is this step's DataClass,
		/// compared by ==; returns -1 when none matches. Needs portfolio to be set.
		/// </summary>
		public int DataClassIndex 
		{
			get 
			{

				for (int i = 0; i < portfolio.DataItems.Count; ++i) 
				{
					if ( portfolio.DataItems[i].DataClass == dataItem.DataClass ) 
					{
						return i;
					}
				}
				return -1;
			}
		}
		public IDataItem DataItem_SelectedForPortfolio
		{
			get	{return dataItem_SelectedForPortfolio;}
			set
			{
				dataItem_SelectedForPortfolio = value;
			}
		}

		/// <summary>
		/// Same search as DataClassIndex, but for DataItem_SelectedForPortfolio; returns -1 when
		/// none matches.
		/// </summary>
		public int DataItemSelected_Index_ForPortfolio
		{
			get 
			{

				for (int i = 0; i < portfolio.DataItems.Count; ++i) 
				{
					if ( portfolio.DataItems[i].DataClass == dataItem_SelectedForPortfolio.DataClass ) 
					{
						return i;
					}
				}
				return -1;
			}
		}
		public int TradeSystemIndex
		{
			get {return tradeSystemIndex;}
			set {tradeSystemIndex = value;}
		}


		/// <summary>
		/// Value of the open position: for futures, 3 contracts give 3 * 2000 = 6000 whatever the
		/// price; otherwise the share count times QuoteShare, the close at dateIndex.
		/// </summary>
		public double ValueShares
		{
			get
			{
				double myValue = 0;
				if(futuresTrade)
				{
					myValue = numberOfShares * futuresContractValue;
				}
				else
				{
					myValue = numberOfShares * this.QuoteShare;
				}
				return myValue;
				
			}
		}

		/// <summary>
		/// For an item: shares plus cash, rounded to cents. For a portfolio: the sum of each item's
		/// ValueTotal plus the portfolio's own cash. Any exception is reported through Debug.Assert
		/// and gives 0.
		/// </summary>
		public double ValueTotal
		{
			get
			{
				double myValue = 0;
				if(dataItem != null)
				{
					myValue = ValueShares + Money;
					myValue = Math.Round(myValue,2);
					return System.Convert.ToDouble(myValue);
				}
				try
				{
                    Debug.Assert(!(portfolio == null), "DataClass AND portfolio are not set in TradeStep");
					myValue = 0;
					if(portfolio != null)
					{
						for(int ind=0; ind < portfolio.DataItems.Count; ind++)
						{
							// The "as" cast gives null for an ITradeStep that is not a TradeStep;
							// the null reference exception that follows is caught below and gives
							// 0.
							TradeStep ts = portfolio.DataItems[ind].TradeStep as TradeStep;
							myValue += ts.ValueTotal;
						}
					}
					myValue = myValue + money;
					myValue = Math.Round(myValue,2);
					return System.Convert.ToDouble(myValue);
				}
				catch(Exception exc)
				{
					Debug.Assert(false, "Error calculating portfolio value " , exc.Message);
					return 0;
				}
			}
		}
		/// <summary>
		/// Close at dateMinIndex, the start of the window; the first quote is used instead while
		/// dateIndex is still before the window.
		/// </summary>
		public double QuoteShareInitial
		{
			get
			{
				IListQuotes quotes = null;
				if (dateIndex < dateMinIndex)
				{

					quotes = ((IDataProvider)dataItem.DataClass).QuoteCollection;
					return  quotes[0].CLOSEc;
				}

				quotes = ((IDataProvider)dataItem.DataClass).QuoteCollection;
				return  quotes[dateMinIndex].CLOSEc;
			}
		}

		/// <summary>
		/// harmonized per year
		/// </summary>
		public double PerformanceBuyAndHold_Share_PerYear
		{
			get
			{
				if(intraday) return 0;

                // Linear annualisation: 20 percent over 730 days gives 20 * 365 / 730 = 10. At
                // zero elapsed days it returns 0, so the division never runs.
                TimeSpan ts1 = Date - dateMin;
                int days1 = ts1.Days;
                if (days1 == 0) return 0;
                double perf = PerformanceBuyAndHold_Share * 365 / (days1);
                perf = Math.Round(perf, 2);
				return perf;
			}
		}
		/// <summary>
		/// Buy-and-hold gain in percent. For an item a close going from 40 to 50 gives 50 * 100 /
		/// 40 - 100 = 25; an initial quote of 0 gives 0.
		/// </summary>
		public double PerformanceBuyAndHold_Share
		{
			get
			{
				double dival = 0;
				double ValueTotalBase = 0;
				double ValueTotal = 0;
				if(dataItem != null)
				{	
					double quote1 = this.QuoteShareInitial;

					if (quote1 == 0) 
					{
						dival = 100;

					} 
					else 
					{
						dival = this.QuoteShare * 100 / quote1;

					}
					dival = dival - 100;
					dival = Math.Round(dival,2);
					
					return dival;
				}
				// Portfolio buy-and-hold: buys about maxMoneyForBuyPerShare worth of each item at
				// its initial quote (10000 / 30 rounds to 333 shares), then compares the basket's
				// current value with its cost. An item with a zero initial quote shows a message
				// box and returns -9999.
				for(int ind=0; ind < portfolio.DataItems.Count; ind++)
				{
					TradeStep ts = portfolio.DataItems[ind].TradeStep as TradeStep;
					double c1 = ts.QuoteShareInitial;
					if(c1 > 0)
					{
						int numSharesBuy = System.Convert.ToInt32(this.maxMoneyForBuyPerShare / c1);
						ValueTotalBase += c1 * numSharesBuy;
						ValueTotal += ts.QuoteShare * numSharesBuy;
					}
					else
					{
						MessageBox.Show("SW Error : Initial quote values for shares are incorrect (0) ");
						return -9999;
					}
				}

				dival = ValueTotal * 100 / ValueTotalBase;
				dival = dival - 100;
                dival = Math.Round(dival, 2);
				return dival;
			}
			
		}

		/// <summary>
		/// Shows only the time for intraday data and only the date otherwise.
		/// </summary>
		public string DateDisplay
		{
			get
			{
				DateTime dt = currentDate;
				if (intraday) 
				{
					return dt.ToShortTimeString();
				} else {
					return dt.ToShortDateString();
				}
			}
		}

		/// <summary>
		/// When the new date is in January of a later year than dateMin, reading
		/// PerformanceRelativeOfLastYear records the previous year's figures. The result is
		/// discarded; the read is made only for its side effects.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return currentDate;
			}
			set
			{
				currentDate = value;
				if(value != dateMin)
				{
					if (dateMin.Year < currentDate.Year)  //new year has started
					{
                        double perfRelativeOfLastYear;
						if (value.Month == 1)
						{
							lastYear = (Date.Year-1).ToString();
							// January 1 always records. Days 2 to 4 record only when the year is
							// not yet in the collection, which covers data with no quote on
							// January 1.
							if(value.Day == 1)perfRelativeOfLastYear = PerformanceRelativeOfLastYear;
							if(value.Day < 5)
							{
								if(!performancePerYearCollection.Contains(lastYear))perfRelativeOfLastYear = PerformanceRelativeOfLastYear;
							}
						}
					}	
					
				}
			}
		}

		public double TradeStopLossDynamicLimit
		{
			get { return tradeStopLossDynamicLimit;}
			set { tradeStopLossDynamicLimit = value;}
		}
		public string IndicatorsString
		{
			get {return indicatorsString; }
			set {indicatorsString = value;}
		}
		/// <summary>
		/// In IndexAndAllInvestments mode the stored winLoss is returned (the setter rounds it to
		/// two digits); otherwise it is derived, e.g. ValueTotal 10500 minus start money 10000
		/// gives 500.
		/// </summary>
		public double WinLoss
		{
			get
			{
				if(tradeTypeMoney == TradeMoneyType.IndexAndAllInvestments) return winLoss;
				double dval = ValueTotal;
				if(dataItem != null)
				{
					return  dval - moneyStart;
				}
				return dval - moneyStartPortfolio;
			}
			set
			{
				winLoss = FormatNumbers.FormatDoubleWithTwoDigits(value);
			}
		}
		/// <summary>
		/// Plain average of every item's Performance, so each item counts the same whatever its
		/// size.
		/// </summary>
		public double CalcPortfolioPerformance_TradeOneShare()
		{
			if(portfolio != null)
			{
				double val = 0;
				for(int i=0; i < portfolio.DataItems.Count; i++)
				{
					IDataItem dataItem1 = portfolio.DataItems[i];
					val += dataItem1.TradeStep.Performance;
				}
				val = val / portfolio.DataItems.Count;
				val = Math.Round(val, 2);
				return val;
			}
			return 0;
		}
		/// <summary>
		/// For an item: winLoss plus the close at Date plus lastBuyTransaction, as a percent of
		/// moneyStart, with no 100 subtracted. With moneyStart 50, winLoss 2, close 52 and
		/// lastBuyTransaction -50 the result is (2 + 2) * 100 / 50 = 8. A portfolio falls back to
		/// the average over its items.
		/// </summary>
		private double CalcPerformanceTradeOneShare()
		{
			try
			{
				if(dataItem != null)
				{
					

					double MoneyStart1 = moneyStart;
					// The quote collection is indexed by Date here; any exception is caught below
					// and gives 0.
					double ValueTotaltmp = ((IDataProvider)dataItem.DataClass).QuoteCollection[Date].CLOSEc + lastBuyTransaction;
					double performance1 =  (winLoss+ValueTotaltmp) * 100 / MoneyStart1;
					performance1 = Math.Round(performance1,2);
					return performance1;
				}
				else
				{
					return CalcPortfolioPerformance_TradeOneShare();
				}
			}
			catch(Exception exc)
			{
				string ident = "";
				if(dataItem != null)ident = dataItem.ID;
				else ident = portfolio.ID;
				Debug.Assert(false, "Error calculating Performance for : "  + ident + "; " + exc.Message);
				return 0;
			}
		}
		/// <summary>
		/// IndexAndAllInvestments mode uses the one-share formula; every other mode compares
		/// ValueTotal with the budget.
		/// </summary>
		public double Performance
		{
			get
			{
				if(tradeTypeMoney == TradeMoneyType.IndexAndAllInvestments)
				{
					return CalcPerformanceTradeOneShare();
				}
				else
				{
					return CalcPerformance();
				}
			}
		}
		/// <summary>
		/// Gain of ValueTotal over the budget in percent: 11000 against 10000 gives 10. A total
		/// below 0.1 returns 0 instead of about -100.
		/// </summary>
		private double CalcPerformance()
		{
			try
			{
				double MoneyStart1 = ValueTotal;
				if(MoneyStart1 < 0.1) return 0;
				double performance1;
					if(dataItem != null)
					{
						performance1 = MoneyStart1 * 100 / maxMoneyForBuyPerShare;
					}
					else
					{
						performance1 = MoneyStart1 * 100 / maxMoneyForBuyPerPortfolio;
					}
					double valSStop = performance1 - 100;
				valSStop = Math.Round(valSStop,2);
				return valSStop;
			}
			catch(Exception exc)
			{
				string ident = "";
				if(dataItem != null)ident = dataItem.ID;
				else ident = portfolio.ID;
				Debug.Assert(false, "Error calculating Performance for : "  + ident + "; " + exc.Message);
				return 0;
			}
		}

		/// <summary>
		/// Percent change of fTotal against the year-start value: 11000 against 10000 gives 10. The
		/// three named modes compute the same figure; the default divides by the per-share budget
		/// instead.
		/// </summary>
		private double CalculatePerfLastYear(double fTotal)
		{
			double performance1  = 0.0;
			switch(tradeTypeMoney)
			{
				case (TradeMoneyType.IndexAndAllInvestments):
					double val = fTotal - moneyAtYearStartPerShare;
					performance1 = val * 100 / moneyAtYearStartPerShare;
					break;
				case (TradeMoneyType.CapitalOfEachShareDevided):
					double valc = fTotal - moneyAtYearStartPerShare;
					performance1 = valc * 100 / moneyAtYearStartPerShare;
					break;
				case (TradeMoneyType.CapitalOfPortfolioDevidedByNumberOfShares):
					double valp = fTotal - moneyAtYearStartPerShare;
					performance1 = valp * 100 / moneyAtYearStartPerShare;
					break;
				default:
					double valc1 = fTotal - moneyAtYearStartPerShare;
					performance1 = valc1 * 100 / maxMoneyForBuyPerShare;
					break;
			}
			return performance1;			
		}
		/// <summary>
		/// Reading this has side effects: it adds an entry keyed by the previous year and moves the
		/// year-start baseline to the current total. It must therefore be read once per year
		/// change; a second read adds another entry showing only the change since the first.
		/// </summary>
		protected double PerformanceOfLastYear
		{
			get
			{
				double performance1;
				double fTotal = ValueTotal;
				double val;
				if(dataItem != null)
				{
					performance1 = CalculatePerfLastYear(fTotal);
					moneyAtYearStartPerShare = fTotal;
				}
				else
				{
					val = fTotal - moneyAtYearStartPerPortfolio;
					performance1 = val * 100 / maxMoneyForBuyPerPortfolio;
					moneyAtYearStartPerPortfolio = fTotal;
				}
				val = Math.Round(performance1, 2);
				performancePerYearCollection.Add(Date.Year-1,val);
				return val;
			}
		}
		/// <summary>
		/// For an item: the buy-and-hold change since the year-start quote (40 to 44 gives 10) is
		/// recorded and the baseline moves to the current quote; the strategy's yearly figure (say
		/// 15) is then read and the difference, 5, is recorded as relative.
		/// </summary>
		protected double PerformanceRelativeOfLastYear
		{
			get
			{
				double performance1;
				if(dataItem != null)
				{
					if (quoteShareAtYearStart <= 0) quoteShareAtYearStart = this.QuoteShareInitial;
					if(quoteShareAtYearStart == 0)
					{
						performance1 = 100;
						quoteShareAtYearStart = this.QuoteShare;
					}
					else
					{
						performance1 = this.QuoteShare * 100 / quoteShareAtYearStart;
						quoteShareAtYearStart = this.QuoteShare;
					}
					performance1 = performance1 - 100;
					performance1 = Math.Round(performance1 ,2);
					performanceBuyAndHoldPerYearCollection.Add(Date.Year-1,performance1);
					// Buy-and-hold must be computed before this read, because
					// PerformanceOfLastYear resets its own baseline and adds its own entry.
					performance1 = this.PerformanceOfLastYear - performance1;
					performance1 = Math.Round(performance1 ,2);
					performanceRelativePerYearCollection.Add(Date.Year-1,performance1);
					return performance1 ;
				}

				// Portfolio: uses the same equal-money basket as PerformanceBuyAndHold_Share,
				// measured from the initial quotes rather than from the year start; items with a
				// zero initial quote are skipped.
				double ValueTotalBase = 0;
				double ValueTotal = 0;
				for(int ind=0; ind < portfolio.DataItems.Count; ind++)
				{
					TradeStep ts = portfolio.DataItems[ind].TradeStep as TradeStep;
					if(ts.QuoteShareInitial != 0)
					{
						int numSharesBuy = System.Convert.ToInt32(maxMoneyForBuyPerShare / ts.QuoteShareInitial);
						ValueTotalBase += ts.QuoteShareInitial * numSharesBuy;
						ValueTotal += ts.QuoteShare * numSharesBuy;
					}
				}

				performance1 = ValueTotal * 100 / ValueTotalBase;
				performance1 = performance1 - 100;
				performance1 = Math.Round(performance1,2);
				performanceBuyAndHoldPerYearCollection.Add(Date.Year-1,performance1);
				performance1 = this.PerformanceOfLastYear - performance1;
				performance1 = Math.Round(performance1 ,2);
				performanceRelativePerYearCollection.Add(Date.Year-1,performance1);
				return performance1 ;
			}
		}


		/// <summary>
		/// Same linear annualisation as the buy-and-hold per-year figure, applied to Performance; 0
		/// for intraday data or zero elapsed days.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore] public double PerformancePerYear
		{
			get
			{
				if(intraday) return 0;
                TimeSpan ts1 = Date - dateMin;
                int days1 = ts1.Days;
                if (days1 == 0) return 0;
                double perf = Performance * 365 / (days1);
                perf = Math.Round(perf, 2);
				return perf;
			}
		}
		/// <summary>
		/// Performance for intraday data, 0 otherwise.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore] public double PerformanceIntraday
		{
			get
			{
				if(intraday)
				{
					return Performance;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Needs at least two trade events; the second-to-last event's Quote is the reference value
		/// and the last event receives the result. Example: total 10200 against 10000 after 73 days
		/// gives 200 * 365 / 73 = 1000, which is 10 percent of the 10000 budget and is marked
		/// Success.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]public double PerformanceOfLastTrade
		{
			get
			{
				double fTotal = ValueTotal;
				double perf= 0;
				TradeEvent teMoney = null;
				TradeEvent te = null;
				if(this.TradeEvents.Count > 1 )
				{
					teMoney = TradeEvents[TradeEvents.Count-2] as TradeEvent;
					te = TradeEvents[TradeEvents.Count-1] as TradeEvent;
				}
				if(teMoney == null){return 0;}
				TimeSpan ts = Date - teMoney.Date;

				double dival = fTotal - teMoney.Quote;
				switch(this.tradeType)
				{
					case(TradeType.ShortBuy):
						// For short trades a falling value counts as a gain, so the sign is
						// flipped.
						dival = -dival;
						break;
					case(TradeType.ShortBuyLong):
						dival = -dival;
						break;
					case(TradeType.BuyAndSell):
						break;
				}
				// Under one full day the result stays 0 and the last event is left unchanged.
				if(ts.Days >0)
				{
					double dpos = dival * 365 / ts.Days;
					perf = dpos * 100 / maxMoneyForBuyPerShare;
					te.TradeSuccessInPercent = perf;
					SetTradeEventType(perf, te);
				}
				return perf;
			}
		}
		/// <summary>
		/// Above 5 percent is Success and above 0 is Neutral, so exactly 5 is Neutral. At 0 or
		/// below a Buy becomes Loss, the listed short and change types keep their current type, and
		/// any other type becomes Failure.
		/// </summary>
		private void SetTradeEventType(double percent, TradeEvent eventCurrent)
		{
			if(percent > 5 ){eventCurrent.TradeEventType = TradeEventType.Success; return;}
			if(percent > 0 ){eventCurrent.TradeEventType = TradeEventType.Neutral; return;}
			switch(this.tradeType)
			{
				case(TradeType.Buy):
					eventCurrent.TradeEventType = TradeEventType.Loss;
					break;
				case(TradeType.ShortSell):
					break;
				case(TradeType.ShortSellLong):
					break;
				case(TradeType.ChangeOldBuyOrSellTrade):
					break;
				case(TradeType.BuyNowBecauseOfOldTrade):
					break;
				case(TradeType.ShortBuy):
					break;
				case(TradeType.ShortBuyLong):
					break;
				default :
					eventCurrent.TradeEventType = TradeEventType.Failure;
					break;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public NameObjectCollection PerformancePerYearCollection
		{
			get {return performancePerYearCollection;}
		}
		public NameObjectCollection PerformanceRelativePerYearCollection
		{
			get {return performanceRelativePerYearCollection;}
		}
		public NameObjectCollection PerformanceBuyAndHoldPerYearCollection
		{
			get {return performanceBuyAndHoldPerYearCollection;}
		}
		/// <summary>
		/// Strategy performance minus buy-and-hold, in percentage points: 20 against 12 gives 8.
		/// </summary>
		public double PerformanceRelative
		{
			get
			{
				double dif;
				double perf = PerformanceBuyAndHold_Share;
				double per2 = Performance;
				dif = per2 - perf;
				dif = Math.Round(dif,2);
				return dif;
			}
		}
		/// <summary>
		/// Unlike the other per-year figures, this one annualises over the whole window from
		/// dateMin to dateMax instead of the time elapsed up to Date.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore] 
		public double PerformanceRelativePerYear
		{
			get
			{
				if(intraday) return 0;
				TimeSpan ts1 = dateMax - dateMin;
                int days1 = ts1.Days;
                double perf = PerformanceRelative * 365 / (days1);
				perf = Math.Round(perf,2);
				return perf;
			}
		}

		/// <summary>
		/// Compares the strategy (per2) with buy-and-hold (perf). B&amp;H 10 and strategy 20 give
		/// 2; B&amp;H -10 and 5 give 15; B&amp;H -10 and -5 give 0.5; B&amp;H 10 and -5 give -10;
		/// B&amp;H 0 returns the strategy figure unchanged.
		/// </summary>
		public double PerformanceRelativeFactor
		{
			get
			{
				double fact = 0;
				double perf = PerformanceBuyAndHold_Share;
				double per2 = Performance;
				if(perf == 0)
				{
					fact = per2/1;
				}
				else 
				{
					if(perf < 0)
					{
						if(per2 > 0)
						{
							fact = per2 - perf;
						}
						else
						{
							fact = per2 / perf;
						}

					}
					else
					{
						if(per2 < 0)
						{
							fact = -perf;
						}
						else
						{
							fact = per2 / perf;
						}

					}

				}
				fact = Math.Round(fact,2);
				return fact;
			}
		}
		public int DateIndex
		{
			get
			{
                // A negative index is resolved on demand by looking up the current Date in the
                // quotes; only negative values are recomputed.
                if (dateIndex < 0 )
                { 
                    dateIndex = ((IDataProvider)dataItem.DataClass).QuoteCollection.IndexOf(this.Date);
                }
				return dateIndex;
			}
			set
			{
				
				if(dateIndex != value)
				{
					dateIndex = value;
				}
			}
		}
		public int DateMinIndex
		{
			get	{return dateMinIndex;}
			set	{dateMinIndex = value;}
		}

		public int DateMaxIndex
		{
			get
			{
				return dateMaxIndex;
			}
			set
			{
				dateMaxIndex = value;
			}
		}

		public double Prognosis
		{
			get 
			{
				return prognosis;
			}
			set
			{
				prognosis= value;
			}
		}

		public ArrayList PrognosisAll
		{
			get
			{
				return prognosisAll;
			}
			set
			{
				prognosisAll = value;
			}
		}

		public ArrayList TradeEvents
		{
			get
			{
				return tradeEvents;
			}
			set
			{
				tradeEvents = value;
			}
		}

		public bool BuySellOccurs
		{
			get {return buySellOccurs;}
			set {buySellOccurs = value;}
		}

		public bool Intraday
		{
			get {return intraday;}
			set {intraday = value;}
		}
		public double TransactionCosts
		{
			get
			{
				return transactionCosts;
			}
			set
			{
				transactionCosts = value;
			}
		}
		public double LastBuyTransaction
		{
			get
			{
				return lastBuyTransaction;
			}
			set
			{
				lastBuyTransaction = value;
			}
		}

		public double Money
		{
			get
			{
				money = Convert.ToDouble(Math.Round(money,2));
				return money;
			}
			set
			{
					money = value;
			}
		}

		public int NumberOfShares
		{
			get
			{
				if(dataItem != null)
				{
					return numberOfShares;
				}
				int valnumshares =0;
				for(int ind=0; ind < portfolio.DataItems.Count; ind++)
				{
					TradeStep ts = portfolio.DataItems[ind].TradeStep as TradeStep;
					valnumshares += ts.NumberOfShares;
				}
				return valnumshares;
			}
			set
			{
				numberOfShares = value;
			}
		}

		public double BankingCosts
		{
			get {return bankingCosts;}
			set {bankingCosts = value;}
		}
		public double BankingCostsPercentage
		{
			get {return bankingCostsPercentage;}
			set {bankingCostsPercentage = value;}
		}

		public int NumberOfSharesTraded
		{
			get {return numberOfSharesTraded;}
			set {numberOfSharesTraded = value;}
		}

		public double IndicatorValue
		{
			get {return indicatorValue;}
			set {indicatorValue = value;}
		}

		public double TotalBankingCosts
		{
			get {return totalBankingCosts;}
			set {totalBankingCosts = value;}
		}

		public bool IndicatorsEvaluated
		{
			get {return indicatorsEvaluated;}
			set {indicatorsEvaluated = value;}
		}

		public DateTime DateMin
		{
			get {return dateMin;}
			set {dateMin = value;}
		}

		public DateTime DateMax
		{
			get {return dateMax;}
			set {dateMax = value;}
		}
		
		/// <summary>
		/// True only when the quote at this item's current index carries exactly portfolioDate.
		/// Reading DateIndex first resolves a negative index; any exception returns false.
		/// </summary>
		public bool ShareDataAvailableForCurrentDate(DateTime portfolioDate)
		{
			try
			{
				if(DateIndex < 0) return false;
				IListQuotes quotes = null;
				quotes = ((IDataProvider)dataItem.DataClass).QuoteCollection;
				DateTime dt = quotes[dateIndex].DATE;
				if(dt == portfolioDate)
				{
					return true;
				}
				return false;
			}
			catch(Exception exc)
			{
				Debug.Assert(false, "Error in ShareDataAvailableForCurrentDate: " + exc.Message);
				return false;
			}
		}
		public double MoneyStartPortfolio
		{
			get {return moneyStartPortfolio;}
			set {moneyStartPortfolio = value;}
		}

		public double MoneyStart
		{
			get {return moneyStart;}
			set {moneyStart = value;}
		}

		/// <summary>
		/// A portfolio returns its total value as its "quote", so the buy-and-hold formulas treat
		/// that total as the price. An item with a negative index gets -100.
		/// </summary>
		public double QuoteShare
		{
			get
			{
				if (portfolio!=null) return ValueTotal;
				if(dateIndex >=0)return GetQuoteForIndex(dateIndex);
				return -100;
			}
		}

		/// <summary>
		/// An index past the end is reported and clamped to the last quote; a negative index gives
		/// 0.
		/// </summary>
		protected double GetQuoteForIndex(int ind)
		{
            IListQuotes quotes = ((IDataProvider)dataItem.DataClass).QuoteCollection;
            if (ind >= quotes.Count)
            {
                Debug.Assert(false, "False date index with share " + dataItem.DataClass.Name);
                ind = quotes.Count - 1;
            }
            if (ind < 0) return 0;
		    return quotes[ind].CLOSEc;
		}
		/// <summary>
		/// Close of the day before dateIndex; at index 0 this becomes index -1, which gives 0.
		/// </summary>
		public double QuoteLastDay
		{
			get {return GetQuoteForIndex(dateIndex-1);}
		}

		public double QuoteShareLastTrade
		{
			get {return quoteShareLastTrade;}
			// Setting the trade price also resets the running highest and lowest quotes since the
			// trade to that price.
			set 
			{
				quoteShareLastTrade = value;
				quoteShareMaxSinceLastTrade = value;
				quoteShareMinSinceLastTrade = value;
			}
		}
		public double QuoteShareMinSinceLastTrade
		{
			get {return quoteShareMinSinceLastTrade;}
			set {quoteShareMinSinceLastTrade = value;}
		}
		public double QuoteShareMaxSinceLastTrade
		{
			get {return quoteShareMaxSinceLastTrade;}
			set {quoteShareMaxSinceLastTrade = value;}
		}
		public TradeType TradeType	{get{return tradeType;}	set {tradeType = value;}	}
			
		public string TradeTypeDisplay
		{
			get	
			{
				// NoTrade is shown as "--".
				if(tradeType == TradeType.NoTrade) return "--";
				return tradeType.ToString();
			}
		}
		public bool TradeSimulationInitiaded
		{
			get
			{
				return tradeSimulationInitiaded;
			}
			set
			{
				tradeSimulationInitiaded = value;
			}
		}
		public TradeType TradeTypeMoneyPossible
		{
			get {return tradeTypePossible;}
			set {tradeTypePossible = value;}
		}
			
		public IIndicators IndicatorsSell
		{
			get {return indicatorsSell;}
			set {indicatorsSell = value;}
		}

		public IIndicators IndicatorsBuy
		{
			get {return indicatorsBuy;}
			set {indicatorsBuy = value;}
		}
		public TradeWriteModes TradeWriteMode
		{
			get {return tradeWriteMode;}
			set {tradeWriteMode = value;}
		}

		public ITradeSystem TradeSystem
		{
			get {return tradeSystem;}
			set {tradeSystem = value;}
		}
		/// <summary>
		/// Prefers the data item's name; ItemName below prefers the portfolio's name.
		/// </summary>
		public string NameItem
		{
			get 
			{
				if(dataItem != null) return dataItem.DataClass.Name;
				return portfolio.Name;
			}
		}

	

		public double MaxMoneyForBuyPerPortfolio
		{
			get{return maxMoneyForBuyPerPortfolio;}
			set{maxMoneyForBuyPerPortfolio = value;}
		}
		public double MaxMoneyForBuyPerShare
		{
			get{return maxMoneyForBuyPerShare;}
			set{maxMoneyForBuyPerShare = value;}
		}
		public double MinimalTransactionCost
		{
			get{return minimalTransactionCost;}
			set{minimalTransactionCost = value;}
		}
		public double MaximalTransactionCost
		{
			get{return maximalTransactionCost;}
			set{maximalTransactionCost = value;}
		}
		public double ConstSingleTransactionPercentageCost
		{
			get{return constSingleTransactionPercentageCost;}
			set{constSingleTransactionPercentageCost = value;}
		}
		public double MinmalTransactionAmount
		{
			get{return minmalTransactionAmount;}
			set{minmalTransactionAmount = value;}
		}

		/// <summary>
		/// Every two events count as one trade, and the percentage is computed in integer
		/// arithmetic: 6 events with 2 marked Success give 3 trades and 200 / 3 = 66.
		/// </summary>
		public int TradesSuccesfull
		{
			get{
				int numTrades = tradeEvents.Count/2;
				if(numTrades > 0)
				{
					int successTrades = 0;
					for(int k= 0; k < tradeEvents.Count; k++)
					{
						TradeEvent te = tradeEvents[k] as TradeEvent;
						if(te.TradeEventType == TradeEventType.Success)
						{
							successTrades ++;
						}
					}
					Double perf = (successTrades* 100)/numTrades;
					if(perf > 100)System.Diagnostics.Debug.WriteLine("Check TradesSuccesfull");
					return System.Convert.ToInt32(perf);
				}
				return 0;
			}
		}
		/// <summary>
		/// Two events per trade, with an odd count rounded down: 5 events give 2.
		/// </summary>
		public int TradesNumber
		{
			get
			{
				int numTrades = tradeEvents.Count/2;
				return numTrades;
			}
		}
		public bool FuturesTrade
		{
			get
			{
				return futuresTrade;
			}
			set
			{
				futuresTrade = value;
			}
		}

		public double FuturesMoneyPerTick
		{
			get
			{
				return futuresMoneyPerTick;
			}
			set
			{
				futuresMoneyPerTick = value;
			}
		}
		public double FuturesContractValue
		{
			get
			{
				return futuresContractValue;
			}
			set
			{
				futuresContractValue = value;
			}
		}

		public double FuturesBankCost
		{
			get
			{
				return futuresBankCost;
			}
			set
			{
				futuresBankCost = value;
			}
		}

		public ITrader Trader
		{
			get
			{
				return trader;
			}
			set
			{
				trader = value;
			}
		}
		public string ItemName
		{
			get 
			{
				if(portfolio != null)
				{
					return portfolio.Name;
				}
				return dataItem.DataClass.Name;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public ITradeSystem TradeSystemForShortSell
		{
			get {return tradeSystemForShortSell;}
			set {tradeSystemForShortSell = value;}
		}


		/// <summary>
		/// Sums the Money of every event whose ShareID is "MoneyTransfer" as the capital paid in,
		/// then returns the portfolio's gain on it in percent: 23000 on 20000 gives 15. With no
		/// transfers it returns 0.
		/// </summary>
		public double CalculatePerformance()
		{
			double newPortfolioTotal = 0;
			for(int i = 0; i < tradeEvents.Count; i++)
			{
				TradeEvent te = tradeEvents[i] as TradeEvent;
				if(te.ShareID=="MoneyTransfer")
					newPortfolioTotal += te.Money;
			}
			if(newPortfolioTotal != 0) newPortfolioTotal = (portfolio.Value_Total * 100/newPortfolioTotal) - 100;
			return newPortfolioTotal;
		}

		/// <summary>
		/// Portfolio only: rebuilds the three per-year collections as averages of the items' own
		/// collections.
		/// </summary>
		public void CreateListPerYearCollection()
		{
			this.performancePerYearCollection = new NameObjectCollection();
			this.performanceRelativePerYearCollection = new NameObjectCollection();
			this.performanceBuyAndHoldPerYearCollection = new NameObjectCollection();
			NameObjectCollection performanceYearCollectionMostCompleted = new NameObjectCollection();

			// find item that has most years of performance
			int minyear = 5000;
			// The item whose first key is the lowest year is used as the list of years, so each
			// item's first key is taken to be its earliest year.
			for(int i=0; i < this.portfolio.DataItems.Count; i++)
			{
				NameObjectCollection performanceYearCollection = 
					portfolio.DataItems[i].TradeStep.PerformancePerYearCollection;
				if(performanceYearCollection !=null && performanceYearCollection.Count > 0)
				{
					string stryear = performanceYearCollection.Keys[0];
					int year = System.Convert.ToInt32(stryear);
					if(year < minyear)
					{
						performanceYearCollectionMostCompleted = performanceYearCollection;
						minyear = year;
					}
				}
			}

			NameObjectCollection list = new NameObjectCollection();
			NameObjectCollection listrelative = new NameObjectCollection();
			NameObjectCollection listbuyandhold = new NameObjectCollection();
			NameObjectCollection listnumitems = new NameObjectCollection();

			// Each year from that list starts at zero; years that other items have but this list
			// lacks are left out.
			for(int j=0; j < performanceYearCollectionMostCompleted.Count; j++)
			{
				list[performanceYearCollectionMostCompleted.Keys[j]] = 0.0f;
				listbuyandhold[performanceYearCollectionMostCompleted.Keys[j]] = 0.0f;
				listrelative[performanceYearCollectionMostCompleted.Keys[j]] = 0.0f;
				listnumitems[performanceYearCollectionMostCompleted.Keys[j]] = 0;
			}

			// calculate average size of performance per year based on availability
			if(portfolio != null)
			{	
				for(int i=0; i < this.portfolio.DataItems.Count; i++)
				{
					ITradeStep ts = portfolio.DataItems[i].TradeStep;
					NameObjectCollection performanceYearCollection = 
						ts.PerformancePerYearCollection;
					NameObjectCollection performanceRelativeYearCollection = 
						ts.PerformanceRelativePerYearCollection;
					NameObjectCollection performanceBuyAndHoldYearCollection = 
						ts.PerformanceBuyAndHoldPerYearCollection;
					if(performanceYearCollection !=null && performanceYearCollection.Count > 0)
					{
						for(int j=0; j < performanceYearCollectionMostCompleted.Count; j++)
						{
							string yrx = performanceYearCollectionMostCompleted.Keys[j];
							if(performanceYearCollection[yrx] != null)
							{
								list[yrx] = Convert.ToDouble(list[yrx]) 
									+ Convert.ToDouble(performanceYearCollection[yrx]);
								listrelative[yrx] = Convert.ToDouble(listrelative[yrx]) 
									+ Convert.ToDouble(performanceRelativeYearCollection[yrx]);
								listbuyandhold[yrx] = Convert.ToDouble(listbuyandhold[yrx]) 
									+ Convert.ToDouble(performanceBuyAndHoldYearCollection[yrx]);
								listnumitems[yrx] = Convert.ToInt32(listnumitems[yrx]) +1;
							}
						}
					}
				}
			}
            // Each sum is divided by the number of items that had that year: 10 and 20 from two
            // items, with a third item lacking the year, give 15. Years with no contributing item
            // stay out of the final collections.
            for (int j = 0; j < list.Count; j++)
            {
                string yrx = list.Keys[j];
                int num = Convert.ToInt32(listnumitems[yrx]);
                if ((list[yrx] != null) && (num > 0))
                {
                    double dival = Convert.ToDouble(list[yrx]) / num;
                    dival = Convert.ToDouble(Math.Round(dival, 2));
                    list[yrx] = dival;
                    dival = Convert.ToDouble(listrelative[yrx]) / Convert.ToInt32(listnumitems[yrx]);
                    dival = Convert.ToDouble(Math.Round(dival, 2));
                    listrelative[yrx] = dival;
                    dival = Convert.ToDouble(listbuyandhold[yrx]) / Convert.ToInt32(listnumitems[yrx]);
                    dival = Convert.ToDouble(Math.Round(dival, 2));
                    listbuyandhold[yrx] = dival;
                    if (list[yrx] != null)
                    {
                        performancePerYearCollection[yrx] = list[yrx];
                    }
                    if (listrelative[yrx] != null)
                    {
                        performanceRelativePerYearCollection[yrx] = listrelative[yrx];
                    }
                    if (listbuyandhold[yrx] != null)
                    {
                        performanceBuyAndHoldPerYearCollection[yrx] = listbuyandhold[yrx];
                    }
                }
            }
		}
	}

}
