/*
 * Derives indicators from other indicators or from the parent's price series, each producing one
 * dated quote per input value. The two signal classes bring a source indicator up to date, then
 * map each of its values to a rounded signal through base-class helpers, taking the source's
 * Interval as both window sizes. TrendMin fits a line to each block of Interval bars, working from
 * the last bar back, lowers its slope until no checked point lies under it, and reverses the
 * collected values into date order. FcTrendExpectation and FcTrendMin reuse that fitting on a
 * source indicator's values, the first adding an expectation step per point.
 */
#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using CStock;

using CNeural;

using CUtil;


#endregion

namespace CIndicators
{
    [Indicator("NeuroMatrix", "NeuroMatrix")]
    public class FcSignalBuyPerformance : Indicator, IIndicatorFunctionOf
    {
        #region constructor

        public FcSignalBuyPerformance()
        {
            NameBase = "FcSignalBuyPerformance";
            indicatorSubTypes = IndicatorSubTypes.FcNeuralNetworkIndicator;
            rangeType = RangeType.OnChart;
        }
        #endregion


        #region IIndicatorFunctionOf Members

        /// <summary>
        /// Works in a set order: EvaluateStart must pass, Interval and a fresh values list are set,
        /// a non-share source must be among the available indicators, and the source is brought up
        /// to date before its values are read. Any exception triggers a debug assertion and becomes
        /// a false result.
        /// </summary>
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            try
            {
                if (!EvaluateStart("FcSignalBuyPerformance"))
                    return false;

                this.Interval = ind.Interval;

                values = new ListQuotesBase();

                if (!isShareType)
                {
                    bool hasindicator = IndicatorIsAvailable(ind.NameBase);
                    Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                    if (!hasindicator)
                        return false;
                }

                ind.Evaluate_Or_CheckIfUpToDate(false);
                IList<double> arrf = ind.ValuesFloat;

                EvaluateHelper(arrf);

                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in Method : FunctionOf for indicator : " + ind.NameBase + "; " + e.Message);
                return false;
            }
        }
        #endregion

        public override string HelpStringTip
        {
            get
            {
                return "The signal denotes the percentage of gain/loss in the share done over the period, if the indicator (function of) was used as trade signal";
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty;

                return ret;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string ret = String.Empty;

                return ret;
            }
        }

        #region Helpers


