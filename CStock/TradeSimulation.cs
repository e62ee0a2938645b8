/*
 * Runs trading prognoses, back-test simulations and threshold optimizations for single shares
 * (data items) and portfolios, and writes their results to CSV and Excel files. Prognoses go from
 * PrognosisPortfolio or PrognosisShare through SetIndicatorsForPrognosis to
 * PrognosisTradeSystemForDateIndex, which scores one date as 1000 (buy), -1000 (sell) or 0.
 * Simulations step each share through TradeStepFactory.StepShare, either share by share or day by
 * day across a portfolio, and then write a CSV file. Optimize first resets the trade system's
 * result list, then OptimizeLoop sweeps every trade condition's threshold range, simulating once
 * per combination and appending an OptimizationResult each time. WriteOptimResults then sorts
 * those results into optimisationResultList and must call InitOptimFile_New,
 * WriteOptimizationOverall_New and CloseOptimizationFile_New in that order, because they share the
 * Excel writer and DataTable fields.
 */
namespace CStock
{
	using System;
	using CUtil;
	using SCore = CIndicators.TradeSystemStaticFunctions;
	using System.Diagnostics;
	using System.Collections;
	using System.IO;
	using System.Data;
	using System.Xml.Serialization;
	using System.Globalization;
    using System.Windows.Forms;
	using CUtil.Excel;
	using System.Collections.Generic;
	

	/// <summary>
	/// Instance state holds the simulation's own trade system and the optimization output buffers;
	/// the template list, the short-sell system and the program context are static and shared by
	/// every instance.
	/// </summary>
	public class TradeSimulation : StockObjectBase, ITradeSimulation
	{
		/// <summary>
		/// Field separator for every CSV line built here; the year header and the data lines both
		/// use it, so their columns only line up while they share it.
		/// </summary>
		private string stringDelimiter = ";";
		/// <summary>
		/// Chooses which performance kind (normal, relative or buy-and-hold) goes into the CSV and
		/// whether portfolio output also lists each share.
		/// </summary>
		public TradeCSVOutputOptions TradeCSVOutputOptions;
		
		/// <summary>
		/// Replaced with an empty list each time ResetPortfolioOptimization runs.
		/// </summary>
		public ArrayList portfolioOptimizationResultsCollection;
		/// <summary>
		/// Optional grid; the prognosis and single-result methods check it for null before adding a
		/// row.
		/// </summary>
		private IGrid gridTrade;
		/// <summary>
		/// Backing field of the static ProgramContext property; CreateDefaultTradeSystem and
		/// SetDefaultTradeSystem read it directly, so the property must have filled it first.
		/// </summary>
		static private IProgramContext programContext;
		/// <summary>
		/// Set once by the constructor; SetTradeOrders reads its orders and current money.
		/// </summary>
		private ITrader trader;
		
		/// <summary>
		/// The simulation's default trade system; the TradeSystem property fills it from the first
		/// template when it is null, but code reading the field directly gets no such fallback.
		/// </summary>
		private ITradeSystem tradeSystem;
		/// <summary>
		/// Template list loaded once by TradeSystemsAvailable and then shared by all instances.
		/// </summary>
		private static ArrayList tradeSystems;
		/// <summary>
		/// Static, so setting it through any instance changes it for every instance.
		/// </summary>
		private static ITradeSystem tradeSystemForShortSell;
		
		
		private NameObjectCollection tradeOrders;
		
		/// <summary>
		/// Opened by InitOptimFile_New and written and closed by CloseOptimizationFile_New.
		/// </summary>
		private ExcelWriter excelWriterOptimization;
		/// <summary>
		/// Rebuilt by each WriteOptimizationOverall_New call and written as the worksheet on close.
		/// </summary>
		private DataTable dataTableOptimization;
		/// <summary>
		/// The results being written; GetSortedOptimizationList replaces it with a new, sorted
		/// list, and the writers read it from the last element back.
		/// </summary>
		private IList<IOptimizationResult> optimisationResultList;
		
		
		/// <summary>
		/// The step whose year keys and indicator string head the CSV output; SetTradeStep picks it
		/// before each write.
		/// </summary>
		private ITradeStep tradeStepActive;
		
		/// <summary>
		/// The constructor only stores the trader and creates empty containers; no trade system is
		/// loaded here.
		/// </summary>
		public TradeSimulation (ITrader trad)
		{
			trader = trad;
			tradeOrders = new NameObjectCollection();
			this.TradeCSVOutputOptions = new TradeCSVOutputOptions();
		}


		/// <summary>
		/// With IsDataClass false, FirstInit_Optimize ignores the data item and resets the
		/// portfolio step's trade system and its OptimizationResults, so each pass does the same
		/// reset; an empty portfolio skips it. Always returns true.
		/// </summary>
		public bool ResetPortfolioOptimization(IPortfolio myPortfolio)
		{
			portfolioOptimizationResultsCollection = new ArrayList();

			// The selected item is saved before the loop and put back after it.
			IDataItem dataItemSave = myPortfolio.DataItem_Selected;
			for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
			{
				IDataItem dataItem = myPortfolio.DataItems[intCount];
				
				this.FirstInit_Optimize(dataItem, myPortfolio, false);
			}
			myPortfolio.DataItem_Selected = dataItemSave;
			return true;
		}

		override public string ID {
			get {return iD;}
			// A null or empty ID leaves path unchanged; any other ID points path at the
			// TradeSimulations folder under the program path.
			set 
			{ 
				iD = value;
				if (iD != null && iD != "")  // if != null is important, Serialisierung does not like this 
				{
					path = ProgramContext.Path + "\\TradeSimulations";
				}
			}
		}

		/// <summary>
		/// Does nothing when the data class has no indicator set.
		/// </summary>
		public void ResetIndicators(IDataItem myDataItem)
		{
			if (myDataItem.DataClass.IndicatorsJustGetEm != null) myDataItem.DataClass.IndicatorsJustGetEm.Reset();
 
		}

		/// <summary>
		/// Read from the configuration on every access, so a mode change takes effect on the next
		/// call.
		/// </summary>
		public bool Intraday
		{
			get
			{
				return ProgramContext.Configuration.IntradayModus;
			}
		}

		public IGrid GridTrade {
			get { return gridTrade; }
			set { gridTrade = value; }
		}

		
		/// <summary>
		/// Date and trade system index are stored on the portfolio step; the overload below copies
		/// that date into each share's step.
		/// </summary>
		public void PrognosisPortfolio(IPortfolio myPortfolio, DateTime myDate, int myTradeSystemIndex)
		{
			myPortfolio.TradeStepPortfolio.Date = myDate;
			myPortfolio.TradeStepPortfolio.TradeSystemIndex = myTradeSystemIndex;
		
			PrognosisPortfolio(myPortfolio);
		}

		/// <summary>
		/// For each share: load its data, take the portfolio date, clamp it to the last quote, find
		/// its index, and only when an index exists run the prognosis and then reset the share's
		/// indicators.
		/// </summary>
		public void PrognosisPortfolio(IPortfolio myPortfolio)
		{
			for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
			{
				IDataItem dataItem = myPortfolio.DataItems[intCount] as IDataItem;
				// Marks which share of the portfolio is being evaluated while the loop runs.
				myPortfolio.TradeStepPortfolio.DataItem_SelectedForPortfolio = myPortfolio.DataItems[intCount] as IDataItem;

				DataClass.DeSerialize(dataItem.DataClass, this.Intraday);
				dataItem.TradeStep.Date = myPortfolio.TradeStepPortfolio.Date;
			
				SetAndCheckDate(dataItem);

				// Uses IndexFindSmallerThanStartEnd, the same lookup PrognosisShare repeats, so a
				// date with no quote can still map to an earlier index.
				dataItem.TradeStep.DateIndex = dataItem.DataClass.IndexFindSmallerThanStartEnd(dataItem.TradeStep.Date);
				
							
				if (dataItem.TradeStep.DateIndex > -1)
				{
			
					this.PrognosisShare(dataItem);
					// Indicators are reset after each share, once its prognosis is in the trade
					// step.
					this.ResetIndicators(dataItem);
				}
			}	
		}

		/// <summary>
		/// this method should only be used, if in tradeSystemCollection are explicitly several tradeSystems under test, which should be used 
		/// differently for different IDataItem (s) !!!
		/// </summary>
		/// <param name="myPortfolio"> the portfolio with the shares </param>
		
		public void PrognosisPortfolioAdvanced(IPortfolio myPortfolio)
		{
			// The share's date is not set here; each share is evaluated at whatever TradeStep.Date
			// it already holds.
			for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
			{
				IDataItem dataItem = myPortfolio.DataItems[intCount] as IDataItem;

				DataClass.DeSerialize(dataItem.DataClass, this.Intraday);

				// Loads indicators for the share's current trade system; PrognosisShareAdvanced
				// then loads them again for each available system.
				dataItem.DataClass.Get_Indicators_ForTradeSystem(true, dataItem.TradeStep.TradeSystem);

				PrognosisShareAdvanced(dataItem);
			}	
		}

