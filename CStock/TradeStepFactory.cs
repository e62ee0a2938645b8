using System;
using System.Windows.Forms;

using CUtil;
using CIndicators;

namespace CStock
{
	public class TradeStepFactory
	{
		private static bool bMultipleAssertionError = false;

		private static IProgramContext programContext = null;

		public TradeStepFactory()
		{
		}

		#region Trade Step

		/// <summary>
		/// The money type of the configuration under the names the trade steps decide on. The
		/// declared names stand for the same types: TradeWithAllMoney, AllMoney and the default
		/// SECUTIRITYTYPE_MONEY trade all money (P_TRADE_MONEY_TYPE_MAX), TradeWith10000 buys a
		/// portion of MaxMoneyForBuyPerShare (P_TRADE_MONEY_TYPE_ONE_SHARE), TradeOneShare one
		/// share (P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE) and TradeWith10000AllTheTime that portion on
		/// every buy signal (P_TRADE_MONEY_TYPE_PERIODIC_INVEST).
		/// </summary>
		private static TradeMoneyType MoneyTypeOfConfiguration()
		{
			TradeMoneyType moneyType = ProgramContext.Configuration.TradeMoneyType;
			switch (moneyType)
			{
				case TradeMoneyType.TradeWithAllMoney:
				case TradeMoneyType.AllMoney:
				case TradeMoneyType.SECUTIRITYTYPE_MONEY:
					return TradeMoneyType.P_TRADE_MONEY_TYPE_MAX;
				case TradeMoneyType.TradeWith10000:
					return TradeMoneyType.P_TRADE_MONEY_TYPE_ONE_SHARE;
				case TradeMoneyType.TradeOneShare:
					return TradeMoneyType.P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE;
				case TradeMoneyType.TradeWith10000AllTheTime:
					return TradeMoneyType.P_TRADE_MONEY_TYPE_PERIODIC_INVEST;
				default:
					return moneyType;
			}
		}

		private static void CheckAbort()
		{
			if (TradeSystemStaticFunctions.Abort)
			{
				ProgramContext.Configuration.TerminateAction = true;
			}
			else
				Application.DoEvents();
		}

		private static void AdjustDynamicStopLossLimit(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (ProgramContext.Configuration.TradeStopLossDynamic)
			{
				double CurrentValue = myTradeStep.QuoteShare;
				double PerformanceLastDay = CurrentValue - myTradeStep.QuoteLastDay;
				// Only a rising day can raise the trailing limit; on flat or falling days the
				// stored limit stays where it is.
				if (PerformanceLastDay > 0)
				{
					// The variable is reused to hold the new candidate limit, not a performance.
					// With a quote of 50 and 10 percent, the candidate is 45; it only replaces the
					// stored limit if it is higher, so the limit can ratchet up but never down
					// here.
					PerformanceLastDay = CurrentValue * (100 - ProgramContext.Configuration.TradeStopLossDynamicPercentage) / 100;
					if (PerformanceLastDay > myTradeStep.TradeStopLossDynamicLimit)
					{
						myTradeStep.TradeStopLossDynamicLimit = PerformanceLastDay;
					}
				}
			}
		}

		/// <summary>
		/// Be sure that some data errors do not cause a lot of dialog boxes - showing one error is enough
		/// </summary>
		private static void CheckMultipleAssertionErrorQuoteZero(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// Only the first of a run of zero quotes raises the assertion; a nonzero quote rearms
			// it. The flag is static, so it is shared by all shares being simulated.
			if (myTradeStep.QuoteShare == 0)
			{
				if (!bMultipleAssertionError)
					System.Diagnostics.Debug.Assert(false, "ShareQuote = 0 - error in data ?");
				bMultipleAssertionError = true;
			}
			else
				bMultipleAssertionError = false;
		}

		/// <summary>
		/// Set date and check if date exists
		/// </summary>
		private static bool GetValidDate(IDataItem myDataItem)
		{
			// DateOf is called before the bound check, so it is given an index that may already be
			// past the end of the quotes.
			myDataItem.TradeStep.Date = myDataItem.DataClass.DateOf(myDataItem.TradeStep.DateIndex);
			if (myDataItem.TradeStep.DateIndex >= myDataItem.DataClass.QuoteCollection.Count)
			{
				return false;
			}
			return true;
		}

		private static void SetDataFor_TradeStepStopWin(IDataItem myDataItem)
		{
			// Update info about maximum or minimum value - compared to last value
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (ProgramContext.Configuration.TradeStopWin)
			{
				// Maximum and minimum since the last trade are tracked relative to the last trade
				// quote; a quote equal to it changes neither.
				if (myTradeStep.QuoteShare > myTradeStep.QuoteShareLastTrade)
				{
					if (myTradeStep.QuoteShare > myTradeStep.QuoteShareMaxSinceLastTrade)
					{
						myTradeStep.QuoteShareMaxSinceLastTrade = myTradeStep.QuoteShare;
					}
				}
				else if (myTradeStep.QuoteShare < myTradeStep.QuoteShareLastTrade)
				{
					if (myTradeStep.QuoteShare < myTradeStep.QuoteShareMinSinceLastTrade)
					{
						myTradeStep.QuoteShareMinSinceLastTrade = myTradeStep.QuoteShare;
					}
				}
			}
		}

