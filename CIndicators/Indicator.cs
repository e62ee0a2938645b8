using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;

using CStock;
using CUtil;

namespace CIndicators
{
	// base class for all indicators
	public class Indicator : StockObjectBase, IIndicator, IXMLSerializable
	{
		// These two attributes are the name of an indicator (e.g. MA16), they can be decomposed
		// into the name base (MA) and the interval (e.g. 16 days),
		protected string			nameBase;
		protected int				interval;

		protected CUtil.IndicatorType indicatorType = IndicatorType.BuiltIn;

		// date values (e.g. dates for MA16)
		protected IListQuotesBase	values;
		// used if indicator is a simple array
		protected IList<double>						valuesFloatHidden;

		// the start and stop time to evaluate this indicator
		protected DateTime			startTime;
		protected DateTime			stopTime;

		// show this indicator on chart:
		// CANNOT_SHOW_ON_CHART = 0
		// CAN_BE_SHOWN_ON_CHART = 1
		// MUST_BE_SHOWN_ON_CHART = 2
		protected int				canShowOnChart;
		protected int				showOnChartNumber;

		// read from generic, auto or user files ; needed by tree node
		protected static string		staticApplicationPath;

		// has been evaluated
		protected bool				isEvaluated = false;

		// function values - after evaluation of the "function" - if this indicator has a function attached
		protected double[]			signals;
		protected double			signal;
		// accumulated values for calculating performance
		protected double			signalPerformance;

		// the start index to start calculation on
		protected int				startIndex = -1;

		// some indicators need other indicators to calc their stuff, e.g. VolOsci needs the Volume MA
		// as input for evaluation - related indicators are here ; all have to have the same interval
		protected Hashtable			indicatorsNecessary;			// evaluated indicators
		protected ArrayList			indicatorsNecessaryNames;		// the names, e.g. MA for evaluate of Vol.Osci
		protected bool				indicatorsEvaluated = false;	// true if evaluate of sub-indicators successfull

		// for showing prognoses
		protected int				intervalPrognosis;
		protected IPrognosis		prognosis;


		// for tradeSystem
		protected IndicatorSubTypes	indicatorSubTypes = IndicatorSubTypes.BuySell;

		// for showing in chart - e.g. 0...10 scale, etc.
		protected RangeType			rangeType = RangeType.FloatingAuto;

		public Indicator ()
		{
			indicatorType		= IndicatorType.BuiltIn;
			interval			= 2;
			nameBase			= "NoName";
			indicatorSubTypes	= IndicatorSubTypes.BuySell;
			rangeType			= RangeType.FloatingAuto;

			valuesFloatHidden	= new List<double>();
			values				= new ListQuotesBase();
		}

		#region BasicInterfase

		/// <summary>
		/// Builds the indicator named as "base_interval" (e.g. "MA_16") for the given data
		/// provider. It loads it from its XML file or evaluates it, and returns null when there are
		/// no quotes.
		/// </summary>
		public static IIndicator IndicatorEvaluate(string newName, IDataProvider dc)
		{
			IIndicator ssIndicator = new CIndicators.Indicator();

			string indicatorID = IOUtil.GetNameBaseFromNameWithInterval(newName);

			// Put all indicators here which are not built-in and evaluated via XML file
			switch (indicatorID)
			{
				case "InterestCB":
					ssIndicator = CIndicators.InterestCB.Instance;
					break;
				case "NewsYield":
					ssIndicator = CIndicators.NewsYield.Instance;
					break;
			}

			// Parent is assigned before the null check because the Parent setter skips the path
			// when the value is null.
			ssIndicator.Parent		= dc;

			System.Diagnostics.Debug.Assert(dc != null, "DataClass = null");
			if (dc == null || dc.QuoteCollection == null || dc.QuoteCollection.Count < 1)
				return null;

			// ID, then NameBase and Interval. Each setter rebuilds iD from both parts, so iD is
			// only complete after Interval is set.
			ssIndicator.ID			= newName;
			ssIndicator.NameBase	= IOUtil.GetNameBaseFromNameWithInterval(newName);
			ssIndicator.Interval	= IOUtil.GetIntervalFromNameWithInterval(newName);
			
			// Returns whatever IndEvaluator yields, which may be a different object than
			// ssIndicator.
			var indi				= IndEvaluator.Indicator_XMLOrEvaluate(ssIndicator);

			return indi;
		}

		public void SetDataFromTemplate(IIndicator indTemplate)
		{
			NameBase	= indTemplate.NameBase;
			Parent		= ((Indicator) indTemplate).Parent;
			interval	= indTemplate.Interval;
			NameBase	= indTemplate.NameBase;
		}

		public bool Intraday
		{
			get
			{
				IDataClass dayCandlesContainer = Parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					return dayCandlesContainer.Intraday;
				}
				return false;
			}
		}

		/// <summary>
		/// Show indicator on chart
		/// </summary>
		public int CanShowOnChart
		{
			get
			{
				return canShowOnChart;
			}
			set
			{
				canShowOnChart	= value;
			}
		}