		/// <summary>
		/// Sets the date and clamps it to the last quote before the evaluation.
		/// </summary>
		public double PrognosisShareAdvanced(IDataItem myDataItem, DateTime myDate)
		{
			myDataItem.TradeStep.Date = myDate;
			SetAndCheckDate(myDataItem);

			return this.PrognosisShareAdvanced(myDataItem);
		}


		/// <summary>
		/// Needs an exact quote on the date (IndexOf), unlike PrognosisShare. When no quote
		/// matches, PrognosisAll is null and -999 is returned; otherwise PrognosisAll gets one
		/// value per available trade system, in list order, and 0 is returned. Example: with three
		/// templates where only the second signals a buy, PrognosisAll is 0, 1000, 0.
		/// </summary>
		public double PrognosisShareAdvanced(IDataItem myDataItem)
		{

			((CUtil.IXMLSerializable) myDataItem.DataClass).DeSerialize();		
			myDataItem.TradeStep.DateIndex = ((IDataProvider) myDataItem.DataClass).QuoteCollection.IndexOf(myDataItem.TradeStep.Date);				
			if (myDataItem.TradeStep.DateIndex < 0)
			{
				myDataItem.TradeStep.PrognosisAll = null;
				if (this.gridTrade != null) this.gridTrade.AddRow_Single(myDataItem.TradeStep, false);
				return -999;
			}
			myDataItem.TradeStep.PrognosisAll = new ArrayList();

			// The local name hides the static field but reads the same cached list through the
			// property.
			ArrayList tradeSystems = TradeSystemsAvailable;

			for (int intCount = 0; intCount < tradeSystems.Count; intCount++) 
			{
				// After the loop the step keeps the index and trade system of the last template
				// evaluated.
				myDataItem.TradeStep.TradeSystemIndex = intCount;
				// The step evaluates this trade system, with its own indicators and from 0; the
				// simulation's own trade system stays as it is.
				myDataItem.TradeStep.TradeSystem = tradeSystems[intCount] as ITradeSystem;
				// Clearing the buy indicators makes SetIndicatorsForPrognosis rebuild them for the
				// new system.
				myDataItem.TradeStep.IndicatorsBuy = null;
				myDataItem.TradeStep.Prognosis = 0;
				myDataItem.DataClass.Get_Indicators_ForTradeSystem(true, myDataItem.TradeStep.TradeSystem);

				// When indicators cannot be set, Prognosis stays at 0, and that 0 is still added
				// for this system.
				if (this.SetIndicatorsForPrognosis(myDataItem))
					this.PrognosisTradeSystemForDateIndex(myDataItem);

				myDataItem.TradeStep.PrognosisAll.Add(myDataItem.TradeStep.Prognosis);
			}
			if (this.gridTrade != null) this.gridTrade.AddRow_Single(myDataItem.TradeStep, false);

			return 0;
		}
		
		/// <summary>
		/// Returns -999 when no date index is found or the indicators cannot be set, otherwise the
		/// step's Prognosis (1000, -1000 or 0); a grid row is added for a missing index or after
		/// the evaluation, but not when the indicators fail.
		/// </summary>
		private double PrognosisShare(IDataItem myDataItem)
		{		
			myDataItem.TradeStep.DateIndex = myDataItem.DataClass.IndexFindSmallerThanStartEnd(myDataItem.TradeStep.Date);
				
			if (myDataItem.TradeStep.DateIndex < 0)
			{
				if (this.gridTrade != null) 
					this.gridTrade.AddRow_Single(myDataItem.TradeStep, false);
				return -999;
			}
			// The prognosis is evaluated for the date found, with the indicators of the trade
			// system set in the trade step.
			if (!this.SetIndicatorsForPrognosis(myDataItem)) return -999;
			this.PrognosisTradeSystemForDateIndex(myDataItem);
			if (this.gridTrade != null) this.gridTrade.AddRow_Single(myDataItem.TradeStep, false);
			return myDataItem.TradeStep.Prognosis;
		}

		/// <summary>
		/// Gives the trade step of the share the trade system (that of the simulation if it has
		/// none) and sets its buy and sell indicators where they are missing; the date and date
		/// index of the step are kept.
		/// </summary>
		private bool SetIndicatorsForPrognosis(IDataItem myDataItem)
		{
			ITradeStep tradeStep = myDataItem.TradeStep;
			// Falls back to the TradeSystem property, which may load the first template; still
			// null means no prognosis.
			if (tradeStep.TradeSystem == null) tradeStep.TradeSystem = this.TradeSystem;
			if (tradeStep.TradeSystem == null) return false;
			// Indicators already on the step are reused, so they are only built on the first call
			// or after a caller clears them.
			if (tradeStep.IndicatorsBuy == null || tradeStep.IndicatorsSell == null)
			{
				// Date and index are saved before the call and restored after it, so the step
				// keeps the date the caller chose whatever the call leaves in them.
				DateTime date = tradeStep.Date;
				int dateIndex = tradeStep.DateIndex;
				// On failure the method returns before restoring date and index.
				if (!SCore.SetIndicatorsInTradeStep(myDataItem, ProgramContext.Configuration.TradeMoneyType)) return false;
				tradeStep.Date = date;
				tradeStep.DateIndex = dateIndex;
			}
			return true;
		}
		
		/// <summary>
		/// It is checked, that the quote collection contains the specified date, if the selected date is higher, 
		/// then the last day of the quote collection, then it is assigned the last day
		/// </summary>
		/// <param name="myDataItem"></param>
		private static void SetAndCheckDate(IDataItem myDataItem)
		{
			IListQuotes quoteCollection = myDataItem.DataClass.QuoteCollection;
			// Example: if the last quote is on a Friday and the requested date is the following
			// Monday, the step date becomes that Friday.
			if (myDataItem.TradeStep.Date > ((IQuote) quoteCollection[quoteCollection.Count-1]).DATE)
			{
				myDataItem.TradeStep.Date = ((IQuote) quoteCollection[quoteCollection.Count-1]).DATE;
			}
		}

		/// <summary>
		/// Prognosis is cleared and the index stored before evaluation; within this class the
		/// system actually evaluated comes from the step's TradeSystem, or the simulation's when
		/// the step has none.
		/// </summary>
		public double PrognosisShare(IDataItem myDataItem, DateTime myDate, int myTradeSystemIndex)
		{
			myDataItem.TradeStep.Date = myDate;
			SetAndCheckDate(myDataItem);
			myDataItem.TradeStep.Prognosis = 0;
			myDataItem.TradeStep.TradeSystemIndex = myTradeSystemIndex;

			return this.PrognosisShare(myDataItem);
		}

		/// <summary>
		/// Scores the step's current DateIndex: an index past the last quote returns without
		/// change, a buy gives 1000 and skips the sell test, a sell gives -1000, and neither leaves
		/// Prognosis as the caller set it (0 from the callers here).
		/// </summary>
		private void PrognosisTradeSystemForDateIndex(IDataItem myDataItem)
		{
			if (myDataItem.TradeStep.DateIndex > myDataItem.DataClass.QuoteCollection.Count-1) return;

			// The write mode is set before the conditions are tested.
			myDataItem.TradeStep.TradeWriteMode = TradeWriteModes.WriteTrade;

			// Debug.Assert only reports in debug builds; release builds go on to the conditions.
			Debug.Assert( myDataItem.DataClass.IndicatorsUnchecked != null);

						
			myDataItem.TradeStep.BuySellOccurs =		SCore.Static_BuyCondition(myDataItem.TradeStep, myDataItem.TradeStep.TradeSystem);

			if (myDataItem.TradeStep.BuySellOccurs)
			{
				myDataItem.TradeStep.Prognosis = 1000;						
			}				
			else
			{
				myDataItem.TradeStep.TradeWriteMode = TradeWriteModes.WriteTrade;
			
				// The sell test uses the trade step's own system, as the buy test does.
				myDataItem.TradeStep.BuySellOccurs =		SCore.Static_SellCondition(myDataItem.TradeStep, myDataItem.TradeStep.TradeSystem);
				if (myDataItem.TradeStep.BuySellOccurs)
				{
					myDataItem.TradeStep.Prognosis = -1000;
					// Clearing the flag after a sell means BuySellOccurs stays true only for a
					// buy.
					myDataItem.TradeStep.BuySellOccurs = false;
				}
			}

			if (myDataItem.TradeStep.Date.Equals(null))
			{
				myDataItem.TradeStep.Date = myDataItem.DataClass.QuoteCollection[myDataItem.TradeStep.DateIndex].DATE;
			}
		}
		