        /// <summary>
        /// Returns false for a null array, leaving values empty. Otherwise it adds one quote per
        /// source value, dated from DataClassDates at that index, so the source must not be longer
        /// than DataClassDates.
        /// </summary>
        private bool EvaluateHelper(IList<double> arrf)
        {
            Debug.Assert(arrf != null, "Error in Evaluate Helper method - array is null");
            // signalPerformance is cleared before the per-bar calls and stays 0 when the array is
            // null.
            signalPerformance = 0;
            if (arrf == null)
                return false;

            for (int i = 0; i < arrf.Count; i++)
            {
                // Interval, copied from the source indicator, is given as both window arguments.
                double val = Indicator_SignalBuyPerformance(i, Interval, Interval, arrf, Intraday);
                val = Math.Round(val, 3);
                values.Add(new QuoteBase(DataClassDates[i], val));
            }
            return true;
        }
        #endregion
    }

    [Indicator("NeuroMatrix", "NeuroMatrix")]
    public class FcSignalBuyStrength : Indicator, CStock.IIndicatorFunctionOf
    {
        #region constructor 

        public FcSignalBuyStrength()
        {
            NameBase = "FcSignalBuyStrength";
            indicatorSubTypes = IndicatorSubTypes.FcNeuralNetworkIndicator;
            rangeType = RangeType.OnChart;
        }
        #endregion

        #region IIndicatorFunctionOf Members


        /// <summary>
        /// Same order of steps as FcSignalBuyPerformance.FunctionOf: start check, Interval and
        /// fresh values, availability check for non-share sources, source update, then the helper.
        /// Exceptions give a debug assertion and false.
        /// </summary>
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            try
            {
                if (!EvaluateStart("FcSignalBuyStrength"))
                    return false;

                this.Interval = ind.Interval;

                values = new ListQuotesBase();

                if (!isShareType)
                {
                    bool hasindicator = IndicatorIsAvailable(ind.NameBase);
                    Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                    if (!hasindicator)
                        return false;
                }

                ind.Evaluate_Or_CheckIfUpToDate(false);
                IList<double> arrf = ind.ValuesFloat;

                EvaluateHelper(arrf);

                return true;
            }
            catch (Exception e)
            {
                Debug.Assert(false, "Error in Method : FunctionOf for indicator : " + ind.NameBase + "; " + e.Message);
                return false;
            }
        }
        #endregion


        public override string HelpStringTip
        {
            get
            {
                return "The signal denotes the percentage of gain/loss in the share done over the period, if the indicator (function of) was used as trade signal";
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty;

                return ret;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string ret = String.Empty;

                return ret;
            }
        }

        #region Helpers

        /// <summary>
        /// Unlike the performance helper, this does not reset signalPerformance. Each source value
        /// becomes a three-decimal strength quote dated from DataClassDates at the same index.
        /// </summary>
        bool EvaluateHelper(IList<double> arrf)
        {
            Debug.Assert(arrf != null, "Error in Evaluate Helper method - array is null");
            if (arrf == null)
                return false;

            for (int i = 0; i < arrf.Count; i++)
            {
                double val = Indicator_SignalBuyStrength(i, Interval, Interval, arrf, Intraday);
                val = Math.Round(val, 3);
                values.Add(new QuoteBase(DataClassDates[i], val));
            }
            return true;
        }
        #endregion
    }

    [Indicator("Moving Average", "Moving average")]
	[Serializable]
	public class TrendMin: Indicator 
	{
		#region constructor
		public TrendMin(): base ()
		{
			NameBase = "TrendMin";
            indicatorSubTypes = IndicatorSubTypes.TrendIndicator; 
            rangeType = RangeType.PriceSpaceCurrent;  
		}
		#endregion 

		#region Helpers
		/// <summary>
		/// Returns fitted values with the last bar first, one per date. Example with 5 dates and
		/// interval 2: blocks start at i = 4, 2 and 0, adding k = 4, 3, then 2, 1, then 0. The list
		/// is therefore v4 v3 v2 v1 v0, covering each index once.
		/// </summary>
		protected static IList<double>  EvaluateHelper1(IList<double> arrFloat, IList<DateTime> arrDates, int myInterval)
		{
            double curval = arrFloat[0]; //we evaluate from end to start
			double gr = arrFloat[0];
			double extrapolatedValue = gr;
			IList<double> res = new List<double>();
			// m is declared outside the loop and passed by ref to GaussParameters for each block,
			// so the slope left by the previous block's correction is what the next call receives.
			double m =  0;
			for (int i = arrDates.Count -1 ; i >= 0; i -= myInterval)
			{
				double b = 0; 
				int j = i;  
				bool calc_gr =true;
				int interv = myInterval;
				// Near the start fewer than interval bars precede i, so the fit window is
				// shortened to i; at i = 0 it is 0.
				if (i< myInterval)
				{
					interv = i;
				}
				CIndicators.GaussExtrapolation.GaussParameters(arrDates,arrFloat, i,interv,calc_gr,ref m, ref b); 
				// Whenever the line at k lies above the data point, m is lowered so the line
				// passes through that point. Since k is positive and m only decreases, points
				// checked earlier stay at or above the line, and after the loop the line lies at
				// or below every block point with k > 0. Example: b = 10, m = 2, y = 14 at k = 3
				// gives yn = 16, so m becomes (14 - 10) / 3 ≈ 1.33.
				for (int k = i; k > i - myInterval; k--)
				{
					if (k > 0)
					{
						double y = arrFloat[k];
						int x = k;
						double yn = (double)(b + m* (k));
						//correct m
						if (yn > y)
						{
							m = (y - b) / k;
						}
					}
				}
				// Adds the block's indexes in descending k, with the final corrected m applied to
				// the whole block. Negative k from the last, short block are skipped.
				for (int k = i; k > i - myInterval; k--)
					if (k >= 0)
					{
						extrapolatedValue = (double)(b + m* (k));
						res.Add(extrapolatedValue);
					}	
			}
			return res;
		}

        protected static IListQuotesBase EvaluateFunction(IList<double> arrFloat, IList<DateTime> arrDates, int myInterval)
        {
            IListQuotesBase values = new ListQuotesBase();
            IList<double> data = TrendMin.EvaluateHelper1(arrFloat, arrDates, myInterval);
            // data holds the last bar first, so walking i down from the end pairs arrDates[0] with
            // the value fitted for index 0.
            int i = data.Count;
            for (int index = 0; index < data.Count; index++)
            {
                --i;
                values.Add(new QuoteBase(arrDates[index], data[i]));
            }
            return values;
        }

		/// <summary>
		/// Stores the fitted quotes in values, marks the indicator evaluated and serializes it; the
		/// window used is the interval field.
		/// </summary>
		protected bool EvaluateHelper(IList<double> arrFloat,IList<DateTime> arrDates, int myInterval )
		{
            values = EvaluateFunction(arrFloat,arrDates, interval);
			this.isEvaluated = true;
			this.Serialize();
			return true;
		} 
		#endregion

		#region overrides
		/// <summary>
		/// Clamps StartTime to the first series time and fits over the low series, or over the
		/// close series when CheckDataNull flags the low series. It returns false without fitting
		/// when CheckValues rejects the data. values is cleared first, so a refused run leaves it
		/// empty.
		/// </summary>
		public   override bool Evaluate(DateTime MystartDate)
		{
            CanShowOnChart = 1;
            this.values.Clear();
			
			if (StartTime < this.Parent.SeriesTime[0])
				StartTime = this.Parent.SeriesTime[0];

			IList<double>	 arrf = Parent.SeriesLow ;

			bool isItNull = CheckDataNull(arrf);
			if (isItNull) //no low series then use spot
			{
				arrf = Parent.SeriesClose ;
			}

            IList<DateTime> arrt = Parent.SeriesTime;
			
			bool okvalues = CheckValues(arrf);

			if (!okvalues)
				return false;
			 bool gauss = EvaluateHelper(arrf,arrt, interval);
			return gauss;
			
		}

		#endregion 

		#region HelperFunctions
		/// <summary>
		/// Slope between two points, or 0 when both x are equal. Example: (2, 10) and (4, 14) give
		/// 4 / 2 = 2.
		/// </summary>
		double CalculateM(int x, double y, int x0, double y0)
		{
			double m =0;
			if (x-x0 != 0)
			{
				m = (y - y0)/ (x -x0);
			}
			return m;
		}

		/// <summary>
		/// Compares y against the line through (x0, y0) with slope m. With m = 2, x0 = 2, y0 = 10
		/// and x = 5 the line is at 16, so y = 15 gives true and y = 16 gives false.
		/// </summary>
		bool CheckIfLowerThanLine(int x, double y,int x0, double y0, double m)
		{
			double linecheck = y0 + m*(x-x0);
			if (y < linecheck)
			{
				return true;
			}
			return false;	
		}

		#endregion

		#region Properties
        public override string HelpStringTip
        {
            get
            {
                string ret = String.Empty ;
                return ret;
            }
        }


        public override string HelpStringShort
        {
            get
            {
                string ret = String.Empty ;

                return ret;
            }
        }

        public override string HelpStringLong
        {
            get
            {
                string ret = String.Empty ;

                return ret;
            }
        }

        #endregion
	}

    #region Trend Analyzeres

    [Indicator("NeuroMatrix", "NeuroMatrix")]
    public class FcTrendExpectation : TrendMin, CStock.IIndicatorFunctionOf
    {
        #region constructor

        public FcTrendExpectation()
        {
            NameBase = "FcTrendExpectation";
            indicatorSubTypes = IndicatorSubTypes.FcNeuralNetworkIndicator;
            rangeType = RangeType.PriceSpaceCurrent;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Each item gets Indicator_Expectation with a window of 3, rounded to three decimals and
        /// dated from arrDateTime at the same index, which must be at least as long as items1.
        /// </summary>
        bool Expectation(IList<double> items1, IList<DateTime> arrDateTime)
        {
            for (int i = 0; i < items1.Count; i++)
            {
                double res=Indicator_Expectation(i, 3, items1, Intraday);
                res = Math.Round(res, 3);	 
                values.Add(new QuoteBase(arrDateTime[i], res));	
            } 
            return true; 
        }

        #endregion

        #region IIndicatorFunctionOf Members


        /// <summary>
        /// Brings the source up to date and fits TrendMin lines to its values and dates with this
        /// indicator's interval. It keeps the close of each fitted quote and passes those to
        /// Expectation. Returns false when EvaluateStart fails or a non-share source is not
        /// available.
        /// </summary>
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            if (!EvaluateStart("FcTrendExpectation"))
                return false;

            IList<double> arrf = ind.ValuesFloat;
            if (!isShareType)
            {
                bool hasindicator = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (!hasindicator)
                    return false;
            }

            ind.Evaluate_Or_CheckIfUpToDate(false);
            IListQuotesBase fc = EvaluateFunction(ind.ValuesFloat, ind.ValuesDateTime, interval);

            arrf = new List<double>();

            for (int i = 0; i < fc.Count; i++)
                arrf.Add(fc[i].CLOSEc);

            Expectation(arrf, ind.ValuesDateTime);
            return true;
        }
        #endregion
    }

    // End of class FcTrendExpectation

    [Indicator("NeuroMatrix", "NeuroMatrix")]
    public class FcTrendMin : TrendMin, CStock.IIndicatorFunctionOf
    {
        #region constructor

        public FcTrendMin()
        {
            NameBase = "FcTrendMin";
            indicatorSubTypes = IndicatorSubTypes.FcNeuralNetworkIndicator;
            rangeType = RangeType.PriceSpaceCurrent;
        }

        #endregion

        #region IIndicatorFunctionOf Members


        /// <summary>
        /// After the start and availability checks, the source is brought up to date. TrendMin's
        /// fitting then runs over the values read at the top, dated by DataClassDates, and the
        /// result is serialized.
        /// </summary>
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            if (!EvaluateStart("FcTrendMin"))
                return false;

            IList<double> arrf = ind.ValuesFloat;
            if (!isShareType)
            {
                bool hasindicator = IndicatorIsAvailable(ind.NameBase);
                Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                if (!hasindicator)
                    return false;
            }

            ind.Evaluate_Or_CheckIfUpToDate(false);
            return EvaluateHelper(arrf, DataClassDates, interval); 
        }
        #endregion
    }
    // End of class FcTrendMin

    #endregion
}