		/// <summary>
		/// Get set type of indicator : built-in, formula, etc.
		/// </summary>
		public virtual IndicatorType IndicatorType
		{
			get
			{
				return indicatorType;
			}
			set
			{
				indicatorType = value;
			}
		}

		/// <summary>
		/// Prognosis class
		/// </summary>
		[XmlIgnore]
		public virtual IPrognosis Prognosis
		{
			get
			{
				return prognosis;
			}
			set
			{
				prognosis = value;
			}
		}

		/// <summary>
		/// Application path - for indicators directories
		/// </summary>
		[XmlIgnore]
		public static string StaticApplicationPath
		{
			get
			{
				return staticApplicationPath;
			}
			set
			{
				staticApplicationPath = value;
			}
		}

		/// <summary>
		/// The time of the last quote evaluated
		/// </summary>
		public DateTime StopTime
		{
			get
			{
				return stopTime;
			}
			set
			{
				stopTime = value;
			}
		}

		/// <summary>
		/// The ShowOnChart number
		/// </summary>
		public int ShowOnChartNumber
		{
			get
			{
				return showOnChartNumber;
			}
			set
			{
				showOnChartNumber = value;
			}
		}

		/// <summary>
		/// Name for indicator ; unique
		/// </summary>
		public override string Name
		{
			get
			{
				return nameBase + "_" + interval;
			}
		}

		/// <summary>
		/// ID for indicator ; unique
		/// </summary>
		public override string ID
		{
			get
			{
				return nameBase + "_" + interval;
			}
		}

		/// <summary>
		/// Interval which the indicator function was chosen for, e.g. MA10
		/// </summary>
		public int Interval
		{
			get
			{
				return interval;
			}
			set	
			{
				interval	= value;
				// iD is kept in step with nameBase and interval. Any change to either part must
				// rebuild it, as NameBase does too.
				iD			= nameBase + "_" + interval.ToString();
			}
		}

		/// <summary>
		/// Start calculating indicator from this time
		/// </summary>
		public DateTime StartTime
		{
			get
			{
				return startTime;
			}
			set
			{
				startTime = value;
			}
		}

		/// <summary>
		/// File name for the indicator
		/// </summary>
		[XmlIgnore]
		public override string FileName
		{
			get
			{
				return Name + ".xml";
			}
		}

		/// <summary>
		/// Base name of the indicator, e.g. MA or RSI
		/// </summary>
		public string NameBase
		{
			get
			{
				return nameBase;
			}
			set
			{
				nameBase		= value;
				// Same rule as in Interval: iD is always nameBase + "_" + interval, e.g. "MA_16".
				iD				= nameBase + "_" + interval.ToString();
			}
		}

		/// <summary>
		/// Show on trade Charts
		/// </summary>
		public IndicatorSubTypes IndicatorSubTypes
		{
			get
			{
				return indicatorSubTypes;
			}
			set
			{
				indicatorSubTypes = value;
			}
		}

		/// <summary>
		/// The index to start calculation on
		/// Null means, there is nothing evaluated yet
		/// </summary>
		[XmlIgnore]
		public int StartIndex
		{
			get
			{
				return startIndex;
			}
			set
			{
				startIndex = value;
			}
		}

		[XmlIgnore]
		public IListQuotesBase ValuesUnchecked
		{
			get
			{
				return values;
			}
			set
			{
				values = value;
			}
		}

		/// <summary>
		/// Re-evaluates when the values are empty or their count differs from the number of quote
		/// dates. The result is always true, so callers cannot learn from it whether evaluation
		/// worked.
		/// </summary>
		public bool CheckIndicator()
		{
			// number of quotes does not match number of values
			if ((values.Count == 0) || (values.Count != DataClassDates.Count))
			{
				Delete();
				Evaluate();
			}
			return true;
		}

		#endregion BasicInterfase
	
		/// <summary>
		/// The values of the indicator
		/// If the value is still NULL, re-evaluate it - this is done sometimes after deserialization
		/// </summary>
		[XmlIgnore]
		public IListQuotesBase Values
		{
			get
			{
				// Every read of Values may trigger Delete and Evaluate, so this getter can be
				// expensive. Use ValuesUnchecked inside evaluation code to avoid recursion.
				CheckIndicator();
				return values;
			}
			set
			{
				values = value;
			}
		}

		/// <summary>
		/// The values of the indicator, double form
		/// </summary>
		[XmlIgnore]
		public IList<double> ValuesFloat
		{
			get
			{
				CheckIndicator();

				// The close values are copied only while the cache is empty (as Evaluate leaves
				// it). Once filled, this list is returned as it is.
				if (valuesFloatHidden.Count < 1)
				{
					for (int i = 0; i < values.Count; i++)
					{
						valuesFloatHidden.Add(values[i].CLOSEc);
					}
				}
				return valuesFloatHidden;
			}
		}