		/// <summary>
		/// Does nothing unless myWriteOption is set; then the step is moved to DateMax and its
		/// index, conditions and end evaluations are applied, a grid row is added, and a CSV is
		/// written only outside an optimization loop. Always returns true.
		/// </summary>
		public bool WriteSingleTradeResult(IDataItem myDataItem, IPortfolio myPortfolio, bool myWriteOption, bool inOptimizationLoop)
		{
			if (myWriteOption)
			{
				myDataItem.TradeStep.Date = myDataItem.TradeStep.DateMax;
				myDataItem.TradeStep.DateIndex = myDataItem.TradeStep.DateMaxIndex;

				SCore.SetTradeConditionsInTradeStep(myDataItem.TradeStep, myDataItem.TradeStep.TradeSystem);
				TradeStepFactory.EndEvaluations(myDataItem.TradeStep, this.Intraday);

				if (this.gridTrade != null) this.gridTrade.AddRow_Single(myDataItem.TradeStep, false);	
				if (!inOptimizationLoop) this.Write_Simulation_CSV(myDataItem, myPortfolio, inOptimizationLoop);
			}
			
			return true;
		}


		/// <summary>
		/// Resets the share with the tradeSystem field, not the TradeSystem property, so no
		/// template is loaded here; always returns true.
		/// </summary>
		private bool CheckSimulationStartConditions(IDataItem myDataItem, bool inOptimizationLoop, TradeWriteModes myTradeMode)
		{
			TradeStepFactory.Reset_Share_ForSimulation(myDataItem, tradeSystem, inOptimizationLoop, ProgramContext.Configuration.TradeMoneyType, Intraday);
			myDataItem.TradeStep.TradeWriteMode = myTradeMode;
			return true;

		}