		public static void Step(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;

			// Checking for abort first lets the user stop a long run; otherwise pending window
			// messages are processed so the form stays responsive during the loop.
			CheckAbort();
			AdjustDynamicStopLossLimit(myDataItem);
			if (GetValidDate(myDataItem) == false)
				return;

			CheckMultipleAssertionErrorQuoteZero(myDataItem);
			SetDataFor_TradeStepStopWin(myDataItem);

			myTradeStep.IndicatorsString = string.Empty;

			// Either buy or sell
			if(StepBuy(myDataItem) == false)
				StepSell(myDataItem);
		}
		#region StepBuyHelper -- reduce size
		private static double Calculate_Buy_MoneyNecessary(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			double MyMoneyNecessary = 0;
			if (ProgramContext.Configuration.FuturesTrade)
			{
				// Futures - necessary money is the contract value and the variation margin must not be negative
				MyMoneyNecessary = myTradeStep.FuturesContractValue + myTradeStep.FuturesBankCost;
			}
			else
			{
				// when only minimal transaction possible - otherwise the quote value might be higher as myTradeStep.Money and the price is not updated when the value is calculated, thus there is a negative money, which is actually not true. It will all work out in tototal though.
				MyMoneyNecessary = myTradeStep.QuoteShare + myTradeStep.MinimalTransactionCost;
			}
			return MyMoneyNecessary;
		}
		private static bool BuyOccured(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			Evaluate_NumberOfShares_Buy(myDataItem);
			if (myTradeStep.NumberOfSharesTraded != 0)
			{
				Step_TradeEvaluations(myDataItem, false);
				return true;
			}
			return false;
		}
		private static bool StopLossOccured(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			myTradeStep.TradeType = TradeType.TP_BUY_STOP_LOSS;
			// Closing the whole short: NumberOfShares is negative, so the traded number is
			// positive, a buy back.
			myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
			Step_TradeEvaluations(myDataItem, false);
			return true;
		}
		private static bool Check_Buy(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// Buy for all money
			if (myTradeStep.TradeType != TradeType.TP_POSSIBLE)
			{
				if (BuyOccured(myDataItem)) return true;
			}
			return false;
		}
		private static bool Check_Buy_StopLoss(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (myTradeStep.NumberOfShares < 0 && ProgramContext.Configuration.TradeStopLoss)
			{
				// Closing a short position: the ratio compares today's quote to the quote of the
				// last trade. With a 10 percent limit, a short opened at 100 is closed once the
				// quote passes 110, since 110.5 / 100 = 1.105 > 1.10.
				if (myTradeStep.QuoteShare / myTradeStep.QuoteShareLastTrade > (1 + ProgramContext.Configuration.TradeStopLossPercentage / 100.0))
				{
					return StopLossOccured(myDataItem);
				}
			}
			return false;
		}
		#endregion
		/// <summary>
		/// For scheme see doc
		/// </summary>
		/// <returns>true, if bought</returns>
		private static bool StepBuy(IDataItem myDataItem)
		{
			double MyMoneyNecessary = Calculate_Buy_MoneyNecessary(myDataItem);
			EvaluateBuyConditions(myDataItem, MyMoneyNecessary);
			// A normal buy signal takes priority; the stop loss on a short is only checked when no
			// buy happened.
			if (Check_Buy(myDataItem)) return true;
			else if (Check_Buy_StopLoss(myDataItem)) return true;
			else
				if (Check_Buy_StopLoss(myDataItem)) return true;
			return false;
		}
		#region StepSellHelper -- reduce size
		private static bool Check_Sell(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (myTradeStep.TradeType != TradeType.TP_POSSIBLE)
			{
				Evaluate_NumberOfShares_Sell(myDataItem);
				return true;
			}
			return false;
		}
		private static bool Check_Sell_StopLoss(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (ProgramContext.Configuration.TradeStopLoss)
			{
				// For a long position the ratio is inverted, so a drop from 100 to 90 gives 100 /
				// 90 = 1.11, which exceeds a 10 percent limit of 1.10 and triggers the stop loss.
				if (myTradeStep.QuoteShareLastTrade / myTradeStep.QuoteShare > (1 + ProgramContext.Configuration.TradeStopLossPercentage / 100.0))
				{
					myTradeStep.TradeType = TradeType.TP_SELL_STOP_LOSS;
					myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
					Step_TradeEvaluations(myDataItem, false);
					return true;
				}
			}
			return false;
		}
		private static bool Check_Sell_StopWin(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (myTradeStep.NumberOfShares > 0 && ProgramContext.Configuration.TradeStopWin)
			{
				// Stop win sells a long position that has risen by the percentage since the last
				// trade: with 10 percent, bought at 100 it sells once the quote passes 110.
				if (myTradeStep.QuoteShare / myTradeStep.QuoteShareLastTrade > (1 + ProgramContext.Configuration.TradeStopWinPercentage / 100.0))
				{
					myTradeStep.TradeType = TradeType.TP_SELL_STOP_WIN;
					myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
					Step_TradeEvaluations(myDataItem, false);
					return true;
				}
			}
			return false;
		}
		private static bool Check_Sell_StopLossDynamic(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			if (myTradeStep.NumberOfShares > 0 && ProgramContext.Configuration.TradeStopLossDynamic)
			{
				if (myTradeStep.QuoteShare < myTradeStep.TradeStopLossDynamicLimit)
				{
					myTradeStep.TradeType = TradeType.TP_SELL_STOP_LOSS_DYNAMIC;
					myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
					Step_TradeEvaluations(myDataItem, false);
					return true;
				}
			}
			return false;
		}
		#endregion
		/// <summary>
		/// For scheme see doc
		/// </summary>
		/// <returns>true, if sold</returns>
		private static bool StepSell(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			EvaluateSellConditions(myDataItem);
			if (Check_Sell(myDataItem)) return true;
			else
			{
				// Sell - all money is not possible - as the status has to be checked regulary - Stop Loss ?
				if (myTradeStep.NumberOfShares > 0)
				{
					if (Check_Sell_StopLoss(myDataItem)) return true;
					if (Check_Sell_StopWin(myDataItem)) return true;
					if (Check_Sell_StopLossDynamic(myDataItem)) return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Gehen thru all days of trading
		/// </summary>
		public static void StepPortfolio(IPortfolio myPortfolio, IGrid myGrid, bool intraday)
		{
			for (int i = 0; i < myPortfolio.DataItems.Count; i++)
			{
				ITradeStep myChildTradeStep = myPortfolio.DataItems[i].TradeStep;
				IDataItem myDataItem = myPortfolio.DataItems[i];
				myPortfolio.TradeStepPortfolio.DataItem_SelectedForPortfolio = myPortfolio.DataItems[i];

				// Each share is written to the grid every day during a portfolio run.
				myPortfolio.TradeStepPortfolio.TradeWriteMode = TradeWriteModes.TW_UPDATE_INDICATOR;
				myChildTradeStep.TradeWriteMode = TradeWriteModes.TW_UPDATE_INDICATOR;
				///
				/// Simulate for single quote !!
				/// 
				StepShare(myDataItem, myGrid, intraday);
				// Each share advances its own index, so shares with different quote counts step
				// independently.
				myChildTradeStep.DateIndex++;
			}
		}

		public static void EndEvaluations(ITradeStep myTradeStep, bool Isintraday)
		{
			// This only reads the seconds value and discards it; it has no effect.
			if (Isintraday) myTradeStep.Date.Second.ToString();
		}

		public static bool AdjustSimulationLimits(IDataItem myDataItem, out DateTime dateMin, out DateTime dateMax, bool intraday)
		{
			// The year-one date is only a placeholder for the failure paths, which return false.
			dateMin = new DateTime(1, 1, 1);
			dateMax = new DateTime(1, 1, 1);
			
			IListQuotes myQuotes = myDataItem.DataClass.QuoteCollection;
			try
			{
				if (intraday)
				{
					IListQuotes myIntradayQuotes = myDataItem.DataClass.QuoteCollection;
					// If the intraday collection is empty, the same collection is read again, so
					// the assertion below is what signals missing data.
					if ((myIntradayQuotes == null) || (myIntradayQuotes.Count <= 0))
					{
						myIntradayQuotes = myDataItem.DataClass.QuoteCollection;
					}
					System.Diagnostics.Debug.Assert(myIntradayQuotes != null && myIntradayQuotes.Count > 0);
					dateMin = myIntradayQuotes[0].DATE;
					dateMax = myIntradayQuotes[myIntradayQuotes.Count - 1].DATE; ;
					return true;
				}

				dateMin = ProgramContext.Configuration.Dates.DateMinSimulation;
				dateMax = ProgramContext.Configuration.Dates.DateMaxSimulation;

				if (myQuotes != null && myQuotes.Count > 0)
				{
					DateTime dateMaxQuote = myQuotes[myQuotes.Count - 1].DATE;
					DateTime dateMinQuote = myQuotes[0].DATE;
					// The requested range is cut down to the available quotes; a warning is
					// written for each end that is cut.
					if (dateMax > dateMaxQuote)
					{
						System.Diagnostics.Debug.WriteLine("Warning : Simulation for share " + myDataItem.DataClass.Name + " : share data only available untill " + dateMaxQuote.ToShortDateString() + " - requested simulation would have ended at " + dateMax.ToShortDateString());
						dateMax = dateMaxQuote;
					}
					if (dateMin < dateMinQuote)
					{
						System.Diagnostics.Debug.WriteLine("Warning : Simulation for share " + myDataItem.DataClass.Name + " : share data only available from " + dateMinQuote.ToShortDateString() + " - requested simulation would have started at " + dateMin.ToShortDateString());
						dateMin = dateMinQuote;
					}
					return true;
				}
				else
				{
					System.Diagnostics.Debug.WriteLine("Data class not initialized (no OHLC-s) when adjusting limits for " + myDataItem.DataClass.Name);
					return false;
				}
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error resetting limits ", e.Message);
				return false;
			}
		}

		public static bool ResetTradeStepToDates(
			IDataItem myDataItem,
			bool intraday)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;

			DateTime dateMin;
			DateTime dateMax;
			if (AdjustSimulationLimits(myDataItem, out dateMin, out dateMax, intraday) == false)
				return false;

			myTradeStep.DateMin = dateMin;
			myTradeStep.DateMax = dateMax;
			// The indices bound the loop over quotes: stepping starts at the first index after
			// DateMin.
			myTradeStep.DateMinIndex = myDataItem.DataClass.IndexFindGreaterThan(myTradeStep.DateMin);
			myTradeStep.DateMaxIndex = myDataItem.DataClass.IndexFindSmallerThanStartEnd(myTradeStep.DateMax);
			myTradeStep.Intraday = intraday;
			myTradeStep.Date = myTradeStep.DateMin;
			myTradeStep.DateIndex = myTradeStep.DateMinIndex;

			// A fresh event list is made, so events from an earlier run are not mixed into this
			// one.
			myTradeStep.TradeEvents = new System.Collections.ArrayList();

			return true;
		}

		private static void Step_TradeEvaluations(IDataItem myDataItem, bool optionsTrade)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;

			#region StopLoss calculations
			if (ProgramContext.Configuration.TradeStopLossDynamic)
			{
				double CurrentValue = myTradeStep.QuoteShare;
				// Unlike the daily adjustment, every trade resets the trailing limit outright,
				// even to a lower value, so it starts again from the trade quote.
				double tradeStopLossDynamicLimit = CurrentValue * (100 - ProgramContext.Configuration.TradeStopLossDynamicPercentage) / 100;
				myTradeStep.TradeStopLossDynamicLimit = tradeStopLossDynamicLimit;
			}
			#endregion

			if (ProgramContext.Configuration.FuturesTrade)
			{
				Step_TradeEvaluations_Futures(myDataItem);
			}
			else
			{
				Step_TradeEvaluations_Share(myDataItem, optionsTrade);
			}
		}

		private static void Step_TradeEvaluations_Futures(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;

			int changeInValue = Convert.ToInt32(myTradeStep.QuoteShare - myTradeStep.QuoteShareLastTrade);
			myTradeStep.QuoteShareLastTrade = myTradeStep.QuoteShare;

			double Transaction_Costs = 0;
			// 1. contract buying/selling
			Transaction_Costs = -myTradeStep.NumberOfSharesTraded * myTradeStep.FuturesContractValue;
			// 2. the variation margin

			double VariationMargin = -myTradeStep.NumberOfSharesTraded * changeInValue * myTradeStep.FuturesMoneyPerTick;
			myTradeStep.TransactionCosts = Transaction_Costs;

			if (myTradeStep.NumberOfSharesTraded != 0)
			{
				// add the result into the value and balance the value of the contract (since we add the total contract cost and money into the contract, if the portfolio is filled from outside)
				switch (myTradeStep.TradeType)
				{
					case TradeType.TP_BUY_SHORT_SELL:
						myTradeStep.TransactionCosts += VariationMargin;
						break;
					case TradeType.TP_SELL:
						myTradeStep.TransactionCosts += VariationMargin;
						break;
					case TradeType.TP_SELL_STOP_WIN:
						myTradeStep.TransactionCosts += VariationMargin;
						break;
					case TradeType.TP_SELL_STOP_LOSS:
						myTradeStep.TransactionCosts += VariationMargin;
						break;
					case TradeType.TP_SELL_STOP_LOSS_DYNAMIC:
						myTradeStep.TransactionCosts += VariationMargin;
						break;
				}
				// only the banking costs remain
				EvaluateBankCosts(myDataItem);
				myTradeStep.TransactionCosts += myTradeStep.BankingCosts;
				myTradeStep.TotalBankingCosts += myTradeStep.BankingCosts;

				myTradeStep.NumberOfShares += myTradeStep.NumberOfSharesTraded;
			}
			myTradeStep.Money += myTradeStep.TransactionCosts;

			AddTradeEvent(myDataItem);
		}

		private static void EvaluateBankCosts(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// Banking costs are kept as a negative amount. The minimal and maximal cost fields are
			// compared as negative bounds too: a value above the minimal cost is pulled down to it
			// and a value below the maximal cost is raised to it. For example, 1 percent of a 5000
			// trade gives -50, which is then clamped between the two bounds.
			myTradeStep.BankingCosts = -System.Math.Abs(myTradeStep.TransactionCosts) * myTradeStep.ConstSingleTransactionPercentageCost / 100;
			if (myTradeStep.BankingCosts > myTradeStep.MinimalTransactionCost)
			{
				myTradeStep.BankingCosts = myTradeStep.MinimalTransactionCost;
			}
			if (myTradeStep.BankingCosts < myTradeStep.MaximalTransactionCost)
			{
				myTradeStep.BankingCosts = myTradeStep.MaximalTransactionCost;
			}
		}
		/// <summary>
		/// Helper to subtract the costs from the money (fixed costs or percentage)
		/// </summary>
		private static void EvalBankCosts(ITradeStep myTradeStep, IDataItem myDataItem)
		{
			if (myTradeStep.NumberOfSharesTraded != 0)
			{
				// Buying gives a positive number of shares traded, so the transaction amount is
				// negative and money goes down; selling gives a positive amount. The banking costs
				// are taken from this amount and are negative, so they always reduce it.
				myTradeStep.TransactionCosts = -myTradeStep.NumberOfSharesTraded * myTradeStep.QuoteShare;
				if (MoneyTypeOfConfiguration() == TradeMoneyType.P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE)
				{
					myTradeStep.BankingCosts = -myTradeStep.QuoteShare * myTradeStep.BankingCostsPercentage / 100;
				}
				else
				{
					EvaluateBankCosts(myDataItem);
				}
				myTradeStep.TransactionCosts += myTradeStep.BankingCosts;
				myTradeStep.TotalBankingCosts += myTradeStep.BankingCosts;

				myTradeStep.NumberOfShares += myTradeStep.NumberOfSharesTraded;
			}
			// This runs even when nothing was traded, so the reference quote for stop loss and
			// stop win moves to the current quote on every call.
			myTradeStep.QuoteShareLastTrade = myTradeStep.QuoteShare;
			myTradeStep.Money += myTradeStep.TransactionCosts;

			if (myTradeStep.TradeType == TradeType.TP_BUY_ONE_SHARE_ONLY)
			{
				myTradeStep.LastBuyTransaction = myTradeStep.TransactionCosts;
				// In one-share mode the buy amount is remembered for the later sell and the cash
				// balance is kept at zero; the result is booked as WinLoss on the sell instead.
				myTradeStep.Money = 0;
			}
		}

		private static void Step_TradeEvaluations_Share(IDataItem myDataItem, bool optionsTrade)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;

			EvalBankCosts(myTradeStep, myDataItem);

			if (optionsTrade)
			{
				myTradeStep.Money -= (myTradeStep.FuturesBankCost * myTradeStep.BankingCosts);
			}
			AddTradeEvent(myDataItem);
		}