		/// <summary>
		/// The date time valuesas a list
		/// </summary>
		[XmlIgnore]
		public IList<DateTime> ValuesDateTime
		{
			get
			{
				List<DateTime> ret = new List<DateTime>();
				// Dates are read straight from values. The check only runs when nothing has been
				// evaluated yet.
				if (values.Count < 1)
				{
					CheckIndicator();
				}
				
				for (int i = 0; i < values.Count; i++)
				{
					ret.Add(values[i].DATE);
				}
				return ret;
			}
		}

		/// <summary>
		/// The value of the function
		/// </summary>
		[XmlIgnore]
		public double Signal
		{
			get
			{
				return signal;
			}
			set
			{
				signal = value;
			}
		}

		/// <summary>
		/// The accumulated value of the performance
		/// </summary>
		[XmlIgnore]
		public double SignalPerformance
		{
			get
			{
				return signalPerformance;
			}
			set
			{
				signalPerformance = value;
			}
		}

		/// <summary>
		/// The value of the function
		/// </summary>
		[XmlIgnore]
		public double[] Signals
		{
			get
			{
				return signals;
			}
			set
			{
				signals = value;
			}
		}

		/// <summary>
		/// The type of range of the indicator : 0...100, -1...+1, etc.
		/// </summary>
		public RangeType RangeType
		{
			get
			{
				return rangeType;
			}
			set
			{
				rangeType = value;
			}
		}

		/// <summary>
		/// Called from composedIndicator
		/// </summary>
		/// <param name="myPath"></param>
		public void SetPathForComposed(string myPath)
		{
			path = myPath;
		}

		public bool Recalculate()
		{
			return Evaluate();
		}

		// Pass through method - for external calls - the only place !
		public IIndicator Get_FromXML_OrRecalc()
		{
			IIndicator i = CIndicators.IndEvaluator.Indicator_XMLOrEvaluate(this);
			return i;
		}

		/// <summary>
		/// Evaluate Indicator - create new one and save to file
		/// </summary>
		/// <returns></returns>
		public bool Evaluate()
		{
			try
			{
				// Values are cleared first, so a failed evaluation leaves an empty series rather
				// than stale data.
				values.Clear();
				valuesFloatHidden.Clear();

				switch (indicatorType)
				{
					case IndicatorType.BuiltIn :
						return EvaluateBuiltIn();

					case IndicatorType.Composed :
						IIndicator ccc = IndEvaluator.EvaluateComposed(this);
						if (ccc != null)
							values = ccc.Values;
						else
							return false;
						break;

					case IndicatorType.CompanyData :
						return IndEvaluator.EvaluateShareType(this, DataClassQuotes, nameBase);

					case IndicatorType.EconomyGlobal :
						// Economy-global indicators share the built-in path. EvaluateBuiltIn
						// accepts both types.
						return EvaluateBuiltIn();
				}
				return true;
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert(false, "Error evaluating indicator : " + nameBase + "; Error is: " + e.Message);
				return false;
			}
		}

