/*
 * Computes Tillson's T3 moving average of the parent's close prices with TA-Lib's T3 over Interval
 * bars and stores one point per date. Lead-in dates that have no result yet get the input value.
 */
using System;
using System.Collections.Generic;

using CUtil;
using CStock;

namespace CIndicators
{
  public class MovingAverageT3 : Indicator
  {

    #region Constructor
    public MovingAverageT3()
    {
      NameBase = "MovingAverageT3";

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Trend;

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
      double[] outFloat = new double[sz];

      int begIdx, nbEl;
      // Volume factor of each generalized DEMA stage in T3. A value of 0 makes every stage a plain
      // EMA, and larger values reduce the lag.
      double vFactor = 0.7;
      // T3 chains six EMA passes, so begIdx is 6*(Interval-1), and Interval 5 gives begIdx 24.
      // CloseArr feeds TA-Lib and arrFloat feeds the lead-in, so the two must be equally long.
      TicTacTec.TA.Library.Core.T3(0, sz - 1, CloseArr, Interval, vFactor, out begIdx, out nbEl, outFloat);

      // values before begIdx are taken from the input series
      for (int i = 0; i < begIdx; i++)
      {
        values.Add(new QuoteBase(DataClassDates[i], arrFloat[i]));
      }

      for (int i = begIdx; i < sz; i++)
      {
        // Results start at element 0 for date begIdx, so date i reads element i - begIdx.
        double val = (double)outFloat[i - begIdx];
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
