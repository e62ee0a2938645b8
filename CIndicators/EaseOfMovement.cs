/*
 * Fills the indicator's values with one point per entry of its input series, and every point is 0.
 * The first Interval-1 dates get 0 directly, and later dates read an array of doubles that keeps
 * its default zeros. Evaluate only wraps EvaluateHelper between EvaluateStart and EvaluateEnd.
 */
using System;
using System.Collections.Generic;

using CUtil;
using CStock;

namespace CIndicators
{
  public class EaseOfMovement : Indicator
  {

    #region Constructor
    public EaseOfMovement()
    {
      NameBase = "EaseOfMovement";

      indicatorSubTypes = IndicatorSubTypes.IndicatorSubTypes_Performance2;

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
    /// <param name="arrDate"></param>
    protected void EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDate)
    {

      int sz = arrFloat.Count;
      double[] outTRIX = new double[sz];

      // Needs Interval-1 to be no more than the number of dates; a longer interval indexes past
      // the end of DataClassDates.
      for (int i = 0; i < Interval - 1; i++)
      {
        values.Add(new QuoteBase(DataClassDates[i], 0));
      }
      for (int i = Interval - 1; i < arrFloat.Count; i++)
      {
        // Shifts the date index onto the start of the output array. With Interval 5, date 4 reads
        // element 0 and date 9 reads element 5.
        double val = outTRIX[i - Interval + 1];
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