		public bool EvaluateBuiltIn()
		{
			try
			{
				if (indicatorType != IndicatorType.BuiltIn && indicatorType != IndicatorType.EconomyGlobal)
					System.Diagnostics.Debug.Assert(false, "For other inds than BuiltIn or EconomyGlobals call the other Evaluate method");

				System.Diagnostics.Debug.Assert (Parent.SeriesTime != null, "Indicator, quotes = null");
				
				if (Parent.SeriesTime != null)
				{
					// Interval must be above 1. With interval 1 or less nothing is evaluated, yet
					// the method still returns true with values left empty.
					if (interval > 1)
					{
						// Subclasses fill values in Evaluate(DateTime), starting at the first
						// quote date.
						if(Evaluate(Parent.SeriesTime[0]))
						{
							// values is set in the Evaluate method
							startIndex = 0;
						}
						else
						{
							return false;
						}
					}
					else
					{
						System.Diagnostics.Debug.Assert (interval > 1, "Indicator - the interval must be > 1 " + iD);
					}
				}
			}
			catch (Exception e)
			{
				System.Diagnostics.Debug.Assert (false, "Error evaluating indicator " + iD, e.Message);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Delete indicator from file
		/// </summary>
		/// <returns></returns>
		public bool DeleteFile()
		{
			IDataClass shareClass = Parent as IDataClass;
			Debug.Assert (shareClass != null);

			if(shareClass == null)
				return false;
	
			string[] files;
			string res, indicatorFile;
			bool found;
			files = Directory.GetFiles (path, "*.*");
			res = String.Empty;
			found = false;
			indicatorFile = iD + ".xml";
	
			for (int i = 0; i < files.Length; i++) 
			{
				// The match is on the exact string path + "\" + fileName. Any other separator or
				// case in the listing will not match, and false is then returned.
				if (files[i] == path + "\\" + fileName)
				{
					res = files[i];
					found = true;
					break;
				}
			}
			if (!found) 
			{
				return false;
			}
			File.Delete(res);
	
			return true;
		}

		/// <summary>
		/// Virtual method 
		/// </summary>
		/// <param name="MystartTime"></param>
		/// <returns></returns>
		public virtual bool Evaluate(DateTime MystartTime)
		{
			// Derived indicators must override this. The base version always reports failure.
			Debug.Assert(false, "Cannot evaluate indicator - got into the virtual method " + iD);
			return false;
		}

		/// <summary>
		/// Evaluate the tradeSystem indicators
		/// </summary>
		/// <returns></returns>
		public void Evaluate_ForTradeSystem(ITradeSystem ts, IDataProvider dataClass, TradeMoneyType tradeWithAllMoney)
		{
			// The parent is set directly here, so path is not recomputed as it would be through
			// the Parent setter.
			parent						= dataClass;
			IDataItem shareItem			= dataClass.Parent;
			ITradeStep tradeStep		= new TradeStep(shareItem);

			if (!tradeStep.ResetDatesFromQuotes(true, dataClass, tradeWithAllMoney)) return;
			// The conditions read their indicators from the trade step: set them up for ts on it.
			tradeStep.TradeSystem		= ts;
			ITradeStep tradeStepItem	= shareItem.TradeStep;
			shareItem.TradeStep			= tradeStep;
			bool indicatorsSet			= TradeSystemStaticFunctions.SetIndicatorsInTradeStep(shareItem, tradeWithAllMoney);
			shareItem.TradeStep			= tradeStepItem;
			if (!indicatorsSet)
				return;
			
			// dummy
			interval					= 5;

			if(!EvaluateStart(ts.Name))
				return;

			// 2 means the indicator must be shown on the chart.
			canShowOnChart				= 2;

			for(int i = 0; i < DataClassQuotes.Count; i++)
			{
				tradeStep.DateIndex		= i;
				
				// buy?
				if (TradeSystemStaticFunctions.Static_BuyCondition(tradeStep, ts))
				{
					// The signal series uses 10 for buy, -10 for sell and 0 for neither, one entry
					// per quote date.
					values.Add(new QuoteBase(DataClassDates[i], 10));
				}
				// sell?
				else if (TradeSystemStaticFunctions.Static_SellCondition(tradeStep, ts))
				{
					values.Add(new QuoteBase(DataClassDates[i], -10));
				}
				// neither buy nor sell
				else
				{
					values.Add(new QuoteBase(DataClassDates[i], 0));
				}
			}
			isEvaluated					= true;

			// Serialize writes the series to its XML file, so it can be reloaded later without
			// re-running the trade system.
			Serialize();
		}

		public double Indicator_Expectation(int dateIndex, int valuesFromPast)
		{
			// The expectation looks 10 quotes ahead.
			int extrapolationInterval		= 10;
			
			return Indicator_Expectation (dateIndex, extrapolationInterval, valuesFromPast, Intraday);
		}

		/// <summary>
		/// Indicator expectation
		/// </summary>
		/// <param name="dateIndex"></param>
		/// <param name="valuesFromPast"></param>
		/// <returns></returns>
		public double Indicator_Expectation(int dateIndex, int valuesFromPast, IList<double> Myvalues, bool Intraday)
		{
			int extrapolationInterval		= 10;
			return Indicator_Expectation (dateIndex, extrapolationInterval, valuesFromPast, Myvalues, Intraday);
		}

		protected double Indicator_Expectation(int dateIndex, int extrapolationInterval, int valuesFromPast, bool intraday)
		{
			Indicator_Expectation (dateIndex, extrapolationInterval, valuesFromPast, ValuesFloat, intraday);
			return signal;
		}

		/// <summary>
		/// Expected change in percent from the current value to the Gauss extrapolation. For
		/// example, current 100 and extrapolated 110 give 10. The first index and a zero value give
		/// 0. The result is rounded to 3 decimals and also stored in signal.
		/// </summary>
		protected double Indicator_Expectation(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> myValues, bool intraday)
		{
			// GaussExtrapolation returns 0 when the value and quote counts differ and -1111 on an
			// exception. Both end up in the percentage as if they were real values.
			double checkFuture			= GaussExtrapolation (dateIndex, extrapolationInterval, valuesFromPast, myValues, intraday);
			double curValue				= myValues[dateIndex];

			if (curValue == 0 || dateIndex == 0)
			{
				signal					= 0;
			}
			else
			{
				signal					= (checkFuture - curValue) * 100 / curValue;
			}
			signal						= Math.Round(signal, 3);
			return signal;
		}

		protected double Indicator_SignalBuyStrength(int dateIndex, int extrapolationInterval, int valuesFromPast, bool intraday)
		{
			Indicator_SignalBuyStrength (dateIndex, extrapolationInterval, valuesFromPast, ValuesFloat, intraday);
			return signal;
		}

		/// <summary>
		/// Calculates the Average of all items from dateIndex to targetIndex; with none after
		/// dateIndex (the last quote) it is the item at dateIndex, no change.
		/// </summary>
		/// <param name="dateIndex"></param>
		/// <param name="targetIndex"></param>
		/// <returns></returns>
		private double CalculateAverageOfPeriod(int dateIndex, int targetIndex)
		{
			double sumOfShiftValues				= 0;
			double numberOfValues				= 0;
			double averageOfShiftValues			= DataClassFloats[dateIndex];

			// The loop starts at dateIndex + 1, so the current day is never part of the average.
			for (int i = dateIndex + 1; i <= targetIndex; i++)
			{
				numberOfValues++;
				sumOfShiftValues				+= DataClassFloats[i];
			}
			if(numberOfValues != 0)
			{
				averageOfShiftValues	= sumOfShiftValues / numberOfValues;
			}
			return averageOfShiftValues;
		}

		protected double Indicator_SignalBuyStrength(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> myValues, bool intraday)
		{
			try
			{
				double signalTemp				= 0;

				int targetDateIndex;
				// The target is clamped to the last index. Near the end of the series the window
				// shrinks, down to nothing at the last index, which scores 0.
				if ((dateIndex + extrapolationInterval) < myValues.Count)
				{
					targetDateIndex				= dateIndex + extrapolationInterval;
				}
				else
				{
					targetDateIndex				= myValues.Count - 1;
				}

				signal							= 0;
				// Values above 2 count as buy signals, e.g. the 10 written by
				// Evaluate_ForTradeSystem.
				if (myValues[dateIndex] > 2)
				{
					if(DataClassFloats[dateIndex] != 0)
					{
						double averageOfShiftValues		= CalculateAverageOfPeriod(dateIndex, targetDateIndex);

						// Percent gain of the later average close over today's close. Today 100
						// and average 105 give 5.
						signalTemp				= (averageOfShiftValues - DataClassFloats[dateIndex]) / DataClassFloats[dateIndex] * 100;
						signal					= Math.Round (signalTemp, 3);
					}
					else
						signal						= 0;
				}

				return signal;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in Indicator_SignalBuyStrength: " + e.Message);
				return 0;
			}
		}

		protected double Indicator_SignalSellStrength(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> myValues, bool intraday)
		{
			try
			{
				double signalTemp				= 0;

				int targetDateIndex;
				if ((dateIndex + extrapolationInterval) < myValues.Count)
				{
					targetDateIndex				= dateIndex + extrapolationInterval;
				}
				else
				{
					targetDateIndex				= myValues.Count - 1;
				}

				signal							= 0;
				// Values below -2 count as sell signals, e.g. the -10 written by
				// Evaluate_ForTradeSystem; 0 is no signal.
				if (myValues[dateIndex] < -2)
				{
					if(DataClassFloats[dateIndex] != 0)
					{
						double averageOfShiftValues		= CalculateAverageOfPeriod(dateIndex, targetDateIndex);
						
						// Percent fall: today 100 and average 95 give 5, so a good sell is
						// positive, like a good buy.
						signalTemp				= (DataClassFloats[dateIndex] - averageOfShiftValues) / DataClassFloats[dateIndex] * 100;
						signal					= Math.Round (signalTemp, 3);
					}
					else
						signal						= 0;
				}

				return signal;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in Indicator_SignalBuyStrength: " + e.Message);
				return 0;
			}
		}

		protected double Indicator_SignalBuyPerformance(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> myValues, bool intraday)
		{
			try
			{
				int targetDateIndex;
				if ((dateIndex + extrapolationInterval) < myValues.Count)
				{
					targetDateIndex				= dateIndex + extrapolationInterval;
				}
				else
				{
					targetDateIndex				= myValues.Count - 1;
				}

				// it is a buy
				if (myValues[dateIndex] > 2)
				{
					double averageOfShiftValues		= CalculateAverageOfPeriod(dateIndex, targetDateIndex);
					// signalPerformance accumulates across calls and is never reset here. Callers
					// must zero it before a new run.
					signalPerformance				+= averageOfShiftValues - DataClassFloats[dateIndex];
				}

				return signalPerformance;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in Indicator_SignalStrength: " + e.Message);
				return 0;
			}
		}

		protected double Indicator_SignalSellPerformance(int dateIndex, int extrapolationInterval, int valuesFromPast, IList<double> myValues, bool intraday)
		{
			try
			{
				int targetDateIndex;
				if ((dateIndex + extrapolationInterval) < myValues.Count)
				{
					targetDateIndex				= dateIndex + extrapolationInterval;
				}
				else
				{
					targetDateIndex				= myValues.Count - 1;
				}

				// it is a sell
				if (myValues[dateIndex] < -2)
				{
					double averageOfShiftValues		= CalculateAverageOfPeriod(dateIndex, targetDateIndex);
					// A sell adds the price drop, so falling prices increase the total.
					signalPerformance				+=DataClassFloats[dateIndex] - averageOfShiftValues;
				}
				return signalPerformance;
			}
			catch(Exception e)
			{
				Debug.Assert(false, "Error in Indicator_SignalStrength: " + e.Message);
				return 0;
			}
		}

		private bool CheckGauss(IList<double> myValues)
		{
			// The indicator series must have one entry per quote. A count mismatch usually means a
			// stale saved file.
			Debug.Assert (Parent.SeriesTime.Count == myValues.Count, "SW error: Number of quotes does not match no. indicators - pls. delete indicator from disk : " + iD);
			Debug.Assert (DataClassQuotes.Count == myValues.Count,   "SW error: Number of quotes does not match no. indicators - pls. delete indicator from disk : " + iD);
			if (Parent.SeriesTime.Count != myValues.Count)
				return false;

			if (DataClassQuotes.Count != myValues.Count)
				return false;

			return true;
		}

		private int CalculateXForGauss(int dateIndex, int extrapolationInterval, int valuesFromPast)
		{
			int extrapolX;
			IList<DateTime> xValues = Parent.SeriesTime;

			// The x value is the OLE date, as an integer, of the quote extrapolationInterval steps
			// ahead. Near the end of the series it is today's date plus extrapolationInterval
			// calendar days instead.
			if ((dateIndex + extrapolationInterval) < (xValues.Count - 1))
			{
				if (Intraday == true)
				{
					// Intraday series use the plain index as x, without the look-ahead.
					extrapolX			= dateIndex;
				}
				else
				{
					var dt	= xValues[dateIndex + extrapolationInterval];
					extrapolX			= Convert.ToInt32(dt.ToOADate());
				}
			}
			else
			{
				if (Intraday == true)
				{
					extrapolX			= dateIndex;
				}
				else
				{
					var dt	= xValues[dateIndex];
					extrapolX			= Convert.ToInt32(dt.ToOADate()) + extrapolationInterval;
				}
			}
			return extrapolX;
		}

		protected double GaussExtrapolation
		(
			int dateIndex, 
			int extrapolationInterval, 
			int valuesFromPast,
			IList<double> myValues,
			bool intraday
		)
		{
			try
			{
				if (!CheckGauss(myValues))
					return 0;

				int extrapolX				= CalculateXForGauss(dateIndex, extrapolationInterval, valuesFromPast);

				double retGauss				= 0;

				// valuesFromPast - 1 is passed on, so the caller's count includes the current
				// value.
				retGauss					= CIndicators.GaussExtrapolation.GaussExtrapolationAdapted(extrapolX, DataClassQuotes, myValues, dateIndex, valuesFromPast - 1, intraday);
				return retGauss;
			}
			catch (Exception e)
			{
				Debug.Assert(false, "Error in Gauss extrapolation for " + iD + "; " + e.Message);
				// -1111 marks a failed extrapolation and is not a price.
				return -1111;
			}
		}

		protected bool CheckValues(IList<double> myValues)
		{
			int numberIndicators			= myValues.Count;
			int numberDates					= DataClassQuotes.Count;

			// Any count difference is treated as an error, and no padding is attempted.
			int diffNumbers					= numberIndicators - numberDates;
			if (diffNumbers != 0)
			{
				System.Diagnostics.Debug.Assert(false, "Software error calculating indicator - the number of quotes does not match the number of indicators - pls. delete (saved) indicator values " + iD);
				return false;
			}
			else
				return true;
		}

		protected bool GaussParameters
		(
			IList<double> myValues,
			int dateIndex, 
			int valuesFromPast,
			bool intraday,
			ref double m,
			ref double y0
		)
		{
			// The parameters m and y0 are returned through the refs. The method always reports
			// true.
			CIndicators.GaussExtrapolation.GaussParameters(DataClassDates, myValues, dateIndex, valuesFromPast - 1, intraday, ref m, ref y0);
			return true;
		}

		/// <summary>
		/// Check if the indicator is up to date
		/// </summary>
		/// <param name="evaluate"></param>
		/// <returns></returns>
		public bool Evaluate_Or_CheckIfUpToDate(bool evaluate)
		{
			// With evaluate true the result is always true, even when Evaluate fails.
			if (evaluate == true)
			{
				Evaluate();
				return true;
			}
			else
			{
				try
				{
					IList<DateTime> dates	= Parent.SeriesTime;
					Debug.Assert(dates != null, "Source data not set  for indicator : " + iD);
					if (dates != null && dates.Count > 0)
					{
						// check length
						if (values.Count != dates.Count)
						{
							Evaluate();
						}
						return true;
					}
					return false;
				}
				catch (Exception e)
				{
					// On an exception a re-evaluation is still attempted before false is returned.
					Evaluate();
					Debug.Assert(false, "Indicator " + iD + " is not up to date!", e.Message);
					return false;
				}
			}
		}

		public void EvaluateHelpIndicators()
		{
			if (indicatorsNecessaryNames != null && indicatorsNecessaryNames.Count > 0)
			{
				int[] myIntervals				= new int[indicatorsNecessaryNames.Count];
				for (int i = 0; i < indicatorsNecessaryNames.Count; i++)
				{
					// Every helper indicator gets this indicator's own interval.
					myIntervals[i]				= interval;
				}
				EvaluateHelpIndicators(myIntervals);
			}
		}

		/// <summary>
		/// Evaluate the indicators which are necessary to evaluated the function value of this indicator
		/// </summary>
		public void EvaluateHelpIndicators(int[] intervals)
		{
			Debug.Assert(Parent.SeriesTime != null, "Share data not set in Indicator " + iD);

			// The table is rebuilt on each call. Keys are "name_interval", e.g. "MA_16".
			indicatorsNecessary				= new Hashtable();
			
			// for all the indicators in indicatorsNecessaryNames
			int valuesCount					= -1;
			// The intervals array must hold at least as many entries as indicatorsNecessaryNames.
			foreach (string str in indicatorsNecessaryNames)
			{
				valuesCount++;
				string strName				= str + "_" + intervals[valuesCount].ToString();
				IIndicator indTemp			= new Indicator();
				indTemp.NameBase			= IOUtil.GetNameBaseFromNameWithInterval(strName);
				indTemp.Interval			= IOUtil.GetIntervalFromNameWithInterval(strName);
				indTemp.Parent				= Parent;

				var indicator				= IndEvaluator.Indicator_XMLOrEvaluate (indTemp);
				if (indicator != null)
				{
					indicatorsNecessary.Add(strName, indicator);
				}
				else
				{
					Debug.Assert (false, "Indicator could not be evaluated : " + strName);
				}
			}

			// The flag is set even when some helper indicators failed and are missing from the
			// table.
			indicatorsEvaluated				= true;
		}

		#region helpers

		protected bool IndicatorIsAvailable(string str)
		{
			bool ret						= false;
			foreach (IIndicator ii in IndEvaluator.IndicatorsAvailable)
			{
				if (ii.NameBase == str)
				{
					ret						= true;
					break;
				}
			}
			return ret;
		}

		#endregion helpers

		protected bool EvaluateStart(string MyIndicatorName)
		{
			// Setting NameBase also rebuilds iD with the current interval.
			NameBase						= MyIndicatorName;

			Debug.Assert (Parent.SeriesTime != null, "Indicator, quotes = null");

			if(Parent.SeriesTime == null || Parent.SeriesTime.Count < 1)
				return false;

			// startTime is clamped to the first quote date, so a default DateTime becomes that
			// date.
			if (startTime < Parent.SeriesTime[0])
				startTime					= Parent.SeriesTime[0];

			return true;
		}

		protected void EvaluateEnd()
		{
			isEvaluated				= true;
			// Marks the indicator as evaluated, then writes it to its XML file.
			Serialize();
		}

		#region vptirds

		/// <summary>
		/// Help String Tip for indicator
		/// </summary>
		public virtual string HelpStringTip
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Help String Short for indicator
		/// </summary>
		public virtual string HelpStringShort
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Help String for indicator
		/// </summary>
		public virtual string HelpStringLong
		{
			get
			{
				return "";
			}
		}
		#endregion

		#region Prognoses
		/// <summary>
		/// Calculate predicted values for an indicator based on a 1247 Assumption based on a Gauss function
		/// </summary>
		/// <param name="dateIndex"></param>
		public void Prognosis_Advanced(int dateIndex, bool Intraday)
		{
			prognosis			= new Prognosis(ValuesFloat, DataClassQuotes, Intraday);
			prognosis.PrognosisAdvanced(dateIndex);
		}

		/// <summary>
		/// Calculate predicted values for an indicator based on a 1247 Assumption based on a Gauss function
		/// </summary>
		/// <param name="dateIndex"></param>
		public void Prognosis_Standard(int dateIndex, bool Intraday)
		{
			prognosis			= new Prognosis(ValuesFloat, DataClassQuotes, Intraday);
			prognosis.PrognosisStandard(dateIndex);
		}
		#endregion

		/// <summary>
		/// For Serialization
		/// Shadow for Values
		/// </summary>
		public QuoteBase[] ValuesSerializable
		{
			get
			{
				ListQuotesBase lqb	= values as ListQuotesBase;
				// An empty series serializes as null, not as an empty array.
				if (lqb != null && lqb.Count > 0)
				{
					QuoteBase[] qb	= lqb.ToArray();
					return qb;
				}
				return null;
			}
			set
			{
				// The setter replaces the current values, and a null array throws.
				values.Clear();
				for (int i = 0; i < value.Length; i ++)
				{
					values.Add(value[i]);
				}
			}
		}

		/// <summary>
		/// defines output if object is print
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Reference to the quote data used as a basis for this indicator
		/// </summary>
		[XmlIgnore]
		public IListQuotes DataClassQuotes
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					return dayCandlesContainer.QuoteCollection;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the data (close)
		/// </summary>
		[XmlIgnore]
		public IList<double> DataClassFloats
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					return dayCandlesContainer.SeriesClose;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns true for an empty list or one that holds only zeros.
		/// </summary>
		protected bool CheckDataNull(IList<double> arrData)
		{
			if (arrData.Count == 0) 
				return true;

			for (int i = 0; i < arrData.Count; i++)
			{
				if (arrData[i] != 0) 	
					return false;
			}
			return true;
		}

		/// <summary>
		/// Reference to the data (dates)
		/// </summary>
		[XmlIgnore]
		public IList<DateTime> DataClassDates
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					return dayCandlesContainer.SeriesTime;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the close - array of doubles
		/// </summary>
		public double[] CloseArr
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					// Only a List<double> is converted. Other list types give null, just like an
					// empty series.
					List<double> lf = dayCandlesContainer.SeriesClose as List<double>;
					if (lf != null && lf.Count > 0)
					{
						double[] ret	= lf.ToArray();
						return ret;
					}
					return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the low - array of doubles
		/// </summary>
		public double[] LowArr
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					List<double> lf = dayCandlesContainer.SeriesLow as List<double>;
					if (lf != null && lf.Count > 0)
					{
						double[] ret	= lf.ToArray();
						return ret;
					}
					return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the high - array of doubles
		/// </summary>
		public double[] HighArr
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					List<double> lf = dayCandlesContainer.SeriesHigh as List<double>;
					if (lf != null && lf.Count > 0)
					{
						double[] ret	= lf.ToArray();
						return ret;
					}
					return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the open - array of doubles
		/// </summary>
		public double[] OpenArr
		{
			get
			{
				IDataClass dayCandlesContainer = parent as IDataClass;
				if (dayCandlesContainer != null)
				{
					List<double> lf = dayCandlesContainer.SeriesOpen as List<double>;
					if (lf != null && lf.Count > 0)
					{
						double[] ret	= lf.ToArray();
						return ret;
					}
					return null;
				}
				return null;
			}
		}

		/// <summary>
		/// Reference to the volume - array of double
		/// </summary>
		public long[] VolumeArr
		{
			get
			{
				IDataClass dayCandlesContainer0 = parent as IDataClass;
				if (dayCandlesContainer0 != null)
				{
					// Volume is converted only when it is a List<long>.
					List<long> lf = dayCandlesContainer0.SeriesVolume as List<long>;
					if (lf != null && lf.Count > 0)
					{
						long[] ret	= lf.ToArray();
						return ret;
					}
					return null;
				}
				return null;
			}
		}

		public double[] VolumeArrFloats
		{
			get
			{
				long[] vol			= VolumeArr;
				double[] ret		= null;
				if (vol != null)
				{
					// Copies each volume into a double array of the same length. Null stays null.
					ret				= new double[vol.GetLength(0)];
					for(int i = 0; i < vol.GetLength(0); i++)
					{
						ret[i]		= vol[i];
					}
				}
				return ret;
			}
		}

		/// <summary>
		/// Reference to a complete Data Class (CDataClass)
		/// </summary>
		[XmlIgnore]
		public IDataProvider Parent
		{
			get
			{
				// A parent that is not an IDataClass is read back as null.
				return parent as IDataClass;
			}
			set
			{
				parent		= value;
				if (parent != null)
				{
					// Indicator files live in <parent path>\<parent ID>\Indicators.
					path	= parent.Path + "\\" + parent.ID + "\\Indicators";
				}
			}
		}

		public string Path
		{
			get
			{
				return base.Path;
			}
			set
			{
				path = value;
			}
		}

		/// <summary>
		/// This is the index of the last successful ValueOf lookup. IndexOf uses it to place dates
		/// that are not in the series.
		/// </summary>
		int indexLast				= 0;

		/// <summary>
		/// Calculate the index value for this date for shorter evaluations afterwards
		/// </summary>
		/// <param name="dt">the date</param>
		/// <returns></returns>
		private int IndexOf(DateTime dt)
		{
			int ret					= DataClassDates.IndexOf(dt);

			// The exact date is missing, e.g. a weekend. The quote at indexLast + 1 or at
			// indexLast is used when it is not after dt. This only gives the right index when the
			// calls move forward through time.
			if (ret < 0)
			{
				// special case - the first day is before Dates.StartDate
				if (DataClassDates.Count == 0 || dt < DataClassDates[0])
					return -1;

				if (indexLast < DataClassDates.Count - 1)
				{
					if (DataClassDates[indexLast + 1] <= dt)
					{
						return indexLast + 1;
					}
				}
				if (DataClassDates[indexLast] <= dt)
				{
					return indexLast;
				}
			}
			else
			{
				return ret;
			}
			return -1;
		}

		/// <summary>
		/// The value of the indicator for this date
		/// </summary>
		/// <param name="dt">the date</param>
		/// <returns></returns>
		public double ValueOf(DateTime dt)
		{
			int index					= IndexOf(dt) ;

			if (index >= 0)
			{
				// The found index is remembered so the next lookup can continue from it.
				indexLast				= index;
				return ValuesFloat[index];
			}
			// Unknown dates yield 0, which cannot be told apart from a real value of 0.
			return 0;
		}
	}
}