		/// <summary>
		/// Steps the share once per index from DateMinIndex up to, not including, DateMaxIndex,
		/// advancing DateIndex after each step. Example: DateMinIndex 10 and DateMaxIndex 15 give
		/// five StepShare calls. Exceptions are turned into a false return.
		/// </summary>
		public bool SimulationShare(IDataItem myDataItem, TradeWriteModes myTradeMode, bool myWriteOption, bool inOptimizationLoop, IGrid myGrid)
		{
			try
			{
				if (myDataItem == null) return false;

				ProgramContext.Logfile.WriteTimeLog(" ... Simulate share: " + myDataItem.DataClass.Name);
				if (!CheckSimulationStartConditions(myDataItem, inOptimizationLoop, myTradeMode)) return false;

				for (int intCount = myDataItem.TradeStep.DateMinIndex; intCount < myDataItem.TradeStep.DateMaxIndex; intCount++)
				{
					TradeStepFactory.StepShare(myDataItem, myGrid, Intraday);
					myDataItem.TradeStep.DateIndex += 1;
				}

				// In WriteSimulationResult mode outside a loop with myWriteOption set,
				// WriteSingleTradeResult writes the CSV and then the next line writes it again;
				// both open with append false, so the second replaces the first. Other modes write
				// no file here.
				switch (myTradeMode)
				{
					case TradeWriteModes.WriteSimulationResult:

						this.WriteSingleTradeResult(myDataItem, null, myWriteOption, inOptimizationLoop);
						this.Write_Simulation_CSV(myDataItem, null, inOptimizationLoop);
						break;
					case TradeWriteModes.NOTWrite:
						this.Write_Simulation_CSV(myDataItem, null, inOptimizationLoop);
						break;
				}

				return true;

			}
				
			catch(Exception e)
			{
				// Debug.Assert only reports in debug builds; release callers just see false.
				Debug.Assert(false, "Error in SimulationShare ; " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Runs with inOptimizationLoop true, so the CSV is appended, then records the share step's
		/// result in its trade system.
		/// </summary>
		private void SimulationShareForOptimization(IDataItem myDataItem, TradeWriteModes myTradeMode, bool WriteSimulationResult, IGrid myGrid)
		{

			this.SimulationShare(myDataItem, myTradeMode, WriteSimulationResult, true, myGrid);
				
			SetOptimizationResult(myDataItem, null);

		}

		
		
		/// <summary>
		/// Replaces OptimizationResults with a new list, dropping earlier results; the share branch
		/// takes the tradeSystem field, the portfolio branch the TradeSystem property, which may
		/// load a template. Always returns true.
		/// </summary>
		public bool FirstInit_Optimize(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass)
		{
			if (IsDataClass) 
			{
				myDataItem.TradeStep.TradeSystem = this.tradeSystem;
				myDataItem.TradeStep.TradeWriteMode = TradeWriteModes.WriteSimulationResult;
				TradeStepFactory.FirstInit_TradeStep(myDataItem, this.tradeSystem);
				myDataItem.TradeStep.TradeSystem.OptimizationResults = new List<IOptimizationResult>();
			}
			else
			{
				myPortfolio.TradeStepPortfolio.TradeWriteMode = TradeWriteModes.WriteSimulationResult;
				myPortfolio.TradeStepPortfolio.TradeSystem = this.TradeSystem;
				myPortfolio.TradeStepPortfolio.TradeSystem.OptimizationResults = new List<IOptimizationResult>();
			}
	
			return true;
		}

		/// <summary>
		/// Returns null when the portfolio step cannot be reset or the chosen step has no trade
		/// system; Optimize treats null as a stop.
		/// </summary>
		private ITradeStep FirstInitTradeStep(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, TradeWriteModes myTradeWriteMode)
		{
			ITradeStep tradeStep = null;
			if (IsDataClass)
			{
				tradeStep = myDataItem.TradeStep;
			}
			else
			{
				tradeStep = myPortfolio.TradeStepPortfolio;
				if (!TradeStepFactory.Reset_Portfolio_TradeStep(myPortfolio, this.tradeSystem, myTradeWriteMode, false, ProgramContext.Configuration.TradeMoneyType, Intraday))
					return null;
			}

			Debug.Assert(tradeStep.TradeSystem != null, "No optimization possible, the trade system is not set");
			if (tradeStep.TradeSystem == null) return null;
					
			return tradeStep;
		}

		/// <summary>
		/// Order matters: results are reset and the old CSV deleted before the sweep, so appended
		/// writes start from an empty file; the stop flag is read once before any simulation.
		/// Returns false on a stop, a missing step or conditions, or any exception.
		/// </summary>
		public bool Optimize(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, TradeWriteModes myTradeWriteMode, IGrid myGrid)
		{
			try 
			{
				// Handles pending Windows Forms messages before the run starts.
				Application.DoEvents();
				this.FirstInit_Optimize(myDataItem, myPortfolio, IsDataClass);
				DeleteOutputFileName(myDataItem, myPortfolio);

				if (ProgramContext.Configuration.TerminateAction)return false;

				ITradeStep tradeStep  = FirstInitTradeStep(myDataItem, myPortfolio, IsDataClass, myTradeWriteMode);
				if (tradeStep == null) return false;

				// If the step's system is another ITradeSystem type, the as cast gives null, the
				// next line throws, and the catch returns false.
				TradeSystem tradeSystem1 = (tradeStep.TradeSystem as TradeSystem);
				TradeCondition[] tradeConditions = tradeSystem1.TradeConditions;
				Debug.Assert(tradeConditions != null, "No optimization possible, the trade conditions are not set");
				if (tradeConditions == null) return false;

				// The sweep writes thresholds into these condition objects, so afterwards they
				// hold the last combination tried.
				this.OptimizeLoop(myDataItem, myPortfolio, 0, tradeConditions, IsDataClass, myTradeWriteMode, myGrid);

				this.WriteOptimResults(myDataItem, myPortfolio, IsDataClass, myTradeWriteMode, myGrid);

				return true;

			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in optimizing " + e.Message);
				return false;
			}
				
		}
		/// <summary>
		/// Opens the .xls file, selects the active step, sorts the collected results and fills the
		/// table, then closes the file, which writes the worksheet.
		/// </summary>
		private void WriteOptimResults(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, TradeWriteModes myTradeWriteMode, IGrid myGrid)
		{
			this.InitOptimFile_New(myDataItem, myPortfolio, IsDataClass, false);

			this.SetTradeStep(myDataItem, myPortfolio);


			this.optimisationResultList = this.tradeStepActive.TradeSystem.OptimizationResults;
			this.GetSortedOptimizationList(myDataItem, myPortfolio, IsDataClass, false);


			this.WriteOptimizationOverall_New(false);
			this.CloseOptimizationFile_New();
		}

		/// <summary>
		/// Always optimizes in WriteSimulationResult mode; the success flag from Optimize is
		/// dropped.
		/// </summary>
		public void Optimize(IPortfolio myPortfolio, IDataItem myDataItem, bool IsDataClass, IGrid myGrid)
		{
			ProgramContext.Logfile.WriteTimeLog(" ... Optimizing ");

			TradeWriteModes myTradeType = TradeWriteModes.WriteSimulationResult;
			this.Optimize(myDataItem, myPortfolio, IsDataClass, myTradeType, myGrid);
		}

		/// <summary>
		/// Uses the portfolio step when the data item is null. Thresholds are read back with the
		/// American culture they were written in, so "20" and "80" become 20.0 and 80.0. A
		/// threshold that is not a number throws, which the catch turns into an assert and no
		/// result is added.
		/// </summary>
		private static void SetOptimizationResult(IDataItem myDataItem, IPortfolio myPortfolio)
		{
			ITradeStep tradeStep = null;
			TradeSystem tradeSystem1 = null;
			if (myDataItem == null)
			{
				tradeStep = myPortfolio.TradeStepPortfolio;
			}
			else
			{
				tradeStep = myDataItem.TradeStep;
			}

			tradeSystem1 = tradeStep.TradeSystem as TradeSystem;

			try
			{
				TradeCondition[] tradeConditions = tradeSystem1.TradeConditions;

				OptimizationResult optimizationResult = new OptimizationResult();

				// GetLength(0) on this one-dimensional array is its length.
				for (int intCount = 0; intCount < tradeConditions.GetLength(0); intCount++) 
				{			
					double dbl = Convert.ToDouble(tradeConditions[intCount].ThresholdValueOrIndicator, Conversions.CultureAmerican);
					optimizationResult.ThresholdCollection.Add(dbl);
				}

				optimizationResult.PerformanceRelative = tradeStep.PerformanceRelative;
				optimizationResult.Performance = tradeStep.Performance;

				optimizationResult.PerformancePerYear_Relative = tradeStep.PerformanceRelativePerYear;
				optimizationResult.PerformancePerYearAverage = tradeStep.Performance;

				for (int intCount = 0; intCount < tradeStep.PerformancePerYearCollection.Count; intCount++) 
				{			
					// Converts with the current thread culture, unlike the thresholds above.
					double dbl = Convert.ToDouble(tradeStep.PerformancePerYearCollection[intCount]);
					optimizationResult.PerformancePerYearList.Add(dbl);
				}


				// Appends to the list that FirstInit_Optimize created, so results build up over
				// one Optimize run.
				tradeStep.TradeSystem.OptimizationResults.Add(optimizationResult);
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in SetOptimizationResult: " + e.Message);
			}
		}

		/// <summary>
		/// Loads every share's data first, then optimizes each share on its own (IsDataClass true),
		/// so each share gets its own results and file; the stop flag is checked before every share
		/// in both passes.
		/// </summary>
		public void OptimizePortfolio_1_Overall(IPortfolio myPortfolio, IGrid myGrid)
		{
			if (ProgramContext.Configuration.TerminateAction)return;
			
			int i = 0;
			if (myPortfolio != null && myPortfolio.DataItems.Count > 0)
			{
				for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
				{
					IDataItem myDataItem = myPortfolio.DataItems[intCount];

					if (ProgramContext.Configuration.TerminateAction)return;
			
					i++;

					object objdc = myDataItem.DataClass;
					myDataItem.DataClass.DeSerialize(ref objdc);

				}
			}

			for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
			{
				IDataItem myDataItem = myPortfolio.DataItems[intCount];

				if (ProgramContext.Configuration.TerminateAction)return;
			
				i++;
				ITradeStep tradeStep = myDataItem.TradeStep;
				// Indicators are loaded for the share's own trade system before it is optimized.
				myDataItem.DataClass.Get_Indicators_ForTradeSystem(true, tradeStep.TradeSystem);

				this.Optimize(myPortfolio, myDataItem, true, myGrid);
			}
		}

		
		/// <summary>
		/// Recursion gives one nested loop per trade condition: level iTradeIndex sweeps its
		/// threshold from OptimizeStart to OptimizeEnd, and only the last level simulates. Example:
		/// two conditions, the first 10 to 30 step 10 and the second 1 to 2 step 1, give 3 x 2 = 6
		/// simulations.
		/// </summary>
		private void OptimizeLoop(IDataItem myDataItem, IPortfolio myPortfolio, int iTradeIndex, TradeCondition[] MyTradeConditions, bool IsDataClass, TradeWriteModes myTradeWriteMode, IGrid myGrid)
		{
			Application.DoEvents();
			// When the stop flag is set this call does nothing, which also ends the sweep at the
			// levels above.
			if (ProgramContext.Configuration.TerminateAction)
			{
				
			}
			else
			{
				// An empty conditions array throws at the next index access; Optimize catches that
				// and returns false.
				int intC = MyTradeConditions.GetLength(0);

				double[] Lower = new double[intC];
				Debug.Assert(MyTradeConditions[iTradeIndex].OptimizeStep != 0D, "Optimize step is 0 - this leads to an infinite loop");
				// A zero step would never reach OptimizeEnd, so this level tries no values at all.
				if (MyTradeConditions[iTradeIndex].OptimizeStep == 0) return;
				// Values are built by repeated double addition, so with a fractional step such as
				// 0.1 the last value can land just above OptimizeEnd and not be tried.
				for(Lower[iTradeIndex] = MyTradeConditions[iTradeIndex].OptimizeStart;  Lower[iTradeIndex]  <= MyTradeConditions[iTradeIndex].OptimizeEnd; Lower[iTradeIndex]  += MyTradeConditions[iTradeIndex].OptimizeStep )
				{
					if (ProgramContext.Configuration.TerminateAction)return;

					// Written with the American culture so SetOptimizationResult can parse the
					// same text back.
					MyTradeConditions[iTradeIndex].ThresholdValueOrIndicator = Lower[iTradeIndex].ToString(Conversions.CultureAmerican);
					int nextindex = iTradeIndex + 1;
					if (nextindex < intC)
						this.OptimizeLoop(myDataItem, myPortfolio, nextindex, MyTradeConditions, IsDataClass, myTradeWriteMode, myGrid);

					// Only the innermost level simulates, once for each value it tries, with the
					// outer levels' thresholds fixed.
					if (iTradeIndex == intC-1)
					{
						if (IsDataClass)
						{
							this.SimulationShareForOptimization(myDataItem, myTradeWriteMode, true, myGrid);						
						}
						else
						{
							// For a portfolio the conditions are applied to its step before each
							// run, then the portfolio result is recorded.
							SCore.SetTradeConditionsInTradeStep(myPortfolio.TradeStepPortfolio, myPortfolio.TradeStepPortfolio.TradeSystem);
							this.SimulationPortfolio_Individual(myPortfolio, myTradeWriteMode, myGrid, true);
							SetOptimizationResult(null, myPortfolio);
						}
					}
				}
			}
		}

		
		/// <summary>
		/// An empty portfolio shows a modal message box and returns false. Otherwise the portfolio
		/// step is reset with no money and a buy limit of share count times the per-share limit (4
		/// shares at 10000 give 40000), each share is simulated on its own, and a portfolio row and
		/// CSV are written.
		/// </summary>
		public bool SimulationPortfolio_Individual(IPortfolio myPortfolio, TradeWriteModes myTradeMode, IGrid myGrid, bool inOptimizationLoop)
		{

			if (myPortfolio.DataItems.Count < 1)
			{
				MessageBox.Show("No data items to simulate for " + myPortfolio.Name);
				return false;
			}

			ProgramContext.Logfile.WriteTimeLog(" ... Simulate Portfolio individual");

			try
			{
				TradeStepFactory.Reset_Portfolio_TradeStep(myPortfolio, tradeSystem, myTradeMode, false, ProgramContext.Configuration.TradeMoneyType, Intraday);

				myPortfolio.TradeStepPortfolio.TradeWriteMode = myTradeMode;
				myPortfolio.TradeStepPortfolio.Money = 0;
				myPortfolio.TradeStepPortfolio.MaxMoneyForBuyPerPortfolio = myPortfolio.DataItems.Count * myPortfolio.TradeStepPortfolio.MaxMoneyForBuyPerShare;

				for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
				{
					IDataItem dataItem = myPortfolio.DataItems[intCount];

					// Each share runs with myWriteOption true and inOptimizationLoop false,
					// whatever this method was given, so each share writes its own CSV.
					this.SimulationShare(dataItem, myTradeMode, true, false, myGrid);
				}
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error simulating portfolio" + e.Message);
				return false;
			}

			
				
			ITradeStep trade_Step = myPortfolio.TradeStepPortfolio;
				
			// Passes the gridTrade field, not myGrid, for the portfolio summary row.
			TradeStepFactory.WritePortfolioTradeInList(null, trade_Step, this.gridTrade, true);
			
			this.Write_Simulation_CSV(null, myPortfolio, inOptimizationLoop);
			

			return true;
		}



		/// <summary>
		/// Set the PortfolioStep date to the first date for simulation loop.
		/// </summary>
		/// <returns>count of the simulation days. </returns>
		///
		private int SetInitialPortfolioSimulationDates(IPortfolio myPortfolio, TradeWriteModes myTradeMode, bool inOptimizationStep)
		{

			TradeStepFactory.Reset_Portfolio_TradeStep(myPortfolio, tradeSystem, myTradeMode, inOptimizationStep, ProgramContext.Configuration.TradeMoneyType, Intraday);

			
			TimeSpan days = myPortfolio.TradeStepPortfolio.DateMax - myPortfolio.TradeStepPortfolio.DateMin;
			int intCountDays = days.Days;
			myPortfolio.TradeStepPortfolio.Date = myPortfolio.TradeStepPortfolio.DateMin;
			myPortfolio.TradeStepPortfolio.DateIndex = 0;

			return intCountDays;
		}

		/// <summary>
		/// True only when the portfolio date lies within the share's DateMin..DateMax, the share
		/// has data for that date and its DateIndex is not negative; the share's date is set to the
		/// portfolio date before the data check.
		/// </summary>
		private static bool CheckDataItem_DataAvailable(IPortfolio myPortfolio, IDataItem myDataItem)
		{
			try
			{
				if (myDataItem.TradeStep.DateMin <= myPortfolio.TradeStepPortfolio.Date)
				{
					if (myDataItem.TradeStep.DateMax >= myPortfolio.TradeStepPortfolio.Date)
					{				
						myDataItem.TradeStep.Date = myPortfolio.TradeStepPortfolio.Date;
						if (!myDataItem.TradeStep.ShareDataAvailableForCurrentDate(myPortfolio.TradeStepPortfolio.Date))
						{
							return false;
						}

						if (myDataItem.TradeStep.DateIndex > -1)
						{			
							return true;
						}
					}

					return false;
				}
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in CheckDataItem_DataAvailable: " + e.Message);
				return false;
			}

			return false;
		}

		/// <summary>
		/// A share gets money only when the portfolio has cash and the share holds no shares; it
		/// then gets the per-share limit, cut to the remaining cash. Example: both per-share limits
		/// at 5000 and 3000 cash left give 3000. Always returns true.
		/// </summary>
		private static bool AllocateMoneyForShare(IPortfolio myPortfolio, IDataItem myDataItem)
		{
			myDataItem.TradeStep.Money = 0;
			if (myPortfolio.TradeStepPortfolio.Money > 0)
			{
				if (myDataItem.TradeStep.NumberOfShares == 0)
				{
					myDataItem.TradeStep.Money = myPortfolio.TradeStepPortfolio.MaxMoneyForBuyPerShare;

					if (myPortfolio.TradeStepPortfolio.Money < myDataItem.TradeStep.MaxMoneyForBuyPerShare)
					{
						myDataItem.TradeStep.Money = myPortfolio.TradeStepPortfolio.Money;
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Adds the share's TransactionCosts to the portfolio money, clears it, and lists the trade
		/// in NOTWrite or WriteTrade mode; a NoMoney step changes no money. The share's index then
		/// advances but never past DateMaxIndex.
		/// </summary>
		private static bool EndDataItemTransactions(IPortfolio myPortfolio, IDataItem myDataItem, IGrid myGrid)
		{
			myDataItem.TradeStep.Money = 0;
			
			if (myDataItem.TradeStep.TradeType != (TradeType.NoMoney))
			{
				myPortfolio.TradeStepPortfolio.Money += myDataItem.TradeStep.TransactionCosts;
				myDataItem.TradeStep.TransactionCosts = 0;

				if (myPortfolio.TradeStepPortfolio.TradeWriteMode == TradeWriteModes.NOTWrite
					||  myPortfolio.TradeStepPortfolio.TradeWriteMode == TradeWriteModes.WriteTrade)
					TradeStepFactory.WritePortfolioTradeInList(myDataItem, myPortfolio.TradeStepPortfolio, myGrid, false);
			}
			else
			{
			}

			myDataItem.TradeStep.DateIndex += 1;
			if (myDataItem.TradeStep.DateIndex > myDataItem.TradeStep.DateMaxIndex) 
			{
				myDataItem.TradeStep.DateIndex = myDataItem.TradeStep.DateMaxIndex;
			}

			return true;
		} 

		/// <summary>
		/// Moves the portfolio one calendar day on, so DateIndex counts days since DateMin, not
		/// quote positions. Except in WriteExcelSheetForTest mode, a result is recorded every day,
		/// so 30 days add 30 entries to OptimizationResults.
		/// </summary>
		private static bool IncreaseDateIndexInPortfolioSimulation(IPortfolio myPortfolio, IGrid myGrid)
		{
			try
			{
				myPortfolio.TradeStepPortfolio.DateIndex += 1;
				myPortfolio.TradeStepPortfolio.Date = myPortfolio.TradeStepPortfolio.Date.AddDays(1);
				if (myPortfolio.TradeStepPortfolio.TradeWriteMode != TradeWriteModes.WriteExcelSheetForTest)
				{
					if (myPortfolio.TradeStepPortfolio.TradeWriteMode == TradeWriteModes.WriteTrade)
						TradeStepFactory.WritePortfolioTradeInList(null, myPortfolio.TradeStepPortfolio, myGrid, true);
			
					SetOptimizationResult(null,myPortfolio);
				}
				return true;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in IncreaseDateIndexInPortfolioSimulation: " + e.Message);
				return false;
			}
		}


		/// <summary>
		/// Days form the outer loop and shares the inner one, so every share trades a given day
		/// before the date moves on. Example: a count of 30 covers DateMin through DateMin plus 29
		/// days. The CSV is skipped inside an optimization loop; exceptions give false.
		/// </summary>
		public bool SimulationPortfolio_PerDate(IPortfolio myPortfolio, TradeWriteModes myTradeMode, bool inOptimizationLoop, IGrid myGrid)
		{
			
			
			
			if (myPortfolio.DataItems.Count < 1)
			{
				MessageBox.Show("No data items to simulate for " + myPortfolio.Name);
				return false;
			}

			try
			{
				int intCount = this.SetInitialPortfolioSimulationDates(myPortfolio, myTradeMode, inOptimizationLoop);

				// Debug.WriteLine only writes in debug builds.
				Debug.WriteLine("Min Date is " + myPortfolio.TradeStepPortfolio.Date.ToShortDateString());

				for (int int1 = 0; int1 < intCount; int1++) 
				{
					for (int int2 = 0; int2 < myPortfolio.DataItems.Count; int2++) 
					{
						IDataItem myDataItem = myPortfolio.DataItems[int2];
						// Shares with no data for the day are skipped and get no money.
						if (CheckDataItem_DataAvailable(myPortfolio, myDataItem))
						{
							// step
							AllocateMoneyForShare(myPortfolio, myDataItem);
							TradeStepFactory.StepShare(myDataItem, myGrid, Intraday);
							EndDataItemTransactions(myPortfolio, myDataItem, myGrid);
						}
					}		
					IncreaseDateIndexInPortfolioSimulation(myPortfolio, myGrid);
				}

				TradeStepFactory.WritePortfolioTradeInList(null, myPortfolio.TradeStepPortfolio, myGrid, true);
				if (!inOptimizationLoop)
				{
					this.Write_Simulation_CSV(null, myPortfolio, inOptimizationLoop);
				}


				return true;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in simulating portfolio " + e.Message);
				return false;
			}
		}		

		/// <summary>
		/// Outputfile is used for "insert sql"
		/// </summary>
		/// <param name="myDataItem"></param>
		public static void Write_TradeSystem(IDataItem myDataItem)
		{
			TradeSystem tradeSystemTemp = myDataItem.TradeStep.TradeSystem.Copy() as TradeSystem;
			tradeSystemTemp.Serialize_AsTradeResult(myDataItem.DataClass.ID);
		}

		/// <summary>
		/// Builds three lines (normal, relative and buy-and-hold), each with name, overall value,
		/// per-year value and one field per year key, and writes only the one chosen by perfType.
		/// Example with two years: "name;total;perYear;y1;y2;". Returns false without writing when
		/// the step has no per-year collection.
		/// </summary>
		private bool WriteSinglePerformance(IDataItem myDataItem, StreamWriter writer, PerformanceType perfType)
		{
			ITradeStep myTradesStep  =myDataItem.TradeStep;

			if (myTradesStep.PerformancePerYearCollection == null) return false;

			CultureInfo ci = Conversions.CultureCurrent;
			string myStringPerformance = myDataItem.Name + this.stringDelimiter;
			string myStringPerformanceRelative = myStringPerformance;
			string myStringPerformanceShare = myStringPerformance;


			// String concatenation formats these doubles with the thread culture, while the
			// per-year values below use Conversions.CultureCurrent.
			myStringPerformance += myDataItem.TradeStep.Performance + this.stringDelimiter;
			myStringPerformanceRelative += myDataItem.TradeStep.PerformanceRelative + this.stringDelimiter;
			myStringPerformanceShare += myDataItem.TradeStep.PerformanceBuyAndHold_Share + this.stringDelimiter;

			myStringPerformance += myDataItem.TradeStep.PerformancePerYear + this.stringDelimiter;
			myStringPerformanceRelative += myDataItem.TradeStep.PerformanceRelativePerYear + this.stringDelimiter;
			myStringPerformanceShare += myDataItem.TradeStep.PerformanceBuyAndHold_Share_PerYear + this.stringDelimiter;


			for (int intCount = 0; intCount < myTradesStep.PerformancePerYearCollection.Count; intCount++) 
			{			
				string key = myTradesStep.PerformancePerYearCollection.Keys[intCount].ToString();

				if (myTradesStep.PerformanceRelativePerYearCollection != null && myTradesStep.PerformanceRelativePerYearCollection[key] != null)
				{
					double performance = (double) myTradesStep.PerformancePerYearCollection[key];
					double performanceR = (double) myTradesStep.PerformanceRelativePerYearCollection[key];
					double performance_share = (double) myTradesStep.PerformanceBuyAndHoldPerYearCollection[key];

					myStringPerformance += performance.ToString(ci) + this.stringDelimiter;
					myStringPerformanceRelative += performanceR.ToString(ci) + this.stringDelimiter;
					myStringPerformanceShare += performance_share.ToString(ci) + this.stringDelimiter;
				}
				else
				{
					// A year with no relative value still gets an empty field, so later years stay
					// in their header columns.
					myStringPerformance += this.stringDelimiter;
					myStringPerformanceRelative += this.stringDelimiter;
					myStringPerformanceShare += this.stringDelimiter;
				}
			}

			switch(perfType)
			{
				case PerformanceType.Normal:
					writer.WriteLine(myStringPerformance);
					break;
				case PerformanceType.Relative:
					writer.WriteLine(myStringPerformanceRelative);
					break;
				case PerformanceType.Share:
					writer.WriteLine(myStringPerformanceShare);
					break;
			}

			return true;
		}

		/// <summary>
		/// Writes the title line for the chosen performance kind, followed by the step's indicator
		/// string.
		/// </summary>
		private void WritePerformance_Line(StreamWriter writer, PerformanceType perfType, ITradeStep myTradesStep)
		{
			switch(perfType)
			{
				case PerformanceType.Normal:
					writer.WriteLine("Performance per Year " + this.stringDelimiter + myTradesStep.IndicatorsString);
					break;
				case PerformanceType.Relative:
					writer.WriteLine("Relative Performance per Year" + this.stringDelimiter + myTradesStep.IndicatorsString);
					break;
				case PerformanceType.Share:
					writer.WriteLine("Share Performance per Year" + this.stringDelimiter + myTradesStep.IndicatorsString);
					break;
			}
		}

		/// <summary>
		/// A non-null data item wins; otherwise the portfolio's step is used, so the portfolio must
		/// not be null then.
		/// </summary>
		private void SetTradeStep(IDataItem myDataItem, IPortfolio myPortfolio)
		{
			this.tradeStepActive = null;
			if (myDataItem != null)
			{
				this.tradeStepActive = myDataItem.TradeStep;
			}
			else
			{
				this.tradeStepActive = myPortfolio.TradeStepPortfolio;
			}


		}

		/// <summary>
		/// Header row "Share;Overall;perYer;" followed by the active step's year keys, matching the
		/// data lines' columns; SetTradeStep must run first. A key that is not a string gives an
		/// empty field.
		/// </summary>
		private void WriteYearList(StreamWriter writer)
		{
			string myStringYears = String.Empty;

			myStringYears += "Share" + this.stringDelimiter;
			myStringYears += "Overall" + this.stringDelimiter;

			myStringYears += "perYer" + this.stringDelimiter;

			for (int intCount = 0; intCount < tradeStepActive.PerformancePerYearCollection.Count; intCount++) 
			{
				string year = tradeStepActive.PerformancePerYearCollection.Keys[intCount] as string;
				myStringYears += year + this.stringDelimiter;
			}
			writer.WriteLine(myStringYears);
		}

		/// <summary>
		/// writes for a datachart, if the datachart does not belong to a portfolio.
		/// All the years are output and the corresponding data in the following line.
		/// </summary>
		/// <param name="writer"></param>
		/// <param name="perfType"></param>
		private void WritePerformancePerYear(IDataItem myDataItem, IPortfolio myPortfolio, StreamWriter writer, PerformanceType perfType, bool inOptimizationLoop)
		{
			this.SetTradeStep(myDataItem, myPortfolio);

			CultureInfo ci = Conversions.CultureCurrent;

			if (!inOptimizationLoop)
			{
				writer.WriteLine("");
				writer.WriteLine("");

				this.WritePerformance_Line(writer, perfType, this.tradeStepActive);
				this.WriteYearList(writer);
			}


			if (myDataItem != null)
			{
				this.WriteSinglePerformance(myDataItem, writer, perfType);
			}
			else if (myPortfolio != null)
			{
				
			
				// The portfolio's per-year collections are built before its line is formatted.
				myPortfolio.TradeStepPortfolio.CreateListPerYearCollection();
				string output = this.WritePortfolioPerformanceString(myPortfolio);
				writer.WriteLine(output);

			
				// With Portfolio_Optimization_OnlyPortfolio set, only the portfolio line is
				// written.
				if (!this.TradeCSVOutputOptions.Portfolio_Optimization_OnlyPortfolio)
				{
					for (int intCount = 0; intCount < myPortfolio.DataItems.Count; intCount++) 
					{
						IDataItem dataItem = myPortfolio.DataItems[intCount];
					
						this.WriteSinglePerformance(dataItem, writer, perfType);
					}
				}
			}
			try
			{
				return;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Could not write output file - probably the file is in use !", e.Message);
				if (writer != null) writer.Close();
			}
		}

		/// <summary>
		/// Same layout as a share line, with "Portfolio: name;Ind-s: indicators;" in front; the
		/// kind comes from TradeCSVOutputOptions.PerformanceType, and any other value gives the
		/// relative line.
		/// </summary>
		private string WritePortfolioPerformanceString(IPortfolio myPortfolio)
		{
			CultureInfo ci = Conversions.CultureCurrent;

            string myStringPerformance = string.Empty;
            string myStringPerformanceRelative = string.Empty;
            string myStringPerformanceShare = string.Empty;
			

			string myPortfolioString = "Portfolio: " + myPortfolio.Name + this.stringDelimiter;
			myPortfolioString += "Ind-s: " + myPortfolio.TradeStepPortfolio.IndicatorsString + this.stringDelimiter;
			myStringPerformance += myPortfolioString;
			myStringPerformanceRelative += myPortfolioString;
			myStringPerformanceShare += myPortfolioString;

			myStringPerformance += myPortfolio.TradeStepPortfolio.Performance + this.stringDelimiter;
			myStringPerformanceRelative += myPortfolio.TradeStepPortfolio.PerformanceRelative + this.stringDelimiter;
			myStringPerformanceShare += myPortfolio.TradeStepPortfolio.PerformanceBuyAndHold_Share + this.stringDelimiter;

			myStringPerformance += myPortfolio.TradeStepPortfolio.PerformancePerYear + this.stringDelimiter;
			myStringPerformanceRelative += myPortfolio.TradeStepPortfolio.PerformanceRelativePerYear + this.stringDelimiter;
			myStringPerformanceShare += myPortfolio.TradeStepPortfolio.PerformanceBuyAndHold_Share_PerYear + this.stringDelimiter;

			myPortfolioString = string.Empty;
			myPortfolioString = myPortfolioString + "Portfolio: " + myPortfolio.Name + this.stringDelimiter;
			
			for (int intCount = 0; intCount < myPortfolio.TradeStepPortfolio.PerformancePerYearCollection.Count; intCount++) 
			{
				string key = myPortfolio.TradeStepPortfolio.PerformancePerYearCollection.Keys[intCount];
				
				double performance = (double) myPortfolio.TradeStepPortfolio.PerformancePerYearCollection[key];
				double performanceR = (double) myPortfolio.TradeStepPortfolio.PerformanceRelativePerYearCollection[key];
			
				double performance_share = (double) myPortfolio.TradeStepPortfolio.PerformanceBuyAndHoldPerYearCollection[key];
								
				
				myStringPerformance = myStringPerformance + performance.ToString(ci) + this.stringDelimiter;
				myStringPerformanceRelative = myStringPerformanceRelative + performanceR.ToString(ci) + this.stringDelimiter;
				myStringPerformanceShare = myStringPerformanceShare + performance_share.ToString(ci) + this.stringDelimiter;

			}

			switch(TradeCSVOutputOptions.PerformanceType)
			{
				case PerformanceType.Normal:
					return myStringPerformance;
				case PerformanceType.Relative:
					return myStringPerformanceRelative;
				case PerformanceType.Share:
					return myStringPerformanceShare;

				default:
					return myStringPerformanceRelative;

			}
		}

		/// <summary>
		/// Writes a header, then one row per result from last to first: the threshold values,
		/// performance and relative performance. With overAllPortfolios each row starts with the
		/// name of the portfolio at the same index as the result.
		/// </summary>
		private void WritePerformanceShare_Normal(StreamWriter writer, bool overAllPortfolios)
		{
			CultureInfo ci = Conversions.CultureCurrent;
			string valueOut = " Indicators " + this.stringDelimiter + this.stringDelimiter + " Performance " + this.stringDelimiter + " Relative " ;
			writer.WriteLine(valueOut);
			for (int intCount = this.optimisationResultList.Count-1; intCount >= 0; intCount--)
			{
				OptimizationResult result = this.optimisationResultList[intCount] as OptimizationResult;

				valueOut = String.Empty;

				if (overAllPortfolios)
				{
					valueOut = valueOut + ProgramContext.Trader_Simulation.Portfolios[intCount].Name + " , ";
				}
				foreach(double dbl in result.ThresholdCollection)
				{
					// Thresholds use the thread culture here, unlike the performances on the next
					// line.
					valueOut = valueOut + " " + dbl.ToString() + this.stringDelimiter;
				}

				valueOut = valueOut + " " + result.Performance.ToString(ci) + this.stringDelimiter + result.PerformanceRelative.ToString(ci);
			
				writer.WriteLine(valueOut);
			}

		}

		/// <summary>
		/// Creates the optimization folder when missing and names the file "&lt;data class&gt; _
		/// &lt;system&gt;", "&lt;portfolio&gt; _ &lt;system&gt;" or "ALLPortfolios_
		/// &lt;system&gt;", ending .csv or .xls. Example: data class ABC with system Trend gives
		/// "ABC _ Trend.xls".
		/// </summary>
		private static string GetOptimizationFileName_1(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, bool overAllPortfolios, bool isCSV)
		{
			string filePath =ProgramContext.Configuration.Directories.OptimizationOutputPath + "\\";
			string myOutputFileName = String.Empty;
			string ending = ".xls";
			if(isCSV)ending = ".csv";
			if (!Directory.Exists(filePath))
			{
				System.IO.Directory.CreateDirectory(filePath);
			}

			if (IsDataClass)
			{
				myOutputFileName = filePath + myDataItem.DataClass.Name + " _ " + myDataItem.TradeStep.TradeSystem.Name + ending;
			}
			else
			{
				if (overAllPortfolios)
				{
					myOutputFileName = filePath + "ALLPortfolios_ " + myPortfolio.TradeStepPortfolio.TradeSystem.Name + ending;
				}
				else
				{
					myOutputFileName = filePath + myPortfolio.Name + " _ " + myPortfolio.TradeStepPortfolio.TradeSystem.Name + ending;
				}
			}

			return myOutputFileName;
		}

		/// <summary>
		/// Makes sure the .csv file exists by creating an empty one; returns an empty string when
		/// it cannot be created.
		/// </summary>
		private static string GetOptimizationFileName(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, bool overAllPortfolios)
		{
			string myOutputFileName = GetOptimizationFileName_1(myDataItem, myPortfolio, IsDataClass, overAllPortfolios, true);
			if (!File.Exists(myOutputFileName))
			{
				FileStream file;
				try
				{
					file = File.Create(myOutputFileName);
				}
				catch(Exception e)
				{
					Debug.Assert(false, "could not create file probably because the filenema contains special characters... " + myOutputFileName, e.Message);
					return string.Empty;
				}


				file.Close();
			}

			return myOutputFileName;
		}

		/// <summary>
		/// Takes the result list from the share's or the portfolio's trade system, as IsDataClass
		/// chooses.
		/// </summary>
		private void InitOptimizationCollections(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass)
		{
			if (IsDataClass)
			{
				this.optimisationResultList = myDataItem.TradeStep.TradeSystem.OptimizationResults;
			}
			else
			{
				this.optimisationResultList = myPortfolio.TradeStepPortfolio.TradeSystem.OptimizationResults;
			}
		}

		/// <summary>
		/// Keys each result by its Performance, sorts by that key as a number unless writing over
		/// all portfolios, then rebuilds optimisationResultList in the collection's order.
		/// </summary>
		private void GetSortedOptimizationList(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, bool overAllPortfolios)
		{
			this.InitOptimizationCollections(myDataItem, myPortfolio, IsDataClass);

			NameObjectCollection collection = new NameObjectCollection();


			for (int intCount = 0; intCount < this.optimisationResultList.Count; intCount++) 
			{
				IOptimizationResult result = this.optimisationResultList[intCount];
				collection.Add(result.Performance, result);
			}
			if (!overAllPortfolios)
			{
				 collection.SortByKey_WhichIsFloat();
			}

			this.optimisationResultList = new List<IOptimizationResult>();

			for (int intCount = 0; intCount < collection.Count; intCount++) 
			{
				IOptimizationResult result = collection[intCount] as IOptimizationResult;
				this.optimisationResultList.Add(result);
			}
		}

		/// <summary>
		/// One line per trade event: date, trade type, number, quote, number and performance.
		/// </summary>
		private void Write_ShareTradeEvents(IDataItem myDataItem, StreamWriter writer)
		{
			Debug.Assert(myDataItem != null, "Write_ShareTradeEvents called with null DataItem");
			for (int intCount = 0; intCount < myDataItem.TradeStep.TradeEvents.Count; intCount++) 
			{
				TradeEvent tEvent = myDataItem.TradeStep.TradeEvents[intCount] as TradeEvent;
				string dataString = String.Empty;
				dataString = dataString + " " + tEvent.Date.ToShortDateString() + this.stringDelimiter + tEvent.TradeType.ToString() + this.stringDelimiter;
				dataString = dataString + " " + tEvent.Number + this.stringDelimiter + tEvent.Quote.ToString() + this.stringDelimiter + tEvent.Number + this.stringDelimiter;
				dataString = dataString + " " + tEvent.Performance.ToString();

				writer.WriteLine(dataString);
			}

		}

		/// <summary>
		/// Creates a new Excel writer on the .xls name; any exception gives false.
		/// </summary>
		private bool InitOptimFile_New(IDataItem myDataItem, IPortfolio myPortfolio, bool IsDataClass, bool overAllPortfolios)
		{
			try
			{
				string myOutputFileName = GetOptimizationFileName_1(myDataItem, myPortfolio, IsDataClass, overAllPortfolios, false);
			
				this.excelWriterOptimization = new ExcelWriter();
				this.excelWriterOptimization.CreateFile(myOutputFileName);
				return true;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in InitOptimFile_New: " + e.Message);
				return false;
			}

		}

		/// <summary>
		/// Writes the table built by WriteOptimizationOverall_New as the "Optimizations" sheet and
		/// closes the file, so the table must be built first. Returns true.
		/// </summary>
		private bool CloseOptimizationFile_New()
		{
			this.excelWriterOptimization.GenerateWorksheet(dataTableOptimization, "Optimizations");
			this.excelWriterOptimization.CloseFile();

			return true;
		}

		/// <summary>
		/// Columns come from the first result: one "Indicator:n" per threshold, Performance,
		/// Relative, then one "Yearn" per year; two thresholds and three years give seven columns.
		/// Rows go from last result to first, as culture-formatted strings. An empty list returns
		/// false and leaves a table with no columns; a row with more values than the first result
		/// has columns throws and gives false.
		/// </summary>
		public bool WriteOptimizationOverall_New(bool overAllPortfolios)
		{
			try
			{
				CultureInfo ci = Conversions.CultureCurrent;
				this.dataTableOptimization = new DataTable("Optimizations");

				if (this.optimisationResultList.Count == 0) return false;

				IOptimizationResult result = this.optimisationResultList[0];

			
				for (int intCount = 0; intCount < result.ThresholdCollection.Count; intCount++) 
					this.dataTableOptimization.Columns.Add("Indicator:" + intCount.ToString());

				this.dataTableOptimization.Columns.Add("Performance");
				this.dataTableOptimization.Columns.Add("Relative");

				for (int intCount = 0; intCount < result.PerformancePerYearList.Count; intCount++) 
				{
					double dbl = result.PerformancePerYearList[intCount];
				
					this.dataTableOptimization.Columns.Add("Year" + intCount.ToString());
				
				}

		
				for (int intCount = this.optimisationResultList.Count-1; intCount >= 0; intCount--)
				{
					DataRow newrow = this.dataTableOptimization.NewRow();
					int intRow = -1;
					OptimizationResult data = this.optimisationResultList[intCount] as OptimizationResult;

					if (overAllPortfolios)
					{
						intRow++;
						newrow[intRow] = ProgramContext.Trader_Simulation.Portfolios[intCount].Name ;
					}
					foreach(object obj in data.ThresholdCollection)
					{
						double dbl = (double) obj;
					
						intRow++;
						newrow[intRow] = dbl.ToString(ci);
					}

					intRow++;
					newrow[intRow] = data.Performance.ToString(ci);

					intRow++;
					newrow[intRow] = data.PerformanceRelative.ToString(ci);

					foreach(object obj in data.PerformancePerYearList)
					{
						double dbl = (double) obj;
					
						intRow++;
						newrow[intRow] = dbl.ToString(ci);
					}

					this.dataTableOptimization.Rows.Add(newrow);
				}

				return true;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in writing optim results " + e.Message);
				return false;
			}
		}


	
		/// <summary>
		/// Builds the simulation CSV path in the trade systems templates folder: "&lt;data
		/// class&gt; _ &lt;system&gt;.csv" for a share, "&lt;portfolio&gt; _ &lt;system&gt;.csv"
		/// when the data item is null.
		/// </summary>
		private static string CreateOutputFileNameString(IDataItem myDataItem, IPortfolio myPortfolio)
		{
			string filePath = String.Empty;
			filePath =ProgramContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\";
			ITradeStep myTrade = null;
			ITradeStep tradeStepPortfolio = null;
			if (myDataItem != null)
			{
				tradeStepPortfolio = myDataItem.TradeStep;
				filePath = filePath + myDataItem.DataClass.Name + " _ " + tradeStepPortfolio.TradeSystem.Name + ".csv";
				myTrade = tradeStepPortfolio;
			}
			else
			{
				tradeStepPortfolio = myPortfolio.TradeStepPortfolio;
				filePath = filePath + myPortfolio.Name + " _ " + tradeStepPortfolio.TradeSystem.Name + ".csv";
			}
			return filePath;
		}

		/// <summary>
		/// File.Delete raises no error for a missing file, so this can run before the first write.
		/// </summary>
		public static bool DeleteOutputFileName(IDataItem myDataItem, IPortfolio myPortfolio)
		{
			string filePath = CreateOutputFileNameString(myDataItem, myPortfolio);
			File.Delete(filePath);
			return true;
		}

		/// <summary>
		/// The file is appended inside an optimization loop and overwritten outside it; a share
		/// gets its trade events then its performance, a portfolio only its performance. Returns
		/// false when the file cannot be opened or writing throws.
		/// </summary>
		public bool Write_Simulation_CSV(IDataItem myDataItem, IPortfolio myPortfolio, bool inOptimizationLoop)
		{
			try
			{
				
				string filePath = CreateOutputFileNameString(myDataItem, myPortfolio);


				

				StreamWriter w = OpenOutputFile(filePath, inOptimizationLoop);
				if (w == null) return false;
			
				if (myDataItem != null)
				{
					this.Write_ShareTradeEvents(myDataItem, w);
				}

			
				if (w != null)
				{
					this.WritePerformancePerYear(myDataItem, myPortfolio, w, this.TradeCSVOutputOptions.PerformanceType, inOptimizationLoop);

					w.Close();
				}

				return true;

			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in Write_Simulation_CSV: " + e.Message);
				return false;
			}
		}

		/// <summary>
		/// Creates an empty file first when missing, then opens a writer that appends or overwrites
		/// as asked; returns null if either step fails, and the caller must close the writer.
		/// </summary>
		private static StreamWriter OpenOutputFile(string myfilename, bool append)
		{
			if (!File.Exists(myfilename))
			{
				
				FileStream file;
				try
				{
					file = File.Create(myfilename);
				}
				catch(Exception e)
				{
					Debug.Assert(false, "could not create file probably because the filenema contains special characters... " + myfilename, e.Message);
					return null;
				}

				file.Close();
			}

			

			StreamWriter w = null;
			try
			{
				w = new StreamWriter(myfilename, append);
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Could not write output file - probably the file is in use !", e.Message);
				if (w != null) w.Close();

				return null;
			}

			return w;
		}



		
		[XmlIgnore]
		public ITradeSystem TradeSystem
		{
			get
			{
				// The first template found becomes the default; with no templates the property
				// stays null.
				if (tradeSystem == null) 
				{
					ArrayList myItems = CStock.TradeSystem.GetTradeSystemTemplates();
					if (myItems != null && myItems.Count > 0) tradeSystem = myItems[0] as TradeSystem;
				}

				// Returned through an as cast, so an ITradeSystem of another type set through the
				// setter reads back as null.
				return tradeSystem as TradeSystem;
			}
			set 
			{ 
				tradeSystem = value; 
			}
		}

		
		static public IProgramContext ProgramContext
		{
			get 
			{
				// A context without a log file counts as unset and is fetched again.
				if (programContext == null || programContext.Logfile == null)
				{
					// Caches the shared instance until it is disposed (Reset configuration and
					// Open configuration make a new one).
					programContext = CStock.ProgramContext.Instance; 
				}
				return programContext;
			}
		}

		/// <summary>
		/// Loads "&lt;templates folder&gt;\&lt;filename&gt;.xml" and only replaces the simulation's
		/// trade system when it loads; false otherwise.
		/// </summary>
		public bool SetTradeSystem(string filename)
		{
			ITradeSystem tradeSystem = CStock.TradeSystem.GetTradeSystemTemplate(CStock.ProgramContext.Instance.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + filename + ".xml");
			if (tradeSystem != null)
			{
				this.tradeSystem = tradeSystem;
				return true;
			}
			else return false;
		}	

		/// <summary>
		/// Loads the ShortSell template into the shared short-sell system, ignoring whether that
		/// worked, then sets the simulation's own system from the Short template and returns that
		/// outcome.
		/// </summary>
		public bool SetDefaultTradeSystemForShortSell()
		{
			try
			{
				SetTradeSystemForShortSellDefault();

				string s = TradeSystemFiles.Short.ToString();
				return SetTradeSystem(s);
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in setting TradeSystem for Short sell" + e.Message);
				return false;
			}
		}


		/// <summary>
		///Sets trade system from templates directory.
		/// If no trade system is found, then a default trade system is created.
		/// </summary>
		/// <returns>true, if a template is found. False, if a new trade system is created. </returns>
		private bool CreateDefaultTradeSystem()
		{
			ArrayList myItems = CStock.TradeSystem.GetTradeSystemTemplates();
			if (myItems != null && myItems.Count > 0)
			{
				this.tradeSystem = myItems[0] as TradeSystem;
				programContext.TradeEconomy.TradeSystemName = tradeSystem.ID;
				return true;
			}
			else
			{
				TradeSystemFactory factory = new TradeSystemFactory();
				factory.Create_Default();
				tradeSystem = factory.StockObjectBase as TradeSystem;
				tradeSystem.Serialize();
				programContext.TradeEconomy.TradeSystemName = tradeSystem.ID;
				return false;
			}

		
		}


		/// <summary>
		/// With no stored name a default is created; with a name the matching template is loaded
		/// and its ID written back, and if it cannot be loaded the default path runs instead.
		/// Exceptions give false.
		/// </summary>
		public bool SetDefaultTradeSystem()
		{
			try
			{
				string system = ProgramContext.TradeEconomy.TradeSystemName;
				if (string.IsNullOrEmpty(system))
				{
					return CreateDefaultTradeSystem();
				}

				ITradeSystem tradeSystem1 = CStock.TradeSystem.GetTradeSystemTemplate(ProgramContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + system +".xml");
				this.tradeSystem = tradeSystem1;
				if (tradeSystem1 != null) 
				{
					programContext.TradeEconomy.TradeSystemName = tradeSystem.ID;
					return true;
				}

				return CreateDefaultTradeSystem();

			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error is setting default trade system " + e.Message);
				return false;
			}
		}

	

		/// <summary>
		/// Only assigns the shared short-sell system when its template loads.
		/// </summary>
		static bool SetTradeSystemForShortSellDefault()
		{
				string s = TradeSystemFiles.ShortSell.ToString();
				ITradeSystem tradeSystem = CStock.TradeSystem.GetTradeSystemTemplate(ProgramContext.Configuration.Directories.TradeSystemsTemplatesPath + "\\" + s +".xml");
				if (tradeSystem != null) 
				{
					tradeSystemForShortSell = tradeSystem;
					return true;
				}
				else
				{
					return false;
				}
		}

		[XmlIgnore]
		public ITradeSystem TradeSystemForShortSell
		{
			get {return tradeSystemForShortSell;}
			set { tradeSystemForShortSell = value;}
		}

		/// <summary>
		/// SetTradingItemIndicator..Prognoses contain the dates of events
		/// </summary>
		/// <param name="dc"></param>
		/// <param name="ts"></param>
		/// <param name="forceRefresh"></param>
		/// <returns></returns>
		public bool RefreshTradeSystemIndicator(IDataClass dc, ITradeSystem ts, bool forceRefresh)
		{
			try
			{
				if (dc.TradeSystemIndicator == null || forceRefresh)
				{
					CStock.IIndicator myTradeSystemIndicator = new CIndicators.Indicator();
					myTradeSystemIndicator.Parent = dc;
					myTradeSystemIndicator.Evaluate_ForTradeSystem(ts, dc, ProgramContext.Configuration.TradeMoneyType);

					dc.TradeSystemIndicator = myTradeSystemIndicator;
					return true;
				}
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error calculating tradeSystemSystem Indicator", e.Message);
				return false;
			}

			return false;
		}

		


		/// <summary>
		/// Compares the value of the orders at the economy's current date with the trader's money;
		/// in debug builds it asserts that a trade system is set when the orders are worth less. It
		/// places no orders and always returns true.
		/// </summary>
		public bool SetTradeOrders()
		{

			DateTime dt = ProgramContext.TradeEconomy.Date_Current;
			double value = trader.Orders.Value_Orders(dt);

			if (value < trader.Money_Current)
			{
				Debug.Assert(this.tradeSystem != null);
			}

			return true;
		}

		private static void TradeSystem_Decide()
		{

		}

		[XmlIgnore]
		static public ArrayList TradeSystemsAvailable
		{
			// Loaded on first read and kept for the process; a null result is tried again on the
			// next read. The order of this list is the order of PrognosisAll.
			get
			{
				if (tradeSystems == null)
				{
					tradeSystems = CStock.TradeSystem.GetTradeSystemTemplates();
				}
				return tradeSystems;
			}
		}
	}
}
