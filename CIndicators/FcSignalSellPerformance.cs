using System;
using System.Collections.Generic;

using System.Collections;
using System.Diagnostics;

using CUtil;
using CStock;

namespace CIndicators
{
  /// <summary>
  /// Performance of the sell signal of an indicator (function of)
  /// </summary>

  public class FcSignalSellPerformance : Indicator, IIndicatorFunctionOf
  {

    #region Constructor
    public FcSignalSellPerformance()
    {
      NameBase = "FcSignalSellPerformance";

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_SignalStrength;


      rangeType = RangeType.Higher;
    }
    #endregion

    #region Evaluation
    /// <summary>
    /// Evaluates this indicator as a function of another indicator or of a share's quote series.
    /// Results are exposed via ValuesFloat.
    /// </summary>
    public bool FunctionOf(IIndicator ind, bool isShareType)
    {
      try
      {
        bool pFlag;

        if (!EvaluateStart(NameBase))
          return false;

        // Takes the source indicator's interval so both series use the same window.
        Interval = ind.Interval;
        // A fresh list replaces earlier results instead of clearing the shared one.
        values = new ListQuotesBase();

        // Take either an indicator or price series (e.g. CLOSE) to do computations over
        if (!isShareType)
        {
          pFlag = this.IndicatorIsAvailable(ind.NameBase);
          Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
          if (pFlag == false)
            return false;
        }

        // The source must be current before its values are read; a stale source would give stale
        // performance.
        ind.Evaluate_Or_CheckIfUpToDate(false);
        IList<double> pDblCloseArr = ind.ValuesFloat;

        // The helper's result is not checked, so a null source series still makes this method
        // return true.
        EvaluateHelper(pDblCloseArr);
        return true;
      }
      catch (Exception ex)
      {
        Debug.Assert(false, "Error in Method : FunctionOf for indicator : " + ind.NameBase + "; " + ex.Message);
        return false;
      }
    }

    /// <summary>
    /// Helper
    /// </summary>
    /// <param name="arrf"></param>
    private bool EvaluateHelper(IList<double> arrf)
    {
      Debug.Assert(arrf != null, "Error in Evaluate Helper method - array is null");

      // Reset before the loop so each run starts from zero.
      signalPerformance = 0;

      if (arrf == null)
        return false;

      // One output per source value, dated by DataClassDates at the same index; DataClassDates
      // must be at least as long.
      for (int i = 0; i < arrf.Count; i++)
      {
        // The interval is passed for both window arguments.
        double val = Indicator_SignalSellPerformance(i, Interval, Interval, arrf, Intraday);
        val = (double)Math.Round(val, 3); // 3 digits
        values.Add(new QuoteBase(DataClassDates[i], val));
      }
      return true;
    }
    #endregion

    #region HelpText
    /// <summary>
    ///  Help text for this indicator.
    /// </summary>

    public override string HelpStringTip
    {
      get
      {
        return "The signal denotes the percentage of gain/loss in the share done over the period, if the indicator (function of) was used as trade signal";
      }
    }

    override public string HelpStringShort
    {
      get
      {
        string s = string.Empty;

        return s;
      }
    }

    override public string HelpStringLong
    {
      get
      {
        string s = string.Empty;

        return s;
      }
    }
    #endregion HelpText
  }
    #region FcSignalStrength
    /// <summary>
    /// Strength of the sell signal of an indicator (function of)
    /// </summary>

    public class FcSignalSellStrength : Indicator, IIndicatorFunctionOf
    {

        #region Constructor
        public FcSignalSellStrength()
        {
            NameBase = "FcSignalSellStrength";

            indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_SignalStrength;


            rangeType = RangeType.Higher;
        }
        #endregion

        #region Evaluation

        /// <summary>
        /// Evaluates this indicator as a function of another indicator or of a share's quote series.
        /// Results are exposed via ValuesFloat.
        /// </summary>
        public bool FunctionOf(IIndicator ind, bool isShareType)
        {
            try
            {
                bool pFlag;

                if (!EvaluateStart(NameBase))
                    return false;

                // Takes the source indicator's interval so both series use the same window.
                Interval = ind.Interval;
                // A fresh list replaces earlier results.
                values = new ListQuotesBase();


                // Take either an indicator or price series (e.g. CLOSE) to do computations over
                if (!isShareType)
                {
                    pFlag = this.IndicatorIsAvailable(ind.NameBase);
                    Debug.Assert(IndicatorIsAvailable(ind.NameBase), "While calculating the indicator - could not find the indicator on which to operate : " + ind.NameBase);
                    if (pFlag == false)
                        return false;
                }

                // The source is brought up to date before its values are read.
                ind.Evaluate_Or_CheckIfUpToDate(false);
                IList<double> pDblCloseArr = ind.ValuesFloat;

                EvaluateHelper(pDblCloseArr);
                return true;
            }
            catch (Exception ex)
            {
                // Exceptions are reported through Debug.Assert and return false; values may be
                // partly filled.
                Debug.Assert(false, "Error in Method : FunctionOf for indicator : " + ind.NameBase + "; " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Helper
        /// </summary>
        /// <param name="arrf"></param>
        private bool EvaluateHelper(IList<double> arrf)
        {
            Debug.Assert(arrf != null, "Error in Evaluate Helper method - array is null");

            if (arrf == null)
                return false;

            // One output per source value, dated by DataClassDates at the same index.
            for (int i = 0; i < arrf.Count; i++)
            {
                // The interval is passed for both window arguments.
                double val = Indicator_SignalSellStrength(i, Interval, Interval, arrf, Intraday);
                val = (double)Math.Round(val, 3); // 3 digits
                values.Add(new QuoteBase(DataClassDates[i], val));
            }
            return true;
        }
        #endregion

        #region HelpText
        /// <summary>
        ///  Help text for this indicator.
        /// </summary>

        public override string HelpStringTip
        {
            get
            {
                return "The signal denotes the percentage of gain/loss in the share done over the period, if the indicator (function of) was used as trade signal";
            }
        }

        override public string HelpStringShort
        {
            get
            {
                string s = string.Empty;

                return s;
            }
        }

        override public string HelpStringLong
        {
            get
            {
                string s = string.Empty;


                return s;
            }

        }
    #endregion HelpText
    
  }
    #endregion FcSignalStrength
}