		#region EvaluateBuyConditions -- reduce size of function
		private static void EvaluateBuyConditions(
			IDataItem myDataItem,
			double MyMoneyNecessary)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			EvaluateBuyShort(myDataItem);

			if (MoneyTypeOfConfiguration() != TradeMoneyType.P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE)
			{
				// Outside one-share mode nothing is bought when money is below the minimal
				// transaction amount; BuyOccured still runs, but with the trade type left as set
				// by EvaluateBuyShort.
				if (myTradeStep.Money < myTradeStep.MinmalTransactionAmount)
				{
					return;
				}
			}

			// The money rules are only applied if no short-cover was selected, so closing a short
			// takes priority over opening a new long position.
			if (myTradeStep.TradeTypeMoneyPossible == TradeType.TP_POSSIBLE)
			{
				EvaluateMoneyBuyConditions(myDataItem, MyMoneyNecessary);
				EvaluateBuyConditions(myTradeStep, myTradeStep.TradeSystem);
			}
			return;
		}
		private static void EvaluateBuyShort(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// Both trade types are cleared at the start of each buy evaluation, so a type from the
			// previous step never carries over.
			myTradeStep.TradeTypeMoneyPossible = TradeType.TP_POSSIBLE;
			myTradeStep.TradeType = TradeType.TP_POSSIBLE;
			if (ProgramContext.Configuration.TradeShortSellAllowed)
			{
				if (myTradeStep.NumberOfShares < 0)
				{
					// Buy for closing a short sell is possible
					myTradeStep.TradeTypeMoneyPossible = TradeType.TP_BUY_SHORT_SELL;
				}
			}
			// Buy is considered first below
			if (myTradeStep.TradeTypeMoneyPossible == TradeType.TP_BUY_SHORT_SELL)
			{
				EvaluateBuyConditions(myTradeStep, myTradeStep.TradeSystem);
				// Now try the borrower system - use read filenames() i.e. buy ... special condition
				if (myTradeStep.TradeType == TradeType.TP_POSSIBLE)
				{
					if (ProgramContext.Configuration.TradeShortSellOtherFile)
					{
						EvaluateBuyConditions(myTradeStep, myTradeStep.TradeSystemForShortSell);
					}
					else
					{
						EvaluateBuyConditions(myTradeStep, myTradeStep.TradeSystem);
					}
				}
			}
		}
		#endregion

