/*
 * Computes TRIX, the one-bar percent rate of change of a triple exponential moving average, over
 * the parent's close prices with TA-Lib's Trix. It stores one point per date. Evaluate only wraps
 * EvaluateHelper between EvaluateStart and EvaluateEnd.
 */
using System;
using System.Collections.Generic;

using CUtil;
using CStock;

namespace CIndicators
{
  /// <summary>
  /// http://www.investopedia.com/terms/t/trix.asp   
  /// </summary>

  public class TRIX : Indicator
  {

    #region Constructor
    public TRIX()
    {
      NameBase = "TRIX";

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Momentum;

      rangeType = RangeType.Equal;
    }
    #endregion

    #region Evaluation
    /// <summary>
    /// Do the calcs
    /// </summary>
    /// <returns></returns>
    override public bool Evaluate(DateTime MystartDate)
    {
      if (!base.EvaluateStart(NameBase))
        return false;

      CanShowOnChart = 1;


      IList<double> DataClassFloats = this.DataClassFloats;
      IList<DateTime> DataClassDates = this.DataClassDates;

      EvaluateHelper(DataClassFloats, DataClassDates);
      

      EvaluateEnd();
      return true;
    }
    /// <summary>
    /// Helper
    /// </summary>
    /// <param name="arrFloat"></param>
    /// <param name="arrDates"></param>
    protected void EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
    {

      int sz = arrFloat.Count;
      double[] outTRIX = new double[sz];

      int begIdx, nbEl;
      // begIdx is three EMA lookbacks plus one bar for the rate of change, 3*(Interval-1)+1, so
      // Interval 10 gives 28. CloseArr feeds Trix while the count comes from arrFloat, so both
      // must be equally long.
      TicTacTec.TA.Library.Core.Trix(0, sz - 1, CloseArr, Interval, out begIdx, out nbEl, outTRIX);

      // set up begIdx values to zero
      for (int i = 0; i < begIdx; i++)
      {
        // Unlike MovingAverageWeighted and the other averages, which copy input values into the
        // lead-in, TRIX leaves these dates at 0.
        values.Add(new QuoteBase(DataClassDates[i], 0));
      }

      for (int i = begIdx; i < arrFloat.Count; i++)
      {
        // Date i reads element i - begIdx, so with Interval 10, date 28 gets the first TRIX value.
        double val = (double)outTRIX[i - begIdx];
        values.Add(new QuoteBase(DataClassDates[i], val));
      }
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
        return "BUY- : if negative or small positive value and starts growing ; SELL if it starts to fall";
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

}
