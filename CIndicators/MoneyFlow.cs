using System;
using System.Collections.Generic;
using System.Diagnostics;

using CUtil;
using CStock;

namespace CIndicators
{
  /// <summary>
  /// Money Flow Index:
  /// Typical Price(TP)   = (HIGH + LOW + CLOSE) / 3
  /// Money Flow (MF)   = TP x Volume
  /// Money Ratio = (n day Positive MF / n day Negative MF)
  /// Money Flow Index(MFI) = 100 - 100 / (1 + Money Ratio)
  /// </summary>

  public class MoneyFlow : Indicator
  {

    #region Constructor
    /// <summary>
    /// Needs volume; Evaluate returns false without calling EvaluateEnd when volume is absent.
    /// </summary>
    public MoneyFlow()
    {
      NameBase = "MoneyFlow";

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
      
      if (!EvaluateHelper(DataClassFloats, DataClassDates))
        return false;

      EvaluateEnd();
      return true;
    }
    /// <summary>
    /// Helper
    /// </summary>
    /// <param name="arrFloat"></param>
    /// <param name="arrDates"></param>
    protected bool EvaluateHelper(IList<double> arrFloat, IList<DateTime> arrDates)
    {
      try
      {
        int sz = arrFloat.Count;

        double[] outTRIX = new double[sz];

        int begIdx, nbEl;
        // Without volume there is no money flow, so nothing is added and false is returned.
        if (VolumeArrFloats == null)
        {
          return false;
        }

        // High, low, close and volume arrays must all cover indices 0 to sz-1.
        TicTacTec.TA.Library.Core.Mfi(0, sz - 1, HighArr, LowArr, CloseArr, VolumeArrFloats, Interval, out begIdx, out nbEl, outTRIX);

        // Warm-up dates repeat the input value instead of 0, so the curve starts at the input's
        // level.
        for (int i = 0; i < begIdx; i++)
        {
          double val = arrFloat[i];
          values.Add(new QuoteBase(DataClassDates[i], val));
        }
        for (int i = begIdx; i < sz; i++)
        {
          // outTRIX[k] holds the MFI for input index begIdx+k.
          double val = (double)outTRIX[i - begIdx];

          values.Add(new QuoteBase(DataClassDates[i], val));
        }
      }
      catch (Exception ex)
      {
        Debug.Assert(false, "Error evaluating ind " + ex.Message);
        return false;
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