		private static void EvaluateMoneyBuyConditions(IDataItem myDataItem, double MyMoneyNecessary)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			switch (MoneyTypeOfConfiguration())
			{
				// All Money
				case TradeMoneyType.P_TRADE_MONEY_TYPE_MAX:
					// For all money - the Trade Step is always possible
					myTradeStep.TradeTypeMoneyPossible = TradeType.TP_BUY;
					break;
				// One share
				case TradeMoneyType.P_TRADE_MONEY_TYPE_ONE_SHARE:
					// A new portion is only bought with no open position and with money above the
					// cost of one unit plus the minimal cost.
					if (myTradeStep.NumberOfShares == 0 && myTradeStep.Money > MyMoneyNecessary)
					{
						// Shares are bought only in integer portions 
						myTradeStep.TradeTypeMoneyPossible = TradeType.TP_BUY_PORTFOLIO_GIVEN_SHARE;
					}
					break;
				// get what is possible
				case TradeMoneyType.P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE:
					if (myTradeStep.NumberOfShares == 0)
					{
						// Buy one share - allow only one share - if possible
						myTradeStep.TradeTypeMoneyPossible = TradeType.TP_BUY_ONE_SHARE_ONLY;
					}
					break;
				// Buy periodically
				case TradeMoneyType.P_TRADE_MONEY_TYPE_PERIODIC_INVEST:
					myTradeStep.TradeTypeMoneyPossible = TradeType.TP_BUY_PERIODIC_INVEST;
					break;
			}
		}

		/// <summary>
		/// fills myTradeStep.BuySellOccurs and myTradeStep.TradeType
		/// </summary>
		/// <param name="myTradeStep"></param>
		/// <param name="tradeSystem"></param>
		private static void EvaluateBuyConditions(ITradeStep myTradeStep, ITradeSystem tradeSystem)
		{
			if (myTradeStep.TradeTypeMoneyPossible != TradeType.TP_POSSIBLE)
			{
				// The trade type is only set when the money rules allowed a trade and the trading
				// system gives a buy signal; otherwise it stays at possible.
				myTradeStep.BuySellOccurs = TradeSystemStaticFunctions.Static_BuyCondition(myTradeStep, tradeSystem);
				if (myTradeStep.BuySellOccurs)
					myTradeStep.TradeType = myTradeStep.TradeTypeMoneyPossible;
			}
		}

		#region Evaluate Number of shares
		/// <summary>
		/// Analyze - what is possible - with the money we have
		/// </summary>
		private static void Evaluate_NumberOfShares_Sell(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			switch (myTradeStep.TradeType)
			{
				case TradeType.TP_SELL:
					if (ProgramContext.Configuration.FuturesTrade)
					{
						myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
						Step_TradeEvaluations(myDataItem, false);
					}
					else
					{
						// Sell all - do not allow only one share
						myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
						Step_TradeEvaluations(myDataItem, false);
					}
					break;

				case TradeType.TP_SELL_SHORT_SELL:
					{
						if (ProgramContext.Configuration.FuturesTrade)
						{
							// The short size is the money per share divided by the contract value
							// or quote, rounded to the nearest whole number; the minus sign makes
							// the trade a sale.
							myTradeStep.NumberOfSharesTraded = -Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.FuturesContractValue);
							// true => loss or profit is based on possible max number ->afterwards the rest of the money is transfered to a field for expired money
							Step_TradeEvaluations(myDataItem, true);
						}
						else
						{
							myTradeStep.NumberOfSharesTraded = -Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.QuoteShare);
							// true => loss or profit is based on possible max number ->afterwards the rest of the money is transfered to a field for expired money
							Step_TradeEvaluations(myDataItem, true);
						}
					}
					break;

				case TradeType.TP_SELL_TRADE_MONEY:
					{
						if (ProgramContext.Configuration.FuturesTrade)
						{
							myTradeStep.NumberOfSharesTraded = -Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.FuturesContractValue);
							// true => loss or profit is based on possible max number ->afterwards the rest of the money is transfered to a field for expired money
							Step_TradeEvaluations(myDataItem, true);
						}
						else
						{
							myTradeStep.NumberOfSharesTraded = -Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.QuoteShare);
							Step_TradeEvaluations(myDataItem, true);
						}
					}
					break;
			}
			#region Sell Performance for one share at a time
			SellPerformanceForTradeOneShare(myTradeStep);
			#endregion
		}

		private static void SellPerformanceForTradeOneShare(ITradeStep myTradeStep)
		{
			if (MoneyTypeOfConfiguration() == TradeMoneyType.P_TRADE_MONEY_TYPE_TRADE_ONE_SHARE)
			{
				// LastBuyTransaction is negative (money paid) and TransactionCosts on a sell is
				// positive, so their sum is the gain of one buy and sell round trip. Buying at 100
				// and selling at 112 adds 12, less banking costs.
				double SellSavings = myTradeStep.TransactionCosts + myTradeStep.LastBuyTransaction;
				myTradeStep.WinLoss += SellSavings;
			}
		}

		/// <summary>
		/// Analyze - what is possible - with the money we have
		/// </summary>
		private static void Evaluate_NumberOfShares_Buy(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			switch (myTradeStep.TradeType)
			{
				// Buy one share at a time
				case TradeType.TP_BUY_ONE_SHARE_ONLY:
					myTradeStep.NumberOfSharesTraded = 1;
					break;
				// Buy all money -ten in shares
				case TradeType.TP_BUY:
					if (ProgramContext.Configuration.FuturesTrade)
					{
						// The count is rounded down, so 1000 / 285 = 3.51 buys 3 and no more money
						// is spent than is held.
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(System.Math.Floor(myTradeStep.Money / myTradeStep.FuturesContractValue)); //
					}
					else
					{
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(System.Math.Floor(myTradeStep.Money / myTradeStep.QuoteShare)); //
					}
					break;
				// Buy all money - periodically
				case TradeType.TP_BUY_PERIODIC_INVEST:
					if (ProgramContext.Configuration.FuturesTrade)
					{
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.FuturesContractValue);
					}
					else
					{
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.QuoteShare);
					}
					break;
				// Buy only determined portion - as defined in Percent_What_To_Buy
				case TradeType.TP_BUY_PORTFOLIO_GIVEN_SHARE:
					if (ProgramContext.Configuration.FuturesTrade)
					{
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(System.Math.Floor(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.FuturesContractValue)); //
					}
					else
					{
						myTradeStep.NumberOfSharesTraded = Convert.ToInt32(System.Math.Floor(myTradeStep.MaxMoneyForBuyPerShare / myTradeStep.QuoteShare)); //
					}
					break;
				case TradeType.TP_BUY_SHORT_SELL:
					if (ProgramContext.Configuration.FuturesTrade)
					{
						// na is already counting negative!
						myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
					}
					else
					{
						myTradeStep.NumberOfSharesTraded = -myTradeStep.NumberOfShares;
					}
					break;
			}
		}
		#endregion
		#region EvaluateSellConditions -- reduce size of function
		/// <summary>
		/// Evaluate the condition and sets the NumberOfSharesTraded of myTradeStep
		/// 1) sell first 
		/// 2) if sell not possible check short sell
		/// </summary>
		private static void EvaluateSellConditions(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			EvaluateMoneySellConditions(myDataItem);
			// Now evaluate sell
			if (myTradeStep.TradeTypeMoneyPossible != TradeType.TP_POSSIBLE)
			{
				myTradeStep.BuySellOccurs = TradeSystemStaticFunctions.Static_SellCondition(myTradeStep, myTradeStep.TradeSystem);
				if (myTradeStep.BuySellOccurs)
					myTradeStep.TradeType = myTradeStep.TradeTypeMoneyPossible;
			}

			// Now try the borrower system - use read filenames() i.e. buy ... special condition
			if (myTradeStep.TradeTypeMoneyPossible == TradeType.TP_POSSIBLE)
			{
				// A new short is only considered with more money than the minimal transaction
				// amount.
				if (myTradeStep.Money > myTradeStep.MinmalTransactionAmount) // the share is too cheap
				{
					EvaluateMoneySellShortConditions(myDataItem);
				}

				// evaluate the trade condition for the borrower system
				if (myTradeStep.TradeTypeMoneyPossible != TradeType.TP_POSSIBLE)
				{
					System.Diagnostics.Debug.Assert(myDataItem.DataClass.IndicatorsJustGetEm != null);
					if (ProgramContext.Configuration.TradeShortSellOtherFile)
					{
						myTradeStep.BuySellOccurs = TradeSystemStaticFunctions.Static_SellCondition(myTradeStep, myTradeStep.TradeSystemForShortSell);
					}
					else
					{
						myTradeStep.BuySellOccurs = TradeSystemStaticFunctions.Static_SellCondition(myTradeStep, myTradeStep.TradeSystem);
					}
					if (myTradeStep.BuySellOccurs)
						myTradeStep.TradeType = myTradeStep.TradeTypeMoneyPossible;
				}
			}
		}
		#endregion

		private static void EvaluateMoneySellConditions(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			myTradeStep.TradeTypeMoneyPossible = TradeType.TP_POSSIBLE;
			myTradeStep.TradeType = TradeType.TP_POSSIBLE;
			if (myTradeStep.NumberOfShares > 0)
			{
				// Selling - Shares are sold as much as possible - i.e. all shares available
				myTradeStep.TradeTypeMoneyPossible = TradeType.TP_SELL;
			}
		}

		/// <summary>
		/// Evaluate borrowed money etc
		/// </summary>
		private static void EvaluateMoneySellShortConditions(IDataItem myDataItem)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			myTradeStep.TradeTypeMoneyPossible = TradeType.TP_POSSIBLE;
			myTradeStep.TradeType = TradeType.TP_POSSIBLE;
			if (ProgramContext.Configuration.TradeShortSellAllowed)
			{
				if (myTradeStep.NumberOfShares < 0)
				{
					// An existing short is only added to in periodic-invest mode.
					if (MoneyTypeOfConfiguration() == TradeMoneyType.P_TRADE_MONEY_TYPE_PERIODIC_INVEST)
					{
						myTradeStep.TradeTypeMoneyPossible = TradeType.TP_SELL_TRADE_MONEY;
					}
				}
				else
				{
					// We are constructing - not selling all money !!!
					myTradeStep.TradeTypeMoneyPossible = TradeType.TP_SELL_SHORT_SELL;
				}
			}
		}

		private static void AddTradeEvent(IDataItem myDataItem)
		{
			TradeEvent tradeEventNew = new TradeEvent();
			ITradeStep myTradeStep = myDataItem.TradeStep;

			tradeEventNew.Date = myTradeStep.Date;
			tradeEventNew.Number = myTradeStep.NumberOfSharesTraded;
			tradeEventNew.Money = myTradeStep.TransactionCosts;
			tradeEventNew.ShareName = myDataItem.DataClass.Name;
			tradeEventNew.ShareID = myDataItem.DataClass.ID;
			tradeEventNew.Quote = myTradeStep.ValueTotal;
			tradeEventNew.TradeType = myTradeStep.TradeType;
			// The event is added to the list before Performance and TradeEventType are set; since
			// TradeEvent is a class, these later values still show up in the list entry.
			myTradeStep.TradeEvents.Add(tradeEventNew);
			
			// we need to evaluate from the last known quote until the new one
			tradeEventNew.Performance = myTradeStep.PerformanceOfLastTrade;
			// Only the buy types listed here are marked as trade events; sells and short covers
			// keep the default event type.
			if (
				tradeEventNew.TradeType == TradeType.TP_BUY
				|| tradeEventNew.TradeType == TradeType.TP_BUY_PORTFOLIO_GIVEN_SHARE
				|| tradeEventNew.TradeType == TradeType.TP_BUY_PERIODIC_INVEST
				|| tradeEventNew.TradeType == TradeType.TP_BUY_STOP_LOSS
				|| tradeEventNew.TradeType == TradeType.TP_BUY_ONE_SHARE_ONLY
				)
				tradeEventNew.TradeEventType = TradeEventType.TP_TRADE;
		}

		public static void StepShareIncreaseDate(IDataItem myDataItem, ITradeSystem myTradeSystem, bool inOptimizationStep, IGrid myGrid, bool intraday)
		{
			try
			{
				if (myDataItem.TradeStep.TradeSimulationInitiaded == false)
				{
					// Reset only runs on the first call for a share, so later calls carry on from
					// the current date index.
					Reset_Share_ForSimulation(myDataItem, myTradeSystem, inOptimizationStep, ProgramContext.Configuration.TradeMoneyType, intraday);
					myDataItem.TradeStep.TradeSimulationInitiaded = true;
				}
				StepShare(myDataItem, myGrid, intraday);
				// The date index is advanced after the step, so the next call works on the next
				// quote; once past the end, StepShare does nothing.
				myDataItem.TradeStep.DateIndex++;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error in StepShareIncreaseDate " + e.Message);
			}
		}
		private static void WriteTradeStepResult(IDataItem myDataItem, IGrid myGridTrade, bool intraday)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// when trade did not occur - we need to evaluate indicators - otherwise trade has evaluated indicators
			TradeSystemStaticFunctions.SetIndicatorsString_InTradeStep(myTradeStep, myTradeStep.TradeSystem);

			switch (myTradeStep.TradeWriteMode)
			{
				case TradeWriteModes.TW_ADD_TRADE_EVENTS:
					// Custom trading or simulation - after a trade - put result into grid
					if (myTradeStep.TradeType != TradeType.TP_POSSIBLE) // Trade occured
					{
						EndEvaluations(myTradeStep, intraday);
						if (myGridTrade != null)
							myGridTrade.AddRow_Single(myTradeStep, false);
					}
					break;
				case TradeWriteModes.TW_UPDATE_INDICATOR:
					// Simulation - for every day put result into grid
					EndEvaluations(myTradeStep, intraday);
					if (myGridTrade != null)
						myGridTrade.AddRow_Single(myTradeStep, false);
					break;
				case TradeWriteModes.TW_NOTHING:
					break;
			}
		}

		/// <summary>
		/// Calls the step methods to evaluate a trade and write results
		/// </summary>
		public static void StepShare(IDataItem myDataItem, IGrid myGrid, bool intraday)
		{
			ITradeStep myTradeStep = myDataItem.TradeStep;
			// Past the last quote the step is skipped, so calling this repeatedly at the end
			// changes nothing.
			if (myTradeStep.DateIndex < myDataItem.DataClass.QuoteCollection.Count)
			{
				Step(myDataItem);
				// Results are not written for a step during which an abort was requested.
				if (TradeSystemStaticFunctions.Abort || ProgramContext.Configuration.TerminateAction)
				{
					return;
				}
				WriteTradeStepResult(myDataItem, myGrid, intraday);
			}
		}

		public static void WritePortfolioTradeInList(IDataItem myDataItem, ITradeStep myTradeStepPortfolio, IGrid myGrid, bool EndResultShare)
		{
			try
			{
				// Share trading result
				ITradeStep myTradeStepShare;
				if (myDataItem != null)
				{
					myTradeStepShare = myDataItem.TradeStep;

					if (EndResultShare)
					{
						// for day statistics - write max day portfolio results
						myTradeStepShare.DateIndex = myTradeStepShare.DateMaxIndex;
						myTradeStepShare.Date = myTradeStepPortfolio.Date;
					}
				}

				TradeSystemStaticFunctions.SetTradeConditionsInTradeStep(myTradeStepPortfolio, myTradeStepPortfolio.TradeSystem);
				if (myGrid != null)
					myGrid.AddRow_Single(myTradeStepPortfolio, false);

				System.Diagnostics.Debug.WriteLine("--Portfolio simulation : " + myTradeStepPortfolio.IndicatorsString + " ; Performance " + myTradeStepPortfolio.Performance + " ; RElative " + myTradeStepPortfolio.PerformanceRelative);
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error in WritePortfolioTradeInList: " + e.Message);
			}
		}
		#endregion

		#region Reset
		public static IProgramContext ProgramContext
		{
			[System.Diagnostics.DebuggerStepThrough()]
			get
			{
				if (programContext == null || programContext.Logfile == null)
				{
					// The context is cached in a static field until it is disposed (its log file
					// is then gone): Reset configuration and Open configuration make a new one.
					programContext = CStock.ProgramContext.Instance;
				}
				return programContext;
			}
		}

		public static bool FirstInit_TradeStep(IDataItem myDataItem, ITradeSystem tradeSystem)
		{
			try
			{
				if (myDataItem == null)
				{
					MessageBox.Show("No data item selected ");
					return false;
				}
				ITradeStep myTradeStep = myDataItem.TradeStep;
				myTradeStep.TradeSystem = tradeSystem;

				// Initialize value
				double QuoteStart = myDataItem.DataClass.QuoteCollection[0].CLOSEc;
				myTradeStep.Init(true, ProgramContext.Configuration.TradeMoneyType, QuoteStart);
				// first test the indicators to see if data are available
				System.Diagnostics.Debug.WriteLine("Setting indicators in tradestep for share : " + myDataItem.DataClass.Name);
				if (TradeSystemStaticFunctions.SetIndicatorsInTradeStep(myDataItem, ProgramContext.Configuration.TradeMoneyType) == false)
				{
					MessageBox.Show("Share data / or volume missing for: " + myDataItem.Name + " - could not simulate");
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error initializing TradeStep: " + e.Message);
				return false;
			}
		}

		public static bool FirstInit_Portfolio(IPortfolio myPortfolio, bool resetTradedItems, ITradeSystem ts)
		{
			ITradeStep myTradeStep = myPortfolio.TradeStepPortfolio;
			myTradeStep.TradeSystem = ts;
			myTradeStep.TradeEvents = new System.Collections.ArrayList();

			// myPortfolio was already used above, so a null portfolio throws before this check is
			// reached.
			if (myPortfolio != null)
			{
				if (resetTradedItems)
				{
					for (int i = 0; i < myPortfolio.DataItems.Count; i++)
					{
						myPortfolio.DataItems[i].Number = 0;
					}
				}
				myPortfolio.TradeEvents = new System.Collections.ArrayList();
			}
			myPortfolio.Serialize();
			return true;
		}


		/// <summary>
		/// Sum of all quotes is calculated - all units are traded then - in order to see if the type of trading is "trade by one share for all shares simultaneously - if so this is the initial quote
		/// </summary>
		private static double CalcValuePortfInitialAllShares(IPortfolio portf)
		{
			double valuePortfInitial = 0;
			for (int i = 0; i < portf.DataItems.Count; i++)
			{
				IDataClass CurrentQuote = portf.DataItems[i].DataClass;
				if (CurrentQuote.QuoteCollection.Count == 0)
				{
					MessageBox.Show("No data is available (please download) : " + CurrentQuote.ID);
					// Returning zero makes Reset_Portfolio_TradeStep stop, since it treats zero as
					// failure.
					return 0;
				}
				double QuoteStart = CurrentQuote.QuoteCollection[0].CLOSEc;
				// The start value is the sum of the first closes, that is one unit of each share,
				// e.g. 20 + 35 + 45 = 100.
				valuePortfInitial += QuoteStart;
			}
			return valuePortfInitial;
		}

		private static bool ResetPortfolioDates(IPortfolio myPortfolio)
		{
			DateTime dtMin = ProgramContext.TradeEconomy.GetFirstDateForPortfolio(myPortfolio);
			DateTime dtMax = ProgramContext.TradeEconomy.GetLastDateForPortfolio(myPortfolio);
			// The configured dates are limited to the span that the portfolio actually covers.
			myPortfolio.TradeStepPortfolio.DateMin = ProgramContext.Configuration.Dates.DateMinSimulation;
			myPortfolio.TradeStepPortfolio.DateMax = ProgramContext.Configuration.Dates.DateMaxSimulation;
			if (myPortfolio.TradeStepPortfolio.DateMin < dtMin)
				myPortfolio.TradeStepPortfolio.DateMin = dtMin;
			if (myPortfolio.TradeStepPortfolio.DateMax > dtMax)
				myPortfolio.TradeStepPortfolio.DateMax = dtMax;
			// Only the dates are limited here; DateMinIndex is not recomputed from them.
			myPortfolio.TradeStepPortfolio.DateIndex = myPortfolio.TradeStepPortfolio.DateMinIndex;
			return true;
		}

		/// <summary>
		/// Initial step count
		/// 1st REset Portfolio, then reset the shares - in the order - respecting the money transacted !!
		/// </summary>
		public static bool Reset_Portfolio_TradeStep(
			IPortfolio myPortfolio,
			ITradeSystem myTradeSystem,
			TradeWriteModes myTradeWriteMode,
			bool inOptimizationStep,
			TradeMoneyType tradeMoney,
			bool intraday)
		{
			try
			{
				bool bFirst = false;
				if (inOptimizationStep == false)
				{
					// A full first initialization, including serialization, only happens outside
					// an optimization run; inside one only Init is called again.
					FirstInit_Portfolio(myPortfolio, false, myTradeSystem);
					bFirst = true;
				}
				else
				{
					bFirst = false;
				}

				double valuePortfInitial = CalcValuePortfInitialAllShares(myPortfolio);
				if (valuePortfInitial == 0)
					return false;

				// initialize portfolio and funtion
				myPortfolio.TradeStepPortfolio.Init(bFirst, ProgramContext.Configuration.TradeMoneyType, valuePortfInitial);
				
				myPortfolio.TradeStepPortfolio.FuturesTrade = ProgramContext.Configuration.FuturesTrade;

				// The start money and current money are both set to the buy limit per portfolio,
				// so performance is measured from that amount.
				myPortfolio.TradeStepPortfolio.MoneyStart = myPortfolio.TradeStepPortfolio.MaxMoneyForBuyPerPortfolio;
				myPortfolio.TradeStepPortfolio.Money = myPortfolio.TradeStepPortfolio.MaxMoneyForBuyPerPortfolio;
				ResetPortfolioDates(myPortfolio);

				// Re-initialize shares in portfolio - set all unused money first
				Reset_Portfolio_SharesN(myPortfolio, myTradeSystem, inOptimizationStep, tradeMoney, intraday);
				myPortfolio.TradeStepPortfolio.TradeWriteMode = myTradeWriteMode;
				return true;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error resetting portfolio; " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Portfolio trading requires simultaneous initialization
		/// </summary>
		public static void Reset_Portfolio_SharesN(IPortfolio myPortfolio,
			ITradeSystem myTradeSystem,
			bool inOptimizationStep,
			TradeMoneyType tradeMoney,
			bool intraday)
		{
			for (int i = 0; i < myPortfolio.DataItems.Count; i++)
			{
				IDataItem myDataItem = myPortfolio.DataItems[i];
				if (inOptimizationStep)
				{
					Reset_Share_ForSimulation(myDataItem, myTradeSystem, inOptimizationStep, tradeMoney, intraday);
				}
				else
				{
					Reset_Share_ForSimulation(myDataItem, myTradeSystem, inOptimizationStep, tradeMoney, intraday);
				}
			}
		}

		public static bool Reset_Share_ForSimulation(IDataItem myDataItem, ITradeSystem myTradeSystem, bool inOptimizationLoop, TradeMoneyType tradeMoney, bool intraday)
		{
			if (myDataItem == null)
			{
				MessageBox.Show("No share selected ");
				return false;
			}
			try
			{
				// A new simulation clears any earlier abort request before it starts.
				TradeSystemStaticFunctions.Abort = false;
				if (inOptimizationLoop)
				{
					// Inside an optimization loop only a light reset with the first close is done;
					// outside it a full initialization with the trading system runs.
					double QuoteStart = myDataItem.DataClass.QuoteCollection[0].CLOSEc;
					myDataItem.TradeStep.Reset(false, tradeMoney, QuoteStart);
				}
				else
				{
					if (FirstInit_TradeStep(myDataItem, myTradeSystem) == false)
						return false;
				}
				// The result of the date reset is ignored, so a share without quotes still counts
				// as reset.
				ResetTradeStepToDates(myDataItem, intraday);
				return true;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error resetting share ", e.Message);
				return false;
			}
		}
		#endregion

	}
}
